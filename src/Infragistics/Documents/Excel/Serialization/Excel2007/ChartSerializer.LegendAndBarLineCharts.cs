/*
 * Converts a WorksheetChart's legend, chart lines, 3D view settings and bar, line and 3D pie chart
 * groups into the CT_ objects that are written when a chart is saved. Each chart-type converter
 * creates its CT_ chart and fills the shared group through an InitializeGroup overload, which
 * converts every series in SeriesCollection in order. The bar and line converters then attach axis
 * ids built by ToAxIdList from the sorted axes and set any type-specific gap, overlap, shape or
 * marker values. Optional elements stay null when the source is missing or holds a value the code
 * treats as the default, so nothing is written for them. The five To_CT_ChartLines overloads all
 * end in one helper typed on ChartLineBase.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Handles loading and saving charts.
	/// </summary>
	internal partial class ChartSerializer
	{
		#region Save methods

		#region Conversion from IG to Ser object Methods

		/// <summary>
		/// Returns null when there is no chart or the chart has no legend, so the caller can skip
		/// the legend element entirely.
		/// </summary>
		private static CT_Legend To_CT_Legend(Sheet sheet, WorksheetChart igChart)
		{
			Charts.Legend igLegend = igChart != null ? igChart.Legend : null;

			if (igLegend == null)
				return null;

			// Only a Custom legend position marks the layout as custom; every other position is
			// passed to To_CT_Layout as Automatic, although the stored Left, Top, Width and Height
			// are passed in both cases.
			ElementPosition elementPos = igLegend.Position != LegendPosition.Custom
				? ElementPosition.Automatic
				: ElementPosition.Custom;

			CT_Legend ctLegend = new CT_Legend
			{
				Layout = To_CT_Layout(
					sheet,
					elementPos,
					igLegend.Left,
					igLegend.Top,
					igLegend.Width,
					igLegend.Height,
					false,
					true),

				SpPr = To_CT_ShapeProperties_DML(
					sheet,
					igLegend.Fill,
					igLegend.Border,
					null),

				Overlay = igLegend.Overlay,

				TxPr = To_CT_TxPr(
					sheet,
					To_CT_TextBodyProperties_DML(
						sheet,
						igLegend.Rotation,
						TextHorizontalOverflow.Clip,
						TextVerticalOverflow.Ellipsis,
						igLegend.TextDirection,
						true,
						null),
					igLegend.DefaultFont,
					null,
					ReadingOrder.Context),
			};

			LegendPosition position = igLegend.Position;

			// The conversion can yield null, and in that case no legendPos element is set on the
			// result.
			ST_LegendPos? ctPosition = position.To_ST_LegendPos();

			if (ctPosition != null)
			{
				ctLegend.LegendPos = new CT_LegendPos
				{
					Val = ctPosition.Value
				};
			}

			// The LegendEntries property only gates this block; the entries actually written come
			// from GetLegendEntries on the chart.
			if (igLegend.LegendEntries != null)
			{
				ctLegend.LegendEntry = new List<CT_LegendEntry>();
				List<LegendEntry> legendEntries = igChart.GetLegendEntries();
				// Idx is the entry's position in the full list from GetLegendEntries, so skipped
				// entries leave gaps: if only entries 0 and 2 should be serialized, they are
				// written with Idx 0 and Idx 2.
				for (int n = 0; n < legendEntries.Count; ++n)
				{
					LegendEntry le = legendEntries[n];

					// Skipping here still advances n, which keeps each written Idx matched to its
					// entry's position.
					if (le.ShouldSerialize() == false)
						continue;

					CT_LegendEntry legendEntry =
						new CT_LegendEntry()
					{
						Delete = le.IsDeleted,
						Idx = (uint)n,
					};

					// Entry text always uses zero rotation and horizontal direction, taking only
					// the font and font fill from the entry.
					legendEntry.Group.TxPr = To_CT_TxPr(
						sheet,
						To_CT_TextBodyProperties_DML(
							sheet,
							0,
							TextHorizontalOverflow.Clip,
							TextVerticalOverflow.Ellipsis,
							TextDirection.Horizontal,
							true,
							null),
						le.Font,
						le.FontFill,
						ReadingOrder.Context);

					// A paragraph carrying the entry font's paragraph properties is appended after
					// whatever paragraphs To_CT_TxPr has already placed in P.
					legendEntry.Group.TxPr.P.Add(
						new CT_TextParagraph_DML()
						{
							PPr = To_CT_TextParagraphProperties_DML(sheet, le.Font, ReadingOrder.Context),
						});

					ctLegend.LegendEntry.Add(legendEntry);
				}
			}

			return ctLegend;
		}

		/// <summary>
		/// Each typed overload delegates to the same helper, so all kinds of line element are
		/// converted in one way.
		/// </summary>
		private static CT_ChartLines To_CT_ChartLines(Sheet sheet, WorksheetChart igChart, ChartGridLines igGridLines)
		{
			return To_CT_ChartLines_Helper(sheet, igChart, igGridLines);
		}

		private static CT_ChartLines To_CT_ChartLines(Sheet sheet, WorksheetChart igChart, ChartSeriesLines igSerLines)
		{
			return To_CT_ChartLines_Helper(sheet, igChart, igSerLines);
		}

		private static CT_ChartLines To_CT_ChartLines(Sheet sheet, WorksheetChart igChart, LeaderLines igSerLines)
		{
			return To_CT_ChartLines_Helper(sheet, igChart, igSerLines);
		}

		private static CT_ChartLines To_CT_ChartLines(Sheet sheet, WorksheetChart igChart, ChartHighLowLines igHighLowLines)
		{
			return To_CT_ChartLines_Helper(sheet, igChart, igHighLowLines);
		}

		private static CT_ChartLines To_CT_ChartLines(Sheet sheet, WorksheetChart igChart, ChartDropLines igDropLines)
		{
			return To_CT_ChartLines_Helper(sheet, igChart, igDropLines);
		}

		/// <summary>
		/// Produces shape properties that hold only line properties; a null line, or one at the
		/// default width with no fill, gives null, and callers treat that as nothing to write.
		/// </summary>
		private static CT_ChartLines To_CT_ChartLines_Helper(Sheet sheet, WorksheetChart igChart, ChartLineBase igLine)
		{
			if (igLine == null)
				return null;

			// A line with the default width and no fill is left out.
			if (igLine.WidthInPoints == 0.75 && igLine.Fill == null)
				return null;

			CT_ChartLines ctChartLines = new CT_ChartLines();
			ctChartLines.SpPr = new CT_ShapeProperties_DML();

			ctChartLines.SpPr.Ln = To_CT_LineProperties_DML(
				sheet,
				igLine,
				null);

			return ctChartLines;
		}

		/// <summary>
		/// Fixed view for 2D charts: X rotation 90, Y rotation 0, no right-angle axes and zero
		/// perspective.
		/// </summary>
		private static CT_View3D To_CT_View3D_For2D()
		{
			return
				new CT_View3D()
				{
					RotX = new CT_RotX() { Val = 90 },
					RotY = new CT_RotY() { Val = 0 },
					RAngAx = new CT_Boolean(ElementNamespaceContext.Chart) { Val = false },
					Perspective = new CT_Perspective() { Val = 0 },
				};
		}

		/// <summary>
		/// Both angles are made positive coterminal first, so for example a rotationX of -30 that
		/// becomes 330 is turned back into -30 by the step below. Perspective is written doubled,
		/// so a perspective of 15 is stored as 30.
		/// </summary>
		private static CT_View3D To_CT_View3D(int depthPercent, int heightPercent, int rotationX, int rotationY, int perspective, bool rightAngleAxes)
		{
			rotationX = (int)Utilities.MakeAnglePositiveCoterminal(rotationX);
			rotationY = (int)Utilities.MakeAnglePositiveCoterminal(rotationY);

			// RotX is signed, so it is brought back into the signed range.
			if (rotationX > 180)
				rotationX -= 360;

			CT_View3D view = new CT_View3D
			{
				DepthPercent = new CT_DepthPercent { Val = (ushort)depthPercent },
				HPercent = new CT_HPercent { Val = (ushort)heightPercent },
				Perspective = new CT_Perspective { Val = (byte)(perspective * 2) },
				RAngAx = rightAngleAxes,
				RotX = new CT_RotX { Val = (sbyte)rotationX },
				RotY = new CT_RotY { Val = (ushort)rotationY },
			};
			return view;
		}

		/// <summary>
		/// Initialize the chart group i.e bar, line, pies
		/// </summary>
		/// <param name="group"></param>
		/// <param name="sheet"></param>
		/// <param name="igChart"></param>
		/// <param name="is3D"></param>
		/// <param name="saveManager"></param>
		private static void InitializeGroup(EG_BarChartShared group, Sheet sheet, WorksheetChart igChart, bool is3D, WorkbookSaveManagerExcel2007 saveManager)
		{
			group.VaryColors = igChart.VaryColors;
			// Bar direction and grouping both come from the chart type through its conversion
			// extensions.
			group.BarDir = new CT_BarDir { Val = igChart.ChartType.To_ST_BarDir() };
			group.Grouping = new CT_BarGrouping { Val = igChart.ChartType.To_ST_BarGrouping() };
			group.VaryColors = false;

			// Series are converted in collection order, and the loop index becomes the index
			// passed to To_CT_BarSer; is3D is passed through unchanged.
			for (int i = 0; i < igChart.SeriesCollection.Count; ++i)
			{
				CT_BarSer series;

				series = To_CT_BarSer(igChart, igChart.SeriesCollection[i], (uint)i, is3D, saveManager);

				group.Ser.Add(series);
			}
		}

		/// <summary>
		/// Init for charts with groups like line,pies etc
		/// </summary>
		/// <param name="group"></param>
		/// <param name="sheet"></param>
		/// <param name="igChart"></param>
		/// <param name="is3D"></param>
		/// <param name="saveManager"></param>
		private static void InitializeGroup(EG_LineChartShared group, Sheet sheet, WorksheetChart igChart, bool is3D, WorkbookSaveManagerExcel2007 saveManager)
		{
			// A 3D line chart always gets standard grouping; a 2D one takes its grouping from the
			// chart type.
			group.Grouping = new CT_Grouping { Val = is3D ? ST_Grouping.standard : DMLChartUtils.To_ST_Grouping(igChart.ChartType) };
			group.VaryColors = igChart.VaryColors;

			// Each series is converted with its index in SeriesCollection, in the same way as the
			// bar overload.
			for (int i = 0; i < igChart.SeriesCollection.Count; ++i)
			{
				Series igSeries = igChart.SeriesCollection[i];

				CT_LineSer lineSeries = To_CT_LineSer(igChart, igSeries, (uint)i, saveManager);

				group.Ser.Add(lineSeries);
			}

			group.VaryColors = false;
		}

		/// <summary>
		/// Convert to CT_BarChart
		/// </summary>
		/// <param name="igChart"></param>
		/// <param name="sortedAxes"></param>
		/// <param name="saveManager"></param>
		/// <returns></returns>
		private static CT_BarChart To_CT_BarChart_StockChart(
			WorksheetChart igChart,
			List<Charts.Axis> sortedAxes,
			WorkbookSaveManagerExcel2007 saveManager)
		{
			// Builds the column part of a stock chart with a fixed column direction and clustered
			// grouping rather than taking them from the chart type.
			CT_BarChart barChart = new CT_BarChart();
			barChart.Group.BarDir = new CT_BarDir { Val = ST_BarDir.col };
			barChart.Group.Grouping = new CT_BarGrouping { Val = ST_BarGrouping.clustered };
			barChart.AxId = new List<CT_UnsignedInt>();

			// Only non-secondary axes are added, in the order of sortedAxes.
			for (int i = 0; i < sortedAxes.Count; i++)
			{
				Charts.Axis axis = sortedAxes[i];

				// Secondary axes are not added to the bar chart of a stock chart.
				if (axis.AxisGroup == Charts.AxisGroup.Secondary)
					continue;

				barChart.AxId.Add(new CT_UnsignedInt { Val = (uint)axis.AxisID });
			}

			// Only series of type Bar are converted, but each keeps its index in the full
			// collection; if series 0 is a line and series 1 a bar, the bar is written with index
			// 1.
			for (int i = 0; i < igChart.SeriesCollection.Count; ++i)
			{
				Series igSeries = igChart.SeriesCollection[i];

				if (igSeries.Type != SeriesType.Bar)
					continue;

				CT_BarSer barSeries = To_CT_BarSer(igChart, igSeries, (uint)i, false, saveManager);

				barChart.Group.Ser.Add(barSeries);
			}

			return barChart;
		}

		/// <summary>
		/// Convert To_CT_BarChart
		/// </summary>
		/// <param name="igChart"></param>
		/// <param name="sortedAxes"></param>
		/// <param name="saveManager"></param>
		/// <returns></returns>
		private static CT_BarChart To_CT_BarChart(
			WorksheetChart igChart,
			List<Charts.Axis> sortedAxes,
			WorkbookSaveManagerExcel2007 saveManager)
		{
			// Get the sheet to retrieve the reference to the cache numbers
			Sheet sheet = igChart.Sheet;

			CT_BarChart barChart = new CT_BarChart();

			// Initialize the characteristursics of the grouping
			EG_BarChartShared barGroup = barChart.Group;
			// The group, including every series, is filled before axis ids and the bar-specific
			// values are added.
			InitializeGroup(barGroup, sheet, igChart, false, saveManager);

			barChart.AxId = ToAxIdList(sortedAxes, null, true);

			CT_ChartLines ctSerLines;

			// A series lines list is created only when the chart has series lines and the helper
			// returns something for them, so default lines add no element.
			if (igChart.SeriesLines != null)
			{
				ctSerLines = To_CT_ChartLines(sheet, igChart, igChart.SeriesLines);

				if (ctSerLines != null)
				{
					barChart.SerLines = new List<CT_ChartLines>();
					barChart.SerLines.Add(ctSerLines);
				}
			}

			// An overlap of zero writes no element.
			if (igChart.SeriesOverlap != 0)
				barChart.Overlap = new CT_Overlap { Val = (sbyte)igChart.SeriesOverlap };

			// The resolved gap width may be null, and in that case no gapWidth element is written.
			int? gapWidth = igChart.GapWidthResolved;
			if (gapWidth != null)
				barChart.GapWidth = new CT_GapAmount { Val = (ushort)gapWidth.Value };

			return barChart;
		}

		/// <summary>
		/// Convert To_CT_Bar3DChart
		/// </summary>
		/// <param name="igChart"></param>
		/// <param name="sortedAxes"></param>
		/// <param name="saveManager"></param>
		/// <returns></returns>
		private static CT_Bar3DChart To_CT_Bar3DChart(
			WorksheetChart igChart,
			List<Charts.Axis> sortedAxes,
			WorkbookSaveManagerExcel2007 saveManager)
		{
			// Get the sheet to retrieve the reference to the cache numbers
			Sheet sheet = igChart.Sheet;

			CT_Bar3DChart ctChart = new CT_Bar3DChart();

			// Initialize the characteristursics of the grouping
			EG_BarChartShared barGroup = ctChart.Group;
			// Passing true as is3D makes each series be converted for a 3D chart.
			InitializeGroup(barGroup, sheet, igChart, true, saveManager);

			ctChart.AxId = ToAxIdList(sortedAxes, null, true);

			// The bar shape comes from the resolved value on the chart, not from the chart type.
			ctChart.Shape = new CT_Shape_Chart { Val = igChart.BarShapeResolved.To_ST_Shape() };

			int? gapWidth = igChart.GapWidthResolved;
			if (gapWidth != null)
				ctChart.GapWidth = new CT_GapAmount { Val = (ushort)gapWidth.Value };

			// As with gap width, a null resolved gap depth leaves the element out.
			int? gapDepth = igChart.GapDepthResolved;
			if (gapDepth != null)
				ctChart.GapDepth = new CT_GapAmount { Val = (ushort)gapDepth.Value };

			return ctChart;
		}

		/// <summary>
		/// Convert To_CT_Line3DChart
		/// </summary>
		/// <param name="igChart"></param>
		/// <param name="sortedAxes"></param>
		/// <param name="saveManager"></param>
		/// <returns></returns>
		private static CT_Line3DChart To_CT_Line3DChart(
			WorksheetChart igChart,
			List<Charts.Axis> sortedAxes,
			WorkbookSaveManagerExcel2007 saveManager)
		{
			// Get the sheet to retrieve the reference to the cache numbers
			Sheet sheet = igChart.Sheet;

			CT_Line3DChart ctChart = new CT_Line3DChart();

			// Initialize the characteristursics of the grouping
			EG_LineChartShared lineGroup = ctChart.Group;
			// With is3D true the line grouping is forced to standard.
			InitializeGroup(lineGroup, sheet, igChart, true, saveManager);

			ctChart.AxId = ToAxIdList(sortedAxes, null, true);

			// A gap depth of 150 leaves the element out; any other value is written as-is.
			if (igChart.GapDepth != 150)
				ctChart.GapDepth = new CT_GapAmount { Val = (ushort)igChart.GapDepth };

			return ctChart;
		}

		/// <summary>
		/// Convert To_CT_Pie3DChart
		/// </summary>
		/// <param name="igChart"></param>
		/// <param name="sortedAxes"></param>
		/// <param name="saveManager"></param>
		/// <returns></returns>
		private static CT_Pie3DChart To_CT_Pie3DChart(
			WorksheetChart igChart,
			List<Charts.Axis> sortedAxes,
			WorkbookSaveManagerExcel2007 saveManager)
		{
			// Get the sheet to retrieve the reference to the cache numbers
			Sheet sheet = igChart.Sheet;

			CT_Pie3DChart ctChart = new CT_Pie3DChart();

			// Initialize the characteristursics of the grouping
			EG_PieChartShared pieGroup = ctChart.Group;
			// Uses the pie overload of InitializeGroup, which takes the chart before the sheet; no
			// axis ids are attached to a 3D pie chart.
			InitializeGroup(pieGroup, igChart, sheet, saveManager);

			return ctChart;
		}

		/// <summary>
		/// Convert To_CT_LineChart
		/// </summary>
		/// <param name="igChart"></param>
		/// <param name="sortedAxes"></param>
		/// <param name="saveManager"></param>
		/// <returns></returns>
		private static CT_LineChart To_CT_LineChart(
			WorksheetChart igChart,
			List<Charts.Axis> sortedAxes,
			WorkbookSaveManagerExcel2007 saveManager)
		{
			// Get the sheet to retrieve the reference to the cache numbers
			Sheet sheet = igChart.Sheet;

			CT_LineChart ctChart = new CT_LineChart();

			// Initialize the characteristursics of the grouping
			EG_LineChartShared lineGroup = ctChart.Group;
			InitializeGroup(lineGroup, sheet, igChart, false, saveManager);

			ctChart.AxId = ToAxIdList(sortedAxes, null, true);

			// The marker element is set to true only when the chart type is one that has markers;
			// otherwise it stays unset.
			if (WorksheetChart.HasMarkers(igChart.ChartType))
				ctChart.Marker = new CT_Marker_Chart { Val = true };

			return ctChart;
		}

		#endregion Conversion from IG to Ser object

		#endregion Save methods
	}
}
