/*
 * Converts chart objects read from an .xlsx package into the workbook's chart model, and turns a
 * few model values back into chart XML objects. Reading goes through small converters: colors
 * through ToWorkbookColorInfo, fills through ToFill, run properties through InitializeFont or
 * InitializeFormattedStringFont, and series data through the Parse methods. The Parse methods
 * preprocess each formula and parse it with the load manager's external references. Writing covers
 * series names, built-in display units, grouping, radar and scatter styles, and solid fill colors.
 * A tint that is read is by default replaced by one minus its value, and GetSolidFill applies the
 * same flip when writing, so the value round-trips. The class holds only constants, so each call
 * depends on its arguments alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.OfficeOpenXml.Core;
using System.IO;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;
using Infragistics.Documents.Excel.Charts;
using System.Drawing;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Stateless helpers. Methods whose first parameter is marked with this are extension methods,
    /// so callers can write calls such as solidFill.ToWorkbookColorInfo() or
    /// chart.AllSeriesHaveMarkers().
    /// </summary>
    static class DMLChartUtils
    {
        public const string NamespacePrefix = "c";
        public const string NamespacePrefix2012 = "c15";
        public const int SuperscriptBaseline = 30000;
        public const int SubscriptBaseline = -25000;
        public const string LatinTypeface = "+mn-lt";
        public const string EastAsianTypeface = "+mn-ea";
        public const string ComplexScriptTypeface = "+mn-cs";
        public const int INVALID_ROTATION = -60000000;

        /// <summary>
        /// Scans the current element's attributes for a relationship id, accepting either a bare id
        /// or the name resolved to the strict relationships namespace. If several attributes match,
        /// the last one wins. If none match, the returned CT_RelId has a null Id rather than being
        /// null itself.
        /// </summary>
        public static CT_RelId Read_CT_RelId(XmlPartManagerBase pm)
        {
            string relationshipId = null;
            foreach (var att in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qNameInfo = att.AttributeName;
                var qName = qNameInfo.GetStrictQualifiedName(pm.DocumentManager);
                if (qName == "id" || qName == "http://purl.oclc.org/ooxml/officeDocument/relationships/id")
                    relationshipId = att.Value;
            }

            CT_RelId retVal = new CT_RelId {
                Id = relationshipId
            };
            return retVal;
        }

        #region serialized CT_Tx and CT_TextBody to FormattedString 

        /// <summary>
        /// Null-safe entry point: a missing tx, or a tx without rich text, passes null on and so
        /// yields null.
        /// </summary>
        public static FormattedString ToFormattedString(CT_Tx text, IFormattedStringOwner owner)
        {
            CT_TextBody_DML rich = text == null ? null : text.Rich;
            return ToFormattedString(rich, owner);
        }

        /// <summary>
        /// Flattens every run of every paragraph into one string, recording each run's span, then
        /// applies that run's character properties to the matching span. Returns null when there is
        /// no body, no paragraph list, or no run that contributes text.
        /// </summary>
        public static FormattedString ToFormattedString(CT_TextBody_DML rich, IFormattedStringOwner owner)
        {
            if (rich == null || rich.P == null)
                return null;

            // Four parallel lists with one entry per kept segment: start and length, the text
            // itself, and its run properties. Index i refers to the same segment in each list.
            StringBuilder sb = new StringBuilder();
            List<int[]> columnInfo = new List<int[]>();
            List<string> originalTextSegments = new List<string>();
            List<CT_TextCharacterProperties_DML> rPrCollection = new List<CT_TextCharacterProperties_DML>();
            string carriageReturn = Environment.NewLine;
            int currentLength = 0;
            // Paragraph boundaries add no separator. Only explicit break runs put
            // Environment.NewLine into the text, so two paragraphs "A" and "B" without a break
            // come out as "AB".
            foreach (var para in rich.P)
            {
                foreach (var tr in para.Runs)
                {
                    var r = tr.R;
                    // A break is only looked at when the run has no R element. A run carrying both
                    // keeps only its text.
                    var br = r == null ? tr.Br : null;
                    // Example with a two-character newline: runs "Ab", a break and "c" give
                    // lengths 2, 2 and 1. A run whose R has a null T gives 0 and is skipped below.
                    var length = r == null || r.T == null ? br == null ? 0 : carriageReturn.Length : r.T.Length;
                    var txt = r == null ? br == null ? null : carriageReturn : r.T;
                    if (length != 0 && !string.IsNullOrEmpty(txt))
                    {
                        sb.Append(txt);
                        columnInfo.Add(new[] { currentLength, length });
                        originalTextSegments.Add(txt);
                        // Break segments store null properties. InitializeFormattedStringFont then
                        // returns at once, so the newline keeps the default formatting.
                        rPrCollection.Add(r == null ? null : r.RPr);
                        currentLength += length;
                    }
                }
            }

            // Every run was empty, so no FormattedString is built at all.
            if (originalTextSegments.Count == 0)
                return null;


            // The owner is set before any font is fetched, so the fonts below are created against
            // the owner.
            FormattedString retVal = new FormattedString(sb.ToString());
            retVal.Owner = owner;

            for (int i = 0; i < originalTextSegments.Count; i++)
            {
                int[] textInfo = columnInfo[i];
                // Continuing the example, the segments are (0,2), (2,2) and (4,1). Each one gets
                // its own font formatted from its own run properties.
                FormattedStringFont f = retVal.GetFont(textInfo[0], textInfo[1]);
                InitializeFormattedStringFont(f, rPrCollection[i]);
            }

            return retVal;
        }


        #endregion Method to deserialize formatted text

        #region bar charts

        /// <summary>
        /// Builds the model's error bars from the XML. Returns null when the element is absent. The
        /// sheet argument is not read.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.ErrorBars ToErrorBars(CT_ErrBars errBars, Sheet sheet)
        {
            if (errBars == null)
                return null;

            // Absent type elements fall back to both directions and a fixed value, before being
            // mapped to model enums.
            ST_ErrBarType errBarType = errBars.ErrBarType == null ? ST_ErrBarType.both : errBars.ErrBarType.Val;
            ST_ErrValType errValType = errBars.ErrValType == null ? ST_ErrValType.fixedVal : errBars.ErrValType.Val;
            ErrorBars retVal = new ErrorBars
            {
                Direction = errBarType.ToErrorBarDirection(),
                ErrorValueType = errValType.ToErrorValueType(),
            };

            var noCap = errBars.NoEndCap;
            // No end cap is chosen only when the element is present and resolves to true.
            // Otherwise the bars get caps.
            retVal.EndStyle = noCap != null && noCap.ValResolved ? EndStyleCap.NoCap : EndStyleCap.Cap;
            // Without a val element, Value keeps whatever the ErrorBars constructor set.
            if (errBars.Val != null)
                retVal.Value = errBars.Val.Val;

            var spPr = errBars.SpPr;
            var ln = spPr == null ? null : spPr.Ln;
            if (ln != null)
            {
                // Only the line properties are used: their fill becomes the bar fill and their
                // width sets the thickness. Other shape properties are not read.
                retVal.Fill = ToFill(ln.Group_Fill);
                var width = ln.W;
                if (width != null)
                    retVal.WidthInPoints = Utilities.EMUToPoints((int)width.Value);
            }

            return retVal;
        }

        #endregion bar charts

        #region colors

        [LosesFidelity]
        public static WorkbookColorInfo ToWorkbookColorInfo(this CT_SolidColorFillProperties solidFill)
        {
            return ToWorkbookColorInfo(solidFill.Group);
        }

        [LosesFidelity]
        public static WorkbookColorInfo ToWorkbookColorInfo(EG_ColorChoice_DML group)
        {
            // Order of precedence when several choices are set: HSL, preset, scheme, scRGB, sRGB,
            // then system. The first non-null wins. Null is returned when none is set.
            if (group.HslClr != null)
                return ToWorkbookColorInfo(group.HslClr);
            if (group.PrstClr != null)
                return ToWorkbookColorInfo(group.PrstClr);
            if (group.SchemeClr != null)
                return ToWorkbookColorInfo(group.SchemeClr);
            if (group.ScrgbClr != null)
                return ToWorkbookColorInfo(group.ScrgbClr);
            if (group.SrgbClr != null)
                return ToWorkbookColorInfo(group.SrgbClr);
            if (group.SysClr != null)
                return ToWorkbookColorInfo(group.SysClr);

            return null;
        }

        /// <summary>
        /// Shared tail of the typed overloads. An explicit color wins over a theme color, and null
        /// comes back when both are null. A non-null transform replaces the tint: the tint is
        /// computed, but it is only used when the transform is null.
        /// </summary>
        private static WorkbookColorInfo ToWorkbookColorInfo(Color? color, WorkbookThemeColorType? themeColor, EG_ColorTransform group, bool adjustTint = true)
        {
            WorkbookColorTransform transform = group == null ? null : group.ToWorkbookColorTransform();
            double? tint = null;
            if (group != null && group.Tint != null)
            {
                // With adjustTint left true, a tint whose fraction is 0.25 is stored as 0.75.
                // GetSolidFill reverses this when writing.
                tint = ST_Percentage.ToFraction((ST_Percentage)group.Tint.Value);
                if (adjustTint)
                    tint = 1d - tint.Value;
            }

            if (color != null)
            {
                if (transform == null)
                    return tint == null ? new WorkbookColorInfo(color.Value) : new WorkbookColorInfo(color.Value, tint.Value);
                else
                    return new WorkbookColorInfo(color.Value, transform); 
            }
            else if (themeColor != null)
            {
                if (transform == null)
                    return tint == null ? new WorkbookColorInfo(themeColor.Value) : new WorkbookColorInfo(themeColor.Value, tint.Value);
                else
                    return new WorkbookColorInfo(themeColor.Value, transform); 
            }

            return null;
        }

        public static WorkbookColorInfo ToWorkbookColorInfo(CT_HslColor color)
        {
            // HSL is resolved to a plain RGB color now, so the result carries no hue, saturation
            // or luminance of its own.
            Color rgb = Utilities.ConvertHLSToRGB(color.H, color.S, color.L);
            return ToWorkbookColorInfo(rgb, null, color.Group);
        }

        public static WorkbookColorInfo ToWorkbookColorInfo(CT_PresetColor color)
        {
            // Preset names become fixed RGB values through the lookup table in XlsxUtilities.
            Color rgb = XlsxUtilities.From_ST_PresetColorVal(color.Val);
            return ToWorkbookColorInfo(rgb, null, color.Group);
        }

        public static WorkbookColorInfo ToWorkbookColorInfo(CT_SchemeColor_DML color)
        {
            // The only typed overload that accepts null. It produces a theme-based color rather
            // than a fixed RGB.
            if (color == null)
                return null;
            WorkbookThemeColorType wtct = XlsxUtilities.ToWorkbookThemeColorType(color.Val);
            return ToWorkbookColorInfo(null, wtct, color.Group);
        }

        public static WorkbookColorInfo ToWorkbookColorInfo(CT_ScRgbColor color)
        {
            // Alpha is fixed at 255 (opaque), and each component is cast straight to byte.
            Color rgb = System.Drawing.Color.FromArgb(255, (byte)color.R, (byte)color.G, (byte)color.B);
            return ToWorkbookColorInfo(rgb, null, color.Group);
        }

        public static WorkbookColorInfo ToWorkbookColorInfo(CT_SRgbColor_DML color)
        {
            WorkbookColorTransform transform = color.Group.ToWorkbookColorTransform();
            // The hex value's Color is used directly. The transform is derived again inside the
            // shared overload.
            Color rgb = color.Val.Color;
            return ToWorkbookColorInfo(rgb, null, color.Group);
        }

        public static WorkbookColorInfo ToWorkbookColorInfo(CT_SystemColor color)
        {
            // The system color value is resolved to a concrete RGB color at load time.
            Color rgb = XlsxUtilities.ToColor(color.Val);
            return ToWorkbookColorInfo(rgb, null, color.Group);
        }

        #endregion colors

        #region fonts

        /// <summary>
        /// Method to parse the text formatting on a given FormattedStringFont instance from a given CT_TextCharacterProperties_DML instance.
        /// </summary>
        [LosesFidelity]
        public static void InitializeFormattedStringFont(FormattedStringFont font, CT_TextCharacterProperties_DML rPr)
        {
            if (rPr == null)
                return;

            font.Bold = rPr.B.ToExcelDefaultableBoolean();
            font.Italic = rPr.I.ToExcelDefaultableBoolean();

            font.UnderlineStyle = rPr.U == null ? FontUnderlineStyle.Default : rPr.U.Value.ToFontUnderlineStyle();
            // Strike mapping: element absent gives Default, noStrike gives False, any other strike
            // type gives True. The enums are compared through their byte values.
            if (rPr.Strike == null)
                font.Strikeout = ExcelDefaultableBoolean.Default;
            else
                font.Strikeout = (byte)rPr.Strike.Value == (byte)ST_TextStrikeType.noStrike ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True;

            font.Name = GetTypeface(rPr);

            // The color changes only for a solid fill. Gradient or other fills on the run leave
            // ColorInfo as it was.
            if (rPr.Group_Fill.SolidFill != null)
                font.ColorInfo = ToWorkbookColorInfo(rPr.Group_Fill.SolidFill);
            // The run size is converted to twips, the unit Height is stored in.
            if (rPr.Sz != null)
                font.Height = rPr.Sz.Value.ToTwips();
        }

        /// <summary>
        /// Makes the font mirror rPr exactly. Properties the XML omits are reset to Default, null
        /// or -1 instead of being left at earlier values. It does nothing when either argument is
        /// null.
        /// </summary>
        public static void InitializeFont(IWorkbookFont font, CT_TextCharacterProperties_DML rPr)
        {
            if (rPr == null || font == null)
                return;

            font.Bold = rPr.B.ToExcelDefaultableBoolean();
            font.Italic = rPr.I.ToExcelDefaultableBoolean();

            font.UnderlineStyle = rPr.U == null ? FontUnderlineStyle.Default : rPr.U.Value.ToFontUnderlineStyle();
            if (rPr.Strike == null)
                font.Strikeout = ExcelDefaultableBoolean.Default;
            else
                font.Strikeout = (byte)rPr.Strike.Value == (byte)ST_TextStrikeType.noStrike ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True;

            font.Name = GetTypeface(rPr);

            // Only the sign of the baseline matters: a negative value such as SubscriptBaseline
            // gives Subscript, a positive one such as SuperscriptBaseline gives Superscript, and 0
            // gives None. An absent baseline gives Default.
            font.SuperscriptSubscriptStyle = rPr.Baseline == null
                ? FontSuperscriptSubscriptStyle.Default
                : ((double)rPr.Baseline.Value < 0d ? FontSuperscriptSubscriptStyle.Subscript
                                          : (double)rPr.Baseline.Value > 0d ? FontSuperscriptSubscriptStyle.Superscript : FontSuperscriptSubscriptStyle.None);

            // A non-solid or missing fill clears the color rather than keeping an inherited one.
            if (rPr.Group_Fill.SolidFill != null)
                font.ColorInfo = ToWorkbookColorInfo(rPr.Group_Fill.SolidFill);
            else
                font.ColorInfo = null;

            // A height of -1 marks the size as unspecified.
            if (rPr.Sz != null)
                font.Height = rPr.Sz.Value.ToTwips();
            else
                font.Height = -1;
        }

        /// <summary>
        /// Method to retrieve the font name from a given CT_TextCharacterProperties_DML instance.
        /// </summary>
        [LosesFidelity]
        public static string GetTypeface(CT_TextCharacterProperties_DML rPr)
        {
            // Tries the Latin, East Asian and complex-script typefaces in that order, then the
            // symbol font. Returns null when all are missing or empty.
            string retVal = TextCharacterPropertiesToTypeface(rPr);
            if (!string.IsNullOrEmpty(retVal))
                return retVal;

            if (rPr.Sym != null && !string.IsNullOrEmpty(rPr.Sym.Typeface))
                return rPr.Sym.Typeface;

            return null;
        }

        public static string TextCharacterPropertiesToTypeface(CT_TextCharacterProperties rPr)
        {
            // Empty typeface strings are treated like missing ones, so the next script's font is
            // tried.
            if (rPr.Latin != null && !string.IsNullOrEmpty(rPr.Latin.Typeface))
                return rPr.Latin.Typeface;

            if (rPr.Ea != null && !string.IsNullOrEmpty(rPr.Ea.Typeface))
                return rPr.Ea.Typeface;

            if (rPr.Cs != null && !string.IsNullOrEmpty(rPr.Cs.Typeface))
                return rPr.Cs.Typeface;
            
            return null;
        }

        #endregion fonts

        #region fills

        public static ChartGradientFill CreateChartGradientFill(CT_GradientFillProperties value)
        {
            // The gradient is linear unless a path element carries a path value. The angle stays 0
            // unless a lin element carries ang.
            Infragistics.Documents.Excel.Charts.GradientType gradientType = GradientType.Linear;
            if (value.Group.Path != null)
            {
                var path = value.Group.Path.Path;
                if (path != null)
                    gradientType = path.Value.ToGradientType();
            }

            double angle = 0d;
            if (value.Group.Lin != null)
            {
                var att = value.Group.Lin.Ang;
                if (att != null)
                    angle = ST_Angle.ToDegrees(att.Value);
            }

            // The stop list is sized to GsLst.Count, and stops keep document order.
            List<Infragistics.Documents.Excel.Charts.GradientStop> gradientStops = new List<Infragistics.Documents.Excel.Charts.GradientStop>(value.GsLst.Count);
            foreach (CT_GradientStop cgs in value.GsLst)
            {
                // The stop color goes through the same color precedence as solid fills, so a stop
                // with no color choice gets a null color.
                WorkbookColorInfo wbInfo = ToWorkbookColorInfo(cgs.Group);
                double percentage = cgs.Pos;
                // Example: a Pos of 50 becomes an offset of 0.5, which is then narrowed to float.
                double offset = percentage / 100.0;       // convert into a fraction
                Infragistics.Documents.Excel.Charts.GradientStop gs
                    = new Infragistics.Documents.Excel.Charts.GradientStop(wbInfo, (float)offset);
                gradientStops.Add(gs);
            }
            return new Infragistics.Documents.Excel.Charts.ChartGradientFill(gradientType, gradientStops, angle);
        }

        public static ChartSolidFill CreateChartSolidFill(CT_SolidColorFillProperties value)
        {
            WorkbookColorInfo wbInfo = ToWorkbookColorInfo(value);
            return new Infragistics.Documents.Excel.Charts.ChartSolidFill(wbInfo);
        }

        public static ChartEmptyFill CreateChartEmptyFill(CT_NoFillProperties value)
        {
            return new Infragistics.Documents.Excel.Charts.ChartEmptyFill();
        }

        /// <summary>
        /// Maps the line fill group to a chart fill. NoFill wins over solid, and solid wins over
        /// gradient. Returns null when HasFill is false, or when it is true but none of the three
        /// is set.
        /// </summary>
        public static ChartFillBase ToFill(EG_LineFillProperties group)
        {
            if (!group.HasFill)
                return null;

            if (group.NoFill != null)
                return CreateChartEmptyFill(group.NoFill);
            if (group.SolidFill != null)
                return CreateChartSolidFill(group.SolidFill);
            if (group.GradFill != null)
                return CreateChartGradientFill(group.GradFill);

            return null;
        }

        /// <summary>
        /// Same mapping as the line overload, applied to the shape fill group.
        /// </summary>
        public static ChartFillBase ToFill(EG_FillProperties group)
        {
            if (!group.HasFill)
                return null;

            if (group.NoFill != null)
                return CreateChartEmptyFill(group.NoFill);
            if (group.SolidFill != null)
                return CreateChartSolidFill(group.SolidFill);
            if (group.GradFill != null)
                return CreateChartGradientFill(group.GradFill);

            return null;
        }

        #endregion fills

        #region other

        /// <summary>
        /// customUnit is null when there is no custUnit element. The returned enum reflects only
        /// builtInUnit, so a chart with just a custom unit returns None, and callers must check
        /// customUnit to detect that case.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.DisplayUnit ToDisplayUnit(CT_DispUnits instance, out double? customUnit)
        {
            customUnit = instance.CustUnit == null ? null : instance.CustUnit.Val;
            if (instance.CustUnit != null)
                customUnit = instance.CustUnit.Val;

            // An absent built-in unit, or a value missing from this switch, falls through to None.
            if (instance.BuiltInUnit != null)
                switch(instance.BuiltInUnit.Val)
                {
                    case ST_BuiltInUnit.hundreds:
                        return DisplayUnit.Hundreds;
                    case ST_BuiltInUnit.thousands:
                        return DisplayUnit.Thousands;
                    case ST_BuiltInUnit.tenThousands:
                        return DisplayUnit.TenThousands;
                    case ST_BuiltInUnit.hundredThousands:
                        return DisplayUnit.HundredThousands;
                    case ST_BuiltInUnit.millions:
                        return DisplayUnit.Millions;
                    case ST_BuiltInUnit.tenMillions:
                        return DisplayUnit.TenMillions;
                    case ST_BuiltInUnit.hundredMillions:
                        return DisplayUnit.HundredMillions;
                    case ST_BuiltInUnit.billions:
                        // The XML's billions and trillions map to the model's ThousandMillions and
                        // MillionMillions.
                        return DisplayUnit.ThousandMillions;
                    case ST_BuiltInUnit.trillions:
                        return DisplayUnit.MillionMillions;
                }

            return DisplayUnit.None;
        }

        public static ST_BuiltInUnit? To_ST_BuiltInUnit(DisplayUnit instance)
        {
            // Inverse of ToDisplayUnit for built-in units. None, Custom and any value not listed
            // give null, meaning there is no built-in unit.
            switch (instance)
            {
                case DisplayUnit.None:
                    return null;
                case DisplayUnit.Custom:
                    return null;
                case DisplayUnit.Hundreds:
                    return ST_BuiltInUnit.hundreds;
                case DisplayUnit.Thousands:
                    return ST_BuiltInUnit.thousands;
                case DisplayUnit.TenThousands:
                    return ST_BuiltInUnit.tenThousands;
                case DisplayUnit.HundredThousands:
                    return ST_BuiltInUnit.hundredThousands;
                case DisplayUnit.Millions:
                    return ST_BuiltInUnit.millions;
                case DisplayUnit.TenMillions:
                    return ST_BuiltInUnit.tenMillions;
                case DisplayUnit.HundredMillions:
                    return ST_BuiltInUnit.hundredMillions;
                case DisplayUnit.ThousandMillions:
                    return ST_BuiltInUnit.billions;
                case DisplayUnit.MillionMillions:
                    return ST_BuiltInUnit.trillions;
            }

            return null;
        }

        /// <summary>
        /// Chart types listed here are stacked or 100% stacked. Every other type, including
        /// clustered and non-stacked ones, falls to standard.
        /// </summary>
        public static ST_Grouping To_ST_Grouping(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.ColumnStacked:
                case ChartType.Column3DStacked:
                case ChartType.BarStacked:
                case ChartType.Bar3DStacked:
                case ChartType.LineStacked:
                case ChartType.LineMarkersStacked:
                case ChartType.AreaStacked:
                case ChartType.Area3DStacked:
                case ChartType.CylinderColStacked:
                case ChartType.CylinderBarStacked:
                case ChartType.ConeColStacked:
                case ChartType.ConeBarStacked:
                case ChartType.PyramidColStacked:
                case ChartType.PyramidBarStacked:
                    return ST_Grouping.stacked;
                case ChartType.ColumnStacked100:
                case ChartType.Column3DStacked100:
                case ChartType.BarStacked100:
                case ChartType.Bar3DStacked100:
                case ChartType.LineStacked100:
                case ChartType.LineMarkersStacked100:
                case ChartType.AreaStacked100:
                case ChartType.Area3DStacked100:
                case ChartType.CylinderColStacked100:
                case ChartType.CylinderBarStacked100:
                case ChartType.ConeColStacked100:
                case ChartType.ConeBarStacked100:
                case ChartType.PyramidColStacked100:
                case ChartType.PyramidBarStacked100:
                    return ST_Grouping.percentStacked;
                default:
                    return ST_Grouping.standard;
            }
        }

        /// <summary>
        /// RadarMarkers maps to marker and RadarFilled to filled. Radar and any non-radar type keep
        /// standard.
        /// </summary>
        public static CT_RadarStyle To_CT_RadarStyle(ChartType chartType)
        {
            ST_RadarStyle val = ST_RadarStyle.standard;
            switch (chartType)
            {
                case ChartType.Radar:
                    break;
                case ChartType.RadarMarkers:
                    val = ST_RadarStyle.marker;
                    break;
                case ChartType.RadarFilled:
                    val = ST_RadarStyle.filled;
                    break;
            }

            return new CT_RadarStyle { Val = val };
        }

        public static CT_RadarStyle To_CT_RadarStyle(SeriesChartTypeGroup chartTypeGroup)
        {
            // Only the Radar group maps to standard. Every other group value maps to marker.
            ST_RadarStyle val = chartTypeGroup == SeriesChartTypeGroup.Radar ? ST_RadarStyle.standard : ST_RadarStyle.marker;
            return new CT_RadarStyle { Val = val };
        }

        public static CT_ScatterStyle To_CT_ScatterStyle(ChartType chartType)
        {
            ST_ScatterStyle val = ST_ScatterStyle.none;
            switch (chartType)
            {
                // Plain XYScatter and XYScatterLines both map to lineMarker. Types not listed map
                // to none.
                case ChartType.XYScatter:
                case ChartType.XYScatterLines:
                    val = ST_ScatterStyle.lineMarker;
                    break;
                case ChartType.XYScatterSmooth:
                    val = ST_ScatterStyle.smoothMarker;
                    break;
                case ChartType.XYScatterSmoothNoMarkers:
                    val = ST_ScatterStyle.smooth;
                    break;
                case ChartType.XYScatterLinesNoMarkers:
                    val = ST_ScatterStyle.line;
                    break;
            }

            return new CT_ScatterStyle { Val = val };
        }

        public static CT_ScatterStyle To_CT_ScatterStyle(SeriesChartTypeGroup chartTypeGroup)
        {
            // Only the straight and smooth scatter groups are mapped. Any other group maps to
            // none.
            ST_ScatterStyle val = ST_ScatterStyle.none;
            switch (chartTypeGroup)
            {
                case SeriesChartTypeGroup.ScatterStraight:
                    val = ST_ScatterStyle.lineMarker;
                    break;
                case SeriesChartTypeGroup.ScatterSmooth:
                    val = ST_ScatterStyle.smoothMarker;
                    break;
            }

            return new CT_ScatterStyle { Val = val };
        }

        /// <summary>
        /// A gridlines element that has no shape properties, or whose shape properties lack line
        /// properties, gives null, because forceCreate is false here.
        /// </summary>
        public static ChartGridLines CreateGridLine(CT_ChartLines value, GridLineType gridLineType, IChartObject owner)
        {
            if (value == null)
                return null;
            var spPr = value.SpPr;
            return CreateGridLine(spPr, gridLineType, owner, false);
        }

        /// <summary>
        /// With forceCreate set, gridlines are created even without line properties, set up only
        /// from owner and type. Otherwise, missing spPr or ln gives null.
        /// </summary>
        public static ChartGridLines CreateGridLine(CT_ShapeProperties_DML spPr, GridLineType gridLineType, IChartObject owner, bool forceCreate = false)
        {
            if (spPr == null && !forceCreate)
                return null;

            var ln = spPr == null ? null : spPr.Ln;
            if (ln == null && !forceCreate)
                return null;

            ChartGridLines retVal = new ChartGridLines(owner);
            // Initialize runs before InitializeFrom, so the line properties are applied on top of
            // the owner and type setup.
            retVal.Initialize(owner, gridLineType);
            if (ln != null)
                retVal.InitializeFrom(ln);

            return retVal;
        }

        /// <summary>
        /// Returns null without line properties. The tick lines are created with a null owner.
        /// </summary>
        public static ChartTickLines CreateTickLine(CT_LineProperties_DML ln)
        {
            if (ln == null)
                return null;

            ChartTickLines retVal = new ChartTickLines(null);
            retVal.InitializeFrom(ln);
            return retVal;
        }

        #endregion other

        #region ParseData (turn literal data into object that can create chart code)

        /// <summary>
        /// Builds numeric series or x values from a reference: the cached points plus the parsed
        /// formula. Returns null only for a null numRef. An empty formula gives a null formula
        /// object while the cache is still used.
        /// </summary>
        public static SeriesValuesBase ParseNumRef(CT_NumRef numRef, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager, bool isXVal)
        {
            if (numRef == null)
                return null;

            List<object> valuesCollection = null;        // to avoid unnecessary allocaions for empty lists
            string originalFormula = numRef == null ? null : numRef.F;
            CT_NumData numCache = numRef == null ? null : numRef.NumCache;
            // A missing or zero PtCount leaves values null rather than an empty array. Points
            // whose V is missing or fails double.TryParse (invariant culture) are dropped. The array
            // can then be shorter than PtCount, and later values move to earlier positions.
            if (numCache != null && numCache.PtCount != null && numCache.PtCount.Val > 0)
            {
                valuesCollection = new List<object>((int)numCache.PtCount.Val);

                foreach (CT_NumVal numVal in numCache.Pt)
                {
                    double v = 0d;
                    if (numVal.V != null && double.TryParse(numVal.V, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out v))
                        valuesCollection.Add(v);
                }
            }
            // Points go into the array in document order; their Idx values are not read.
            object[] values = valuesCollection == null ? null : valuesCollection.ToArray();

            // The formula is preprocessed and then parsed in A1 mode with the invariant culture.
            // The result is cast to SingleTargetFormula, so the parse must yield that type.
            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref originalFormula);
            SingleTargetFormula f = string.IsNullOrEmpty(originalFormula)
                                               ? null
                                               : (SingleTargetFormula)Formula.Parse(originalFormula, CellReferenceMode.A1, FormulaType.None, sheet.Workbook.CurrentFormat, CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences);
            // isXVal decides the target: numeric XValues for category or x data, SeriesValues
            // otherwise.
            if (isXVal)
                return XValues.DeSerialize(sheet, f, values, null, XValuesDataType.Number);
            return SeriesValues.DeSerialize(sheet, f, values);
        }

        /// <summary>
        /// String counterpart of ParseNumRef, always producing string XValues. A missing or zero
        /// PtCount leaves values null.
        /// </summary>
        public static XValues ParseStrRef(CT_StrRef strRef, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (strRef == null)
                return null;

            List<object> valuesCollection = null;        // to avoid unnecessary allocaions for empty lists
            string originalFormula = strRef == null ? null : strRef.F;
            CT_StrData strData = strRef == null ? null : strRef.StrCache;
            if (strData != null && strData.PtCount != null && strData.PtCount.Val > 0)
            {
                valuesCollection = new List<object>((int)strData.PtCount.Val);

                // Unlike the numeric parse, every point is kept, including points whose V is null.
                // Order follows the document and Idx is not read.
                foreach (CT_StrVal strVal in strData.Pt)
                    valuesCollection.Add(strVal.V);
            }
            object[] values = valuesCollection == null ? null : valuesCollection.ToArray();

            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref originalFormula);
            var f = string.IsNullOrEmpty(originalFormula)
                                               ? null
                                               : (SingleTargetFormula)Formula.Parse(originalFormula, CellReferenceMode.A1, FormulaType.None, sheet.Workbook.CurrentFormat, CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences);
            return XValues.DeSerialize(sheet, f, values, null, XValuesDataType.String);
        }

        /// <summary>
        /// Flattens a multi-level string cache into two parallel arrays: each point's text and the
        /// index of the level it came from. The cache is not gated on PtCount.
        /// </summary>
        public static XValues ParseMultiLvlStrRef(CT_MultiLvlStrRef strRef, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (strRef == null)
                return null;

            string originalFormula = strRef == null ? null : strRef.F;
            object[] values = null;
            int[] indexes = null;
            CT_MultiLvlStrData multiLvlStrCache = strRef == null ? null : strRef.MultiLvlStrCache;
            List<CT_Lvl> lvls = multiLvlStrCache == null ? null : multiLvlStrCache.Lvl;
            if (lvls != null)
            {
                // Example: levels with 3 and 2 points give values of length 5 and indexes
                // [0,0,0,1,1]. A present but empty level list gives empty arrays rather than null.
                var collection = new List<Tuple<object, int>>();
                for (int i = 0; i < lvls.Count; i++)
                {
                    var lvl = lvls[i];
                    for (int j = 0; j < lvl.Pt.Count; j++)
                    {
                        var sv = lvl.Pt[j];
                        var tuple = Tuple.Create((object)sv.V, i);
                        collection.Add(tuple);
                    }
                }

                values = new object[collection.Count];
                indexes = new int[collection.Count];
                for (int i = 0; i < collection.Count; i++)
                {
                    var tuple = collection[i];
                    values[i] = tuple.Item1;
                    indexes[i] = tuple.Item2;
                }
            }

            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref originalFormula);
            var f = string.IsNullOrEmpty(originalFormula)
                                               ? null
                                               : (SingleTargetFormula)Formula.Parse(originalFormula, CellReferenceMode.A1, FormulaType.None, sheet.Workbook.CurrentFormat, CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences);
            return XValues.DeSerialize(sheet, f, values, indexes, XValuesDataType.StringArray);
        }

        /// <summary>
        /// Literal string data with no formula. The values come from the data object's
        /// IProvideXValuesData implementation.
        /// </summary>
        public static XValues ParseStrData(CT_StrData strData, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (strData == null)
                return null;

            IProvideXValuesData provider = strData;
            object[] values = provider.GetValues();

            return XValues.DeSerialize(sheet, null, values, null, XValuesDataType.String);
        }

        /// <summary>
        /// Literal numeric data with no formula. As in ParseNumRef, isXVal picks between XValues
        /// and SeriesValues.
        /// </summary>
        public static SeriesValuesBase ParseNumData(CT_NumData numData, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager, bool isXVal)
        {
            if (numData == null)
                return null;

            IProvideXValuesData provider = numData;
            object[] values = provider.GetValues();

            if (isXVal)
                return XValues.DeSerialize(sheet, null, values, null, XValuesDataType.Number);
            return SeriesValues.DeSerialize(sheet, null, values);
        }

        #endregion Method to deserialize series data

        #region serialize series, series collection

        /// <summary>
        /// Copies the list into a List&lt;ISeries&gt;, which is needed because List&lt;T&gt; is not
        /// covariant. Items keep their order.
        /// </summary>
        public static List<ISeries> ToISeriesList<T>(this List<T> instance)
            where T : ISeries
        {
            var retVal = new System.Collections.Generic.List<ISeries>(instance.Count);
            foreach (var s in instance) retVal.Add(s);
            return retVal;
        }

        /// <summary>
        /// A reference with a non-empty formula wins, and the series name's own V is passed along
        /// with it. Otherwise a non-empty V becomes a literal name. Returns null when neither is
        /// present.
        /// </summary>
        public static SeriesName ToSeriesName(CT_SerTx tx, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (tx == null)
                return null;
            if (tx.StrRef != null)
            {
                string formula = tx.StrRef.F;
                if (!string.IsNullOrEmpty(formula))
                {
                    WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formula);
                    SingleTargetFormula f = (SingleTargetFormula)Formula.Parse(formula, CellReferenceMode.A1, FormulaType.None, sheet.Workbook.CurrentFormat, CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences);
                    return SeriesName.DeSerialize(sheet, f, tx.V);
                }
            }

            if (!string.IsNullOrEmpty(tx.V))
                return SeriesName.DeSerialize(sheet, null, tx.V);
            return null;
        }

        /// <summary>
        /// Always writes a strRef, even when the name has no formula and no cached names.
        /// </summary>
        public static CT_SerTx To_CT_SerTx(SeriesName name, Sheet sheet, WorkbookSaveManagerExcel2007 saveManager)
        {
            if (name == null)
                return null;

            CT_SerTx retVal = new CT_SerTx();

            retVal.StrRef = new CT_StrRef();

            if (name._formula != null)
            {
                string f = saveManager.GetSerializableFormula(name._formula);
                retVal.StrRef.F = f;
            }

            // Example: names ["A","B"] give PtCount 2 and points with Idx 0 "A" and Idx 1 "B". An
            // empty or null names array writes no cache.
            var names = name.GetNames();
            if (names != null && names.Length > 0)
            {
                retVal.StrRef.StrCache = new CT_StrData() 
                { 
                    Pt = new List<CT_StrVal>() , 
                    PtCount = new CT_UnsignedInt()
                    {
                        Val = (uint)names.Length
                    }
                };

                for (int i = 0; i < names.Length; i++)
                    retVal.StrRef.StrCache.Pt.Add(new CT_StrVal() { Idx = (uint)i, V = names[i] });
            }
            return retVal;
        }

        #endregion serialize series, series collection

        #region series markers

        public static bool AllSeriesHaveMarkers(this IChart instance)
        {
            return AllSeriesHaveMarkersHelper(instance, true);
        }

        public static bool AllSeriesHaveNoMarkers(IChart instance)
        {
            return AllSeriesHaveMarkersHelper(instance, false);
        }

        /// <summary>
        /// A series counts as having a marker when its symbol is absent or is anything but none,
        /// and as having no marker when its symbol is none. The test passes only when the chosen
        /// count equals the series count. A null chart gives false, and an empty series list gives
        /// true for both tests.
        /// </summary>
        private static bool AllSeriesHaveMarkersHelper(IChart instance, bool testForMarker)
        {
            if (instance == null)
                return false;

            var seriesList = instance.GetSeries();

            int count = 0,
                noMarkerKindOfMarkercount = 0;

            foreach (var series in seriesList)
            {
                var marker = series.CT_Marker;
                // A series without a marker element stops the scan. Neither count can then reach
                // the total, so both tests return false.
                if (marker == null)
                    break;

                var symbol = marker.Symbol;
                if (symbol != null)
                {
                    if (symbol.Val != ST_MarkerStyle.none)
                        count++;
                    else
                        noMarkerKindOfMarkercount++;
                }
                else
                {
                    count++;
                }
            }

            return testForMarker ? (count == seriesList.Count) : (noMarkerKindOfMarkercount == seriesList.Count);
        }

        /// <summary>
        /// Null means the style is unspecified: the series, its marker or its symbol is missing. An
        /// explicit none is returned as a value.
        /// </summary>
        public static ST_MarkerStyle? GetMarkerStyle(ISeries series)
        {
            CT_Marker_Chart marker = series == null ? null : series.CT_Marker;
            CT_MarkerStyle ms = marker == null ? null : marker.Symbol;
            if (ms == null)
                return null;

            return ms.Val;
        }
        #endregion series markers

        #region misc extensions

        /// <summary>
        /// Copies the set in enumeration order, which HashSet does not define. A null set gives
        /// null.
        /// </summary>
        public static T[] ToArray<T>(HashSet<T> instance)
        {
            if (instance == null)
                return null;

            var retVal = new T[instance.Count];

            int i = 0;
            foreach (T t in instance)
            {
                retVal[i] = t;
                i++;
            }

            return retVal;
        }

        #endregion misc extensions

        #region misc

        /// <summary>
        /// Three-state result: false for an explicit noFill on the series line, true when the line
        /// has another fill, and null when there is no line or no fill information.
        /// </summary>
        public static bool? HasLineFill(EG_SerShared sharedProps)
        {
            bool? retVal = null;
            var spPr = sharedProps == null ? null : sharedProps.SpPr;
            var ln = spPr == null ? null : spPr.Ln;
            var groupFill = ln == null ? null : ln.Group_Fill;
            var noFill = groupFill == null ? null : groupFill.NoFill;
            if (noFill != null)
                retVal = false;
            else
                if (groupFill != null && groupFill.HasFill)
                    retVal = true;
            return retVal;
        }

        public static bool IsExplicitlyNoFill(this EG_SerShared group)
        {
            if (group == null || group.SpPr == null || group.SpPr.Ln == null)
                return false;

            return IsExplicitlyNoFill(group.SpPr.Ln);
        }

        /// <summary>
        /// True only when the line properties carry an explicit noFill element, not when the fill
        /// is just absent.
        /// </summary>
        public static bool IsExplicitlyNoFill(CT_LineProperties_DML ln)
        {
            if (ln == null)
                return false;

            return ln.Group_Fill.NoFill != null;
        }

        /// <summary>
        /// Builds the model legend. A manual layout sets a custom position and size; otherwise
        /// legendPos is used, and Default when that is missing too. Fill, border and text
        /// properties come next, followed by per-series legend entries.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.Legend ToLegend(CT_Legend legend, Infragistics.Documents.Excel.Charts.SeriesCollection seriesCollection, Sheet sheet)
        {
            if (legend == null)
                return null;
            Infragistics.Documents.Excel.Charts.Legend retVal = new Infragistics.Documents.Excel.Charts.Legend();

            // Overlay is assigned only when the element exists, so the Legend default stays
            // otherwise.
            if (legend.Overlay != null)
                retVal.Overlay = legend.Overlay.ValResolved;

            ElementPosition position = ElementPosition.Automatic;
            double left = 0d, top = 0, width = 0, height = 0;
            CT_Layout layout = legend.Layout;
            if (layout != null)
            {
                bool? inner = null;
                // A layout without a manual layout leaves position Automatic, so the check below
                // still reads legendPos.
                ParseLayout(layout, out position, out left, out top, out width, out height, out inner);

                if (position == ElementPosition.Custom)
                {
                    retVal.Position = LegendPosition.Custom;
                    retVal.Left = left;
                    retVal.Top = top;
                    retVal.Width = width;
                    retVal.Height = height;
                }

            }
            if (position == ElementPosition.Automatic)
            {
                ST_LegendPos? pos = legend.LegendPos == null ? null : legend.LegendPos.Val;
                if (pos != null)
                    retVal.Position = pos.Value.ToLegendPosition();
                else
                    retVal.Position = LegendPosition.Default;
            }

            CT_ShapeProperties_DML spPr = legend.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            // Fill comes from the shape fill group; the border is built from the line properties.
            // Either can be absent on its own.
            if (spPr != null)
                retVal.Fill = ToFill(spPr.Group2);

            if (ln != null)
            {
                ChartBorder cb = new ChartBorder(null);
                cb.InitializeFrom(ln, sheet);
                retVal.Border = cb;
            }

            InitializeLegendTextProps(retVal, legend.TxPr, sheet);

            List<CT_LegendEntry> legendEntryList = legend.LegendEntry;
            if (legendEntryList != null)
            {
                // The entry array is sized to the series count. Example: 3 series with entries at
                // Idx 1 and 5 give [default, entry 1, default]. Idx 5 is ignored, and a later
                // duplicate Idx overwrites an earlier one.
                var length = seriesCollection.Count;
                var leList = new LegendEntry[length];
                foreach (var le in legendEntryList)
                {
                    int index = (int)le.Idx.Val;
                    if (index < length)
                    {
                        LegendEntry ile = ToLegendEntry(le, sheet);
                        leList[index] = ile;
                    }
                }
                // check for null and replace them
                for (int i = 0; i < leList.Length; i++)
                    if (leList[i] == null)
                        leList[i] = new LegendEntry(null);
                
                // Reached only when the legend lists entries. Without any, the existing legend
                // entries are not replaced.
                retVal.LegendEntries.ReplaceEntries(leList);
            }
            return retVal;
        }

        /// <summary>
        /// Rotation and text direction come from the body properties. The font and its fill come
        /// from the first paragraph only, taken from its default run properties, or from its
        /// end-of-paragraph properties when those are missing.
        /// </summary>
        public static void InitializeLegendTextProps(Infragistics.Documents.Excel.Charts.Legend igLegend, CT_TextBody_DML txPr, Sheet sheet)
        {
            CT_TextBodyProperties_DML bodyPr = txPr == null ? null : txPr.BodyPr;
            if (bodyPr != null)
            {
                if (bodyPr.Rot != null)
                    igLegend.Rotation = ST_Angle.ToDegrees(bodyPr.Rot.Value);
                if (bodyPr.Vert != null)
                    igLegend.TextDirection = bodyPr.Vert.Value.ToTextDirection();
            }

                var para = txPr == null || txPr.P == null || txPr.P.Count <= 0 ? null : txPr.P[0];
                var pPr = para == null ? null : para.PPr;
                var endParaRPr = para == null ? null : para.EndParaRPr;
                // The as cast gives null for a DefRPr of another type, which also causes the
                // fallback to EndParaRPr.
                var defRPr = pPr == null ? null : pPr.DefRPr as CT_TextCharacterProperties_DML;
                if (defRPr == null)
                    defRPr = endParaRPr;
                if (defRPr != null)
                {
                    // The font is created on the legend and filled in fully by InitializeFont. Its
                    // fill may be null.
                    IWorkbookFont value = igLegend.CreateFont(sheet.Workbook);
                    InitializeFont(value, defRPr);
                    ChartFillBase fill = ToFill(defRPr.Group_Fill);
                    igLegend.DefaultFontFill = fill;
                }
        }

        /// <summary>
        /// Deletes the entry when delete is true, then takes its font and fill from the entry's
        /// text properties. Without text properties the font stays as created and the fill is null.
        /// </summary>
        public static Infragistics.Documents.Excel.Charts.LegendEntry ToLegendEntry(this CT_LegendEntry entry, Sheet sheet)
        {
            LegendEntry retVal = new LegendEntry(null);
            if (entry.Delete != null && entry.Delete.ValResolved)
                retVal.Delete();
            CT_TextBody_DML txPr = entry.Group.TxPr;
            IWorkbookFont wbFont = retVal.CreateFont(sheet.Workbook);
            ChartFillBase fill;
            ToFontAndFill(txPr, sheet, wbFont, out fill);
            retVal.FontFill = fill;
            return retVal;
        }

        /// <summary>
        /// Same first-paragraph lookup as InitializeLegendTextProps. fill is null whenever no run
        /// properties are found.
        /// </summary>
        private static void ToFontAndFill(CT_TextBody_DML txPr, Sheet sheet, IWorkbookFont font, out ChartFillBase fill)
        {
            fill = null;
            if (txPr == null)
                return;
            var para = txPr.P == null || txPr.P.Count <= 0 ? null : txPr.P[0];
            var pPr = para == null ? null : para.PPr;
            var endParaRPr = para == null ? null : para.EndParaRPr;
            var defRPr = pPr == null ? null : pPr.DefRPr as CT_TextCharacterProperties_DML;
            if (defRPr == null)
                defRPr = endParaRPr;
            if (defRPr != null)
            {
                InitializeFont(font, defRPr);
                fill = ToFill(defRPr.Group_Fill);
            }
        }

        /// <summary>
        /// Defaults are Automatic, all sizes 0 and inner null. A manual layout switches to Custom.
        /// Each of x, y, w and h that is missing stays 0, and inner becomes true only for an inner
        /// layout target, otherwise false. A null layout is accepted.
        /// </summary>
        public static void ParseLayout(CT_Layout layout, out ElementPosition position, out double left,
            out double top, out double width, out double height, out bool? inner)
        {
            position = ElementPosition.Automatic;
            height = left = top = width = 0d;
            inner = null;
            var manual = layout == null ? null : layout.ManualLayout;
            if (manual != null)
            {
                inner = manual.LayoutTarget != null && manual.LayoutTarget.Val == ST_LayoutTarget.inner;
                position = ElementPosition.Custom;

                if (manual.X != null)
                    left = manual.X.Val;
                if (manual.Y != null)
                    top = manual.Y.Val;
                if (manual.W != null)
                    width = manual.W.Val;
                if (manual.H != null)
                    height = manual.H.Val;
            }
        }

        /// <summary>
        /// Picks the XML color for a model color, and exactly one out parameter is non-null on
        /// return. A theme color becomes a scheme color. Otherwise a system color that maps to a
        /// known value becomes a system color, and anything else falls back to sRGB.
        /// </summary>
        public static void GetSolidFill(WorkbookColorInfo colorInfo, IWorkbookProvider ws, out CT_SchemeColor_DML schemeClr, out CT_SystemColor sysClr, out CT_SRgbColor_DML srgbClr)
        {
            schemeClr = null;
            srgbClr = null;
            sysClr = null;
            Workbook wb = ws.Workbook;

            CT_SolidColorFillProperties value = new CT_SolidColorFillProperties();
            if (colorInfo.ThemeColorType != null)
            {
                schemeClr = new CT_SchemeColor_DML { Val = colorInfo.ThemeColorType.Value.ToST_SchemeColorVal() };
                // The transform is copied before the tint is set, so the Tint assigned below is
                // the value that remains.
                if (colorInfo.Transform != null)
                    schemeClr.Group.InitializeFrom(colorInfo.Transform);

                var tint = colorInfo.Tint;
                if (tint != null)
                {
                    double v = tint.Value;
                    v = Math.Min(v, 1d);
                    v = Math.Max(v, 0d);
                    // The tint is clamped to [0,1] and then complemented, undoing the flip applied
                    // on reading. Example: 0.3 is written as 0.7, and 1.4 is clamped to 1 and
                    // written as 0.
                    v = 1d - v;       // get complement

                    schemeClr.Group.Tint = new CT_PositiveFixedPercentage() { Value = (ST_PositiveFixedPercentage)ST_Percentage.FromFraction(v) }; 
                }
            }
            else
            {
                // Non-theme colors are resolved against the workbook, so the output holds the
                // concrete RGB value.
                Color rgb = colorInfo.GetResolvedColor(wb);
                ST_SystemColorVal? sysClrVal = null;
                if (colorInfo.IsSystemColor)
                {
                    // If the resolved RGB has no matching system color value, the code falls
                    // through to the sRGB branch.
                    sysClrVal = XlsxUtilities.ToST_SystemColorVal(rgb);
                    if (sysClrVal != null)
                    {
                        sysClr = new CT_SystemColor { Val = sysClrVal.Value };
                        if (colorInfo.Transform != null)
                            sysClr.Group.InitializeFrom(colorInfo.Transform);
                        return;
                    }
                }

                // last ditch: we'll just assume that it really just an rgb
                srgbClr = new CT_SRgbColor_DML { Val = new ST_HexColorRGB(rgb) };
                // A transform is kept on the sRGB color, but a tint is written only for theme
                // colors.
                if (colorInfo.Transform != null)
                    srgbClr.Group.InitializeFrom(colorInfo.Transform);
            }
        }
        #endregion misc
    }
}
