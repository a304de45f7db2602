/*
 * Builds the chart-space XML object tree for one WorksheetChart and writes it to the chart part.
 * Save first calls the chart's verification methods, then fills in chart-space and plot-area
 * formatting. Next it adds the axis elements and collects them in a list. It then puts the series
 * in plot order and adds the chart-type element, which receives that axis list. The title and
 * legend come last, and then the whole tree is serialized. For combo charts, the series are split
 * into groups, and each group becomes its own chart element through ComboChartSerializer.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartSerializer
    {
		public ChartSerializer(Sheet sheet)
        {
            this.Sheet = sheet;
		}

		/// <summary>
		/// Sheet that Save passes to every fill, border, layout and text conversion helper.
		/// </summary>
		public Sheet Sheet { get; private set; }

        /// <summary>
        /// Writes nothing at all when igChart is null, so the caller gets no chartSpace element in
        /// that case.
        /// </summary>
        public void Save(WorksheetChart igChart, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
        {
            if ( igChart == null )
                return;

            // Both verification calls run before any chart property is read, so every conversion
            // below sees the state these calls leave behind.
            igChart.VerifySeries();
            igChart.VerifyAxisRequirements();

            Sheet sheet = this.Sheet;

			ChartArea igChartArea = igChart.ChartArea;
			PlotArea igPlotArea = igChart.PlotArea;

			// Date1904 and the en-US language are fixed values here. AutoTitleDeleted is true
			// exactly when the chart has no title, which pairs with the Title element being added
			// further down only for a non-null title.
			CT_ChartSpace part_CT_ChartSpace = new CT_ChartSpace
			{
				Date1904      = false,
				Lang          = new CT_TextLanguageID() { Val = "en-US" },
				RoundedCorners= igChartArea.RoundedCorners,
				SpPr          = To_CT_ShapeProperties_DML(sheet, igChartArea.Fill, igChartArea.Border),

				Chart         = new CT_Chart
				{
					PlotVisOnly  = igChart.PlotVisibleOnly,
					DispBlanksAs = new CT_DispBlanksAs() { Val = igChart.DisplayBlanksAs.To_ST_DispBlanksAs() },
					AutoTitleDeleted = (igChart.ChartTitle == null)
					// Skip : PivotSource
					// Skip : protection
					// Skip : floor
					// Skip : sideWall
					// Skip : backWall
					// Skip : plotArea
					// Skip : legend
					// Skip : title
					// Skip : view3D
					// Skip : extLst
					// Skip : pivotFormats
					// Skip : pivotOptions

				}
			};

			// The 3D test comes first, so a type that satisfies both tests gets the full 3D view
			// plus the back wall, side wall and floor surfaces. A surface type that fails the 3D
			// test gets only the 2D view element and no wall or floor surfaces.
			if ( WorksheetChart.Is3D(igChart.ChartType) )
			{
				part_CT_ChartSpace.Chart.View3D = To_CT_View3D(igChart.DepthPercent,
																igChart.HeightPercent,
																igChart.RotationX,
																igChart.RotationY,
																igChart.Perspective,
																igChart.RightAngleAxes);

				part_CT_ChartSpace.Chart.BackWall = To_CT_Surface(sheet, igChart, igChart.BackWall);
				part_CT_ChartSpace.Chart.SideWall = To_CT_Surface(sheet, igChart, igChart.SideWall);
				part_CT_ChartSpace.Chart.Floor    = To_CT_Surface(sheet, igChart, igChart.Floor);
			}
			else if (WorksheetChart.IsSurfaceChart(igChart.ChartType))
			{
				// This is required for Excel 2013 to open the surface workbook
				part_CT_ChartSpace.Chart.View3D = To_CT_View3D_For2D();
			}

			// The plot area has to exist before the next steps, because both the axis elements and
			// the chart-type element are attached to this object. Its layout passes true for both
			// trailing flags, whereas SaveLayout passes false, true.
			part_CT_ChartSpace.Chart.PlotArea = new CT_PlotArea
			{
				SpPr   = To_CT_ShapeProperties_DML(sheet, igPlotArea.Fill, igPlotArea.Border),
				Layout = To_CT_Layout(sheet, igPlotArea.Position, igPlotArea.Left, igPlotArea.Top, igPlotArea.Width, igPlotArea.Height, true, true),
				// Skip : title
				// Skip : areaChart
				// Skip : area3DChart
				// Skip : lineChart
				// Skip : line3DChart
				// Skip : stockChart
				// Skip : radarChart
				// Skip : scatterChart
				// Skip : pieChart
				// Skip : pie3DChart
				// Skip : doughnutChart
				// Skip : barChart
				// Skip : bar3DChart
				// Skip : ofPieChart
				// Skip : surfaceChart
				// Skip : surface3DChart
				// Skip : bubbleChart
				// Skip : valAx
				// Skip : catAx
				// Skip : dTable
				// Skip : serAx
				// Skip : extLst
			};

			// Create the Axes we need for this type of chart
			List<Axis> sortedAxes = AddAxisElements(igChart, part_CT_ChartSpace.Chart.PlotArea);

			// We need to put the series in plot order before we start generating them
			igChart.SeriesCollection.ResolvePlotOrder();

			// Create the series (within the correct chart element type)
			AddChartElement(igChart, part_CT_ChartSpace.Chart.PlotArea, sortedAxes, saveManager);

			// The title block runs only when a title exists. A single bodyProps object is built
			// and passed to both the rich-text (Tx) and text-property (TxPr) conversions, so both
			// share the same rotation, overflow, direction, wrap and vertical alignment.
			ChartTitle igChartTitle = igChart.ChartTitle;
			if (igChartTitle != null)
			{
				part_CT_ChartSpace.Chart.Title = new CT_Title()
				{
					Layout  = To_CT_Layout(sheet, igChartTitle.Position, igChartTitle.Left, igChartTitle.Top),
					Overlay = igChartTitle.Overlay,
					SpPr    = To_CT_ShapeProperties_DML(sheet, igChartTitle.Fill, igChartTitle.Border),
				};
				CT_TextBodyProperties_DML bodyProps =  To_CT_TextBodyProperties_DML(sheet, igChartTitle.Rotation, 
																							igChartTitle.HorizontalOverflow, 
																							igChartTitle.VerticalOverflow, 
																							igChartTitle.TextDirection,
																							igChartTitle.WrapText, 
																							igChartTitle.VerticalAlignment);
				part_CT_ChartSpace.Chart.Title.Tx = To_CT_Tx(sheet, bodyProps, igChartTitle.DefaultFont, null, igChartTitle.Text, igChartTitle.ReadingOrder, igChartTitle.FormulaInternal);
				part_CT_ChartSpace.Chart.Title.TxPr = To_CT_TxPr(sheet, bodyProps, igChartTitle.DefaultFont, null, igChartTitle.ReadingOrder);
			}

			// Assigned from whatever To_CT_Legend returns; no legend check is made here.
			part_CT_ChartSpace.Chart.Legend = To_CT_Legend(sheet, igChart);

			// This call serializes the whole tree, so every element must be assigned before it.
			part_CT_ChartSpace.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/chartSpace", true);
		}

		/// <summary>
		/// Builds the layout with the flags false, true (the plot area uses true, true) and writes
		/// it under elementName. When To_CT_Layout returns null, nothing is written.
		/// </summary>
		public static void SaveLayout(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, Sheet sheet, string elementName,
										ElementPosition position, double left, double top, double width, double height, bool inside = false)
		{
			CT_Layout part_CT_Layout = To_CT_Layout(sheet, position, left, top, width, height, false, true);
			if (part_CT_Layout != null)
			{
				part_CT_Layout.Save(partManager, saveManager, writer, elementName);
			}
		}

		/// <summary>
		/// Writes an empty noFill element in the DrawingML main namespace, using "a" as the prefix.
		/// No child elements are written.
		/// </summary>
		private static void SaveNoFill(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/noFill", "a");
			// Ignore children elements
			writer.WriteEndElement();
		}

		/// <summary>
		/// Sets exactly one chart-type property on the plot area for each handled type, with two
		/// exceptions. StockVHLC and StockVOHLC set both StockChart (with the flag true) and
		/// BarChart. Combo delegates to the combo path. A type not listed here matches no case and
		/// leaves the plot area without a chart element.
		/// </summary>
		private static void AddChartElement(WorksheetChart igChart, CT_PlotArea plotArea, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			ChartType charttType = igChart.ChartType;
			switch (charttType)
			{
				case ChartType.ColumnClustered:
				case ChartType.ColumnStacked:
				case ChartType.ColumnStacked100:
				case ChartType.BarClustered:
				case ChartType.BarStacked:
				case ChartType.BarStacked100:
					// Column and bar variants share the single BarChart element. The converter
					// gets the same arguments for every variant, so any difference between them
					// has to come from igChart inside it.
					plotArea.BarChart = To_CT_BarChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Line:
				case ChartType.LineStacked:
				case ChartType.LineStacked100:
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:
					plotArea.LineChart = To_CT_LineChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Line3D:
					plotArea.Line3DChart = To_CT_Line3DChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Pie:
				case ChartType.PieExploded:
					plotArea.PieChart = To_CT_PieChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Pie3D:
				case ChartType.Pie3DExploded:
					plotArea.Pie3DChart = To_CT_Pie3DChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Doughnut:
				case ChartType.DoughnutExploded:
					plotArea.DoughnutChart = To_CT_DoughnutChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.PieOfPie:
				case ChartType.BarOfPie:
					plotArea.OfPieChart = To_CT_OfPieChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterSmoothNoMarkers:
					plotArea.ScatterChart = To_CT_ScatterChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Radar:
				case ChartType.RadarFilled:
				case ChartType.RadarMarkers:
					plotArea.RadarChart = To_CT_RadarChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Bubble:
				case ChartType.Bubble3DEffect:
					plotArea.BubbleChart = To_CT_BubbleChart(igChart, sortedAxes, saveManager);
					break;

				// The plain surface types are the 3D surface element and the top-view (contour)
				// types the 2D one.
				case ChartType.Surface:
				case ChartType.SurfaceWireframe:
					plotArea.Surface3DChart = To_CT_Surface3DChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.SurfaceTopView:
				case ChartType.SurfaceTopViewWireframe:
					plotArea.SurfaceChart = To_CT_SurfaceChart(igChart, sortedAxes, saveManager);
					break;

				// Column, bar, cylinder, cone and pyramid 3D variants all map to Bar3DChart. The
				// inputs are identical for every one of them, so To_CT_Bar3DChart can only tell
				// them apart through igChart.
				case ChartType.Column3D:
				case ChartType.Column3DClustered:
				case ChartType.Column3DStacked:
				case ChartType.Column3DStacked100:
				case ChartType.Bar3DClustered:
				case ChartType.Bar3DStacked:
				case ChartType.Bar3DStacked100:
				case ChartType.CylinderColClustered:
				case ChartType.CylinderColStacked:
				case ChartType.CylinderColStacked100:
				case ChartType.CylinderBarClustered:
				case ChartType.CylinderBarStacked:
				case ChartType.CylinderBarStacked100:
				case ChartType.CylinderCol:
				case ChartType.ConeColClustered:
				case ChartType.ConeColStacked:
				case ChartType.ConeColStacked100:
				case ChartType.ConeBarClustered:
				case ChartType.ConeBarStacked:
				case ChartType.ConeBarStacked100:
				case ChartType.ConeCol:
				case ChartType.PyramidColClustered:
				case ChartType.PyramidColStacked:
				case ChartType.PyramidColStacked100:
				case ChartType.PyramidBarClustered:
				case ChartType.PyramidBarStacked:
				case ChartType.PyramidBarStacked100:
				case ChartType.PyramidCol:
					plotArea.Bar3DChart = To_CT_Bar3DChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Area:
				case ChartType.AreaStacked:
				case ChartType.AreaStacked100:
					plotArea.AreaChart = To_CT_AreaChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Area3D:
				case ChartType.Area3DStacked:
				case ChartType.Area3DStacked100:
					plotArea.Area3DChart = To_CT_Area3DChart(igChart, sortedAxes, saveManager);
					break;

				// HLC and OHLC pass false and add no BarChart, unlike the two types below.
				case ChartType.StockHLC:
				case ChartType.StockOHLC:
					plotArea.StockChart = To_CT_StockChart(igChart, sortedAxes, saveManager, false);
					break;

				case ChartType.StockVHLC:
				case ChartType.StockVOHLC:
					plotArea.StockChart = To_CT_StockChart(igChart, sortedAxes, saveManager, true);
					plotArea.BarChart   = To_CT_BarChart_StockChart(igChart, sortedAxes, saveManager);
					break;

				case ChartType.Combo:
					AddChartElements_Combo(igChart, plotArea, sortedAxes, saveManager);
					break;
			}
		}

		/// <summary>
		/// Each series group is added in the order GetSeriesGroups yields it. Every group is
		/// attached to the same plot area and shares the same sortedAxes list.
		/// </summary>
		private static void AddChartElements_Combo(WorksheetChart igChart, CT_PlotArea plotArea, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			IEnumerable<SeriesGroup> groups = ComboChartSerializer.GetSeriesGroups(igChart.SeriesCollection);
			foreach (SeriesGroup group in groups)
			{
				ComboChartSerializer.AddChartElement(igChart, igChart.Sheet, sortedAxes, plotArea, group, saveManager);
			}
		}

		/// <summary>
		/// Returns an empty list for chart types without axes, so the chart-type converters then
		/// receive no axes. Otherwise the list order is primary category, primary value, secondary
		/// category, secondary value, then the series axis when required. Skipped axes are left out
		/// of that order.
		/// </summary>
		private static List<Axis> AddAxisElements(WorksheetChart igChart, CT_PlotArea plotArea)
		{
			List<Axis> sortedAxes = new List<Axis>();
			if ( ! WorksheetChart.HasAxes(igChart.ChartType))
				return sortedAxes;

			AxisCollection axes = igChart.AxisCollection;
			Axis primaryCatAxis	 = axes[AxisType.Category, AxisGroup.Primary];
			Axis primaryValAxis	 = axes[AxisType.Value   , AxisGroup.Primary];
			Axis secondaryCatAxis = axes[AxisType.Category, AxisGroup.Secondary];
			Axis secondaryValAxis = axes[AxisType.Value   , AxisGroup.Secondary ];
			Axis seriesAxis = axes[AxisType.SeriesAxis, AxisGroup.Primary];

			// Secondary axes are dropped for any type that does not support a secondary value
			// axis, even if the collection holds them.
			if (!WorksheetChart.SupportsSecondaryValueAxis(igChart.ChartType))
			{
				
				secondaryCatAxis = null;
				secondaryValAxis = null;
			}

			// If no series are on the secondary axis then dont write out the secondary axis
			if ( igChart.ChartType == ChartType.Combo && ! igChart.SeriesCollection.UsesSecondaryAxes)
			{
				secondaryCatAxis = null;
				secondaryValAxis = null;
			}

			// Combo charts go through a second pass that can also drop the primary pair. For
			// example, a combo whose series all reference only the secondary axes ends up with a
			// list of just secondary category and secondary value.
			bool isCombo = igChart.ChartType == ChartType.Combo;
			if ( isCombo )
			{
				bool usesPrimaryAxis ;
				bool usesSecondaryAxis ;
				igChart.SeriesCollection.GetReferencedAxes(out usesPrimaryAxis, out usesSecondaryAxis);
				if (!usesPrimaryAxis)
				{
					primaryCatAxis = null;
					primaryValAxis = null;
				}
				if (!usesSecondaryAxis)
				{
					secondaryCatAxis = null;
					secondaryValAxis = null;
				}
			}

			// The order of this array fixes both the order in which the axis elements are added
			// and the order of sortedAxes.
			Axis[] axesToSave = new Axis[] {	primaryCatAxis,		primaryValAxis,
												secondaryCatAxis,	secondaryValAxis,
											};

			foreach (Axis axis in axesToSave)
			{
				// Nulled entries are skipped, and those axes appear neither in the plot area nor
				// in the returned list.
				if (axis == null)
					continue;

				// Each axis is added to the plot area and to the list together, so the two stay in
				// the same order.
				AddAxisElement(igChart, plotArea, axis, axes);
				sortedAxes.Add(axis);
			}

			// For types that require a series axis and have none in the collection, a new primary
			// series axis is constructed and written instead.
			if (RequiresSeriesAxis(igChart.ChartType))
			{
				if (seriesAxis == null)
				{
					seriesAxis	= new Axis(axes, AxisType.SeriesAxis, AxisGroup.Primary);
				}
				AddAxisElement(igChart, plotArea, seriesAxis, axes);
				sortedAxes.Add(seriesAxis);
			}
			return sortedAxes;
		}

		/// <summary>
		/// True only when the chart is a combo and at least one of its series is of scatter type;
		/// any other chart type returns false without looking at the series.
		/// </summary>
		private static bool IsComboWithScatterChart(WorksheetChart chart)
		{
			if (chart.ChartType != ChartType.Combo)
				return false;

			return chart.SeriesCollection.HasSeriesOfType(SeriesType.Scatter);
		}
	}
}
