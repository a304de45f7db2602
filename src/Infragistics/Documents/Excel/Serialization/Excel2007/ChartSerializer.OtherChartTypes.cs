using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using System;
using Infragistics.Documents.Excel.Charts;
using CTPlotVisibleOnly = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using ATLPlotVisibleOnly = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean;
using CT_ExtensionList = System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartSerializer
	{
		#region To DML methods

		#region Group Chart Types

		#region 3D Charts

		private static CT_AreaChart To_CT_AreaChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			Sheet sheet = igChart.Sheet;

			CT_AreaChart areaChart = new CT_AreaChart();
			EG_AreaChartShared group = areaChart.Group;

			// Set the grouping value
			ST_Grouping grouping = DMLChartUtils.To_ST_Grouping(igChart.ChartType);
            // The grouping value (for example standard, stacked or percent stacked) comes from the
            // chart type.
            group.Grouping = new CT_Grouping() { Val = grouping};

			// Set the VaryColors value
			group.VaryColors = igChart.VaryColors;

			// Serialize the area series
			for (int i = 0; i < igChart.SeriesCollection.Count; i++)
			{
				Infragistics.Documents.Excel.Charts.Series igSeries = igChart.SeriesCollection[i];
				CT_AreaSer areaSer = To_CT_AreaSer(igChart, igSeries, (uint)i, saveManager);
				group.Ser.Add(areaSer);
			}

			// Add ids for all primary axes to the area chart element.
			areaChart.AxId = ToAxIdList(sortedAxes);

			return areaChart;
		}

		private static CT_Area3DChart To_CT_Area3DChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			Sheet sheet = igChart.Sheet;

			CT_Area3DChart areaChart = new CT_Area3DChart();
			EG_AreaChartShared group = areaChart.Group;

			// Set the grouping value
			ST_Grouping grouping = DMLChartUtils.To_ST_Grouping(igChart.ChartType);
			group.Grouping = new CT_Grouping() { Val = grouping };

			// Set the VaryColors value
			group.VaryColors = igChart.VaryColors;

			// Serialize the area series
			for (int i = 0; i < igChart.SeriesCollection.Count; i++)
			{
				Infragistics.Documents.Excel.Charts.Series igSeries = igChart.SeriesCollection[i];
				CT_AreaSer areaSer = To_CT_AreaSer(igChart, igSeries, (uint)i, saveManager);
				group.Ser.Add(areaSer);
			}

			// Add ids for all primary axes to the area chart element.
			areaChart.AxId = ToAxIdList(sortedAxes);

			// Set the gap depth
			areaChart.GapDepth = new CT_GapAmount { Val = (ushort)igChart.GapDepth };

			return areaChart;
		}

		#endregion // 3D Charts

		#region Uncategorized

		private static CT_ScatterChart To_CT_ScatterChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			// Retrieve the worksheet
			Sheet sheet = igChart.Sheet;

			CT_ScatterChart scatterChart = new CT_ScatterChart();

			// Set the scatter chart's scatterStyle
			scatterChart.ScatterStyle = DMLChartUtils.To_CT_ScatterStyle(igChart.ChartType);

			// Set the VaryColors value
			scatterChart.VaryColors = igChart.VaryColors;

			// Serialize the scatter series
			scatterChart.Ser = new List<CT_ScatterSer>();

			for (int i = 0; i < igChart.SeriesCollection.Count; i++)
			{
				// Retrieve the values series
				Infragistics.Documents.Excel.Charts.Series igYSeries = igChart.SeriesCollection[i];

				// Retrieve the display series
				Infragistics.Documents.Excel.Charts.Series igXSeries = igChart.SeriesCollection[i];

				// Convert to DML
				CT_ScatterSer scatterSer = To_CT_ScatterSer(igChart, igXSeries, igYSeries, (uint)i, saveManager, false);

				// To_CT_ScatterSer may return null, so such entries are dropped rather than added
				// as empty series.
				if (scatterSer != null)
					scatterChart.Ser.Add(scatterSer);
			}

			// Add ids for all primary axes to the scatter chart element.
			scatterChart.AxId = ToAxIdList(sortedAxes);
			return scatterChart;
		}

		private static CT_PieChart To_CT_PieChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			Sheet sheet = igChart.Sheet;

			// Create the pie chart element
			CT_PieChart pieChart = new CT_PieChart();
			EG_PieChartShared group = pieChart.Group;

			InitializeGroup(group, igChart, sheet, saveManager);

			// The first slice angle is only written when it is above zero, so an angle of 0 is
			// left to the markup default.
			if (igChart.FirstSliceAngle > 0)
			{
				pieChart.FirstSliceAng = new CT_FirstSliceAng
				{
					Val = (ushort)igChart.FirstSliceAngle
				};
			}

			return pieChart;
		}

		private static CT_OfPieChart To_CT_OfPieChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			Sheet sheet = igChart.Sheet;

			// Create the pie chart element
			CT_OfPieChart ofPieChart = new CT_OfPieChart();
			EG_PieChartShared group = ofPieChart.Group;

			InitializeGroup(group, igChart, sheet, saveManager);

			// Every chart type except PieOfPie is written as a bar-of-pie.
			ST_OfPieType type = (igChart.ChartType != ChartType.PieOfPie) ? ST_OfPieType.bar : ST_OfPieType.pie;
			ofPieChart.OfPieType = new CT_OfPieType { Val = type };

			// The gap width is only written when the resolved value exists.
			int? gapWidth = igChart.GapWidthResolved;
			if (gapWidth.HasValue)
				ofPieChart.GapWidth = new CT_GapAmount() { Val = (ushort)gapWidth.Value };

			if (igChart.SeriesLines != null)
			{
				ofPieChart.SerLines = new List<CT_ChartLines>();
				ofPieChart.SerLines.Add(new CT_ChartLines
				{
					SpPr = To_CT_ShapeProperties_DML(sheet, null, igChart.SeriesLines)
				});
			}

			// SecondPlotSize is cast straight to ushort, so it must already be in the range the
			// markup allows for the second plot's size.
			ofPieChart.SecondPieSize = new CT_SecondPieSize { Val = (ushort)igChart.SecondPlotSize };

			return ofPieChart;
		}

		private static CT_DoughnutChart To_CT_DoughnutChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			Sheet sheet = igChart.Sheet;

			// Create the doughnut chart element
			CT_DoughnutChart doughnutChart = new CT_DoughnutChart();
			EG_PieChartShared group = doughnutChart.Group;

			// Add VaryColors element
			group.VaryColors = true;

			// Serialize data series
			for (int i = 0; i < igChart.SeriesCollection.Count; i++)
			{
				Infragistics.Documents.Excel.Charts.Series igSeries = igChart.SeriesCollection[i];

				// Serialize the data series
				CT_PieSer donutSer = To_CT_PieSer(igChart, igSeries, (uint)i, saveManager);
				group.Ser.Add(donutSer);
			}

			// As with pie charts, a zero angle is omitted so the markup default applies.
			if (igChart.FirstSliceAngle > 0)
			{
				doughnutChart.FirstSliceAng = new CT_FirstSliceAng
				{
					Val = (ushort)igChart.FirstSliceAngle
				};
			}

			// Set the hole size
			doughnutChart.HoleSize = new CT_HoleSize()
			{
				Val = (byte)igChart.DoughnutHoleSize
			};

			return doughnutChart;
		}

		private static CT_RadarChart To_CT_RadarChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			Sheet sheet = igChart.Sheet;

			CT_RadarChart radarChart = new CT_RadarChart();

			// Add VaryColors element
			radarChart.VaryColors = igChart.VaryColors;

			// Add RadarStyle element
			radarChart.RadarStyle = DMLChartUtils.To_CT_RadarStyle(igChart.ChartType);

			// Serialize chart data series
			radarChart.Ser = new List<CT_RadarSer>();
			for (int i = 0; i < igChart.SeriesCollection.Count; i++)
			{
				Infragistics.Documents.Excel.Charts.Series igSeries = igChart.SeriesCollection[i];
				CT_RadarSer radarSer = To_CT_RadarSer(igChart, igSeries, (uint)i, saveManager);
				radarChart.Ser.Add(radarSer);
			}

			// Add ids for all primary axes to the radar chart element.
			radarChart.AxId = ToAxIdList(sortedAxes);

			return radarChart;
		}

		private static CT_BubbleChart To_CT_BubbleChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			// Retrieve the worksheet
			Sheet sheet = igChart.Sheet;

			// Check if the chart type is BubbleChart3DEffect
			bool is3D = igChart.ChartType == ChartType.Bubble3DEffect;

			// AxId and Ser set here are replaced below, so only ExtLst keeps the list created in
			// this initializer.
			CT_BubbleChart bubbleChart = new CT_BubbleChart()
			{
				AxId = new List<CT_UnsignedInt>(),
				Ser = new List<CT_BubbleSer>(),
				ExtLst = new List<CT_Extension>()
			};

			// Set the VaryColors value
			bubbleChart.VaryColors = igChart.VaryColors;

			// Serialize the bubble series
			bubbleChart.Ser = new List<CT_BubbleSer>();
			for (int i = 0; i < igChart.SeriesCollection.Count; i++)
			{
				// Retrieve the series
				Infragistics.Documents.Excel.Charts.Series igSeries = igChart.SeriesCollection[i];

				// Serialize the series to DML
				CT_BubbleSer bubbleSer = To_CT_BubbleSer(igChart, igSeries, (uint)i, is3D, saveManager);

				// Add the DML series to the charts series collection.
				bubbleChart.Ser.Add(bubbleSer);
			}

			// Add ids for all primary axes to the bubble chart element.
			bubbleChart.AxId = ToAxIdList(sortedAxes);

			return bubbleChart;
		}

		#endregion // Uncategorized

		#region Surface Charts

		private static CT_SurfaceChart To_CT_SurfaceChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			Sheet sheet = igChart.Sheet;

			CT_SurfaceChart surfaceChart = new CT_SurfaceChart();
			EG_SurfaceChartShared group = surfaceChart.Group;

			InitializeGroup(group, sheet, igChart, false, saveManager);

			// Surface groups list only the value and category axes here, even though surface types
			// can require a series axis (see RequiresSeriesAxis).
			surfaceChart.AxId = ToAxIdList(sortedAxes, null, false /*include only value and category*/);
			return surfaceChart;
		}

		private static CT_Surface3DChart To_CT_Surface3DChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager)
		{
			Sheet sheet = igChart.Sheet;

			CT_Surface3DChart surfaceChart = new CT_Surface3DChart();
			EG_SurfaceChartShared group = surfaceChart.Group;

			InitializeGroup(group, sheet, igChart, true, saveManager);

			// The axis list is built the same way as for the 2D surface, with only the value and
			// category axes.
			surfaceChart.AxId = ToAxIdList(sortedAxes, null, false /*include only value and category*/);
			return surfaceChart;
		}

		#endregion // Surface Charts

		#region Stock Charts

		private static CT_StockChart To_CT_StockChart(WorksheetChart igChart
			, List<Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager, bool isCombo)
		{
			// Retrieve the worksheet
			Sheet sheet = igChart.Sheet;

			// Retrieve the number of series that indicator the upper limit of required series
			int? minRequiredCount = WorksheetChart.GetMinRequiredSeriesCount(igChart.ChartType);

			CT_StockChart stockChart = new CT_StockChart();

			stockChart.AxId = new List<CT_UnsignedInt>();
			for (int i = 0; i < sortedAxes.Count; i++)
			{
				Axis axis = sortedAxes[i];

				// In a combo chart, primary axes are not listed on the stock group, so it refers
				// only to the secondary axes.
				if (isCombo && axis.AxisGroup == AxisGroup.Primary)
					continue;

				stockChart.AxId.Add(new CT_UnsignedInt() { Val = (uint)axis.AxisID });
			}

			// Set up the total number of needed series
			int endLoop = minRequiredCount != null ? minRequiredCount.Value - 1 : igChart.SeriesCollection.Count - 1;

			// Serialize the stock series
			stockChart.Ser = new List<CT_LineSer>();
			for (int i = 0; i <= endLoop; i++)
			{
				// Retrieve the series
				Infragistics.Documents.Excel.Charts.Series igSeries = igChart.SeriesCollection[i];

				// In a combo chart only line series belong to the stock group. The original index
				// i is still passed on, so series indices keep their position in the whole
				// collection even when some are skipped.
				if (isCombo && igSeries.Type != SeriesType.Line)
					continue;

				// Serialize the series to DML
				CT_LineSer stockSer = To_CT_LineSer(igChart, igSeries, (uint)i, saveManager);

				// Add the DML series to the charts series collection.
				stockChart.Ser.Add(stockSer);
			}

			// Add the HighLowLines if the igChart has them
			UpDownBars igUpDownBars = igChart.UpDownBars;
			// Each optional line or bar element is written only when the chart has it. A null
			// value leaves the element out of the stock group.
			ChartHighLowLines igHighLowLines = igChart.HighLowLines;
			ChartDropLines igDropLines = igChart.DropLines;

			if (igUpDownBars != null)
				stockChart.UpDownBars = To_CT_UpDownBars(igUpDownBars, sheet);

			if (igHighLowLines != null)
				stockChart.HiLowLines = To_CT_ChartLines(sheet, igChart, igHighLowLines);

			if (igDropLines != null)
				stockChart.DropLines = To_CT_ChartLines(sheet, igChart, igDropLines);

			return stockChart;
		}

		#endregion // Stock Charts

		#endregion // Group Charts

		#region Initialize methods

		/// <summary>
		/// Wireframe is set for SurfaceWireframe and SurfaceTopViewWireframe only.
		/// </summary>
		private static void InitializeGroup(EG_SurfaceChartShared group, Sheet sheet, WorksheetChart igChart
			, bool is3D, WorkbookSaveManagerExcel2007 saveManager)
		{
			// Set wireframe
			bool wireframe = igChart.ChartType == ChartType.SurfaceWireframe || igChart.ChartType == ChartType.SurfaceTopViewWireframe;
			group.Wireframe = wireframe;

			Infragistics.Documents.Excel.Charts.Series igFirstSeries = null;
			for (int i = 0; i < igChart.SeriesCollection.Count; i++)
			{
				// Retrieve the series
				Infragistics.Documents.Excel.Charts.Series igSeries = igChart.SeriesCollection[i];

				// If this is the first series, save a reference
				if (igFirstSeries == null)
					igFirstSeries = igSeries;

				// Serialize the series to DML
				CT_SurfaceSer surfaceSer = To_CT_SurfaceSer(igChart, igSeries, (uint)i, is3D, saveManager);

				// Add the DML series to the charts series collection.
				group.Ser.Add(surfaceSer);
			}

			// Serialize the band fmts
			if (igFirstSeries != null)
				group.BandFmts = To_CT_BandFmts(sheet, igChart);
		}

		#endregion // Initialize methods
		
		#region Other private methods

		/// <summary>
		/// Both checks look only at the primary axis group. When checkHasAxes is true, chart types
		/// without axes are accepted without any check.
		/// </summary>
		private static void VerifyAxes(AxisCollection axes, ChartType chartType, bool requiresCatAx, bool requiresValAx, bool checkHasAxes = true)
		{
			// Return if this chart type does not support axes
			if (checkHasAxes && !WorksheetChart.HasAxes(chartType))
				return;

			// Retrieve the category and value axis
			Axis catAx = axes[AxisType.Category, AxisGroup.Primary];
			Axis valAx = axes[AxisType.Value, AxisGroup.Primary];

			// Verify the category axis
			if (requiresCatAx && catAx == null)
				throw new Exception(Utilities.GetString("LE_Serialization_NoPrimaryCategoryAxis", chartType));

			// Verify the value axis
			if (requiresValAx && valAx == null)
				throw new Exception(Utilities.GetString("LE_Serialization_NoPrimaryValueAxis", chartType));
		}

		/// <summary>
		/// These surface types need a series axis in addition to the category and value axes.
		/// </summary>
		private static bool RequiresSeriesAxis(ChartType chartType)
		{
			switch (chartType)
			{
				case ChartType.Surface:
				case ChartType.SurfaceWireframe:
				case ChartType.SurfaceTopView:
				case ChartType.SurfaceTopViewWireframe:
					return true;
			}

			return false;
		}

		/// <summary>
		/// The data-label range is carried in an extension element. The Uri identifies that
		/// extension and must stay unchanged for the range to be recognised when the file is read.
		/// </summary>
		private static List<CT_Extension> To_CT_Extension_List(Sheet sheet, Infragistics.Documents.Excel.Charts.Series igSeries, List<CT_Extension> existing)
		{
			string repeatRange = igSeries.DataLabels.DataLabelsRangeString;

			if (igSeries == null || string.IsNullOrEmpty(repeatRange))
				return existing;

			// The range is stored as a formula reference without the leading '=', so an input of
			// "=Sheet1!A1:A3" is written as "Sheet1!A1:A3".
			repeatRange = SerializationUtils.RemoveEqualsSign(repeatRange);

			// The caller might pass in an existing collection which, if so, 
			// we don't want to overwrite (this method is only setting the data label range)
			List<CT_Extension> CT_ExtensionList = existing == null ? 
				new List<CT_Extension>() : existing;

			CT_ExtensionList.Add(new CT_Extension_DataLabelsRange()
				{
					Uri = "{02D57815-91ED-43cb-92C2-25804820EDAC}",
					DataLabelsRange = new CT_SeriesDataLabelsRange {F = repeatRange}
				});

			return CT_ExtensionList;
		}

		public static CT_BarSer To_CT_BarSer(WorksheetChart igChart, Infragistics.Documents.Excel.Charts.Series igSeries, uint index, bool is3D, WorkbookSaveManagerExcel2007 saveManager)
		{
			// Retrieve the worksheet
			Sheet sheet = igChart.Sheet;

			CT_BarSer barSer = new CT_BarSer();

			EG_SerShared group = barSer.Group;
			// The flag arguments passed here select which shared series parts get written for bar
			// series.
			InitializeGroup(group, sheet, igSeries, saveManager, index, true, false);

			// Get the invert if negative value
			barSer.InvertIfNegative = igSeries.InvertIfNegative;

			// Serialize the categories
			CT_AxDataSource cat = To_CT_AxDataSource(igChart, igSeries);
			barSer.Cat = cat;

			// Serialize the values
			CT_NumDataSource val = To_CT_NumDataSource(igChart, igSeries);
			barSer.Val = val;

			// Serialize the ErrorBars
			barSer.ErrBars = To_CT_ErrorBars(igChart, igSeries);

			// Picture options are always created, not only for picture fills. SetPicOptions fills
			// them from the series.
			barSer.PictureOptions = new CT_PictureOptions();
			barSer.PictureOptions.SetPicOptions(igSeries);

			// A bar shape is only written for 3D bars, because 2D bars do not carry a shape
			// element.
			if (is3D)
			{
				ST_Shape shape = igSeries.BarShapeResolved.To_ST_Shape();
				barSer.Shape = new CT_Shape_Chart { Val = shape };
			}

			barSer.Trendline = To_CT_Trendline_List(sheet, igSeries);
			barSer.DLbls = To_CT_DLbls(sheet, igSeries);
			barSer.DPt = To_CT_DPt_List(sheet, igSeries);
			// The existing ExtLst is passed in so that the data-label range extension is appended
			// to it rather than replacing it.
			barSer.ExtLst = To_CT_Extension_List(sheet, igSeries, barSer.ExtLst);


			return barSer;
		}

		#endregion // Other private methods

		#endregion // To DML methods
	}
}
