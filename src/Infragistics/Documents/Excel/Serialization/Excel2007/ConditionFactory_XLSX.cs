/*
 * Turns conditional-formatting rules read from an XLSX file into the workbook's condition objects.
 * Create switches on the rule's resolved condition type and hands off to one builder per type.
 * Each builder makes the condition over the rule's regions and copies the shared pivot, priority
 * and stop-if-true settings through SetBaseProps. Highlight-style builders also attach the
 * differential cell format through SetCellFormat. Formula text goes through ParseCfFormula, which
 * reads the new condition's regions, so each builder creates the condition before parsing any
 * formula for it.
 */
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization.Common;
using Infragistics.Documents.OfficeOpenXml.Excel;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Security;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Factory for deserializing CF.
    /// </summary>
    internal static class ConditionFactory_XLSX
    {
        /// <summary>
        /// Returns null for any condition type the switch does not list. It also returns null when
        /// the color-scale builder rejects a rule, so callers must handle a null result.
        /// </summary>
        public static ConditionBase Create( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            ConditionBase condition = null;

            FormatConditionType type = rule.Resolved.ConditionType;

            switch ( type )
            {
                case FormatConditionType.CellValue:
                    condition = CreateOperatorConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.Expression:
                    condition = CreateFormulaConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.ColorScale:
                    condition = CreateColorScaleConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.DataBar:
                    condition = CreateDatabarConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.Rank:
                    condition = CreateRankConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.IconSets:
                    condition = CreateIconSetConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.UniqueValues:
                    condition = CreateUniqueConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.DuplicateValues:
                    condition = CreateDuplicateConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.TextString:
                    condition = CreateTextOperatorConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.Blanks:
                    condition = CreateBlanksConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.TimePeriod:
                    condition = CreateDateTimeConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.Average:
                    condition = CreateAverageConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.NoBlanks:
                    condition = CreateNoBlanksConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.Errors:
                    condition = CreateErrorsConditionalFormat( cfi, rule );
                    break;
                case FormatConditionType.NoErrors:
                    condition = CreateNoErrorsConditionalFormat( cfi, rule );
                    break;
            }

            return condition;
        }

        private static OperatorConditionalFormat CreateOperatorConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            // The operator is read through Value, so the resolved rule must carry an operator; on
            // an empty nullable this throws InvalidOperationException.
            OperatorConditionalFormat toReturn = new OperatorConditionalFormat( rule.Regions, rule.Resolved.Operator.Value );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            CellReferenceMode mode = cfi.CellReferenceMode;

            // Formulas[0] becomes the first operand and Formulas[1], if present, the second. For
            // example, a rule with formulas "1" and "10" sets both operands, while a rule with
            // just "1" sets only Operand1Internal. A missing or empty formula leaves its operand
            // unset.
            if ( rule.Formulas.Count > 0 )
            {
                string formulaOne = rule.Formulas[ 0 ];
                string formulaTwo = rule.Formulas.Count > 1 ? rule.Formulas[ 1 ] : null;

                if ( !String.IsNullOrEmpty( formulaOne ) )
                    toReturn.Operand1Internal = ParseCfFormula( formulaOne, cfi, toReturn );
                if ( !String.IsNullOrEmpty( formulaTwo ) )
                    toReturn.Operand2Internal = ParseCfFormula( formulaTwo, cfi, toReturn );
            }

            return toReturn;
        }

        private static FormulaConditionalFormat CreateFormulaConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            // The formula is passed as null here and filled in below, because ParseCfFormula needs
            // the condition's regions and so needs the condition to exist first.
            FormulaConditionalFormat toReturn = new FormulaConditionalFormat( rule.Regions, null );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            CellReferenceMode mode = cfi.CellReferenceMode;
            string formula = rule.Formulas.Count > 0 ? rule.Formulas[ 0 ] : null;

            if ( !String.IsNullOrEmpty( formula ) )
                toReturn.FormulaInternal = ParseCfFormula( formula, cfi, toReturn );

            return toReturn;
        }

        private static RankConditionalFormat CreateRankConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            // Top 10 is only a default. A rank present in the rule replaces the 10, while
            // TopBottom and IsPercent are always overwritten from the rule.
            RankConditionalFormat toReturn = new RankConditionalFormat( rule.Regions, FormatConditionTopBottom.Top, 10 );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            if ( rule.Rank.HasValue )
                toReturn.Rank = (int)rule.Rank.Value;
            toReturn.TopBottom = rule.Bottom ? FormatConditionTopBottom.Bottom : FormatConditionTopBottom.Top;
            toReturn.IsPercent = rule.Percent;

            return toReturn;
        }

        private static AverageConditionalFormat CreateAverageConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            AverageConditionalFormat toReturn = new AverageConditionalFormat( rule.Regions, FormatConditionAboveBelow.AboveAverage );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            // EqualAverage is checked before StdDev. With AboveAverage false, EqualAverage false
            // and StdDev 2, the result is BelowStandardDeviation. With AboveAverage true and
            // EqualAverage true, the result is EqualAboveAverage even if a StdDev is present.
            FormatConditionAboveBelow ab = FormatConditionAboveBelow.AboveAverage;

            if ( rule.AboveAverage )
            {
                if ( rule.EqualAverage )
                    ab = FormatConditionAboveBelow.EqualAboveAverage;
                else
                {
                    if ( rule.StdDev.HasValue )
                        ab = FormatConditionAboveBelow.AboveStandardDeviation;
                    else
                        ab = FormatConditionAboveBelow.AboveAverage;
                }
            }
            else
            {
                if ( rule.EqualAverage )
                    ab = FormatConditionAboveBelow.EqualBelowAverage;
                else
                {
                    if ( rule.StdDev.HasValue )
                        ab = FormatConditionAboveBelow.BelowStandardDeviation;
                    else
                        ab = FormatConditionAboveBelow.BelowAverage;
                }
            }

            toReturn.AboveBelow = ab;

            // The deviation is copied whenever the rule has one, even when an EqualAverage choice
            // above meant it did not pick the AboveBelow value.
            if ( rule.StdDev.HasValue )
                toReturn.NumericStandardDeviation = rule.StdDev.Value;

            return toReturn;
        }

        private static UniqueConditionalFormat CreateUniqueConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            UniqueConditionalFormat toReturn = new UniqueConditionalFormat( rule.Regions );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            return toReturn;
        }

        private static DuplicateConditionalFormat CreateDuplicateConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            DuplicateConditionalFormat toReturn = new DuplicateConditionalFormat( rule.Regions );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            return toReturn;
        }

        private static BlanksConditionalFormat CreateBlanksConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            BlanksConditionalFormat toReturn = new BlanksConditionalFormat( rule.Regions );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            return toReturn;
        }

        private static NoBlanksConditionalFormat CreateNoBlanksConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            NoBlanksConditionalFormat toReturn = new NoBlanksConditionalFormat( rule.Regions );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            return toReturn;
        }

        private static ErrorsConditionalFormat CreateErrorsConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            ErrorsConditionalFormat toReturn = new ErrorsConditionalFormat( rule.Regions );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            return toReturn;
        }

        private static NoErrorsConditionalFormat CreateNoErrorsConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            NoErrorsConditionalFormat toReturn = new NoErrorsConditionalFormat( rule.Regions );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            return toReturn;
        }

        private static TextOperatorConditionalFormat CreateTextOperatorConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            // The null text and Contains operator are placeholders that are replaced right after
            // the base properties are set.
            TextOperatorConditionalFormat toReturn = new TextOperatorConditionalFormat( rule.Regions, null, FormatConditionTextOperator.Contains );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            toReturn.Text = rule.Text;
            // A rule with no resolved text operator falls back to Contains.
            toReturn.TextOperator = rule.Resolved.TextOperator ?? FormatConditionTextOperator.Contains;

            return toReturn;
        }

        private static DateTimeConditionalFormat CreateDateTimeConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            DateTimeConditionalFormat toReturn = new DateTimeConditionalFormat( rule.Regions, FormatConditionTimePeriod.Today );

            SetBaseProps( cfi, rule, toReturn );
            SetCellFormat( cfi, rule, toReturn );

            // Today in the constructor is a placeholder; the operator always comes from the rule's
            // time period.
            toReturn.DateOperator = rule.TimePeriod.ToFormatConditionTimePeriod();

            return toReturn;
        }

        private static ColorScaleConditionalFormat CreateColorScaleConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            // When the parity check fails, no condition is built and Create returns null for this
            // rule.
            if ( !CfRuleInfo.AssertColorValueParity( rule ) )
                return null;

            // Note that it needs to be at least 2 colors, so if != 3 it can only be 2 for this case
            ColorScaleType type = rule.Colors.Count == 3 ? ColorScaleType.ThreeColor : ColorScaleType.TwoColor;

            // Color scales get no SetCellFormat call, so no differential format is attached to
            // them.
            ColorScaleConditionalFormat toReturn = new ColorScaleConditionalFormat( rule.Regions, type );

            SetBaseProps( cfi, rule, toReturn );

            // Only the first formula is read; a missing or empty one leaves FormulaInternal unset.
            string formula = rule.Formulas.Count > 0 ? rule.Formulas[ 0 ] : null;

            if ( !String.IsNullOrEmpty( formula ) )
                toReturn.FormulaInternal = ParseCfFormula( formula, cfi, toReturn );

            Tuple<CfvoWrapper, ColorInfo> minInfo = null;
            Tuple<CfvoWrapper, ColorInfo> midInfo = null;
            Tuple<CfvoWrapper, ColorInfo> maxInfo = null;

            Worksheet ws = cfi.Worksheet;
            Workbook wkbk = ws.Workbook;

            switch ( type )
            {
                case ColorScaleType.TwoColor:

                    // Values and colors are read in parallel by index: 0 is the minimum, the last
                    // index is the maximum and, for three colors, index 1 is the midpoint.
                    minInfo = new Tuple<CfvoWrapper, ColorInfo>( rule.Values[ 0 ], rule.Colors[ 0 ] );
                    maxInfo = new Tuple<CfvoWrapper, ColorInfo>( rule.Values[ 1 ], rule.Colors[ 1 ] );

                    // Initialize the values since they have been resolved
                    toReturn.MinimumThreshold.InternalConditionValue.InitializeFromWrapper( minInfo.Item1, ws );
                    // Colors are converted in the context of cfi, because ToWorkbookColorInfo
                    // takes it as an argument.
                    toReturn.MinimumThreshold.FormatColor = minInfo.Item2.ToWorkbookColorInfo( cfi );

                    toReturn.MaximumThreshold.InternalConditionValue.InitializeFromWrapper( maxInfo.Item1, ws );
                    toReturn.MaximumThreshold.FormatColor = maxInfo.Item2.ToWorkbookColorInfo( cfi );

                    break;
                case ColorScaleType.ThreeColor:

                    minInfo = new Tuple<CfvoWrapper, ColorInfo>( rule.Values[ 0 ], rule.Colors[ 0 ] );
                    midInfo = new Tuple<CfvoWrapper, ColorInfo>( rule.Values[ 1 ], rule.Colors[ 1 ] );
                    maxInfo = new Tuple<CfvoWrapper, ColorInfo>( rule.Values[ 2 ], rule.Colors[ 2 ] );

                    // Initialize the values since they have been resolved
                    toReturn.MinimumThreshold.InternalConditionValue.InitializeFromWrapper( minInfo.Item1, ws );
                    toReturn.MinimumThreshold.FormatColor = minInfo.Item2.ToWorkbookColorInfo( cfi );

                    toReturn.MidpointThreshold.InternalConditionValue.InitializeFromWrapper( midInfo.Item1, ws );
                    toReturn.MidpointThreshold.FormatColor = midInfo.Item2.ToWorkbookColorInfo( cfi );

                    toReturn.MaximumThreshold.InternalConditionValue.InitializeFromWrapper( maxInfo.Item1, ws );
                    toReturn.MaximumThreshold.FormatColor = maxInfo.Item2.ToWorkbookColorInfo( cfi );

                    break;
            }

            return toReturn;
        }

        private static IconSetConditionalFormat CreateIconSetConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            // The wrapper gathers the icon-set settings. Its type, percentile, reverse and
            // show-value settings are read below through Value.
            IconSetWrapper wrapper = IconSetWrapper.Resolve( rule );

            FormatConditionIconSet iconSet = Utilities.ToFormatConditionIconSet(wrapper.Type.Value);

            IconSetConditionalFormat toReturn = new IconSetConditionalFormat( rule.Regions, iconSet );

            SetBaseProps( cfi, rule, toReturn );

            // ResolveFormula prefers the first formula of an attached X14 rule over the base
            // rule's own first formula.
            string formula = ResolveFormula( rule );

            if ( !String.IsNullOrEmpty( formula ) )
                toReturn.FormulaInternal = ParseCfFormula( formula, cfi, toReturn );

            toReturn.IsPercentile = wrapper.Percentile.Value;
            toReturn.IsReverseOrder = wrapper.Reverse.Value;
            toReturn.ShowValue = wrapper.ShowValue.Value;

            // Criteria are filled in last, after the condition has been created with the resolved
            // icon set.
            wrapper.ResolveIconCriteriaCollection( rule, toReturn );

            return toReturn;
        }

        private static DataBarConditionalFormat CreateDatabarConditionalFormat( ConditionalFormatInfo cfi, CfRuleInfo rule )
        {
            DataBarConditionalFormat toReturn = new DataBarConditionalFormat( rule.Regions );

            SetBaseProps( cfi, rule, toReturn );

            string formula = ResolveFormula( rule );

            if ( !String.IsNullOrEmpty( formula ) )
                toReturn.FormulaInternal = ParseCfFormula( formula, cfi, toReturn );

            // Prioritize the X14 values
            CfRuleInfo info = rule.X14Rule ?? (rule.IsX14 ? rule : null);

            // X14 values are used only when there are exactly two of them. For example, an X14
            // rule with three values falls back to rule.Values.
            List<CfvoWrapper> databarValues = info != null && info.Values.Count == 2 ? info.Values : rule.Values;

            // Values must be 2 no need for an assert!
            toReturn.MinPoint.InitializeFromWrapper( databarValues[ 0 ], cfi.Worksheet );
            toReturn.MaxPoint.InitializeFromWrapper( databarValues[ 1 ], cfi.Worksheet );

            // Each color below is assigned only when the wrapper has one, so the constructor's
            // default stays for any color the file leaves out.
            DatabarWrapper wrapper = DatabarWrapper.Resolve( rule );

            if ( wrapper.FillColor != null )
                toReturn.BarColor = wrapper.FillColor.ToWorkbookColorInfo( cfi );
            if ( wrapper.BorderColor != null )
                toReturn.BarBorderColor = wrapper.BorderColor.ToWorkbookColorInfo( cfi );
            if ( wrapper.NegativeBorderColor != null )
                toReturn.NegativeBarFormat.BarBorderColor = wrapper.NegativeBorderColor.ToWorkbookColorInfo( cfi );
            if ( wrapper.NegativeFillColor != null )
                toReturn.NegativeBarFormat.BarColor = wrapper.NegativeFillColor.ToWorkbookColorInfo( cfi );
            if ( wrapper.AxisColor != null )
                toReturn.AxisColor = wrapper.AxisColor.ToWorkbookColorInfo( cfi );

            // These are converted from the wrapper's raw settings into the data bar's own
            // enumerations through extension methods.
            toReturn.BarFillType = wrapper.HasGradient.Value.ToDataBarFillType();
            toReturn.NegativeBarFormat.BarColorType = wrapper.NegativeBarColorSameAsPositive.Value ? DataBarNegativeBarColorType.SameAsPositive : DataBarNegativeBarColorType.Color;
            toReturn.NegativeBarFormat.BarBorderColorType = wrapper.NegativeBarBorderColorSameAsPositive.Value ? DataBarNegativeBarColorType.SameAsPositive : DataBarNegativeBarColorType.Color;
            toReturn.Direction = wrapper.Direction.Value.ToDataBarDirection();
            toReturn.AxisPosition = wrapper.AxisPosition.Value.ToDataBarAxisPosition();

            // The min and max bar lengths are truncated to int when stored as fill percentages.
            toReturn.FillPercentMin = (int)wrapper.MinLength.Value;
            toReturn.FillPercentMax = (int)wrapper.MaxLength.Value;

            toReturn.ShowValue = wrapper.ShowValue.Value;
            toReturn.ShowBorder = wrapper.HasBorder.Value;

            // This must run after the wrapper settings above, because it overrides the axis
            // position and negative bar color type those lines set.
            if ( info == null ) // 2010 shape
            {
                toReturn.AxisPosition = DataBarAxisPosition.None;
                toReturn.NegativeBarFormat.BarColorType = DataBarNegativeBarColorType.SameAsPositive;
            }

            return toReturn;
        }

        /// <summary>
        /// Every builder calls this. Priority and stop-if-true come from the rule's resolved values
        /// rather than its raw attributes.
        /// </summary>
        private static void SetBaseProps( ConditionalFormatInfo cfi, CfRuleInfo rule, ConditionBase condition )
        {
            condition.IsPivotTable = cfi.IsPivotTable;
            condition.Priority = rule.PriorityResolved;
            condition.StopIfTrue = rule.StopIfTrueResolved;
        }

        /// <summary>
        /// Only the highlight-style builders call this; color scales, icon sets and data bars skip
        /// it.
        /// </summary>
        private static void SetCellFormat( ConditionalFormatInfo cfi, CfRuleInfo rule, ConditionalFormatBase condition )
        {
            // DxfId is an index into the differential formats the load manager has already read. A
            // rule without one leaves CellFormatData null.
            condition.CellFormatData = rule.DxfId.HasValue ? cfi.LoadManager.Dxfs[ (int)rule.DxfId.Value ] : null;
        }

        /// <summary>
        /// Public so other code can parse a conditional-format formula the same way. The condition
        /// passed in must already have at least one region.
        /// </summary>
        public static SingleTargetFormula ParseCfFormula( string formula, ConditionalFormatInfo cfi, ConditionBase condition )
        {
            // Always use A1 mode for CF formulas
            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula( ref formula );

            // The first region supplies the worksheet, and through it the workbook the formula is
            // parsed against.
            WorksheetRegion firstRegion = condition.Regions[ 0 ];
            // The row and column of this cell are passed to the parser as the formula's origin, so
            // relative references in the text are read relative to it.
            WorksheetCellAddress upperLeft = condition.GetUpperLeftCell( );

            // External references resolve against the load manager's ordered list, so that list
            // must be filled before any formula is parsed.
            return ConditionBase.ParseSingleTargetFormula( formula, firstRegion.Worksheet.Workbook, CellReferenceMode.A1, FormulaType.CF, upperLeft.RowIndex, upperLeft.ColumnIndex, cfi.LoadManager.OrderedExternalReferences );
        }

        /// <summary>
        /// Returns the specified formula string with an equal sign prepended.
        /// </summary>
        /// <param name="formula">The formula string.</param>
        /// <returns>The formula string with an equals prepended.</returns>
        public static string PrependEqualsSign( string formula )
        {
            // Delegates to FormulaConditionalFormat so both places use the same prefixing rule.
            return FormulaConditionalFormat.PrependEqualsSign( formula );
        }

        /// <summary>
        /// The X14 formula wins only when the X14 rule has at least one formula. For example, an
        /// X14 rule with no formulas falls back to rule.Formulas[0]. The method returns null when
        /// neither rule has any formula.
        /// </summary>
        private static string ResolveFormula( CfRuleInfo rule )
        {
            if ( rule.X14Rule != null && rule.X14Rule.Formulas.Count > 0 )
                return rule.X14Rule.Formulas[ 0 ];
            else if ( rule.Formulas.Count > 0 )
                return rule.Formulas[ 0 ];
            return null;
        }
    }
}
