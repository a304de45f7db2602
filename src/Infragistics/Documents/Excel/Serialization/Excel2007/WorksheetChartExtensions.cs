/*
 * Reads chart parts from a loaded xlsx package into the workbook's WorksheetChart model, in two
 * forms: the classic chartSpace part and the newer chartEx part. The classic path runs inside one
 * Begin/EndInitialize bracket. It fixes the chart type first, then builds the axes into an ID
 * table and creates series from the plot area's sorted chart groups. It then refines the chart
 * type from series properties and finally resolves legend, 3D view, walls, areas and combo groups.
 * The chartEx path follows the same outline, using id-keyed dictionaries for data, axes and
 * series. Smaller overloads fill titles, labels, lines, trendlines and data points, mostly through
 * InitializeChartTextArea and DMLChartUtils.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Stateless extension methods; every call gets the chart object to fill and the parsed XML
    /// element to read, plus the sheet and load manager for formulas, borders and fonts.
    /// </summary>
    internal static class WorksheetChartExtensions
    {
        /// <summary>
        /// Entry point for a classic chart part. Order matters here: the chart type is set before
        /// axes and series because InitializeAxes and InitializeSeries both read igChart.ChartType.
        /// The axes are built before the series so that InitializeSeriesAxisGroup can map each
        /// series' axis IDs through axisIDTable. The series exist before the legend because the
        /// legend is built from the series collection.
        /// </summary>
        public static void InitializeFrom(this WorksheetChart igChart,
                                          CT_ChartSpace chartSpace,
                                          Sheet sheet,
                                          WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook workbook = sheet.Workbook;

            // Paired with EndInitialize in the finally block, so the early return when the plot
            // area is missing still ends initialization.
            igChart.BeginInitialize(sheet);
            try
            {
                CT_Chart chart = chartSpace.Chart;
                // deleteTitle holds the inverse of autoTitleDeleted and defaults to true when that
                // element is absent. It only gates title creation below: with autoTitleDeleted
                // resolved to true, no title is built even if a title element exists.
                Boolean? deleteTitle = chart.AutoTitleDeleted != null
                    ? !chart.AutoTitleDeleted.ValResolved
                    : true;

                CT_PlotArea plotArea = chartSpace.Chart.PlotArea;
                if (plotArea == null)
                    return;

                // With more than one chart group this yields Combo, unless the first group is a
                // stock type. It is assigned before the axes and series are created because their
                // initialization depends on it.
                var chartType = GetChartType(chartSpace);
                igChart.ChartType = chartType;

                if (deleteTitle == true && chart.Title != null)
                {
                    // The title is tied to the chart through Initialize before its properties are
                    // read, so the text-area helpers see an owner.
                    igChart.ChartTitle = new Charts.ChartTitle();
                    igChart.ChartTitle.Initialize(igChart);

                    WorksheetChartExtensions.InitializeFrom(igChart.ChartTitle,
                        chart.Title,
                        chart,
                        null,
                        sheet,
                        loadManager);
                }

                // Map axis IDs to axis and IAxis
                var axisIDTable = new Dictionary<uint, Tuple<Charts.Axis, IAxis>>();

                // Initialize axes
                InitializeAxes(igChart, chartSpace, sheet, loadManager, axisIDTable);

                // Get charts
                List<IChart> charts = GetCharts(plotArea);

                // Get series
                List<ISeries> seriesList = GetSeries(charts);

                // Pairs each created series with the source series it came from;
                // InitializeSeriesAxisGroup later walks it to reach each source series' chart
                // group and axis IDs.
                Dictionary<Charts.Series, ISeries> seriesTable = new Dictionary<Series, ISeries>();

                // Initialize series
                foreach (ISeries series in seriesList)
                {
                    // Series are added in the order of seriesList, which GetSeries sorts with
                    // ISeriesSortComparer, not in chart-group order.
                    Charts.Series igSeries = igChart.SeriesCollection.Add();
                    InitializeSeries(igChart, igSeries, series, chartSpace, sheet, loadManager);
                    seriesTable.Add(igSeries, series);
                }


                // A scatter-with-lines chart is narrowed from what its series hold. If every
                // series has an explicit no-fill line, the chart becomes XYScatter; if every
                // series has marker style none, it becomes XYScatterLinesNoMarkers. Example: three
                // series all with no-fill lines gives noFillCount 3 == Count, so XYScatter. With
                // an empty series list both counts equal zero, so both branches run and the chart
                // ends as XYScatterLinesNoMarkers.
                if (igChart.ChartType == ChartType.XYScatterLines)
                {
                    // check if all the series in the scatter chart are not visible
                    int noFillCount = 0;
                    int markerStyleCount = 0;
                    int markerStyleNoneCount = 0;
                    foreach (ISeries series in seriesList)
                    {
                        if (series.IsExplicitlyNoFill)
                            noFillCount++;

                        // GetMarkerStyle returns null when the series specifies no marker symbol;
                        // such a series is counted in neither marker tally, so it blocks the
                        // no-markers downgrade.
                        ST_MarkerStyle? specifiedMarkerStyle = DMLChartUtils.GetMarkerStyle(series);
                        if (specifiedMarkerStyle.HasValue)
                        {
                            ST_MarkerStyle value = specifiedMarkerStyle.Value;
                            if (value == ST_MarkerStyle.none)
                            {
                                markerStyleNoneCount++;
                            }
                            else
                            {
                                markerStyleCount++;
                            }
                        }
                    }

                    if (noFillCount == seriesList.Count)
                    {
                        igChart.ChartType = ChartType.XYScatter;
                        // Passes both the replaced type and the new type to the series collection,
                        // keeping the series in step with the chart-level change.
                        igChart.SeriesCollection.SetChartType(ChartType.XYScatterLines, igChart.ChartType);
                    }

                    if (markerStyleNoneCount == seriesList.Count)
                    {
                        igChart.ChartType = ChartType.XYScatterLinesNoMarkers;
                        igChart.SeriesCollection.SetChartType(ChartType.XYScatterLines, igChart.ChartType);
                    }
                }

                //Legend
                Legend legend = DMLChartUtils.ToLegend(chartSpace.Chart.Legend, igChart.SeriesCollection, sheet);
                // The legend is converted against the finished series collection. The trendline
                // legend entries that follow depend on the trendlines already attached to each
                // series in InitializeSeries.
                igChart.Legend = legend;

                //Trendline legend entries
                InitializeTrendlineLegendEntries(chartSpace.Chart.Legend, igChart.SeriesCollection, sheet);

                // Each 3D view value is copied only when present, so absent elements leave the
                // chart's own defaults in place.
                CT_View3D view3D = chart.View3D;
                if (view3D != null)
                {
                    //The HPercent can be 0-500, but it is unclear if the "Automatic" which is a value of 100% should set
                    //AutoScaling to true
                    if(view3D.HPercent != null)
                        igChart.AutoScaling = true;

                    //Right angle axes
                    if (view3D.RAngAx != null)
                        igChart.RightAngleAxes = view3D.RAngAx.ValResolved;

                    //Perspective is stored at twice its value, limited to 120
                    if (view3D.Perspective != null)
                    {
                        // Example of the stored value: 60 becomes 30, 31 becomes 15 through
                        // integer division, and 300 becomes 150, which the cap then cuts to 120.
                        int perspective = view3D.Perspective.Val / 2;
                        perspective = Math.Min(perspective, 120);
                        igChart.Perspective = perspective;
                    }

                    // Depth and height percentages are copied without range checks; only
                    // HPercent's presence also switches AutoScaling on above.
                    if (view3D.DepthPercent != null)
                        igChart.DepthPercent = view3D.DepthPercent.Val;

                    if (view3D.HPercent != null)
                        igChart.HeightPercent = view3D.HPercent.Val;

                    //set only if value has been specified
                    if (view3D.RotX != null)
                    {
                        // Only the upper end is capped: 360 becomes 359, while values below 360
                        // pass through unchanged.
                        int rotationX = view3D.RotX.Val;
                        //limit last value since 360% is acutally same as 0 degrees, we'll allow 359
                        rotationX = Math.Min(rotationX, 359);
                        igChart.RotationX = rotationX;
                    }

                    if (view3D.RotY != null)
                    {
                        // Clamped into [-90, 90]: -120 becomes -90, 100 becomes 90, and 15 stays
                        // 15.
                        int rotationY = view3D.RotY.Val;
                        //limit range of values we can use since out-of range values will throw exceptions (e.g. -120)
                        rotationY = Math.Max(rotationY, -90);
                        rotationY = Math.Min(rotationY, 90);

                        igChart.RotationY = rotationY;
                    }
                }

                //Chart back wall
                if (chart.BackWall != null)
                    igChart.BackWall.InitializeFrom(chart.BackWall, WallType.Back, sheet);

                //Chart side wall
                if (chart.SideWall != null)
                    igChart.SideWall.InitializeFrom(chart.SideWall, WallType.Side, sheet);

                //Chart floor
                if (chart.Floor != null)
                    igChart.Floor.InitializeFrom(chart.Floor, WallType.Floor, sheet);

                //Display blanks as
                if (chart.DispBlanksAs != null)
                    igChart.DisplayBlanksAs = chart.DispBlanksAs.Val.ToDisplayBlanksAs();

                // Runs over every chart group, and each property is set only when that group
                // specifies it. With several groups, the last group that gives a value wins
                // because later iterations overwrite earlier ones.
                foreach (IChart igXL in charts)
                {
                    //Gap width and depth
                    CT_GapAmount gapwidth = null;
                    CT_GapAmount gapdepth = null;
                    igXL.GetGap(out gapwidth, out gapdepth);
                    if (gapwidth != null)
                        igChart.GapDepth = gapwidth.Val;
                    if (gapdepth != null)
                        igChart.GapWidth = gapdepth.Val;

                    //set if a value is specified.  otherwise, we'll use whatever default was there from the start
                    int? firstSliceAngle = igXL.GetFirstSliceAngle();
                    int? holeSize = igXL.GetHoleSize();
                    // Slice angle and hole size come only from groups that carry them, such as pie
                    // and doughnut groups; other groups return null and change nothing.
                    if (firstSliceAngle.HasValue) igChart.FirstSliceAngle = firstSliceAngle.Value;
                    if (holeSize.HasValue) igChart.DoughnutHoleSize = holeSize.Value;

                    //Series overlap
                    int? seriesOverlap = igXL.GetOverlap();
                    if (seriesOverlap.HasValue)
                        igChart.SeriesOverlap = seriesOverlap.Value;

                    //Vary by category
                    bool? varyByCategory = igXL.GetVaryColors();
                    if (varyByCategory.HasValue) igChart.VaryColors = varyByCategory.Value;
                }

                

                //Plot visible cells only (Show hidden data)
                if (chart.PlotVisOnly != null)
                    igChart.PlotVisibleOnly = chart.PlotVisOnly.ValResolved;

                //ChartArea
                CT_ShapeProperties_DML spPr = chartSpace.SpPr;
                // The outline is taken from the same shape properties as the fill. The fill is
                // applied whenever spPr exists, and the border only when spPr also has a line
                // element.
                CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
                if (spPr != null)
                    igChart.ChartArea.Fill = DMLChartUtils.ToFill(spPr.Group2);

                if (ln != null)
                {
                    var border = new ChartBorder();
                    border.InitializeFrom(ln, sheet);
                    igChart.ChartArea.Border = border;
                }

                igChart.ChartArea.RoundedCorners = (bool)chartSpace.RoundedCorners;

                //PlotArea
                spPr = plotArea.SpPr;
                // The same fill and border rule as the chart area, applied to the plot area's own
                // shape properties.
                ln = spPr == null ? null : spPr.Ln;
                if (spPr != null)
                    igChart.PlotArea.Fill = DMLChartUtils.ToFill(spPr.Group2);

                if (ln != null)
                {
                    var border = new ChartBorder();
                    border.InitializeFrom(ln ,sheet);
                    igChart.PlotArea.Border = border;
                }

                //SeriesLines
                CT_ChartLines serLines = null;
                // Only the first chart group in GetCharts order that defines series lines is used;
                // the loop stops at the first non-null value.
                foreach (IChart igXL in charts)
                {
                    serLines = igXL.GetSerLines();

                    if (serLines != null)
                        break;
                }
                if (serLines != null)
                {
                    igChart.SeriesLines = new ChartSeriesLines();
                    igChart.SeriesLines.InitializeFrom(serLines, sheet, loadManager);
                }

                //Plot area position
                ElementPosition position = ElementPosition.Automatic;
                // Plot-area position and size change only when a layout element exists. Otherwise
                // the plot area keeps its defaults and the locals stay unused.
                Double x = 0, y = 0, width = 0, height = 0;
                Boolean? targetIsInner;
                CT_Layout layout = plotArea.Layout;
                if (layout != null)
                {
                    DMLChartUtils.ParseLayout(layout, out position, out x, out y, out width, out height, out targetIsInner);
                    igChart.PlotArea.Position = position;
                    igChart.PlotArea.Height = height;
                    igChart.PlotArea.Left = x;  
                    igChart.PlotArea.Top = y;
                    igChart.PlotArea.Width = width;
                }

                //Explosion
                switch (chartType)
                {
                    // Uses chartType as computed before the scatter adjustments above, not the
                    // current igChart.ChartType. If any series has a marker style other than None
                    // (Automatic counts), the chart moves to the marker variant. Example: a Line
                    // chart whose second series has an Automatic marker becomes LineMarkers.
                    // Several qualifying series just set the same value again.
                    case ChartType.Line:
                    case ChartType.LineStacked:
                    case ChartType.LineStacked100:
                    case ChartType.Radar:
                    case ChartType.XYScatterSmoothNoMarkers:
                    case ChartType.XYScatterLinesNoMarkers:
                        foreach (Series igSeries in igChart.SeriesCollection)
                            if (igSeries.MarkerStyle != MarkerStyle.None)
                                switch (chartType)
                                {
                                    case ChartType.Line: igChart.ChartType = ChartType.LineMarkers;
                                        break;
                                    case ChartType.LineStacked: igChart.ChartType = ChartType.LineMarkersStacked;
                                        break;
                                    case ChartType.LineStacked100: igChart.ChartType = ChartType.LineMarkersStacked100;
                                        break;
                                    case ChartType.Radar: igChart.ChartType = ChartType.RadarMarkers;
                                        break;
                                    case ChartType.XYScatterSmoothNoMarkers: igChart.ChartType = ChartType.XYScatterSmooth;
                                        break;
                                    case ChartType.XYScatterLinesNoMarkers: igChart.ChartType = ChartType.XYScatterLines;
                                        break;
                                }
                        break;
                    // The series Explosion read in InitializeSeries is already capped at 400. A
                    // single series with Explosion above zero is enough to turn Pie into
                    // PieExploded, or Doughnut into DoughnutExploded.
                    case ChartType.Pie:
                    case ChartType.Doughnut:
                        foreach (Series igSeries in igChart.SeriesCollection)
                            if (igSeries.Explosion > 0)
                                igChart.ChartType = chartType == ChartType.Doughnut ? ChartType.DoughnutExploded : ChartType.PieExploded;
                        break;
                }

                //Remove secondary value axis if chart type is incompatible
                Boolean hasSecondaryValueAxis = WorksheetChart.SupportsSecondaryValueAxis(igChart.ChartType);
                if (!hasSecondaryValueAxis)
                {
                    Axis secondaryValueAxis = igChart.AxisCollection[AxisType.Value, AxisGroup.Secondary];
                    if (secondaryValueAxis != null )
                        igChart.AxisCollection.Remove(secondaryValueAxis);

                    // When no secondary value axis exists, secondaryValueAxis is null. The
                    // comparison then matches axes whose CrossAxis is null, and they are given the
                    // primary cross axis for their type.
                    foreach (Axis axis in igChart.AxisCollection)
                        if (axis.CrossAxis == secondaryValueAxis)
                            switch(axis.Type)
                            {
                                // Category axes are re-crossed with the primary value axis; value
                                // and series axes with the primary category axis.
                                case AxisType.Category: axis.CrossAxis = igChart.AxisCollection[AxisType.Value, AxisGroup.Primary];
                                    break;
                                case AxisType.Value: 
                                case AxisType.SeriesAxis: axis.CrossAxis = igChart.AxisCollection[AxisType.Category, AxisGroup.Primary];
                                    break;
                            }
                }


                //Stock
                CT_StockChart stockChart = plotArea.StockChart;
                // Drop lines, high-low lines and up/down bars are read only from a stock chart
                // group; the same elements on other groups are not looked at here.
                if (stockChart != null)
                {
                    CT_ChartLines hiLowLines = stockChart.HiLowLines;
                    CT_ChartLines dropLines = stockChart.DropLines;
                    CT_UpDownBars upDownBars = stockChart.UpDownBars;

                    if (dropLines != null)
                    {
                        var igDropLines = new ChartDropLines();
                        igDropLines.InitializeFrom(dropLines, sheet, loadManager);
                        igChart.DropLines = igDropLines;
                    }

                    if (hiLowLines != null)
                    {
                        var igHiLowLines = new ChartHighLowLines();
                        igHiLowLines.InitializeFrom(hiLowLines, sheet, loadManager);
                        igChart.HighLowLines = igHiLowLines;
                    }

                    if (upDownBars != null)
                    {
                        var igUpDownBars = new UpDownBars();
                        igUpDownBars.InitializeFrom(upDownBars, sheet, loadManager);
                        igChart.UpDownBars = igUpDownBars;
                    }
                }

                //Combo charts
                InitializeSeriesAxisGroup(igChart.AxisCollection, axisIDTable, seriesTable);

                // For combo charts, a ComboChartGroup is built for each chart group that specifies
                // a gap depth, first slice angle, hole size or overlap; groups with none of these
                // get no combo group. The axis group comes from the first of the group's axis IDs
                // found in axisIDTable. Groups without axis IDs are numbered in order instead.
                if (igChart.ChartType == ChartType.Combo)
                {
                    Boolean usedSecondaryAxis = false;
                    //Find used secondary axis
                    foreach (IChart c in charts)
                    {
                        // usedSecondaryAxis becomes true as soon as any chart group references an
                        // axis ID whose axis belongs to the primary group. It decides how groups
                        // without axis IDs are assigned below.
                        if (c.AxisIds != null)
                        {
                            foreach (CT_UnsignedInt axId in c.AxisIds)
                            {
                                // The table is scanned for a key equal to the ID rather than
                                // looked up directly; the outer break stops at the first match.
                                foreach (KeyValuePair<uint, Tuple<Charts.Axis, IAxis>> kvp in axisIDTable)
                                {
                                    if (kvp.Key == axId.Val)
                                    {
                                        if (kvp.Value.Item1.AxisGroup == AxisGroup.Primary)
                                        {
                                            usedSecondaryAxis = true;
                                            break;
                                        }
                                    }
                                }
                                if (usedSecondaryAxis)
                                    break;
                            }
                        }
                    }

                    // Counts only the groups that pass the property test and have no axis IDs.
                    // Example: with usedSecondaryAxis false, the first such group is Primary and
                    // any later one Secondary; with it true, every such group is Secondary.
                    int groupCount = 0;
                    foreach (IChart c in charts)
                    {
                        CT_GapAmount gapwidth = null;
                        CT_GapAmount gapdepth = null;
                        c.GetGap(out gapwidth, out gapdepth);
                        int? firstSliceAngle = c.GetFirstSliceAngle();
                        int? holeSize = c.GetHoleSize();
                        int? overlap = c.GetOverlap();
                        // The second output of GetGap is tested here and later stored as the combo
                        // group's GapWidth, which matches how the chart-level loop above uses the
                        // same value.
                        if (gapdepth != null || firstSliceAngle.HasValue || holeSize.HasValue || overlap.HasValue)
                        {
                            AxisGroup? axisGroup = null;

                            if (c.AxisIds != null)
                            {
                                foreach (CT_UnsignedInt axId in c.AxisIds)
                                {
                                    foreach (KeyValuePair<uint, Tuple<Charts.Axis, IAxis>> kvp in axisIDTable)
                                    {

                                        if (kvp.Key == axId.Val)
                                        {
                                            axisGroup = kvp.Value.Item1.AxisGroup;
                                            break;
                                        }
                                    }
                                    if (axisGroup.HasValue)
                                        break;
                                }
                            }
                            else
                            {
                                groupCount++;
                                axisGroup = !usedSecondaryAxis
                                                ? groupCount == 1 ? AxisGroup.Primary : AxisGroup.Secondary
                                                : AxisGroup.Secondary;
                            }

                            List<ISeries> colSeries = c.GetSeries();

                            // Only the first series of the group decides the group's effective
                            // chart type; a group with no series gets no combo group even if it
                            // has the properties.
                            ISeries iSeries = colSeries.Count > 0 ? colSeries[0] : null;

                            if (axisGroup != null && iSeries != null)
                            {
                                ChartType effectiveChartType = c.GetChartType(chartSpace, iSeries);
                                // Types that IsValidForComboChart rejects are skipped, so their
                                // gap and overlap values are dropped silently.
                                if (WorksheetChart.IsValidForComboChart(effectiveChartType))
                                {
                                    ComboChartGroup comboGroup = igChart.AddComboChartGroup(effectiveChartType, (AxisGroup)axisGroup);
                                    if (gapdepth != null)
                                        comboGroup.GapWidth = gapdepth.Val;
                                    if (firstSliceAngle.HasValue)
                                        comboGroup.FirstSliceAngle = firstSliceAngle.Value;
                                    if (overlap.HasValue)
                                        comboGroup.SeriesOverlap = overlap.Value;
                                    if (holeSize.HasValue)
                                        comboGroup.DoughnutHoleSize = holeSize.Value;
                                }
                            }
                        }
                    }
                }
                }
                finally
                {
                    // Runs on every exit path, including the early return for a missing plot area
                    // and any exception from the steps above.
                    igChart.EndInitialize();
                }
        }

        /// <summary>
        /// Fills a back wall, side wall or floor. A null surface is a no-op. Thickness is cast to
        /// Int32, fill comes from the surface's shape properties, and the border only from its line
        /// element.
        /// </summary>
        public static void InitializeFrom(this Wall instance,
                                          CT_Surface surface, 
                                          WallType wallType,
                                          Sheet sheet)
        {
            if (surface == null)
                return;

            if (surface.Thickness != null)
                instance.Thickness = (Int32)surface.Thickness.Val;

            CT_ShapeProperties_DML spPr = surface.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            if (spPr != null)
                instance.Fill = DMLChartUtils.ToFill(spPr.Group2);

            if (ln != null)
            {
                var border = new ChartBorder(null);
                border.InitializeFrom(ln, sheet);
                instance.Border = border;
            }
        }

        /// <summary>
        /// Builds a title from a classic title element. Shape, text, text properties and layout are
        /// handled by InitializeChartTextArea, which covers text from a cell reference as well as
        /// rich text.
        /// </summary>
        public static void InitializeFrom(this Charts.ChartTitle igTitle,
                                          CT_Title title,
                                          CT_Chart chart,
                                          IAxis axis,
                                          Sheet sheet,
                                          WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_ShapeProperties_DML spPr = title.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;

            InitializeChartTextArea(igTitle,
                                    spPr,
                                    ln,
                                    title.Tx,
                                    title.TxPr,
                                    title.Layout,
                                    sheet,
                                    loadManager);

            // Overlay is only ever switched on; an absent or false overlay leaves the title's
            // current value.
            if (title.Overlay != null && title.Overlay.ValResolved)
                igTitle.Overlay = true;
        }

        /// <summary>
        /// A null label leaves the display-unit label untouched; otherwise the element's parts are
        /// passed to the overload below.
        /// </summary>
        public static void InitializeFrom(this Charts.DisplayUnitLabel igLabel,
                                          CT_DispUnitsLbl label,
                                          Sheet sheet,
                                          WorkbookLoadManagerExcel2007 loadManager)
        {
            if (label == null)
                return;

            igLabel.InitializeFrom(label.SpPr,label.Tx,label.TxPr,label.Layout, sheet, loadManager);
        }

        /// <summary>
        /// The outline is derived from spPr here so that callers with only shape properties can
        /// share InitializeChartTextArea.
        /// </summary>
        public static void InitializeFrom(this Charts.DisplayUnitLabel igLabel,
                                          CT_ShapeProperties_DML spPr,
                                          CT_Tx tx,
                                          CT_TextBody_DML txPr,
                                          CT_Layout layout,
                                          Sheet sheet, 
                                          WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;

            InitializeChartTextArea(igLabel, spPr, ln, tx, txPr, layout, sheet, loadManager);
        }

        /// <summary>
        /// The explicit cast to ChartLineBase makes the call bind to the ChartLineBase overload.
        /// Without it, extension method resolution would pick this more specific overload again and
        /// recurse without end.
        /// </summary>
        public static void InitializeFrom(
            this Charts.ChartSeriesLines igSerLines, 
            CT_ChartLines chartLines,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            var lineBase = (ChartLineBase)igSerLines;
            lineBase.InitializeFrom(chartLines, sheet, loadManager);
        }

        /// <summary>
        /// Fills a trendline with defaults for absent elements: Linear type, Backward and Forward
        /// 0, Intercept null, Order 2 and Period 2. Example: a polynomial trendline with no order
        /// element becomes order 2.
        /// </summary>
        public static void InitializeFrom(this Charts.Trendline instance, CT_Trendline trendline, Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            var type = TrendlineType.Linear;
            if (trendline.TrendlineType != null)
                type = trendline.TrendlineType.Val.To_TrendlineType();
            instance.TrendlineType = type;  

            instance.Backward = (trendline.Backward == null) ? 0 : trendline.Backward.Val;
            instance.Forward = (trendline.Forward == null) ? 0 : trendline.Forward.Val;
            instance.Intercept = (trendline.Intercept == null) ? null : trendline.Intercept.Val;
            // The numeric order is cast directly to the enum, so the file's value must line up
            // with its members.
            instance.Order = (TrendlinePolynomialOrder)(trendline.Order == null ? 2 : trendline.Order.Val);
            instance.Period = trendline.Period == null ? 2 : trendline.Period.Val;

            instance.Name = trendline.Name;

            CT_ShapeProperties_DML spPr = trendline.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            if (ln != null)
            {
                instance.Line = new TrendlineLine();
                instance.Line.InitializeFrom(ln, sheet);
            }

            // Label is set explicitly to null when the element has no label, so a previously
            // assigned label does not survive.
            TrendlineLabel label = null;
            CT_TrendlineLbl trendlineLbl = trendline.TrendlineLbl;
            if (trendlineLbl != null)
            {
                label = new TrendlineLabel();
                // The whole trendline is passed, not just the label element, because the label
                // also needs DispEq and DispRSqr from the trendline itself.
                label.InitializeFrom(trendline, sheet, loadManager);
            }
            instance.Label = label;
        }

        /// <summary>
        /// Fills a trendline label from the trendline's label element. A null trendline or a
        /// missing label element makes this a no-op.
        /// </summary>
        public static void InitializeFrom(this Charts.TrendlineLabel instance, CT_Trendline trendline, Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_TrendlineLbl obj = (trendline == null) ? null : trendline.TrendlineLbl;
            if (obj == null) return;

            CT_ShapeProperties_DML spPr = obj.SpPr;
            CT_LineProperties_DML ln = (spPr == null) ? null : spPr.Ln;

            CT_Tx tx = obj.Tx;
            CT_TextBody_DML txPr = obj.TxPr;
            InitializeChartTextArea(instance, spPr, ln, obj.Tx, obj.TxPr, obj.Layout, sheet, loadManager);

            String formatCode; Boolean isLinked;
            // The number format is applied only when a NumFmt element exists; From_CT_NumFmt also
            // returns false for null.
            if (obj.NumFmt != null && From_CT_NumFmt(obj.NumFmt, out formatCode, out isLinked))
            {
                instance.NumberFormat = formatCode;
                instance.NumberFormatLinked = isLinked;
            }

            // These flags live on the trendline element, not on its label element.
            instance.DisplayEquation = trendline.DispEq;
            instance.DisplayRSquared = trendline.DispRSqr;
        }


        /// <summary>
        /// Fills one point's data label. Shared properties come first, then the deletion flag and
        /// layout. Position comes from the main layout, size from the extension layout. A manual
        /// layout forces LabelPosition to Custom, overriding any DLblPos set by the shared
        /// properties.
        /// </summary>
        public static void InitializeFrom(this Charts.DataLabel instance, CT_DLbl label,
            CT_Extension_DataLabels extDL, Sheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            instance.InitializeFrom(label.Group.Group, label.Group.Tx, extDL, ws, loadManager);

            // The delete flag is cast straight to Boolean; the label's text and formatting are
            // still filled in above even when it is marked deleted.
            instance.IsDeleted = (Boolean)label.Delete;

            CT_Layout layout = label.Group.Layout;
            CT_Layout extLayout = extDL == null ? null : extDL.Layout;

            if (layout != null)
            {
                ElementPosition position;
                Double x, y, width, height;
                Boolean? targetIsInner;
                DMLChartUtils.ParseLayout(layout, out position, out x, out y, out width, out height, out targetIsInner);
                instance.Left = x;
                instance.Top = y;
                // This check must follow the shared-property call, because that call sets
                // LabelPosition from DLblPos and this one overrides it.
                if (layout.ManualLayout != null)
                {
                    instance.LabelPosition = DataLabelPosition.Custom;
                }
            }

            // Only width and height are taken from the extension layout; its position and left/top
            // values are ignored.
            if (extLayout != null)
            {
                ElementPosition position;
                Double x, y, width, height;
                Boolean? targetIsInner;
                DMLChartUtils.ParseLayout(extLayout, out position, out x, out y, out width, out height, out targetIsInner);
                instance.Width = width;
                instance.Height = height;
            }
        }

        /// <summary>
        /// Used for the series-wide label collection. It passes a null tx, so ShouldDeserialize
        /// fails and any text is cleared; collection-level labels carry no text of their own.
        /// </summary>
        public static void InitializeFrom(this Charts.DataLabel instance, CT_DLbls label,
            CT_Extension_DataLabels extDL, Sheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            instance.InitializeFrom(label.Group.Group, null, extDL, ws, loadManager);
        }

        /// <summary>
        /// Shared label properties. Each Show flag goes through ToExcelDefaultableBoolean,
        /// ShowRange comes only from the extension block, and position is set only when DLblPos is
        /// present.
        /// </summary>
        public static void InitializeFrom(this DataLabel instance, EG_DLblShared sharedProps, CT_Tx tx,
            CT_Extension_DataLabels extDL, Sheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_Boolean showDataLabelsRange = (extDL == null) ? null : extDL.ShowDataLabelsRange;

            instance.ShowBubbleSize = sharedProps.ShowBubbleSize.ToExcelDefaultableBoolean();
            instance.ShowCategoryName = sharedProps.ShowCatName.ToExcelDefaultableBoolean();
            instance.ShowLegendKey = sharedProps.ShowLegendKey.ToExcelDefaultableBoolean();
            instance.ShowPercentage = sharedProps.ShowPercent.ToExcelDefaultableBoolean();
            instance.ShowRange = !showDataLabelsRange ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True;
            instance.ShowSeriesName = sharedProps.ShowSerName.ToExcelDefaultableBoolean();
            instance.ShowValue = sharedProps.ShowVal.ToExcelDefaultableBoolean();

            if (sharedProps.DLblPos != null)
                instance.LabelPosition = sharedProps.DLblPos.Val.ToDataLabelPosition();

            // The separator is copied as it stands, including null when the file has none.
            instance.Separator = sharedProps.Separator;

            String numberFormat; Boolean isLinked;
            // The format and link flag are left unchanged when the shared properties have no
            // NumFmt.
            if (From_CT_NumFmt(sharedProps.NumFmt, out numberFormat, out isLinked))
            {
                instance.NumberFormat = numberFormat;
                instance.NumberFormatLinked = isLinked;
            }

            //Shape
            CT_ShapeProperties_DML spPr = sharedProps.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;

            // No layout is passed here; the CT_DLbl overload applies its layout itself afterwards.
            InitializeChartTextArea(instance, spPr, ln, tx,  sharedProps.TxPr, null,ws, loadManager);

            // Text set by InitializeChartTextArea is kept only when the rich text has at least one
            // non-empty plain run and no field runs; otherwise it is cleared.
            if (!ShouldDeserialize(tx))
                instance.Text = null;
        }

        /// <summary>
        /// Fills a point from a classic dPt element; a null dPt leaves the point unchanged. Fill
        /// comes from the fill group and the border from the line.
        /// </summary>
        public static void InitializeFrom(this DataPoint instance, 
                                          Series igSeries,
                                          CT_DPt dPt, 
                                          Sheet ws, 
                                          WorkbookLoadManagerExcel2007 loadManager)
        {
            if (dPt != null)
            {
                CT_ShapeProperties_DML spPr = dPt.SpPr;
                CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
                EG_FillProperties fillProperties = spPr == null ? null : spPr.Group2;
                if (fillProperties != null)
                    instance.Fill = DMLChartUtils.ToFill(fillProperties);
                if (ln != null)
                {
                    var border = new ChartBorder();
                    border.InitializeFrom(ln, ws);
                    instance.Border = border;
                }

                // The nullable flag is cast before conversion to the defaultable form.
                instance.InvertIfNegative = Utilities.ToDefaultableBoolean((Boolean)dPt.InvertIfNegative);

                if (dPt.Explosion != null)
                {
                    // Explosion is capped at 400: 250 stays 250 and 600 becomes 400.
                    int explosion = Math.Min(400, (int)dPt.Explosion.Val);
                    instance.Explosion = explosion;
                }
            }
        }

        /// <summary>
        /// Shared body for series lines, drop lines and high-low lines. Fill comes from the line's
        /// own fill group, not from a shape fill. Width converts EMUs to points: 12700 EMU is 1
        /// point, so 25400 becomes 2.
        /// </summary>
        public static void InitializeFrom(this ChartLineBase igLine, CT_ChartLines chartLines, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (chartLines == null)
                return;

            CT_ShapeProperties_DML spPr = chartLines.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            if (ln != null)
                igLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
            // Width is copied only when the line element states one; otherwise the line keeps its
            // current width.
            if (ln != null && ln.W != null)
                igLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);
        }

        /// <summary>
        /// The cast binds the call to the ChartLineBase overload; without it this overload would
        /// call itself.
        /// </summary>
        public static void InitializeFrom(this ChartDropLines igDropLines, CT_ChartLines chartLines, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            var lineBase = (ChartLineBase)igDropLines;
            lineBase.InitializeFrom(chartLines, sheet, loadManager);
        }

        /// <summary>
        /// The same cast as above, for the same reason, applied to high-low lines.
        /// </summary>
        public static void InitializeFrom(this ChartHighLowLines igHiLoLines, CT_ChartLines chartLines, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            var lineBase = (ChartLineBase)igHiLoLines;
            lineBase.InitializeFrom(chartLines, sheet, loadManager);
        }

        /// <summary>
        /// Reads up/down bars. An absent gap width falls back to 150; each bar is filled only when
        /// its element is present.
        /// </summary>
        public static void InitializeFrom(this UpDownBars igUpDownBars, CT_UpDownBars upDownBars, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (upDownBars == null)
                return;

            igUpDownBars.GapWidth = upDownBars.GapWidth == null ? 150 : upDownBars.GapWidth.Val;
            CT_UpDownBar upBars = upDownBars.UpBars;
            CT_UpDownBar downBars = upDownBars.DownBars;

            //Upbars
            if (upBars != null)
                igUpDownBars.UpBar.InitializeFrom(upBars, sheet, loadManager);

            //Downbars
            if (downBars != null)
                igUpDownBars.DownBar.InitializeFrom(downBars, sheet, loadManager);
        }

        /// <summary>
        /// Fill and border for one up or down bar; a null element leaves the bar untouched.
        /// </summary>
        public static void InitializeFrom(
            this UpDownBar igUpDownBar, 
            CT_UpDownBar upDownBar, 
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            if (upDownBar == null)
                return;

            CT_ShapeProperties_DML spPr = upDownBar.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            if (spPr != null)
                igUpDownBar.Fill = DMLChartUtils.ToFill(spPr.Group2);
            if (ln != null)
            {
                var border = new ChartBorder();
                border.InitializeFrom(ln, sheet);
                igUpDownBar.Border = border;
            }
        }


        /// <summary>
        /// Entry point for a chartEx part. If chart data, the plot area region or any series is
        /// missing, it returns before BeginInitialize and leaves the chart untouched. The steps
        /// then run in this order: chart type from series layouts, chart and plot area formatting,
        /// title, data table, axes, series (skipping hidden ones), owner links, legend.
        /// </summary>
        public static void InitializeFrom(this WorksheetChart igChart,
                                          CT_ChartSpaceEx chartSpace,
                                          Sheet sheet,
                                          WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_ChartEx chartEx = chartSpace.Chart;
            // Because a null chartEx leads to a null plotAreaRegion and an early return, chartEx
            // and plotArea are non-null everywhere after the guards.
            CT_PlotAreaEx plotArea = chartEx == null ? null : chartEx.PlotArea;
            CT_PlotAreaRegion plotAreaRegion = plotArea == null ? null : plotArea.PlotAreaRegion;

            CT_ChartData chartData = chartSpace.ChartData;
            if (chartData == null)
                return;
            if (plotAreaRegion == null)
                return;
            if (plotAreaRegion.Series == null || plotAreaRegion.Series.Count == 0)
                return;

            // No sheet is passed here, unlike the classic path.
            igChart.BeginInitialize(null);

            try
            {
                ChartBorder chartAreaBorder = null;
                CT_ShapeProperties_DML spPr = null;
                CT_LineProperties_DML ln = null;

                // The chart type is set before the series are created; each series still gets its
                // own type from its layout ID in the series overload.
                ChartType seriesChartType = chartSpace.GetChartType(plotAreaRegion.Series);
                igChart.ChartType = seriesChartType;

                //Chart area
                spPr = chartSpace.SpPr;
                ln = (spPr == null ? null : spPr.Ln);

                if (spPr != null)
                {
                    igChart.ChartArea.Fill = DMLChartUtils.ToFill(spPr.Group2);

                    if (ln != null)
                    {
                        // The same local is reused for the plot area border, but each assignment
                        // creates a new ChartBorder, so the two areas do not share one.
                        chartAreaBorder = new ChartBorder();
                        chartAreaBorder.InitializeFrom(ln, sheet);
                        igChart.ChartArea.Border = chartAreaBorder;
                    }
                }

                //Plot area
                CT_PlotSurface plotSurface = plotAreaRegion.PlotSurface;
                if (plotSurface != null)
                {
                    spPr = plotSurface.SpPr;
                    ln = (spPr == null ? null : spPr.Ln);
                    if (spPr != null)
                        igChart.PlotArea.Fill = DMLChartUtils.ToFill(spPr.Group2);

                    if (ln != null)
                    {
                        chartAreaBorder = new ChartBorder();
                        chartAreaBorder.InitializeFrom(ln, sheet);
                        igChart.PlotArea.Border = chartAreaBorder;
                    }
                }

                //Title
                WorksheetChartExtensions.InitializeTitle(igChart, chartEx.Title, chartSpace, sheet, loadManager);

                //Data 
                var dataTable = new Dictionary<UInt32, CT_Data>();
                // Data elements are keyed by their Id; a duplicate Id makes Dictionary.Add throw
                // and aborts the load.
                foreach (CT_Data data in chartData.Data)
                    dataTable.Add(data.Id, data);


                //Axes         
                var axisTable = new Dictionary<UInt32, Charts.Axis>();
                int verticalAxisCount = 0;
                int horizontalAxisCount = 0;
                // An axis with category scaling is a Category axis; otherwise it is a Value axis.
                // The first of each kind is Primary and later ones Secondary. Example: axes [cat,
                // val, val] give category primary, value primary, value secondary.
                for (int i = 0, count = plotArea.Axes.Count; i < count; i++)
                {
                    CT_Axis axis = plotArea.Axes[i];
                    AxisType type = axis.CatScaling == null ? AxisType.Value : AxisType.Category;
                    AxisGroup axisGroup = AxisGroup.Primary;
                    switch (type)
                    {
                        case AxisType.Category:
                            horizontalAxisCount++;
                            axisGroup = (horizontalAxisCount == 1) ? AxisGroup.Primary : AxisGroup.Secondary;
                            break;
                        case AxisType.Value:
                            verticalAxisCount++;
                            axisGroup = (verticalAxisCount == 1) ? AxisGroup.Primary : AxisGroup.Secondary;
                            break;
                    }

                    Charts.Axis igAxis = igChart.AxisCollection.Add(type, axisGroup);
                    WorksheetChartExtensions.InitializeFrom(igAxis, axis, chartSpace, sheet, loadManager);
                    // Keyed by the file's axis Id so that series can find their value axis; a
                    // duplicate Id throws.
                    axisTable.Add(axis.Id, igAxis);
                }

                //Series
                var hiddenSeriesIndices = new HashSet<UInt32>();
                var seriesTable = new Dictionary<UInt32, CT_Series>();
                // The position table and the hidden set are built in a full first pass. A child
                // series listed before its hidden owner can then still be recognized and skipped.
                for (int i = 0; i < plotAreaRegion.Series.Count; i++)
                {
                    CT_Series ser = plotAreaRegion.Series[i];
                    seriesTable.Add((UInt32)i, ser);

                    if (ser.Hidden != null && (Boolean)ser.Hidden)
                        hiddenSeriesIndices.Add((UInt32)i);
                }

                var igSeriesTable = new Dictionary<CT_Series, Charts.Series>();

                // Only the direct owner is checked; the owner's own owner is not followed.
                foreach (CT_Series ser in plotAreaRegion.Series)
                {
                    //Skip hidden series
                    if (ser.Hidden != null && (Boolean)ser.Hidden)
                        continue;

                    if (ser.OwnerIdx != null && hiddenSeriesIndices.Contains((UInt32)ser.OwnerIdx))
                        continue;


                    Charts.Series igSeries = igChart.SeriesCollection.Add();
                    WorksheetChartExtensions.InitializeFrom(igSeries,
                                                            igChart,
                                                            ser,
                                                            chartSpace,
                                                            sheet,
                                                            loadManager,
                                                            dataTable,
                                                            axisTable,
                                                            seriesTable);
                    igSeriesTable.Add(ser, igSeries);
                }

                // Owner links are made only after every series exists, because an owner may come
                // later in the list than its child.
                for (int i = 0; i < plotAreaRegion.Series.Count; i++)
                {
                    CT_Series ser = plotAreaRegion.Series[i];
                    UInt32? ownerIdx = ser.OwnerIdx;
                    if (ownerIdx == null)
                        continue;

                    // The unchecked cast turns owner indices above Int32.MaxValue negative, so the
                    // range test below rejects them along with indices past the end.
                    int ownerIndex = (Int32)(UInt32)ownerIdx;
                    if (ownerIndex < 0 || ownerIndex >= plotAreaRegion.Series.Count)
                        continue;
                    CT_Series owningSeries = plotAreaRegion.Series[ownerIndex];

                    Charts.Series igSeries = null;
                    Charts.Series igOwningSeries = null;

                    // Either side may be missing because it was skipped as hidden; then no link is
                    // made.
                    if (igSeriesTable.TryGetValue(ser, out igSeries) &&
                        igSeriesTable.TryGetValue(owningSeries, out igOwningSeries))
                    {
                        igSeries.OwningSeries = igOwningSeries;
                    }
                }


                //Legend
                if (chartEx.Legend != null)
                {
                    // Built after the series because the legend creates one entry per series in
                    // the collection.
                    var igLegend = new Legend();
                    igLegend.InitializeFrom(chartEx.Legend, igChart, sheet, loadManager);
                    igChart.Legend = igLegend;
                }
            }
            finally
            {
                igChart.EndInitialize();
            }
        }

        /// <summary>
        /// Fills one chartEx series. Data is found through its DataId; if the id is not in
        /// dataTable, only the chart type is set. Formulas come from the chart space's named
        /// references by the formula text; an unknown reference leaves a null formula.
        /// </summary>
        public static void InitializeFrom(this Charts.Series igSeries, WorksheetChart igChart,
            CT_Series series, CT_ChartSpaceEx chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager,
            Dictionary<UInt32, CT_Data> dataTable,
            Dictionary<UInt32, Charts.Axis> axisTable, Dictionary<UInt32, CT_Series> seriesTable)
        {
            igSeries.ChartType = series.LayoutId.ToChartType();

            //XValues/Values
            SingleTargetFormula formula = null;
            CT_DataId dataID = series.DataId;
            NamedReference namedReference = null;
            CT_Data data;
            if (dataID != null)
            {
                //Data
                if (!dataTable.TryGetValue(dataID.Val, out data))
                    return;

                //XValues
                if (data.StrDim != null)
                {
                    if (data.StrDim.F != null && chartSpace.NamedReferences.TryGetValue(data.StrDim.F.Value, out namedReference))
                        formula = namedReference.FormulaInternal;
                    igSeries.XValues = new Charts.XValues(sheet, formula, XValuesDataType.String, null, null);
                }

                //Numeric Dimensions
                formula = null;
                // formula is reset first so the X-values formula is not reused for the values.
                if (data.NumDim != null)
                {
                    if (data.NumDim.F != null && chartSpace.NamedReferences.TryGetValue(data.NumDim.F.Value, out namedReference))
                        formula = namedReference.FormulaInternal;
                    igSeries.Values = new SeriesValues(sheet, formula, null, false);
                }
                else if (data.StrDimColor != null)
                {
                    if (data.StrDimColor.F != null && chartSpace.NamedReferences.TryGetValue(data.StrDimColor.F.Value, out namedReference))
                        formula = namedReference.FormulaInternal;
                    igSeries.Values = new SeriesValues(sheet, formula, null, false);
                    igSeries.Values._colorBySecondaryCategoryValues = true;
                }
            }

            //Name
            String name;
            // The cached text V and the optional formula both go to SeriesName.DeSerialize; the
            // formula is looked up the same way as the data formulas.
            if (series.Tx != null && series.Tx.TxData != null)
            {
                formula = null;
                if (series.Tx.TxData.F != null && chartSpace.NamedReferences.TryGetValue(series.Tx.TxData.F.Value, out namedReference))
                    formula = namedReference.FormulaInternal;
                name = series.Tx.TxData.V;
                igSeries.Name = SeriesName.DeSerialize(sheet, formula, name);
            }

            //Interior and border
            CT_ShapeProperties_DML spPr = series.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            if (spPr != null)
                igSeries.Fill = DMLChartUtils.ToFill(spPr.Group2);

            if (ln != null)
            {
                // Whether the outline becomes a line or a border depends on the series' chart
                // type, so the type is set before this point.
                var usesLineFill = ChartExDeserializer.UsesLineFill(igSeries.ChartType);
                if (usesLineFill)
                {
                    var igLine = new ChartLine();
                    igLine.InitializeFrom(ln, sheet);
                    igSeries.Line = igLine;
                }
                else
                {
                    var igBorder = new ChartBorder();
                    igBorder.InitializeFrom(ln, sheet);
                    igSeries.Border = igBorder;
                }
            }

            //Axis

            foreach (ST_AxisId axisId in series.AxisIds)
            {
                // The first axis ID that maps to a Value axis sets the series' group; category
                // axes are skipped, and with no match the default group stays.
                Charts.Axis axis = null;
                if (axisTable.TryGetValue(axisId.Value, out axis) &&
                    axis.Type == AxisType.Value)
                {
                    igSeries.AxisGroup = axis.AxisGroup;
                    break;
                }
            }

            //Axis Binning
            CT_SeriesLayoutProperties layoutPr = series.LayoutPr;
            // Binning and box-and-whisker settings both read layoutPr; the box-and-whisker call
            // runs even when layoutPr is null.
            CT_Binning binning = layoutPr == null ? null : layoutPr.Binning;
            if (binning != null)
                igSeries.AxisBinning = ChartExDeserializer.ToCategoryAxisBinning(binning);

            if (igSeries.ChartType == ChartType.BoxAndWhisker)
            {
                igSeries.BoxAndWhiskerSettings = ChartExDeserializer.ToBoxAndWhiskerSettings(layoutPr);
            }

            // The connector-line flag is set only when the whole chain of elements is present.
            if (layoutPr != null && layoutPr.Visibility != null && layoutPr.Visibility.ConnectorLines != null)
                igSeries.ShowWaterfallConnectorLines = (Boolean)layoutPr.Visibility.ConnectorLines;

            if (layoutPr != null && layoutPr.Geography != null)
            {
                igSeries.GeographicMapSettings = To_GeographicMapSettings(layoutPr.Geography, series.ValueColors, series.ValueColorPositions, layoutPr.RegionLabelLayout, sheet);
            }

            //Points
            List<CT_DataPoint> datapoints = series.DataPoints;
            // The dictionary is created only when points exist and is created later for subtotals
            // or labels if needed. With duplicate Idx values, the first point is kept.
            Dictionary<int, Charts.DataPoint> dataPoints = (datapoints.Count > 0) ? new Dictionary<int, Charts.DataPoint>() : null;
            for (int i = 0; i < datapoints.Count; i++)
            {
                CT_DataPoint datapoint = datapoints[i];
                spPr = datapoint.SpPr;
                ln = spPr == null ? null : spPr.Ln;
                ChartFillBase igFill = spPr == null ? null : DMLChartUtils.ToFill(spPr.Group2);
                ChartBorder igBorder = null;
                if (ln != null)
                {
                    igBorder = new ChartBorder();
                    igBorder.InitializeFrom(ln, sheet);
                }

                var igDataPoint = new Charts.DataPoint(null);

                igDataPoint.Fill = igFill;
                igDataPoint.Border = igBorder;

                int i32Idx = (int)datapoint.Idx;
                Charts.DataPoint o = null;
                if (!dataPoints.TryGetValue(i32Idx, out o))
                    dataPoints.Add(i32Idx, igDataPoint);
            }

            // Subtotals
            CT_Subtotals subtotals = layoutPr == null ? null : layoutPr.Subtotals;
            // Each subtotal index is marked as a total, creating a bare point when none exists
            // yet. Example: subtotal indices [3, 5] with a styled point at 3 flag that point and
            // add a new one at 5.
            if (subtotals != null && subtotals.Idx.Count > 0)
            {
                if (dataPoints == null)
                    dataPoints = new Dictionary<int, Charts.DataPoint>();

                foreach (UInt32 i in subtotals.Idx)
                {
                    int i32=(int)i;
                    Charts.DataPoint dataPoint = null;
                    if (!dataPoints.TryGetValue(i32, out dataPoint))
                    {
                        dataPoint = new Charts.DataPoint(null);
                        dataPoints.Add(i32, dataPoint);
                    }
                    dataPoint.SetAsTotal = true;
                }
            }

            //Data labels
            CT_DataLabels dLbls = series.DataLabels;
            if (dLbls != null)
            {
                // Sunburst charts force Center on the series labels and on each per-point label.
                // It is assigned after InitializeFrom so that it overrides any position read from
                // the file.
                DataLabelPosition? defaultLabelPosition = null;
                if (igSeries.Chart.ChartType == ChartType.Sunburst) 
                {
                    //special case for sunbursts
                    defaultLabelPosition = DataLabelPosition.Center;
                }
                igSeries.ShowDataLabels = true;
                igSeries.DataLabels.InitializeFrom(dLbls, layoutPr, sheet, loadManager);
                if (defaultLabelPosition != null)
                    igSeries.DataLabels.LabelPosition = (DataLabelPosition) defaultLabelPosition;

                // Hidden labels are handled only inside this block, so they are read only when at
                // least one visible per-point label exists.
                if (dLbls.DataLabels.Count > 0)
                {
                    if (dataPoints == null)
                        dataPoints = new Dictionary<int, Charts.DataPoint>();

                    foreach (CT_DataLabel ctDataLabel in dLbls.DataLabels)
                    {
                        int idx = (int)ctDataLabel.Idx;
                        Charts.DataPoint dataPoint = null;
                        if (!dataPoints.TryGetValue(idx, out dataPoint))
                        {
                            dataPoint = new Charts.DataPoint(null);
                            dataPoints.Add(idx, dataPoint);
                        }

                        // Each per-point label replaces any label already on that point.
                        Charts.DataLabel igDataLabel = new Charts.DataLabel();
                        igDataLabel.InitializeFrom(ctDataLabel, sheet, loadManager);

                        if(defaultLabelPosition != null)
                            igDataLabel.LabelPosition = (DataLabelPosition)defaultLabelPosition;
                        dataPoint.DataLabel = igDataLabel;
                    }

                    foreach (CT_DataLabelHidden hiddenLabel in dLbls.HiddenDataLabels)
                    {
                        int idx = (int)hiddenLabel.Idx;
                        Charts.DataPoint dataPoint = null;
                        if (!dataPoints.TryGetValue(idx, out dataPoint))
                        {
                            dataPoint = new Charts.DataPoint(null);
                            dataPoints.Add(idx, dataPoint);
                        }

                        // A visible label at the same index is reused and marked deleted, so a
                        // hidden entry wins over a visible one with the same index.
                        DataLabel dataLabel = dataPoint.DataLabel;
                        if (dataLabel == null)
                            dataLabel = new DataLabel();

                        dataLabel.IsDeleted = true;
                        if(defaultLabelPosition != null)
                            dataLabel.LabelPosition = (DataLabelPosition) defaultLabelPosition;
                        dataPoint.DataLabel = dataLabel;
                    }
                }
            }

            // Points are handed over only when at least one was collected; otherwise the series'
            // collection is left as it was.
            if (dataPoints != null)
                igSeries.DataPointCollection.InitializeDataPoints(dataPoints);
        }

        /// <summary>
        /// Fills a chartEx legend. Overlay is copied only when present. Position comes from side
        /// and alignment, with center as the default alignment. Fill, border and text properties
        /// follow. The entries are then replaced with one default entry per series currently in the
        /// chart.
        /// </summary>
        public static void InitializeFrom(this Charts.Legend instance, CT_LegendEx legend, WorksheetChart igChart,
            Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            //Get Legend and Legend entries
            if (legend == null)
                return;

            if (legend.Overlay != null)
                instance.Overlay = (Boolean)legend.Overlay;

            ST_PosAlign align;
            if (legend.Pos != null)
            {
                align = legend.Align != null ? (ST_PosAlign)legend.Align : ST_PosAlign.ctr;
                instance.Position = ((ST_SidePos)legend.Pos).ToLegendPosition(align);
            }


            CT_ShapeProperties_DML spPr = legend.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            if (spPr != null)
                instance.Fill = DMLChartUtils.ToFill(spPr.Group2);
            if (ln != null)
            {
                var border = new ChartBorder();
                border.InitializeFrom(ln, sheet);
                instance.Border = border;
            }

            CT_TextBody_DML txPr = legend.TxPr;
            if (txPr != null)
                DMLChartUtils.InitializeLegendTextProps(instance, txPr, sheet);

            // This count depends on the series already being added, which is why the legend is
            // built last in the chartEx path.
            int seriesCount = igChart.SeriesCollection.Count;
            LegendEntry[] entries = new LegendEntry[seriesCount];
            for (int i = 0; i < seriesCount; i++)
                entries[i] = new LegendEntry(instance);

            instance.LegendEntries.ReplaceEntries(entries);
        }

        /// <summary>
        /// Shared chartEx label setup; the parent label layout (used by hierarchical charts) is
        /// copied only when the layout properties supply one.
        /// </summary>
        public static void InitializeFrom(this Charts.SeriesDataLabels instance,
            ChartExDataLabelBase dLbls, CT_SeriesLayoutProperties layoutPr, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            InitializeFrom(instance, dLbls, sheet, loadManager);

            if (layoutPr != null && layoutPr.ParentLabelLayout != null)
            {
                instance.ParentLabelLayout = layoutPr.ParentLabelLayout.Val.ToParentLabelLayout();
            }
        }

        /// <summary>
        /// Fills a label from a chartEx label element; null is a no-op. Without SourceLinked, the
        /// link flag is true only for an empty or null format: "0.0" gives false, an empty code
        /// gives true.
        /// </summary>
        public static void InitializeFrom(this Charts.DataLabel instance, ChartExDataLabelBase dLbls, Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            if (dLbls == null)
                return;

            if (dLbls.NumFmt != null)
            {
                instance.NumberFormat = dLbls.NumFmt.FormatCode;
                instance.NumberFormatLinked = dLbls.NumFmt.SourceLinked ?? String.IsNullOrEmpty(instance.NumberFormat);
            }

            CT_ShapeProperties_DML spPr = dLbls.SpPr;
            CT_LineProperties_DML ln = (spPr == null) ? null : spPr.Ln;

            CT_Tx tx = null;
            CT_TextBody_DML txPr = dLbls.TxPr;
            // tx is always null here, so any text comes only from the text properties, not from a
            // cell reference.
            InitializeChartTextArea(instance, spPr, ln, tx, txPr, null, sheet, loadManager);

            instance.Separator = dLbls.Separator;

            // Visibility and position are applied after the text area, so they override nothing
            // set there.
            instance.InitializeFromVisibility(dLbls.Visibility, sheet, loadManager);

            if (dLbls.Pos != null)
            {
                instance.LabelPosition = ((ST_DataLabelPos)dLbls.Pos).ToDataLabelPosition();
            }
        }

        /// <summary>
        /// Only the category name, series name and value flags come from this element; other Show
        /// flags keep their values.
        /// </summary>
        public static void InitializeFromVisibility(this Charts.DataLabel igDataLabel, CT_DataLabelVisibilities visibilities, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (visibilities == null)
                return;

            igDataLabel.ShowCategoryName = visibilities.CategoryName.ToExcelDefaultableBoolean();
            igDataLabel.ShowSeriesName = visibilities.SeriesName.ToExcelDefaultableBoolean();
            igDataLabel.ShowValue = visibilities.Value.ToExcelDefaultableBoolean();
        }

        /// <summary>
        /// Fills a chartEx axis. Tick label text is read with body properties enabled, so rotation
        /// and direction come from InitializeFromTxPr. Shape fill goes to the tick labels and the
        /// outline to the tick lines.
        /// </summary>
        public static void InitializeFrom(this Charts.Axis igAxis, CT_Axis axis, CT_ChartSpaceEx chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook workbook = sheet.Workbook;
            igAxis.InitializeFromTxPr(axis.TxPr, workbook, true);

            CT_ShapeProperties_DML spPr = axis.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            if (spPr != null)
                igAxis.TickLabels.Fill = DMLChartUtils.ToFill(spPr.Group2);

            if (ln != null)
            {
                var tickLine = new ChartTickLines();
                tickLine.InitializeFrom(ln, sheet);
                igAxis.TickLines = tickLine;
            }

            // Exactly one scaling kind applies: category scaling makes the helper return before
            // value scaling is read.
            WorksheetChartExtensions.InitializeFromAxisScaling(igAxis, axis.CatScaling, axis.ValScaling, sheet,
                loadManager);

            WorksheetChartExtensions.InitializeTitle(igAxis, axis.Title, chartSpace, sheet, loadManager);

            if (axis.NumFmt != null)
            {
                igAxis.TickLabels.NumberFormat = axis.NumFmt.FormatCode;
                if (axis.NumFmt.SourceLinked != null)
                    igAxis.TickLabels.NumberFormatLinked = (Boolean)axis.NumFmt.SourceLinked;
            }

            if (axis.MajorGridlines != null)
            {
                ChartGridLines majorGridLines = DMLChartUtils.CreateGridLine(axis.MajorGridlines.SpPr, GridLineType.Major, igAxis, true);
                igAxis.MajorGridLines = majorGridLines;
            }

            if (axis.MinorGridlines != null)
            {
                ChartGridLines minorGridLines = DMLChartUtils.CreateGridLine(axis.MinorGridlines.SpPr, GridLineType.Minor, igAxis, true);
                igAxis.MinorGridLines = minorGridLines;
            }


            //Tickmarks
            if (axis.MajorTickMarks != null && axis.MajorTickMarks.Type != null)
                igAxis.MajorTickMark = ((ST_TickMarksType)axis.MajorTickMarks.Type).ToTickMark();
            else
                igAxis.MajorTickMark = TickMark.None;

            // Unlike the classic path, an absent tick mark element means None here rather than
            // Outside.
            if (axis.MinorTickMarks != null && axis.MinorTickMarks.Type != null)
                igAxis.MinorTickMark = ((ST_TickMarksType)axis.MinorTickMarks.Type).ToTickMark();
            else
                igAxis.MinorTickMark = TickMark.None;

            // Hidden can only hide the axis; an explicit false leaves Visible as it is.
            if (axis.Hidden != null)
                if ((Boolean)axis.Hidden)
                    igAxis.Visible = false;


            //Display Unit
            CT_AxisUnits displayUnit = axis.Units;
            // An absent unit means Custom. When the unit is Custom and the label text parses as a
            // number with the current culture, that number becomes DisplayUnitCustom and the label
            // text is cleared. Example: text "1000" gives DisplayUnitCustom 1000 and a label with
            // no text.
            if (displayUnit != null)
            {
                if (displayUnit.Unit != null)
                    igAxis.DisplayUnit = ((ST_AxisUnit)displayUnit.Unit).ToDisplayUnit();
                else
                    igAxis.DisplayUnit = DisplayUnit.Custom;

                CT_AxisUnitsLabel displayUnitLabel = displayUnit.UnitsLabel;
                if (displayUnitLabel != null)
                {
                    var igDisplayUnitLabel = new DisplayUnitLabel();
                    CT_Tx tx = null;
                    if (displayUnitLabel.Tx != null)
                        tx = displayUnitLabel.Tx.To_CT_Tx();

                    igDisplayUnitLabel.InitializeFrom(displayUnitLabel.SpPr, tx, displayUnitLabel.TxPr, null, sheet, loadManager);
                    igAxis.DisplayUnitLabel = igDisplayUnitLabel;

                    if (igAxis.DisplayUnit == DisplayUnit.Custom && igDisplayUnitLabel.Text != null)
                    {
                        String text = igDisplayUnitLabel.Text.UnformattedString;
                        Double parsed;
                        if (Double.TryParse(text, out parsed))
                        {
                            igAxis.DisplayUnit = DisplayUnit.Custom;
                            igAxis.DisplayUnitCustom = parsed;
                            //the value of the text is now held in the custom units, so clear out the text
                            igDisplayUnitLabel.Text = null;
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Category scaling stores its gap as a fraction; it is scaled by 100 and clamped to [0,
        /// 500]: 1.5 gives 150, 6 gives 500. Value scaling treats each missing bound or unit as
        /// automatic and otherwise copies its Auto flag and any value.
        /// </summary>
        public static void InitializeFromAxisScaling(this Charts.Axis igAxis,
                                                     CT_CategoryAxisScaling catScaling,
                                                     CT_ValueAxisScaling valScaling, 
                                                     Sheet sheet, 
                                                     WorkbookLoadManagerExcel2007 loadManager)
        {
            if (catScaling != null)
            {
                if (catScaling.GapWidth != null)
                {
                    if (catScaling.GapWidth.Value != null)
                    {
                        double gapWidth = (double)catScaling.GapWidth.Value * 100;
                        gapWidth = Math.Min(gapWidth, 500d);
                        gapWidth = Math.Max(gapWidth, 0d);
                        igAxis.GapWidth = gapWidth;
                    }
                }
                return;
            }

            if (valScaling != null)
            {
                // The Auto flag and the value are set separately, so an element with Auto true and
                // a value keeps both.
                if (valScaling.Max == null)
                    igAxis.MaximumScaleIsAuto = true;
                else
                {
                    igAxis.MaximumScaleIsAuto = valScaling.Max.Auto;
                    if (valScaling.Max.Value != null)
                        igAxis.MaximumScale = (double)valScaling.Max.Value;
                }

                if (valScaling.Min == null)
                    igAxis.MinimumScaleIsAuto = true;
                else
                {
                    igAxis.MinimumScaleIsAuto = valScaling.Min.Auto;
                    if (valScaling.Min.Value != null)
                        igAxis.MinimumScale = (double)valScaling.Min.Value;
                }


                if (valScaling.MajorUnit == null)
                    igAxis.MajorUnitIsAuto = true;
                else
                {
                    igAxis.MajorUnitIsAuto = valScaling.MajorUnit.Auto;
                    if (valScaling.MajorUnit.Value != null)
                        igAxis.MajorUnit = (double)valScaling.MajorUnit.Value;
                }

                if (valScaling.MinorUnit == null)
                    igAxis.MinorUnitIsAuto = true;
                else
                {
                    igAxis.MinorUnitIsAuto = valScaling.MinorUnit.Auto;
                    if (valScaling.MinorUnit.Value != null)
                        igAxis.MinorUnit = (double)valScaling.MinorUnit.Value;
                }
            }
        }



        /// <summary>
        /// Builds a chartEx title. A CT_Tx is always created around the rich text, so
        /// InitializeChartTextArea takes its text branch even when the rich text is null. An empty
        /// layout sets the default position. Cached text is used only when the rich text produced
        /// no text. Example: no rich text and V "Sales" give Text "Sales".
        /// </summary>
        public static Charts.ChartTitle ToTitle(this ChartExTitleBase title,
            CT_ChartSpaceEx chartSpace,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            if (title == null)
                return null;

            var result = new Charts.ChartTitle();

            CT_ShapeProperties_DML spPr = title.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;
            CT_TextBody_DML txRich = title.Tx == null ? null : title.Tx.Rich;
            CT_Tx tx = new CT_Tx() {Rich = txRich};
            InitializeChartTextArea(result, spPr,ln,tx,title.TxPr,new CT_Layout(),sheet,loadManager);

            if (title.Tx != null && title.Tx.TxData != null)
            {
                CT_Formula formula = title.Tx.TxData.F;
                NamedReference namedReference;
                // The formula is resolved through the chart space's named references; a missing
                // reference leaves FormulaInternal unset.
                if (formula != null && chartSpace.NamedReferences.TryGetValue(formula.Value, out namedReference))
                    result.FormulaInternal = namedReference.FormulaInternal;

                String text = title.Tx.TxData.V;

                if ((result.Text == null) && (String.IsNullOrEmpty(text) == false))
                    result.Text = new FormattedString(text);

            }

            return result;
        }

        /// <summary>
        /// A missing axis title leaves AxisTitle as it was rather than clearing it.
        /// </summary>
        public static void InitializeTitle(this Charts.Axis igAxis,
            CT_AxisTitle title,
            CT_ChartSpaceEx chartSpace, Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            if (title == null)
                return;

            igAxis.AxisTitle = ToTitle(title, chartSpace, sheet, loadManager);
        }

        /// <summary>
        /// Chart titles also carry overlay and side/alignment; the position computed here replaces
        /// the one set from the empty layout in ToTitle.
        /// </summary>
        public static void InitializeTitle(this WorksheetChart igChart,
            CT_ChartTitle title,
            CT_ChartSpaceEx chartSpace, Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            if (title == null)
                return;

            var igTitle = ToTitle(title, chartSpace, sheet, loadManager);

            if (title.Overlay != null)
                igTitle.Overlay = (Boolean)title.Overlay;
            igTitle.Position = ToElementPosition(title.Pos, title.Align);


            igChart.ChartTitle = igTitle;
        }

        /// <summary>
        /// Side defaults to top and alignment to center. Example: right with max gives RightBottom;
        /// no side with min gives TopLeft. Values outside the switch fall back to Top.
        /// </summary>
        static ElementPosition ToElementPosition(ST_SidePos? pos, ST_PosAlign? align)
        {
            if (pos == null)
                pos = ST_SidePos.t;
            if (align == null)
                align = ST_PosAlign.ctr;
            switch ((ST_SidePos)pos)
            {
                case ST_SidePos.l:
                    switch ((ST_PosAlign)align)
                    {
                        case ST_PosAlign.min: return ElementPosition.LeftTop;
                        case ST_PosAlign.ctr: return ElementPosition.Left;
                        case ST_PosAlign.max: return ElementPosition.LeftBottom;
                    }
                    break;
                case ST_SidePos.t:
                    switch ((ST_PosAlign)align)
                    {
                        case ST_PosAlign.min: return ElementPosition.TopLeft;
                        case ST_PosAlign.ctr: return ElementPosition.Top;
                        case ST_PosAlign.max: return ElementPosition.TopRight;
                    }
                    break;
                case ST_SidePos.r:
                    switch ((ST_PosAlign)align)
                    {
                        case ST_PosAlign.min: return ElementPosition.RightTop;
                        case ST_PosAlign.ctr: return ElementPosition.Right;
                        case ST_PosAlign.max: return ElementPosition.RightBottom;
                    }
                    break;
                case ST_SidePos.b:
                    switch ((ST_PosAlign)align)
                    {
                        case ST_PosAlign.min: return ElementPosition.BottomLeft;
                        case ST_PosAlign.ctr: return ElementPosition.Bottom;
                        case ST_PosAlign.max: return ElementPosition.BottomRight;
                    }
                    break;
            }

            return ElementPosition.Top;
        }


        /// <summary>
        /// Any series with a distinctive layout decides the type at once, in list order. Clustered
        /// columns count toward Histogram only if no such series appears. Example:
        /// [clusteredColumn, paretoLine] returns Pareto on the second series; an empty list returns
        /// Unknown.
        /// </summary>
        public static ChartType GetChartType(this CT_ChartSpaceEx instance, List<CT_Series> seriesList)
        {
            int region = 0;
            foreach (CT_Series ser in seriesList)
            {
                switch (ser.LayoutId)
                {
                    case ST_SeriesLayout.boxWhisker: return ChartType.BoxAndWhisker;
                    case ST_SeriesLayout.clusteredColumn:
                        region++;
                        break;
                    case ST_SeriesLayout.funnel: return ChartType.Funnel;
                    case ST_SeriesLayout.paretoLine: return ChartType.Pareto;
                    case ST_SeriesLayout.regionMap: return ChartType.RegionMap;
                    case ST_SeriesLayout.sunburst: return ChartType.Sunburst;
                    case ST_SeriesLayout.treemap: return ChartType.Treemap;
                    case ST_SeriesLayout.waterfall: return ChartType.Waterfall;
                }
            }

            if (region > 0)
                return ChartType.Histogram;

            return ChartType.Unknown;
        }


        /// <summary>
        /// Per-series mapping; unlike the chart-level method above, clusteredColumn maps to
        /// ColumnClustered, not Histogram.
        /// </summary>
        public static ChartType ToChartType(this ST_SeriesLayout instance)
        {
            switch (instance)
            {
                case ST_SeriesLayout.boxWhisker: return ChartType.BoxAndWhisker;
                case ST_SeriesLayout.clusteredColumn: return ChartType.ColumnClustered;
                case ST_SeriesLayout.funnel: return ChartType.Funnel;
                case ST_SeriesLayout.paretoLine: return ChartType.Pareto;
                case ST_SeriesLayout.regionMap: return ChartType.RegionMap;
                case ST_SeriesLayout.sunburst: return ChartType.Sunburst;
                case ST_SeriesLayout.treemap: return ChartType.Treemap;
                case ST_SeriesLayout.waterfall: return ChartType.Waterfall;
            }

            return ChartType.Unknown;
        }

        /// <summary>
        /// Builds region-map settings, returning null only when all four inputs are null. Without a
        /// geography element, culture defaults to en-US/US and a fixed attribution text is used.
        /// Projection and mapping level stay null unless stated.
        /// </summary>
        public static GeographicMapSettings To_GeographicMapSettings(CT_Geography geo, CT_ValueColors colors, CT_ValueColorPositions colorPositions, CT_RegionLabelLayout labels, Sheet sheet) 
        {
            if (geo == null && colors == null && colorPositions == null && labels == null)
                return null;

            // Three or more color positions give the high-mid-low scheme: a count of 3 gives
            // HighMidLow, while 2 or no count gives HighLow.
            GeographicMapSeriesColor eColors = (colorPositions != null && colorPositions.Count != null && colorPositions.Count > 2) ? GeographicMapSeriesColor.HighMidLow : GeographicMapSeriesColor.HighLow;

            //-----------------------------

            WorkbookColorInfo minColor = null, midColor = null, maxColor = null;

            if (colors != null)
            {
                if (colors.MinColor != null) minColor = colors.MinColor.ToWorkbookColorInfo();
                if (colors.MidColor != null) midColor = colors.MidColor.ToWorkbookColorInfo();
                if (colors.MaxColor != null) maxColor = colors.MaxColor.ToWorkbookColorInfo();
            }

            GeographicMapColors minmax_colors = null;

            // A colors object is built only when some color is given or the scheme is three-stop;
            // otherwise null is passed.
            if (minColor != null || midColor != null || maxColor != null || eColors != GeographicMapSeriesColor.HighLow)
                minmax_colors = new GeographicMapColors(eColors, minColor, midColor, maxColor);

            string cultureLanguage = geo == null ? "en-US" : geo.CultureLanguage;
            string cultureRegion = geo == null ? "US" : geo.CultureRegion;
            string attribution = geo == null ? "Powered by Bing" : geo.Attribution;
            GeographicMapLabels displayLabel = labels == null ? GeographicMapLabels.None : labels.Val.To_GeographicMapLabels();

            //-----------------------------

            GeographicMapProjection? projectionType = null;
            GeographicMappingArea? mappingLevel = null;

            if (geo != null)
            {
                if (geo.ProjectionType != null)
                    projectionType = ((ST_GeoProjectionType)geo.ProjectionType).To_GeographicMapProjection();
                    
                if (geo.ViewedRegionType != null)
                    mappingLevel = ((ST_GeoMappingLevel)geo.ViewedRegionType).To_GeographicMappingArea();
            }

            var result = new GeographicMapSettings(cultureLanguage, cultureRegion, attribution, projectionType, mappingLevel, displayLabel, minmax_colors);
            return result;    
        }

        /// <summary>
        /// First pass: each series takes the group of the first value axis among its chart group's
        /// axis IDs, and series whose group has no axis IDs are counted. Second pass, in the
        /// dictionary's enumeration order: if no series got Primary, the first unassigned one
        /// becomes Primary and the rest Secondary; otherwise all become Secondary. Example: three
        /// series without axis IDs give Primary, Secondary, Secondary.
        /// </summary>
        static void InitializeSeriesAxisGroup(AxisCollection igAxes,
            Dictionary<UInt32, Tuple<Charts.Axis, IAxis>> axisTable,
            Dictionary<Charts.Series, ISeries> seriesTable)
        {
            Boolean setPrimary = false;
            int nullGroupCount = 0;
            foreach (KeyValuePair<Charts.Series, ISeries> kvp in seriesTable)
            {
                Charts.Series igSeries = kvp.Key;
                IChart xlChart = kvp.Value.Chart;

                if (xlChart.AxisIds == null)
                {
                    nullGroupCount++;
                    continue;
                }

                foreach (CT_UnsignedInt axId in xlChart.AxisIds)
                {
                    Tuple<Charts.Axis, IAxis> axisTuple = null;
                    if (axisTable.TryGetValue(axId.Val, out axisTuple))
                    {
                        if (axisTuple.Item1.Type == AxisType.Value)
                        {
                            igSeries.AxisGroup = axisTuple.Item1.AxisGroup;
                            if (igSeries.AxisGroup == AxisGroup.Primary)
                                setPrimary = true;
                            break;
                        }
                    }
                }
            }

            if (nullGroupCount == 0)
                return;

            int index = 0;
            foreach (KeyValuePair<Charts.Series, ISeries> kvp in seriesTable)
            {
                Charts.Series igSeries = kvp.Key;
                IChart xlChart = kvp.Value.Chart;
                if (xlChart.AxisIds == null)
                {
                    index++;
                    if (!setPrimary)
                        igSeries.AxisGroup = index == 1 ? AxisGroup.Primary : AxisGroup.Secondary;
                    else
                        igSeries.AxisGroup = AxisGroup.Secondary;
                }
            }
        }

        /// <summary>
        /// Returns false with null and false outputs for a null element, so callers keep their
        /// current format. Otherwise it returns the format code passed through UnescapeXml,
        /// together with the SourceLinked flag.
        /// </summary>
        public static Boolean From_CT_NumFmt(CT_NumFmt_Chart numFmt, out string formatCode, out Boolean isLinked) 
        {
            formatCode = null;
            isLinked = false;

            if (numFmt == null)
                return false;

            formatCode = numFmt.FormatCode.UnescapeXml();
            isLinked = numFmt.SourceLinked;

            return true;
        }

        /// <summary>
        /// Trendline legend entries are numbered after the series entries. Trendline i (in series,
        /// then trendline order) matches legend index SeriesCount + i; lower indices belong to
        /// series and are ignored. Example: 2 series, 3 trendlines, legend entries 2 and 4 go to
        /// the first and third trendlines. A duplicate index makes Add throw.
        /// </summary>
        static void InitializeTrendlineLegendEntries(CT_Legend legend, SeriesCollection collection, Sheet sheet)
        {
            if (legend == null || legend.LegendEntry == null || legend.LegendEntry.Count == 0)
                return;

            List<Charts.Trendline> trendlines = new List<Charts.Trendline>();
            foreach (Series series in collection)
                foreach (Trendline trendline in series.TrendlineCollection)
                    trendlines.Add(trendline);
          
            if (trendlines.Count == 0)
                return;

            Dictionary<int, CT_LegendEntry> entryLookup = new Dictionary<int, CT_LegendEntry>();

            int minimumIndex = collection.Count - 1;

            foreach (CT_LegendEntry entry in legend.LegendEntry)
            {
                Int32 idx = (int)entry.Idx.Val;
                if (idx > minimumIndex)
                    entryLookup.Add(idx, entry);
            }

            for (int i = 0; i < trendlines.Count; i++)
            {
                int index = collection.Count + i;
                CT_LegendEntry entry = null;
                if (entryLookup.TryGetValue(index, out entry))
                {
                    Trendline trendline = trendlines[i];
                    trendline.LegendEntry = entry.ToLegendEntry(sheet);
                }
            }
        }

        /// <summary>
        /// True only when the rich text has at least one non-empty plain run. A null tx or rich
        /// text, a paragraph without runs, or any field run gives false, which callers use to
        /// discard the text.
        /// </summary>
        private static Boolean ShouldDeserialize(CT_Tx tx)
        {
            if (tx == null)
                return false;

            List<CT_TextParagraph_DML> pCollection = tx.Rich == null ? null : tx.Rich.P;
            Boolean hasTextRun = false;

            if (pCollection != null)
            {
                foreach (CT_TextParagraph_DML p in pCollection)
                {
                    if (p.Runs == null)
                        return false;

                    foreach (EG_TextRun textRun in p.Runs)
                    {
                        if (textRun.Fld != null)
                            return false;
                        if (textRun.R != null && !String.IsNullOrEmpty(textRun.R.T))
                            hasTextRun = true;
                    }
                }
            }

            return hasTextRun;
        }



        /// <summary>
        /// Flattens the groups' series in group order and then applies the library's merge sort
        /// with ISeriesSortComparer; pass false to keep group order.
        /// </summary>
        public static List<ISeries> GetSeries(List<IChart> charts, Boolean sort = true)
        {
            List<ISeries> series = new List<ISeries>();

            foreach (IChart chart in charts)
            {
                List<ISeries> iSeries = chart.GetSeries();
                series.AddRange(iSeries);
            }

            if (sort)
                Infragistics.Documents.Core.Utilities.SortMergeGeneric<ISeries>(series, new ISeriesSortComparer());

            return series;
        }

        /// <summary>
        /// Returns null for a null plot area. The order is fixed and starts with AreaChart, unlike
        /// the private array overload below, which starts with Area3DChart; combo groups and series
        /// lines follow this order.
        /// </summary>
        public static List<IChart> GetCharts(CT_PlotArea plotArea)
        {
            if (plotArea == null)
                return null;

            List<IChart> charts = new List<IChart>();
            if (plotArea.AreaChart != null)
                charts.Add(plotArea.AreaChart);
            if (plotArea.AreaChart2 != null)
                charts.Add(plotArea.AreaChart2);
            if (plotArea.Area3DChart != null)
                charts.Add(plotArea.Area3DChart);
            if (plotArea.Bar3DChart != null)
                charts.Add(plotArea.Bar3DChart);
            if (plotArea.BarChart != null)
                charts.Add(plotArea.BarChart);
            if (plotArea.BarChart2 != null)
                charts.Add(plotArea.BarChart2);
            if (plotArea.BubbleChart != null)
                charts.Add(plotArea.BubbleChart);
            if (plotArea.DoughnutChart != null)
                charts.Add(plotArea.DoughnutChart);
            if (plotArea.DoughnutChart2 != null)
                charts.Add(plotArea.DoughnutChart2);
            if (plotArea.Line3DChart != null)
                charts.Add(plotArea.Line3DChart);
            if (plotArea.LineChart != null)
                charts.Add(plotArea.LineChart);
            if (plotArea.LineChart2 != null)
                charts.Add(plotArea.LineChart2);
            if (plotArea.OfPieChart != null)
                charts.Add(plotArea.OfPieChart);
            if (plotArea.OfPieChart2 != null)
                charts.Add(plotArea.OfPieChart2);
            if (plotArea.Pie3DChart != null)
                charts.Add(plotArea.Pie3DChart);
            if (plotArea.PieChart != null)
                charts.Add(plotArea.PieChart);
            if (plotArea.PieChart2 != null)
                charts.Add(plotArea.PieChart2);
            if (plotArea.RadarChart != null)
                charts.Add(plotArea.RadarChart);
            if (plotArea.RadarChart2 != null)
                charts.Add(plotArea.RadarChart2);
            if (plotArea.RadarChart3 != null)
                charts.Add(plotArea.RadarChart3);
            if (plotArea.RadarChart4 != null)
                charts.Add(plotArea.RadarChart4);
            if (plotArea.ScatterChart != null)
                charts.Add(plotArea.ScatterChart);
            if (plotArea.ScatterChart2 != null)
                charts.Add(plotArea.ScatterChart2);
            if (plotArea.ScatterChart3 != null)
                charts.Add(plotArea.ScatterChart3);
            if (plotArea.ScatterChart4 != null)
                charts.Add(plotArea.ScatterChart4);
            if (plotArea.StockChart != null)
                charts.Add(plotArea.StockChart);
            if (plotArea.Surface3DChart != null)
                charts.Add(plotArea.Surface3DChart);
            if (plotArea.SurfaceChart != null)
                charts.Add(plotArea.SurfaceChart);

            return charts;
        }

        /// <summary>
        /// Common text-area setup for titles and labels. Border and fill are set first. Text comes
        /// from a cell reference, from rich text, or from txPr alone. Body and paragraph properties
        /// come from txPr, falling back to the rich text. Layout sets position, left and top only,
        /// not width or height.
        /// </summary>
        private static void InitializeChartTextArea(
            ChartTextAreaBase igTextArea,
            CT_ShapeProperties_DML spPr,
            CT_LineProperties_DML ln,
            CT_Tx tx,
            CT_TextBody_DML txPr,
            CT_Layout layout,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook workbook = sheet.Workbook;

            if (ln != null)
            {
                var igBorder = new ChartBorder(igTextArea.Owner);
                igBorder.InitializeFrom(ln, sheet);
                igTextArea.Border = igBorder;
            }
            if (spPr != null)
                igTextArea.Fill = DMLChartUtils.ToFill(spPr.Group2);

            if (tx != null)
            {
                //Cell Reference for text
                if (tx.StrRef != null)
                {
                    String f = tx.StrRef.F;
                    // The formula text is preprocessed in place before parsing in A1 mode with the
                    // invariant culture. The direct cast raises InvalidCastException if parsing
                    // returns anything other than a SingleTargetFormula.
                    WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref f);
                    SingleTargetFormula sf =
                        (SingleTargetFormula)Formula.Parse(f, CellReferenceMode.A1, FormulaType.Normal, workbook.CurrentFormat,
                            System.Globalization.CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences);
                    igTextArea.SetFormula(sheet, sf);
                }
                else //formatted text
                {
                    igTextArea.Text = DMLChartUtils.ToFormattedString(tx, igTextArea);
                }
            }
            else if (txPr != null)
            {
                igTextArea.Text = DMLChartUtils.ToFormattedString(txPr, igTextArea);
            }

            //Body properties
            CT_TextBodyProperties_DML bodyPr = txPr == null ? null : txPr.BodyPr;
            // Body properties in txPr take precedence; the rich text's own body properties are
            // used only when txPr has none.
            if (bodyPr == null && tx != null && tx.Rich != null)
                bodyPr = tx.Rich.BodyPr;
            if (bodyPr != null)
            {
                if (bodyPr.HorzOverflow != null)
                    igTextArea.HorizontalOverflow = ((ST_TextHorzOverflowType)bodyPr.HorzOverflow).ToTextHorizontalOverflow();
                if (bodyPr.VertOverflow != null)
                    igTextArea.VerticalOverflow = ((ST_TextVertOverflowType)bodyPr.VertOverflow).ToTextVerticalOverflow();
                if (bodyPr.Vert != null)
                    igTextArea.TextDirection = ((ST_TextVerticalType)bodyPr.Vert).ToTextDirection();
                if (bodyPr.Rot != null)
                {
                    // Angles are stored in 60000ths of a degree: -5400000 is -90 degrees, whose
                    // positive coterminal angle is 270.
                    Double rotation = ST_Angle.ToDegrees((Int32)bodyPr.Rot);
                    igTextArea.Rotation = Utilities.MakeAnglePositiveCoterminal(rotation);
                }

                if (bodyPr.Wrap != null)
                    igTextArea.WrapText = ((ST_TextWrappingType)bodyPr.Wrap) == ST_TextWrappingType.square;

                //Alignment
                if (bodyPr.Anchor != null)
                    igTextArea.VerticalAlignment = ((ST_TextAnchoringType)bodyPr.Anchor).ToVerticalTitleAlignment();
            }

            //Get paragraph properties
            CT_TextParagraph_DML p = (txPr != null && txPr.P != null && txPr.P.Count > 0) ?
                txPr.P[0] : null;
            CT_TextParagraphProperties_DML pPr = p == null ? null : p.PPr;
            // Without paragraph properties in the text properties, use those of the rich text
            if (pPr == null && tx != null && tx.Rich != null && tx.Rich.P != null && tx.Rich.P.Count > 0)
                pPr = tx.Rich.P[0].PPr;
            if (pPr != null)
            {
                // A missing rtl attribute means context dependent rather than left to right.
                igTextArea.ReadingOrder = (pPr.Rtl == null) ? ReadingOrder.ContextDependent :
                    (bool)pPr.Rtl ? ReadingOrder.RightToLeft : ReadingOrder.LeftToRight;
                
                if (pPr.DefRPr != null)
                {
                    // The font is created on the text area first and then filled from the default
                    // run properties.
                    IWorkbookFont font = igTextArea.CreateFont(workbook);
                    DMLChartUtils.InitializeFont(font, pPr.DefRPr as CT_TextCharacterProperties_DML);
                }
            }

            ElementPosition position = ElementPosition.Automatic;
            Boolean? targetIsInner;
            Double x = 0, y = 0, width = 0, height = 0;
            // Called even when layout is null, which is how data labels and display-unit labels
            // arrive here.
            DMLChartUtils.ParseLayout(layout, out position, out x, out y, out width, out height, out targetIsInner);
            igTextArea.Position = position;
            igTextArea.Left = x;
            igTextArea.Top = y;
        }

        /// <summary>
        /// Creates chart axes in file order. The first category and the first value axis are
        /// Primary; later ones are Secondary; series axes are always Primary. Once two value axes
        /// have been processed, any further axis is added as a Category axis. Example: [cat, val,
        /// cat, val, ser] adds the series axis as a primary Category axis.
        /// </summary>
        private static void InitializeAxes(
            WorksheetChart igChart,
            CT_ChartSpace chartSpace,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager,
            Dictionary<UInt32, Tuple<Charts.Axis, IAxis>> axisIDTable)
        {
            List<IAxis> xlAxes = chartSpace.Chart.PlotArea.Axes;

            List<Charts.Axis> axes = new List<Charts.Axis>();
            AxisGroup horizontalAxisGroup = AxisGroup.Primary;
            AxisGroup verticalAxisGroup = AxisGroup.Primary;

            Dictionary<uint, Charts.Axis> igAxisLookup = new Dictionary<uint, Charts.Axis>(4);
            List<Tuple<uint, Charts.Axis>> crossAxLookup = new List<Tuple<uint, Charts.Axis>>();

            int numVAxes = 0;
            for (int i = 0; i < xlAxes.Count; i++)
            {
                IAxis xlAxis = xlAxes[i];

                AxisGroup axisGroup = AxisGroup.Primary;

                // The first category and value axes are primary, any further ones secondary
                switch (xlAxis.AxisType)
                {
                    case AxisType.Category:
                        axisGroup = horizontalAxisGroup;
                        horizontalAxisGroup = AxisGroup.Secondary;
                        break;
                    case AxisType.Value:
                        axisGroup = verticalAxisGroup;
                        verticalAxisGroup = AxisGroup.Secondary;
                        break;
                    case AxisType.SeriesAxis:
                        axisGroup = AxisGroup.Primary;
                        break;
                }

                AxisType iAxisType = xlAxis.AxisType;
                if (numVAxes > 1)
                {
                    // Use a category axis instead of a value axis
                    // when 2 or more value axes are detected
                    iAxisType = AxisType.Category;
                }

                Charts.Axis igAxis = igChart.AxisCollection.Add(iAxisType, axisGroup);
                if (xlAxis.AxisType == AxisType.Value)
                {
                    ++numVAxes;
                }

                InitializeAxis(igAxis, xlAxis, chartSpace, sheet, loadManager);

                // Both lookups key on the file's axis Id; a duplicate Id throws from Add.
                igAxisLookup.Add(xlAxis.Id, igAxis);
                crossAxLookup.Add(Tuple.Create(xlAxis.CrossAxId, igAxis));

                axisIDTable.Add(xlAxis.Id, Tuple.Create(igAxis, xlAxis));
            }

            //If the chart type does not require a category axis, don't cross them - we don't want the 
            // value axes to be visible.
            if (!WorksheetChart.RequiresCategoryAxis(igChart.ChartType))
            {
                // Charts that need no category axis ignore the file's cross-axis IDs; the primary
                // and secondary value axes, when both exist, simply cross each other.
                Charts.Axis primaryValAxis = igChart.AxisCollection[AxisType.Value, AxisGroup.Primary];
                Charts.Axis secondaryValAxis = igChart.AxisCollection[AxisType.Value, AxisGroup.Secondary];

                if (primaryValAxis != null && secondaryValAxis != null)
                {
                    primaryValAxis.CrossAxis = secondaryValAxis;
                    secondaryValAxis.CrossAxis = primaryValAxis;
                }
            }
            else
            {
                //Resolve cross axes
                foreach (Tuple<uint, Charts.Axis> entry in crossAxLookup)
                {
                    // A cross-axis ID that matches no axis leaves CrossAxis unset.
                    Charts.Axis crossAxis = null;
                    if (igAxisLookup.TryGetValue(entry.Item1, out crossAxis))
                        entry.Item2.CrossAxis = crossAxis;
                }

                //Only the first value provided for each cross axis is used, so that the order in which the axes are read
                //determines which Crosses, CrossesAt and AxisBetweenCategories values win.
                Dictionary<Charts.Axis, AxisCrosses> axisCrossesDictionary = new Dictionary<Charts.Axis, AxisCrosses>();
                Dictionary<Charts.Axis, Double> axisDictionaryCrossesAt = new Dictionary<Charts.Axis, Double>();
                Dictionary<Charts.Axis, Boolean> axisAxisBetweenCategoriesDictionary = new Dictionary<Charts.Axis, Boolean>();

                // Each axis's crossing settings describe where its cross axis crosses it, so they
                // are moved onto that cross axis. The first axis in axisIDTable order that points
                // at a given cross axis wins. Example: a category axis crossing the value axis
                // with crosses=max gives the value axis Crosses max.
                foreach (Tuple<Charts.Axis, IAxis> t in axisIDTable.Values)
                {
                    Charts.Axis crossAxis = t.Item1.CrossAxis;
                    if(crossAxis != null)
                    {
                        AxisCrosses existingAxisCross = AxisCrosses.Automatic;
                        if (!axisCrossesDictionary.TryGetValue(crossAxis, out existingAxisCross))
                            axisCrossesDictionary.Add(crossAxis, t.Item1.Crosses);

                        Double existingAxisCrossesAt = double.NaN;
                        if (!axisDictionaryCrossesAt.TryGetValue(crossAxis, out existingAxisCrossesAt))
                            axisDictionaryCrossesAt.Add(crossAxis, t.Item1.CrossesAt);

                        bool existingAxisBetweenCategories = false;
                        if (!axisAxisBetweenCategoriesDictionary.TryGetValue(crossAxis, out existingAxisBetweenCategories))
                            axisAxisBetweenCategoriesDictionary.Add(crossAxis, t.Item1.AxisBetweenCategories);
                    }
                }

                foreach( var kvp in axisCrossesDictionary )
                    kvp.Key.Crosses = kvp.Value;

                foreach (var kvp in axisDictionaryCrossesAt)
                    kvp.Key.SetCrossesAt(kvp.Value, false);

                foreach (var kvp in axisAxisBetweenCategoriesDictionary)
                        kvp.Key.AxisBetweenCategories = kvp.Value;
            }
        }

        /// <summary>
        /// Fills one classic axis from its shared and type-specific properties. Order matters: the
        /// title is built before the rotation check, which may rewrite the title, and the scale
        /// bounds are reset to automatic before explicit min and max are applied.
        /// </summary>
        private static void InitializeAxis(Charts.Axis igAxis,
                                           IAxis axis,
                                           CT_ChartSpace chartSpace,
                                           Sheet sheet,
                                           WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook workbook = sheet.Workbook;

            EG_AxShared sharedProps = axis.SharedProps;
            CT_Chart chart = chartSpace.Chart;
            WorksheetChart igChart = igAxis.Chart;

            //Position
            if (sharedProps.AxPos != null)
                igAxis.Position = sharedProps.AxPos.Val.ToAxisPosition();

            //Title
            if (sharedProps.Title != null)
            {
                var igAxisTitle = new Charts.ChartTitle();
                igAxisTitle.Initialize(igChart);
                WorksheetChartExtensions.InitializeFrom(igAxisTitle, sharedProps.Title, chart, axis, sheet, loadManager);
                igAxis.AxisTitle = igAxisTitle;
            }


            //Base unit
            var baseUnitProp = axis.BaseUnit;
            if (baseUnitProp != null)
            {
                // A base unit entry without a unit value means days; the auto flag is copied
                // either way.
                igAxis.BaseUnit = baseUnitProp.Item1 == null ? TimeUnit.Days : ((ST_TimeUnit)baseUnitProp.Item1).ToTimeUnit();
                igAxis.BaseUnitIsAuto = baseUnitProp.Item2;
            }

            //Major minor units
            ST_TimeUnit? minorTimeUnit = null;
            ST_TimeUnit? majorTimeUnit = null;
            // An explicit major or minor time unit turns its auto flag off; a missing one turns it
            // on.
            if (axis.TryGetMajorMinorTimeUnit(out majorTimeUnit, out minorTimeUnit))
            {
                if (majorTimeUnit != null)
                {
                    igAxis.MajorUnitScale = ((ST_TimeUnit)majorTimeUnit).ToTimeUnit();
                    igAxis.MajorUnitIsAuto = false;
                }
                else
                    igAxis.MajorUnitIsAuto = true;

                if (minorTimeUnit != null)
                {
                    igAxis.MinorUnitScale = ((ST_TimeUnit)minorTimeUnit).ToTimeUnit();
                    igAxis.MinorUnitIsAuto = false;
                }
                else
                    igAxis.MinorUnitIsAuto = true;
            }

            //Interior
            CT_ShapeProperties_DML spPr = sharedProps.SpPr;
            CT_LineProperties_DML ln = spPr == null ? null : spPr.Ln;

            //Category axis
            igAxis.CategoryType = axis.CategoryType == null ? CategoryType.Automatic : (CategoryType)axis.CategoryType;

            //Position of axis line
            ST_Crosses crosses = sharedProps.Crosses == null ? ST_Crosses.autoZero : sharedProps.Crosses.Val;
            // crosses defaults to autoZero when absent. CrossesAt is set after Crosses so an
            // explicit crossing value is applied last; InitializeAxes later moves both onto the
            // cross axis.
            igAxis.Crosses = crosses.ToAxisCrosses();
            if (sharedProps.CrossesAt != null)
                igAxis.CrossesAt = sharedProps.CrossesAt.Val;

            igAxis.AxisBetweenCategories = axis.AxisCrossesBetween;

            //Display units
            CT_DispUnits displayUnits = axis.DispUnits;
            Double? customDispUnit = null;
            // A missing display-units element means None; a custom value is set only when the
            // helper reports one.
            igAxis.DisplayUnit = (displayUnits == null) ? DisplayUnit.None : DMLChartUtils.ToDisplayUnit(displayUnits, out customDispUnit);
            if (customDispUnit != null)
                igAxis.DisplayUnitCustom = (Double)customDispUnit;

            //Display Units Label
            CT_DispUnitsLbl displayUnitLabel = (displayUnits == null) ? null : displayUnits.DispUnitsLbl;
            if (displayUnitLabel != null)
            {
                var igDisplayUnitLabel = new Charts.DisplayUnitLabel();
                igDisplayUnitLabel.InitializeFrom(displayUnitLabel, sheet, loadManager);

                igAxis.DisplayUnitLabel = igDisplayUnitLabel;
            }

            //Axis number format
            String formatCode;
            Boolean isLinked;
            if (From_CT_NumFmt(sharedProps.NumFmt, out formatCode, out isLinked))
            {
                igAxis.TickLabels.NumberFormat = formatCode;
                igAxis.TickLabels.NumberFormatLinked = isLinked;
            }


            //Axis scale
            CT_Scaling scaling = sharedProps.Scaling;
            CT_LogBase logBase;
            if (scaling != null)
            {
                // Orientation maxMin reverses the plot order; minMax or an absent orientation
                // leaves it unchanged.
                if (scaling.Orientation != null)
                    igAxis.ReversePlotOrder = scaling.Orientation.Val == Infragistics.Documents.OfficeOpenXml.Excel.ST_Orientation.maxMin;
                //To deserialize logarithmic scaling:
                //lacking specific scale type in original definition, we have to parse the axis for value of LogBase.
                //If it's other than zero, it means that there was a logarithmic scaling going on. That said,
                //we assume that the scale type was Logarithmic.
                logBase = scaling.LogBase;
                if (logBase != null)
                    igAxis.LogBase = (Double)logBase.Val;
                // Any LogBase element marks the scale as logarithmic, and its value is copied as
                // the base.
                igAxis.ScaleType = logBase == null ? ScaleType.Linear : ScaleType.Logarithmic;

                // Both bounds reset to automatic so that a scaling element without min or max does
                // not keep older explicit bounds.
                igAxis.MinimumScaleIsAuto = true;
                igAxis.MaximumScaleIsAuto = true;

                if (scaling.Min != null)
                {
                    igAxis.MinimumScaleIsAuto = false;
                    igAxis.MinimumScale = (Double)scaling.Min.Val;
                }

                if (scaling.Max != null)
                {
                    igAxis.MaximumScaleIsAuto = false;
                    igAxis.MaximumScale = (Double)scaling.Max.Val;
                }
            }

            Double? majorUnit = null, minorUnit = null;
            // A minor unit not smaller than the major unit is replaced with a fifth of the major
            // unit: major 10 and minor 10 give minor 2; major 5 and minor 8 give minor 1.
            if (axis.TryGetMajorMinorUnit(out majorUnit, out minorUnit))
            {
                //The minorunit should not be greater than or equal to the major unit
                if (minorUnit != null && majorUnit != null && (Double)minorUnit >= (Double)majorUnit)
                    minorUnit = majorUnit / 5d;

                igAxis.DeserializeMajorMinorUnit(majorUnit, minorUnit);
            }

            //Tick Label Position
            if (sharedProps.TickLblPos != null)
                igAxis.TickLabelPosition = sharedProps.TickLblPos.Val.ToTickLabelPosition();

            //Tick marks
            igAxis.MajorTickMark = sharedProps.MajorTickMark == null ? TickMark.Outside : sharedProps.MajorTickMark.Val.ToTickMark();
            // Absent tick mark elements default to Outside for both major and minor marks in the
            // classic path.
            igAxis.MinorTickMark = sharedProps.MinorTickMark == null ? TickMark.Outside : sharedProps.MinorTickMark.Val.ToTickMark();

            if (ln != null)
            {
                ChartTickLines cLines = DMLChartUtils.CreateTickLine(ln);
                igAxis.TickLines = cLines;
            }

            //Tick label fill
            if (spPr != null)
                igAxis.TickLabels.Fill = DMLChartUtils.ToFill(spPr.Group2);

            //Text body
            CT_TextBody_DML txPr = sharedProps.TxPr;
            // Body properties are not read here because this method handles rotation and direction
            // itself below, with the vertical special case.
            igAxis.InitializeFromTxPr(txPr, workbook, false);

            //Tick label alignment
            ST_LblAlgn? algn = axis.TickLabelAlignment;
            if (algn != null)
                igAxis.TickLabels.Alignment = ((ST_LblAlgn)algn).ToTickLabelAlignment();

            Boolean? multiLevel = axis.TickLabelMultiLevel;
            if (multiLevel != null)
                igAxis.TickLabels.MultiLevel = (Boolean)multiLevel;

            // Tick mark spacing is set only when present. Label spacing is automatic unless the
            // file gives a skip value.
            int? tickMarkSkip = axis.TickMarkSkipValue;
            int? tickLabelSkip = axis.TickLabelSkip;
            if (tickMarkSkip != null)
                igAxis.TickMarkSpacing = (int)tickMarkSkip;
            igAxis.TickLabelSpacingIsAuto = true;
            if (tickLabelSkip != null)
            {
                igAxis.TickLabelSpacing = (int)tickLabelSkip;
                igAxis.TickLabelSpacingIsAuto = false;
            }

            int? textOffset = axis.TickLabelOffset;
            if (textOffset != null)
                igAxis.TickLabels.Offset = (int)textOffset;

            CT_TextBodyProperties_DML bodyPr = txPr == null ? null : txPr.BodyPr;
            if (bodyPr != null)
            {
                if (bodyPr.Vert != null)
                    igAxis.TickLabels.TextDirection = ((ST_TextVerticalType)bodyPr.Vert).ToTextDirection();

                if (bodyPr.Rot != null)
                {
                    // This rotation value is treated as a marker for vertical text: tick label
                    // rotation is left unset. If the axis title exists and its own body properties
                    // give neither direction nor rotation, the title becomes Vertical270 with
                    // rotation 0. bodyPr is reused for the title's properties.
                    if (bodyPr.Rot == -60000000)
                    {
                        Int32? rot = null;
                        ST_TextVerticalType? bodyVert = null;
                        CT_TextBody_DML titleTxPr = sharedProps.Title == null ? null : sharedProps.Title.TxPr;
                        bodyPr = titleTxPr == null ? null : titleTxPr.BodyPr;
                        if (bodyPr != null)
                        {
                            bodyVert = bodyPr.Vert;
                            rot = bodyPr.Rot;
                        }
                        if (igAxis.AxisTitle != null && bodyVert == null && rot == null)
                        {
                            igAxis.AxisTitle.TextDirection = TextDirection.Vertical270;
                            igAxis.AxisTitle.Rotation = 0.0;
                        }
                    }
                    else
                    {
                        // Any other rotation is converted from 60000ths of a degree and made
                        // positive, as in InitializeChartTextArea.
                        Double rotation = ST_Angle.ToDegrees((Int32)bodyPr.Rot);
                        igAxis.TickLabels.Rotation = Utilities.MakeAnglePositiveCoterminal(rotation);
                    }
                }
            }


            //Gridlines
            if (sharedProps.MajorGridlines != null)
            {
                // Gridlines are built from the gridline elements directly; the chartEx path passes
                // their shape properties instead.
                ChartGridLines majorGridLines = DMLChartUtils.CreateGridLine(sharedProps.MajorGridlines, GridLineType.Major, igAxis);
                igAxis.MajorGridLines = majorGridLines;
            }
            if (sharedProps.MinorGridlines != null)
            {
                ChartGridLines minorGridLines = DMLChartUtils.CreateGridLine(sharedProps.MinorGridlines, GridLineType.Minor, igAxis);
                igAxis.MinorGridLines = minorGridLines;
            }

            //Delete
            igAxis.Visible = sharedProps.Delete == null ? true : !sharedProps.Delete.ValResolved;
        }

        /// <summary>
        /// Reads tick label font, reading order and, when asked, rotation, direction and alignment
        /// from the first paragraph and the body properties. The font uses the default run
        /// properties, falling back to the end-of-paragraph run properties. Center alignment
        /// follows from an anchor of ctr or from anchorCtr true.
        /// </summary>
        public static void InitializeFromTxPr(this Charts.Axis igAxis, CT_TextBody_DML txPr, Workbook wb, Boolean deserializeBodyPr)
        {
            if (txPr != null && txPr.P != null && txPr.P.Count > 0)
            {
                //Paragraph
                CT_TextParagraph_DML p = txPr.P[0];

                //Paragraph properties
                CT_TextParagraphProperties_DML pPr = p == null ? null : p.PPr;
                CT_TextCharacterProperties_DML defRPr = pPr == null ? null : pPr.DefRPr as CT_TextCharacterProperties_DML;
                CT_TextCharacterProperties_DML endParaRPr = p == null ? null : p.EndParaRPr;

                //Font
                if (defRPr == null)
                    defRPr = endParaRPr;
                if (defRPr != null)
                {
                    IWorkbookFont font = igAxis.TickLabels.CreateFont(wb);
                    DMLChartUtils.InitializeFont(font, defRPr);
                }

                //Direction
                if (pPr != null)
                {
                    igAxis.TickLabels.ReadingOrder = (pPr.Rtl == null) ? ReadingOrder.ContextDependent :
                        (bool)pPr.Rtl ? ReadingOrder.RightToLeft : ReadingOrder.LeftToRight;
                }
            }

            //Deserialize TickLabel Rotation from bodyPr
            CT_TextBodyProperties_DML bodyPr = txPr == null ? null : txPr.BodyPr;

            if ((deserializeBodyPr) && (bodyPr != null))
            {
                TickLabels tls = igAxis.TickLabels;
                Double rotation; TextDirection textDirection;
                GetTickLabelsRotation(bodyPr, out rotation, out textDirection);
                tls.Rotation = rotation;
                tls.TextDirection = textDirection;
                if (bodyPr.Anchor != null && (ST_TextAnchoringType)bodyPr.Anchor == ST_TextAnchoringType.ctr)
                {
                    //Center align tick labels
                    tls.Alignment = TickLabelAlignment.Center;
                }
                else if (bodyPr.AnchorCtr != null && (Boolean)bodyPr.AnchorCtr)
                {
                    //Center align tick labels
                    tls.Alignment = TickLabelAlignment.Center;
                }
            }
        }

        /// <summary>
        /// Fills one classic series in a fixed order. The series type is worked out before the
        /// outline, because a line-type series gets a ChartLine instead of a border. Values, X
        /// values, markers, picture options, explosion, smoothing and trendlines follow, and data
        /// points and labels come last. A 3D bubble series also changes the whole chart's type.
        /// </summary>
        private static void InitializeSeries(
            WorksheetChart igChart,
            Charts.Series igSeries,
            ISeries series,
            CT_ChartSpace chartSpace,
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook workbook = sheet.Workbook;
            IChart chart = series.Chart;
            EG_SerShared sharedProps = series.SharedProps;

            // Shapes
            CT_ShapeProperties_DML spPr = sharedProps.SpPr;
            EG_FillProperties fillProperties = spPr == null ? null : spPr.Group2;

            //Name
            CT_SerTx tx = sharedProps.Tx;
            igSeries.Name = DMLChartUtils.ToSeriesName(tx, sheet, loadManager);

            //Bar Shape
            ST_Shape? shape = chart.ST_Shape;
            if (shape != null)
                igSeries.BarShape = ((ST_Shape)shape).ToBarShape();

            // Derived from the chart type set earlier; it decides below whether the outline
            // becomes a line or a border.
            ChartType seriesType = series.GetSeriesChartType(igChart.ChartType, series.SeriesType);

            ChartBorder igBorder;
            ChartLine igLine;
            if (spPr != null && spPr.Ln != null)
            {
                igBorder = new ChartBorder(null);
                igBorder.InitializeFrom(spPr.Ln, sheet);
                if (WorksheetChart.IsLineChart(seriesType, ChartTypeContext.Series))
                {
                    // The line copies fill, width and style from the parsed border; the border
                    // itself is then discarded.
                    igLine = new ChartLine();
                    igLine.Fill = igBorder.Fill;
                    igLine.WidthInPoints = igBorder.WidthInPoints;
                    igLine.LineStyle = igBorder.LineStyle.ToLineStyle();
                    igSeries.Line = igLine;
                }
                else
                {
                    igSeries.Border = igBorder;
                }
            }

            // The type is assigned only after the outline, so later steps such as explosion see
            // this value.
            igSeries.ChartType = seriesType;
            igSeries.Type = chart.SeriesType;

            ChartFillBase igFill;
            if (fillProperties != null)
            {
                igFill = DMLChartUtils.ToFill(fillProperties);
                igSeries.Fill = igFill;
            }


            igSeries.BubbleSizes = series.GetBubbleSizes(sheet, loadManager);

            //Error Bars
            CT_ErrBars xlErrs = series.CT_ErrBars;
            if (xlErrs != null)
                igSeries.ErrorBars = DMLChartUtils.ToErrorBars(xlErrs, sheet);

            //Invert if negative
            igSeries.InvertIfNegative = series.InvertIfNegativeValue;


            //Values
            CT_NumDataSource numDataSource = series.CT_NumDataSource;
            if (numDataSource != null)
            {
                // A reference is preferred over literal values; the as-cast leaves Values null
                // when the parsed result is not a SeriesValues.
                if (numDataSource.NumRef != null)
                    igSeries.Values = DMLChartUtils.ParseNumRef(numDataSource.NumRef, sheet, loadManager, false) as SeriesValues;
                else if (numDataSource.NumLit != null)
                    igSeries.Values = DMLChartUtils.ParseNumData(numDataSource.NumLit, sheet, loadManager, false) as SeriesValues;
            }

            //XValues
            CT_AxDataSource axDataSource = series.CT_AxDataSource;
            if (axDataSource != null)
            {
                // X values are tried in order: string reference, multi-level string reference,
                // numeric reference, string literal, numeric literal; the first present wins.
                if (axDataSource.StrRef != null)
                    igSeries.XValues = DMLChartUtils.ParseStrRef(axDataSource.StrRef, sheet, loadManager);
                else if (axDataSource.MultiLvlStrRef != null)
                    igSeries.XValues = DMLChartUtils.ParseMultiLvlStrRef(axDataSource.MultiLvlStrRef, sheet, loadManager);
                else if (axDataSource.NumRef != null)
                    igSeries.XValues = DMLChartUtils.ParseNumRef(axDataSource.NumRef, sheet, loadManager, true) as XValues;
                else if (axDataSource.StrLit != null)
                    igSeries.XValues = DMLChartUtils.ParseStrData(axDataSource.StrLit, sheet, loadManager);
                else if (axDataSource.NumLit != null)
                    igSeries.XValues = DMLChartUtils.ParseNumData(axDataSource.NumLit, sheet, loadManager, true) as XValues;
            }

            //Marker
            CT_Marker_Chart marker = series.CT_Marker;
            // Explicit marker properties win; a chart type that implies markers gets Automatic
            // when none are specified. The scatter check in the main method reads marker symbols
            // separately.
            if (marker != null)
            {
                ChartFillBase markerFill = null;
                ChartBorder markerBorder = null;
                int? markerSize = null;
                MarkerStyle? markerStyle = null;
                GetMarkerProps(marker, sheet, out markerFill, out markerBorder, out markerSize, out markerStyle);
                igSeries.MarkerFill = markerFill;
                igSeries.MarkerBorder = markerBorder;
                if (markerSize != null)
                    igSeries.MarkerSize = (int)markerSize;
                if (markerStyle != null)
                    igSeries.MarkerStyle = (MarkerStyle)markerStyle;
            }
            else if (WorksheetChart.HasMarkers(igChart.ChartType))
            {
                // markers are implicitly provided for certain charts if no style is specified
                igSeries.MarkerStyle = MarkerStyle.Automatic;
            }


            //PlotOrder
            if (sharedProps.Order != null)
                igSeries.PlotOrder = (int)sharedProps.Order.Val;

            //Picture data stack (pictogram)
            CT_PictureOptions pictureOptions = series.CT_PictureOptions;
            if (pictureOptions != null)
            {
                // Missing picture options default to false at series level.
                igSeries.ApplyPicToEnd = pictureOptions.ApplyToEnd == null ? false : pictureOptions.ApplyToEnd.ValResolved;
                igSeries.ApplyPicToFront = pictureOptions.ApplyToFront == null ? false : pictureOptions.ApplyToFront.ValResolved;
                igSeries.ApplyPicToSides = pictureOptions.ApplyToSides == null ? false : pictureOptions.ApplyToSides.ValResolved;
                if (pictureOptions.PictureFormat != null)
                    igSeries.PictureType = pictureOptions.PictureFormat.Val.ToPictureType();
                if (pictureOptions.PictureStackUnit != null)
                    igSeries.PictureUnit = pictureOptions.PictureStackUnit.Val;
            }

            //Explosion
            CT_UnsignedInt explosion = series.GetExplosion();
            if (explosion != null)
            {
                // Capped at 400; a positive value also moves Pie, Pie3D and Doughnut series to
                // their exploded types: 250 keeps 250, 600 becomes 400, and 0 keeps the type.
                int igExplosion = Math.Min(400, (int)explosion.Val);
                igSeries.Explosion = igExplosion;

                // also set the chart type as an exploded chart type
                if (igSeries.Explosion > 0)
                {
                    switch (igSeries.ChartType)
                    {
                        case ChartType.Doughnut:
                            {
                                igSeries.ChartType = ChartType.DoughnutExploded;
                                break;
                            }
                        case ChartType.Pie3D:
                            {
                                igSeries.ChartType = ChartType.Pie3DExploded;
                                break;
                            }
                        case ChartType.Pie:
                            {
                                igSeries.ChartType = ChartType.PieExploded;
                                break;
                            }
                    }
                }
            }

            //Smooth
            CT_Boolean smooth = series.GetSmooth();
            if (smooth != null)
                igSeries.Smooth = smooth.ValResolved;

            //Trendlines
            List<CT_Trendline> trendlines = series.GetTrendlines();
            if (trendlines != null)
            {
                Charts.TrendlineCollection trendlineCollection = igSeries.TrendlineCollection;

                // Trendlines are added in file order; InitializeTrendlineLegendEntries relies on
                // this order when matching legend indices.
                foreach (CT_Trendline trendline in trendlines)
                {
                    var igTrendline = new Charts.Trendline(trendlineCollection);
                    igTrendline.InitializeFrom(trendline, sheet, loadManager);
                    trendlineCollection.Add(igTrendline);
                }
            }

            // get data labels
            CT_Extension_DataLabels extDL = null;
            CT_Extension_DataLabelsRange extDLR = null;
            // The data label range extension comes out through the out parameter, while the
            // general data label extension is read from the labels' extension list.
            CT_DLbls dLbls = series.GetDLbls(out extDLR);
            if (dLbls != null)
                extDL = CT_DLbls.GetExtension(dLbls.ExtLst);

            //Data points
            List<CT_DPt> dataPointsList = series.GetDataPoints();

            InitializeDataPoints(igChart,
                                 igSeries,
                                 series,
                                 dLbls,
                                 extDL,
                                 extDLR,
                                 dataPointsList,
                                 sheet,
                                 loadManager);

            if (series.IsBubble3D)
            {
                igChart.ChartType = ChartType.Bubble3DEffect;
                igSeries.ChartType = ChartType.Bubble3DEffect;
            }
        }

        /// <summary>
        /// Builds a series' labels and points. Label flags are reset, then set from the series
        /// label block, whose extension can override leader lines. Per-point label overrides and
        /// point elements are both keyed by index and paired by it. A label without a point gets a
        /// point of its own. Finally the label range formula is applied.
        /// </summary>
        private static void InitializeDataPoints(WorksheetChart igChart,
                                                 Charts.Series igSeries,
                                                 ISeries series,
                                                 CT_DLbls dLbls,
                                                 CT_Extension_DataLabels extDL,
                                                 CT_Extension_DataLabelsRange extDLR,
                                                 List<CT_DPt> dPts,
                                                 Sheet ws,
                                                 WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook workbook = ws.Workbook;
            Charts.DataPointCollection dataPoints = igSeries.DataPointCollection;
            CT_ShapeProperties_DML spPr = null;
            CT_LineProperties_DML ln = null;

            var xlPtTable = new Dictionary<int, CT_DPt>();
            var xlLblTable = new Dictionary<int, CT_DLbl>();
            var igPtTable = new Dictionary<int, Charts.DataPoint>();

            igSeries.ShowDataLabels = false;

            // hook up label deserialization into the series if there are
            // explicit labels.
            if (dLbls != null)
            {
                // Leader lines and their visibility come from the label block unless the extension
                // supplies its own.
                igSeries.ShowDataLabels = true;
                CT_ChartLines leaderLines = dLbls.Group.LeaderLines;
                Boolean showLeaderLines = dLbls.Group.ShowLeaderLines;
                Boolean showDataLabelsRange = false;
    
                if (extDL != null)
                {
                    if (extDL.LeaderLines != null)
                        leaderLines = extDL.LeaderLines;
                    if (extDL.ShowLeaderLines != null)
                        showLeaderLines = extDL.ShowLeaderLines.ValResolved;
                    if(extDL.ShowDataLabelsRange != null)
                        showDataLabelsRange = extDL.ShowDataLabelsRange;
                }


                EG_DLblShared sharedProps = dLbls.Group.Group;
                igSeries.DataLabels.InitializeFrom(sharedProps,null, extDL, ws, loadManager);
                igSeries.DataLabels.ShowLeaderLines = showLeaderLines;

                if (leaderLines != null)
                {
                    spPr = leaderLines.SpPr;
                    ln = spPr == null ? null : spPr.Ln;
                    var igLine = new Charts.LeaderLines();
                    igLine.InitializeFrom(ln, ws);
                    igSeries.LeaderLines = igLine;
                }

                //Reference datalabel override by index
                if (dLbls.DLbl != null && dLbls.DLbl.Count > 0)
                {
                    // Labels without an index are skipped; a duplicate index makes Add throw.
                    foreach (CT_DLbl xlLbl in dLbls.DLbl)
                    {
                        CT_UnsignedInt idx = xlLbl.Idx;
                        if (idx != null)
                            xlLblTable.Add((int)idx.Val, xlLbl);
                    }
                }
            }

            //data labels must be assigned after points can be made, otherwise they
            //can't be associated with the point
            if (dPts != null && dPts.Count > 0)
            {
                foreach (CT_DPt xlPt in dPts)
                {
                    CT_UnsignedInt idx = xlPt.Idx;
                    if (idx != null)
                        xlPtTable.Add((int)idx.Val, xlPt);
                }

                // Each point is paired with the label override that has the same index, if any.
                foreach (KeyValuePair<int, CT_DPt> kvp in xlPtTable)
                {
                    CT_DPt xlPt = kvp.Value;
                    CT_DLbl xlLbl = null;
                    xlLblTable.TryGetValue(kvp.Key, out xlLbl);
                    Charts.DataPoint igPt = CreateDataPoint(xlPt, xlLbl, igSeries, dataPoints, ws, loadManager);
                    igPtTable.Add(kvp.Key, igPt);
                }
            }

            // Labels whose index has no point element still get a point; xlPt is null here, so
            // only the label is filled.
            foreach (KeyValuePair<int, CT_DLbl> kvp in xlLblTable)
            {
                CT_DPt xlPt = null;
                if (!xlPtTable.TryGetValue(kvp.Key, out xlPt))
                {
                    //if we have a label without an associated point, create a new point
                    //with the label
                    Charts.DataPoint igPt = CreateDataPoint(xlPt, kvp.Value, igSeries, dataPoints, ws, loadManager);
                    igPtTable.Add(kvp.Key, igPt);
                }
            }



            // The whole index-to-point map is handed to the collection in one call.
            dataPoints.InitializeDataPoints(igPtTable);

            //Apply dataLabelRange
            if (extDLR != null)
            {
                // An empty range formula is skipped; the as-cast gives null when the parsed
                // formula is not single-target.
                if (extDLR.DataLabelsRange != null)
                {
                    var formula = extDLR.DataLabelsRange.F;
                    if (!String.IsNullOrEmpty(formula))
                    {
                        WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formula);
                        var sf =
                            Formula.Parse(formula, CellReferenceMode.A1, FormulaType.Normal, workbook.CurrentFormat,
                                System.Globalization.CultureInfo.InvariantCulture,
                                loadManager.OrderedExternalReferences) as SingleTargetFormula;
                        igSeries.DataLabels.SetDataLabelsRange(ws, sf);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a point owned by the collection. Its properties come from the point element, its
        /// label from the matching label element, and its marker and picture options from the point
        /// element only.
        /// </summary>
        private static Charts.DataPoint CreateDataPoint(CT_DPt dPt, CT_DLbl dLbl, Charts.Series igSeries, Charts.DataPointCollection collection, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            var igPoint = new Charts.DataPoint(collection);

            if (dPt != null)
                igPoint.InitializeFrom(igSeries, dPt, sheet, loadManager);

            if (dLbl != null)
            {
                var igLbl = new Charts.DataLabel();
                CT_Extension_DataLabels extDL = CT_DLbls.GetExtension(dLbl.ExtLst);
                igLbl.InitializeFrom(dLbl, extDL, sheet, loadManager);
                igPoint.DataLabel = igLbl;
            }

            CT_Marker_Chart marker = dPt == null ? null : dPt.Marker;
            if (marker != null)
            {
                ChartFillBase markerFill = null;
                ChartBorder markerBorder = null;
                int? markerSize = null;
                MarkerStyle? markerStyle = null;
                WorksheetChartExtensions.GetMarkerProps(marker, sheet, out markerFill, out markerBorder, out markerSize, out markerStyle);
                igPoint.MarkerFill = markerFill;
                igPoint.MarkerBorder = markerBorder;
                if (markerSize != null)
                    igPoint.MarkerSize = (Int32)markerSize;
                if (markerStyle != null)
                    igPoint.MarkerStyle = (MarkerStyle)markerStyle;
            }

            //Explosion
            if (dPt != null && dPt.Explosion != null)
                igPoint.Explosion = (int)dPt.Explosion.Val;

            //Picture data stack (pictogram)
            CT_PictureOptions pictureOptions = dPt == null ? null : dPt.PictureOptions;
            if (pictureOptions != null)
            {
                // Unlike the series level, each picture option is set only when present, so
                // unspecified options keep the point's default rather than false.
                if (pictureOptions.ApplyToEnd != null)
                    igPoint.ApplyPicToEnd = Utilities.ToDefaultableBoolean(pictureOptions.ApplyToEnd.ValResolved);
                if (pictureOptions.ApplyToFront != null)
                    igPoint.ApplyPicToFront = Utilities.ToDefaultableBoolean(pictureOptions.ApplyToFront.ValResolved);
                if (pictureOptions.ApplyToSides != null)
                    igPoint.ApplyPicToSides = Utilities.ToDefaultableBoolean(pictureOptions.ApplyToSides.ValResolved);
            }
            return igPoint;
        }

        /// <summary>
        /// All outputs start as null, so a null marker or a missing part leaves the matching output
        /// null and callers skip it.
        /// </summary>
        internal static void GetMarkerProps(CT_Marker_Chart marker, Sheet sheet,
            out ChartFillBase markerFill, out ChartBorder markerBorder, out Int32? markerSize, out MarkerStyle? markerStyle)
        {
            markerFill = null;
            markerBorder = null;
            markerSize = null;
            markerStyle = null;

            if (marker != null)
            {
                var spPr = marker.SpPr;
                var ln = spPr == null ? null : spPr.Ln;

                if (spPr != null)
                    markerFill = DMLChartUtils.ToFill(spPr.Group2);

                if (ln != null)
                {
                    markerBorder = new ChartBorder(null);
                    markerBorder.InitializeFrom(ln, sheet);
                }

                if (marker.Size != null)
                    markerSize = marker.Size.Val;

                if (marker.Symbol != null)
                    markerStyle = marker.Symbol.Val.ToMarkerStyle();
            }

        }

        /// <summary>
        /// With several chart groups the result is Combo, unless the first group in the array order
        /// (Area3DChart first) reports a stock type. With one or no group, GetChart picks it, and
        /// no group gives Unknown.
        /// </summary>
        private static ChartType GetChartType(CT_ChartSpace chartSpace)
        {
            ChartType[] chartTypes = GetChartTypes(chartSpace);

            if (chartTypes.Length > 1)
            {
                ChartType type = chartTypes[0];
                switch (type)
                {
                    case ChartType.StockHLC:
                    case ChartType.StockOHLC:
                    case ChartType.StockVHLC:
                    case ChartType.StockVOHLC:
                        return type;
                }
                return ChartType.Combo;
            }
            else
            {
                IChart xlChart = GetChart(chartSpace);
                return xlChart == null ? ChartType.Unknown : xlChart.GetChartType(chartSpace, null);
            }
        }

        /// <summary>
        /// Asks each group for its type with no series, in the private array order.
        /// </summary>
        private static ChartType[] GetChartTypes(CT_ChartSpace chartSpace)
        {
            List<ChartType> types = new List<ChartType>();
            foreach (IChart xlChart in GetCharts(chartSpace))
                types.Add(xlChart.GetChartType(chartSpace, null));
            return types.ToArray();
        }

        /// <summary>
        /// The fixed array order decides which group counts as first in GetChartType; null entries
        /// are dropped.
        /// </summary>
        private static IChart[] GetCharts(CT_ChartSpace chartSpace)
        {
            CT_Chart chart = chartSpace == null ? null : chartSpace.Chart;
            CT_PlotArea plotArea = chart == null ? null : chart.PlotArea;

            IChart[] coreCharts = new IChart[] {
                plotArea.Area3DChart,
                plotArea.AreaChart,
                plotArea.AreaChart2,
                plotArea.Bar3DChart,
                plotArea.BarChart,
                plotArea.BarChart2,
                plotArea.BubbleChart,
                plotArea.DoughnutChart,
                plotArea.DoughnutChart2,
                plotArea.Line3DChart,
                plotArea.LineChart,
                plotArea.LineChart2,
                plotArea.OfPieChart,
                plotArea.OfPieChart2,
                plotArea.Pie3DChart,
                plotArea.PieChart,
                plotArea.PieChart2,
                plotArea.RadarChart,
                plotArea.RadarChart2,
                plotArea.RadarChart3,
                plotArea.RadarChart4,
                plotArea.ScatterChart,
                plotArea.ScatterChart2,
                plotArea.ScatterChart3,
                plotArea.ScatterChart4,
                plotArea.StockChart,
                plotArea.Surface3DChart,
                plotArea.SurfaceChart
            };

            var result = new List<IChart>();
            foreach (var c in coreCharts)
                if (c != null)
                    result.Add(c);

            return result.ToArray();
        }

        /// <summary>
        /// Returns the first non-null group in this priority order. The numbered variants such as
        /// AreaChart2 are not considered, and a missing plot area returns null.
        /// </summary>
        private static IChart GetChart(CT_ChartSpace chartSpace)
        {
            CT_PlotArea plotArea = chartSpace.Chart == null ? null : chartSpace.Chart.PlotArea;
            if (plotArea == null)
                return null;

            if (plotArea.Area3DChart != null)
                return plotArea.Area3DChart;
            else if (plotArea.AreaChart != null)
                return plotArea.AreaChart;
            else if (plotArea.StockChart != null)
                return plotArea.StockChart;
            else if (plotArea.Bar3DChart != null)
                return plotArea.Bar3DChart;
            else if (plotArea.BarChart != null)
                return plotArea.BarChart;
            else if (plotArea.BubbleChart != null)
                return plotArea.BubbleChart;
            else if (plotArea.DoughnutChart != null)
                return plotArea.DoughnutChart;
            else if (plotArea.LineChart != null)
                return plotArea.LineChart;
            else if (plotArea.Line3DChart != null)
                return plotArea.Line3DChart;
            else if (plotArea.OfPieChart != null)
                return plotArea.OfPieChart;
            else if (plotArea.OfPieChart != null)
                return plotArea.OfPieChart;
            else if (plotArea.PieChart != null)
                return plotArea.PieChart;
            else if (plotArea.Pie3DChart != null)
                return plotArea.Pie3DChart;
            else if (plotArea.RadarChart != null)
                return plotArea.RadarChart;
            else if (plotArea.ScatterChart != null)
                return plotArea.ScatterChart;
            else if (plotArea.SurfaceChart != null)
                return plotArea.SurfaceChart;
            else if (plotArea.Surface3DChart != null)
                return plotArea.Surface3DChart;
            return null;
        }

        static Boolean AssertChart<T>(T chart)
        {
            return chart != null;
        }

        /// <summary>
        /// A missing rotation counts as 0. The vertical marker value gives Vertical270 with
        /// rotation 0 and ignores Vert. Any other value is converted to positive degrees, and the
        /// direction comes from Vert, or Horizontal when Vert is absent.
        /// </summary>
        public static void GetTickLabelsRotation(
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML bodyPr,
            out Double rotation, out Infragistics.Documents.Excel.Charts.TextDirection textDirection)
        {
            Int32 r = bodyPr.Rot == null ? 0 : (Int32)bodyPr.Rot;
            if (r == -60000000)
            {
                textDirection = Infragistics.Documents.Excel.Charts.TextDirection.Vertical270;
                rotation = 0.0;
            }
            else
            {
                Double rot = ST_Angle.ToDegrees(r);
                rotation = Utilities.MakeAnglePositiveCoterminal(rot);
                ST_TextVerticalType? vertType = bodyPr.Vert;
                if (vertType != null)
                    textDirection = ((ST_TextVerticalType)vertType).ToTextDirection();
                else
                    textDirection = Charts.TextDirection.Horizontal;
            }
        }
    }
}
