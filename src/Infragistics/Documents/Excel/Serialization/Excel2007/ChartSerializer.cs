/*
 * Converts a chart axis or a wall from the chart object model into DrawingML chart elements for
 * xlsx output. AddAxisElement picks the element kind from the axis type and appends it to the plot
 * area's axis list. It then fills the properties shared by all axis kinds through the element's
 * shared group. Finally it hands off to the category, date or value initializer for kind-specific
 * settings; series axes get only the shared part. To_CT_Surface separately builds a surface
 * element from a wall's fill, border and thickness.
 */
using System;

using Infragistics.Documents.Excel.Charts;

using XLSX = Infragistics.Documents.Excel.Serialization.XLSX;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using DMLChart = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Excel;


namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartSerializer
    {
        /// <summary>
        /// Creates one axis element and adds it to plotArea.Axes; for an axis type outside the
        /// three handled ones nothing is added. The cross axis, if any, supplies the crossing point
        /// and the cross-between setting.
        /// </summary>
        private static void AddAxisElement(WorksheetChart igChart, DMLChart.CT_PlotArea plotArea, Infragistics.Documents.Excel.Charts.Axis igAxis, AxisCollection axes)
        {
            Sheet sheet = igChart.Sheet;
            AxisType axisType = igAxis.Type;

            //Set the axis shared object first, we will fill in data specific to the chart type as we go
            DMLChart.EG_AxShared axShared = null;

            #region Chart Element to Create
            // AxisType to DML Chart Element
            // =============================
            //  Category - Category - DMLChart.CT_CatAx
            //  Value - Value - DMLChart.CT_ValAx
            //  Series - Series - DMLChart.CT_SerAx
            //  Category - TimeScale - DMLChart.CT_DateAx
            #endregion //Chart Element to Create

            DMLChart.CT_CatAx catAx = null;
            DMLChart.CT_DateAx dateAx = null;
            DMLChart.CT_ValAx valueAx = null;
            DMLChart.CT_SerAx serAx = null;

            // Resolved once and reused: it decides CrossBetween on value axes and the CrossAx,
            // Crosses and CrossesAt values below.
            Infragistics.Documents.Excel.Charts.Axis crossAxis = igAxis.CrossAxisResolved;

            switch(axisType)
            {
                case AxisType.Category:
                    CategoryType categoryType = igAxis.CategoryType;
                    // A time-scale category axis becomes a date axis; every other category type
                    // becomes a plain category axis.
                    if (categoryType == CategoryType.TimeScale)
                    {
                        dateAx = new DMLChart.CT_DateAx();
                        plotArea.Axes.Add(dateAx);
                        axShared = dateAx.Group;
                    }
                    else
                    {
                        catAx = new DMLChart.CT_CatAx();
                        plotArea.Axes.Add(catAx);
                        axShared = catAx.Group;
                    }
                    break;

                case AxisType.Value:
                    // CrossBetween is between when the cross axis places its axis between
                    // categories, and midCat otherwise, including when there is no cross axis.
                    valueAx = new DMLChart.CT_ValAx();
                    //CrossBetween - Value only
                    valueAx.CrossBetween = new DMLChart.CT_CrossBetween() { Val = (crossAxis != null && crossAxis.AxisBetweenCategories ? DMLChart.ST_CrossBetween.between : DMLChart.ST_CrossBetween.midCat) };
                    plotArea.Axes.Add(valueAx);
                    axShared = valueAx.Group;
                    break;

                case AxisType.SeriesAxis:
                    serAx = new DMLChart.CT_SerAx();
                    plotArea.Axes.Add(serAx);
                    axShared = serAx.Group;
                    break;
                // Unknown types leave axShared null, so returning here keeps the shared
                // assignments below from running against nothing.
                default:
                    return;
            }

            //Set axis type common properites that are required
            axShared.AxId = new Serialization.XLSX.CT_UnsignedInt() { Val = (uint)igAxis.AxisID };

            //Crosses
            if (igAxis.Type != AxisType.SeriesAxis)
            {
                // Series axes skip the position; for the others, a position that converts to no
                // ST_AxPos value leaves AxPos unset.
                AxisPosition axisPosition = igChart.GetResolvedAxisPosition(igAxis, true);
                System.Nullable<DMLChart.ST_AxPos> axvalue = DMLChart.DMLChartExtensions.To_ST_AxPos(axisPosition, igAxis);
                if (axvalue.HasValue)
                    axShared.AxPos = new DMLChart.CT_AxPos() { Val = axvalue.Value };
            }

            if (crossAxis != null)
            {
                axShared.CrossAx = new Serialization.XLSX.CT_UnsignedInt() { Val = (uint)crossAxis.AxisID };

                // The crossing comes from the cross axis's setting. A setting that maps to an
                // ST_Crosses value is written as Crosses; otherwise the numeric CrossesAtResolved
                // is written as CrossesAt. If that is also null, neither element appears, so at
                // most one of the two is ever written.
                System.Nullable<DMLChart.ST_Crosses> crosses = DMLChart.DMLChartExtensions.To_ST_Crosses(crossAxis.Crosses);
                if (crosses.HasValue)
                {
                    axShared.Crosses = new DMLChart.CT_Crosses() { Val = crosses.Value };
                }
                else
                {
                    System.Nullable<double> crossesAtResolved = crossAxis.CrossesAtResolved;
                    if (crossesAtResolved.HasValue)
                        axShared.CrossesAt = (Serialization.XLSX.CT_Double)crossesAtResolved.Value;
                }
            }

            //Show Axis / Visible
            axShared.Delete = (Serialization.XLSX.CT_Boolean)(!igAxis.Visible);
            // Gridline elements are built from the axis's major and minor gridline objects, while
            // both tick mark elements are always written.
            axShared.MajorGridlines = To_CT_ChartLines(sheet, igChart, igAxis.MajorGridLines);
            axShared.MinorGridlines = To_CT_ChartLines(sheet, igChart, igAxis.MinorGridLines);
            axShared.MajorTickMark = new DMLChart.CT_TickMark() { Val = DMLChart.DMLChartExtensions.ToTickMark(igAxis.MajorTickMark) };
            axShared.MinorTickMark = new DMLChart.CT_TickMark() { Val = DMLChart.DMLChartExtensions.ToTickMark(igAxis.MinorTickMark) };

            #region Number Format
            // The default number format is General, not linked to source; the tick labels' own
            // format replaces it only when tick labels exist and their format string is non-empty.
            DMLChart.CT_NumFmt_Chart numFmt = new DMLChart.CT_NumFmt_Chart() { FormatCode = "General", SourceLinked = false };
            if (igAxis.TickLabels != null && !String.IsNullOrEmpty(igAxis.TickLabels.NumberFormat))
                numFmt = To_CT_NumFmt(igAxis.TickLabels.NumberFormat, igAxis.TickLabels.NumberFormatLinked, false);
            // Category axes get no number format element; date, value and series axes get the one
            // built above.
            axShared.NumFmt = (catAx == null ? numFmt : null);
            #endregion //Number Format

            #region Default Line With No Fill
            // Baseline shape: no fill with a 0.75 pt line. It stays in place only when there are
            // no tick labels, since tick labels replace the whole SpPr below.
            axShared.SpPr = new Serialization.XLSX.DML.CT_ShapeProperties_DML();
            axShared.SpPr.Group2.NoFill = new Infragistics.Documents.OfficeOpenXml.Core.CT_NoFillProperties();
            axShared.SpPr.Ln = new Serialization.XLSX.DML.CT_LineProperties_DML() { W = null, WidthInEMUs = Utilities.PointsToEMU(0.75) };
            #endregion //Default Line With No Fill

            if (igAxis.TickLabels != null)
            {
                // Replaces the default shape properties with the tick labels' fill, so the default
                // 0.75 pt line is gone unless tick lines set a line again.
                axShared.SpPr = To_CT_ShapeProperties_DML(sheet, igAxis.TickLabels.Fill);
                // Text is clipped horizontally and ellipsized vertically, while rotation and
                // direction come from the tick labels.
                DML.CT_TextBodyProperties_DML textBody = To_CT_TextBodyProperties_DML(sheet, igAxis.TickLabels.Rotation, TextHorizontalOverflow.Clip, TextVerticalOverflow.Ellipsis, igAxis.TickLabels.TextDirection, false, null);
                
                axShared.TxPr = To_CT_TxPr(sheet, textBody, igAxis.TickLabels.Font, null, igAxis.TickLabels.ReadingOrder);
            }

            // Runs after the tick-label block so an explicit tick-line style wins over whatever
            // line the shape properties carried.
            if (igAxis.TickLines != null)
                axShared.SpPr.Ln = To_CT_LineProperties_DML(sheet, igAxis.TickLines, null);

            ////TickLabelPosition
            axShared.TickLblPos = new DMLChart.CT_TickLblPos() { Val = DMLChart.DMLChartExtensions.To_ST_TickLblPos(igAxis.TickLabelPosition) };


            if (igAxis.AxisTitle != null)
            {
                axShared.Title = To_CT_Title(sheet, igAxis.AxisTitle);
            }

            // A fresh Scaling is always written; log base, minimum and maximum are added only when
            // set explicitly.
            axShared.Scaling = new DMLChart.CT_Scaling();
            if (igAxis.ScaleType == ScaleType.Logarithmic)
                axShared.Scaling.LogBase = new DMLChart.CT_LogBase() { Val = igAxis.LogBase };

            // Example: ReversePlotOrder true gives maxMin, so the axis runs from its maximum down
            // to its minimum.
            ST_Orientation orientation = (igAxis.ReversePlotOrder == false ? ST_Orientation.minMax : ST_Orientation.maxMin);
            axShared.Scaling.Orientation = new DMLChart.CT_Orientation() { Val = orientation };

            // Automatic limits are left out so the reader of the file computes them; only fixed
            // limits are written, using their resolved values.
            if (igAxis.MaximumScaleIsAuto == false)
                axShared.Scaling.Max = new Serialization.XLSX.CT_Double() { Val = igAxis.MaximumScaleResolved };
            if (igAxis.MinimumScaleIsAuto == false)
                axShared.Scaling.Min = new Serialization.XLSX.CT_Double() { Val = igAxis.MinimumScaleResolved };

            //Initialize each axis type specific properties
            if (catAx != null)
                InitializeCategoryAxisElement(igChart, plotArea, igAxis, catAx);
            else if (dateAx != null)
                InitializeDateAxisElement(igChart, plotArea, igAxis, dateAx);
            else if (valueAx != null)
                InitializeValueAxisElement(igChart, plotArea, igAxis, valueAx);
        }

        /// <summary>
        /// Sets auto, label alignment and offset for a category axis. The Auto value left on the
        /// element is true only when the category type is AutomaticScale.
        /// </summary>
        private static void InitializeCategoryAxisElement(WorksheetChart igChart, DMLChart.CT_PlotArea plotArea, Infragistics.Documents.Excel.Charts.Axis igAxis, DMLChart.CT_CatAx catAx)
        {
            catAx.Auto = (Serialization.XLSX.CT_Boolean)igAxis.BaseUnitIsAuto;

            if (igAxis.TickLabels != null)
            {
                // Alignment and offset are written only when tick labels exist.
                catAx.LblAlgn = new DMLChart.CT_LblAlgn() { Val = DMLChart.DMLChartExtensions.To_ST_LblAlgn(igAxis.TickLabels.Alignment) };
                catAx.LblOffset = new DMLChart.CT_LblOffset() { Val = (ushort)igAxis.TickLabels.Offset };
            }

            catAx.Auto = new Serialization.XLSX.CT_Boolean(Serialization.XLSX.ElementNamespaceContext.Chart) { Val = igAxis.CategoryType == CategoryType.AutomaticScale};
        }

        /// <summary>
        /// Writes unit steps and display units for a value axis, plus the display unit label when
        /// the axis has one.
        /// </summary>
        private static void InitializeValueAxisElement(WorksheetChart igChart, DMLChart.CT_PlotArea plotArea, Infragistics.Documents.Excel.Charts.Axis igAxis, DMLChart.CT_ValAx valAx)
        {
            Sheet sheet = igChart.Sheet;

            System.Nullable<double> minorUnit;
            System.Nullable<double> majorUnit;
            // Null units write no unit element.
            igAxis.GetMinorMajorUnit(out minorUnit, out majorUnit);

            if (minorUnit.HasValue)
                valAx.MajorUnit = new DMLChart.CT_AxisUnit() { Val = minorUnit.Value };
            //There may not have been a minor unit scale set for this particular axis
            if (majorUnit.HasValue)
                valAx.MinorUnit = new DMLChart.CT_AxisUnit() { Val = majorUnit.Value };

            //Unlike Excel 97, we always serialize out BuiltInUnit with the correct value.  For Excel97 compat, DisplayUnit 
            //must be between hundreds and Trillions, but xlsx allows for hundred or a CustomUnit (also double) if not belonging to the list
            valAx.DispUnits = new DMLChart.CT_DispUnits();
            // None writes an empty DispUnits with neither a built-in nor a custom unit.
            if (igAxis.DisplayUnit == Charts.DisplayUnit.None)
            {
                valAx.DispUnits.BuiltInUnit = null;
                valAx.DispUnits.CustUnit = null;
            }
            else
            {
                // Units with a built-in equivalent are written by name; any other unit falls back
                // to the numeric custom value from DisplayUnitCustom.
                System.Nullable<DMLChart.ST_BuiltInUnit> displayUnit = DMLChart.DMLChartUtils.To_ST_BuiltInUnit(igAxis.DisplayUnit);
                if (displayUnit.HasValue)
                    valAx.DispUnits.BuiltInUnit = new DMLChart.CT_BuiltInUnit() { Val = displayUnit.Value };
                else
                    valAx.DispUnits.CustUnit = (Serialization.XLSX.CT_Double)igAxis.DisplayUnitCustom;
            }

            DisplayUnitLabel displayUnitLabel = igAxis.DisplayUnitLabel;
            if (displayUnitLabel != null)
            {
                valAx.DispUnits.DispUnitsLbl = new DMLChart.CT_DispUnitsLbl();
                //1) Set the Layout, based on ElementPosition (some are very misleading
                valAx.DispUnits.DispUnitsLbl.Layout = To_CT_Layout(sheet, displayUnitLabel.Position, displayUnitLabel.Left, displayUnitLabel.Top, null, null, false, true);
                //2) Set the Chart Lines, which is the border
                valAx.DispUnits.DispUnitsLbl.SpPr = To_CT_ShapeProperties_DML(sheet, displayUnitLabel.Fill, displayUnitLabel.Border);

                //3) Text, Direction, and Alignment
                DML.CT_TextBodyProperties_DML textBody = To_CT_TextBodyProperties_DML(sheet, displayUnitLabel.Rotation, igAxis.DisplayUnitLabel.HorizontalOverflow, igAxis.DisplayUnitLabel.VerticalOverflow, igAxis.DisplayUnitLabel.TextDirection, igAxis.DisplayUnitLabel.WrapText, null);

                // The same text body properties feed both the rich text and the text properties,
                // so the label's rotation, overflow and wrapping apply to both.
                valAx.DispUnits.DispUnitsLbl.Tx = To_CT_Tx(sheet, textBody, igAxis.DisplayUnitLabel.DefaultFont, null, displayUnitLabel.Text, igAxis.DisplayUnitLabel.ReadingOrder, igAxis.DisplayUnitLabel.FormulaInternal);
                valAx.DispUnits.DispUnitsLbl.TxPr = To_CT_TxPr(sheet, textBody, igAxis.DisplayUnitLabel.DefaultFont, null, igAxis.DisplayUnitLabel.ReadingOrder);
            }
        }

        /// <summary>
        /// Writes unit steps and time-unit settings for a date axis; each time unit is written only
        /// when it isn't automatic.
        /// </summary>
        private static void InitializeDateAxisElement(WorksheetChart igChart, DMLChart.CT_PlotArea plotArea, Infragistics.Documents.Excel.Charts.Axis igAxis, DMLChart.CT_DateAx dateAx)
        {
            Sheet sheet = igChart.Sheet;

            System.Nullable<double> minorUnit;
            System.Nullable<double> majorUnit;
            igAxis.GetMinorMajorUnit(out minorUnit, out majorUnit);

            if (minorUnit.HasValue)
                dateAx.MajorUnit = new DMLChart.CT_AxisUnit() { Val = minorUnit.Value };
            //There may not have been a minor unit scale set for this particular axis
            if (majorUnit.HasValue)
                dateAx.MinorUnit = new DMLChart.CT_AxisUnit() { Val = majorUnit.Value };

            // An explicit base unit writes BaseTimeUnit and Auto false. With an automatic base
            // unit only Auto true is written, leaving the base unit to the reader of the file.
            if (igAxis.BaseUnitIsAuto == false)
            {
                dateAx.BaseTimeUnit = new DMLChart.CT_TimeUnit() { Val = DMLChart.DMLChartExtensions.To_ST_TimeUnit(igAxis.BaseUnit) };
                dateAx.Auto = (Serialization.XLSX.CT_Boolean)false;
            }
            else
            {
                dateAx.Auto = (Serialization.XLSX.CT_Boolean)true;
            }

            if (igAxis.MajorUnitIsAuto == false)
                dateAx.MajorTimeUnit = new DMLChart.CT_TimeUnit() { Val = DMLChart.DMLChartExtensions.To_ST_TimeUnit(igAxis.MajorUnitScale) };
            if (igAxis.MinorUnitIsAuto == false)
                dateAx.MinorTimeUnit = new DMLChart.CT_TimeUnit() { Val = DMLChart.DMLChartExtensions.To_ST_TimeUnit(igAxis.MinorUnitScale) };
        }

        /// <summary>
        /// Builds a surface element from a wall's fill, border and thickness; a null wall yields
        /// null so the caller can leave the element out.
        /// </summary>
        private static DMLChart.CT_Surface To_CT_Surface(Sheet sheet, WorksheetChart igChart, Infragistics.Documents.Excel.Charts.Wall wall)
        {
            if (wall == null)
                return null;

            DMLChart.CT_Surface retVal = new DMLChart.CT_Surface()
            {
                SpPr = To_CT_ShapeProperties_DML(sheet, wall.Fill, wall.Border),
                Thickness = (Serialization.XLSX.CT_UnsignedInt)(uint)wall.Thickness
            };
            // Adds an empty 3-D shape setting to the surface's shape properties.
            retVal.SpPr.Sp3d = new DML.CT_Shape3D();

            return retVal;
        }
    }
}
