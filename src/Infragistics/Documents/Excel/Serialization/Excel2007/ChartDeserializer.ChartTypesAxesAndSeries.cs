/*
 * Builds the chart object model inside a plot area while chart XML elements are loaded from an
 * XLSX package. Each Load method casts the part manager to ObjectModelChartPartManager and looks
 * up the enclosing object with Get or SerializationUtils.GetISupportSetPropertyImpl. When no
 * suitable parent is found, the method returns without changing anything. Container elements such
 * as chart types, axes, the data table and series are created, attached to their parent, and
 * passed to Push so that the handlers for their child elements can find them as parents. Grouping
 * and vary-colors values are read from the part manager and set on the parent chart through
 * ISupportSetProperty.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	#region ChartDeserializer

	/// <summary>
	/// Provides functionality for deserializing XLSX charts.
	/// </summary>
	internal partial class ChartDeserializer
	{
		#region Public Methods

		#region LoadDoughnutChart
		/// <summary>
		/// Creates an empty doughnut chart and attaches it to the current plot area, which has two
		/// typed slots for doughnut charts: DoughnutChart and DoughnutChart2.
		/// </summary>
		public static void LoadDoughnutChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_DoughnutChart chart = new CT_DoughnutChart();

			// The first doughnut chart fills DoughnutChart and the second fills DoughnutChart2; a
			// third fills neither slot but is still added to Charts below.
			if (plotArea.DoughnutChart == null)
				plotArea.DoughnutChart = chart;
			else if (plotArea.DoughnutChart2 == null)
				plotArea.DoughnutChart2 = chart;

			// Charts collects every chart added to this plot area in load order, separately from
			// the typed slots.
			plotArea.Charts.Add(chart);

			// Pushing the chart lets handlers for its child elements, such as LoadSer and
			// LoadVaryColors, find it as their parent.
			Push(pm, chart);
		}
		#endregion //LoadDoughnutChart

		#region LoadBarChart
		/// <summary>
		/// Creates a bar chart whose axis-id, series-line and extension lists start empty, so the
		/// handlers for its child elements can add to them.
		/// </summary>
		public static void LoadBarChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_BarChart chart = new CT_BarChart()
			{
				AxId = new List<CT_UnsignedInt>(),
				SerLines = new List<CT_ChartLines>(),
				ExtLst = new List<CT_Extension>()
			};

			// The first bar chart goes to BarChart and every later one is written to BarChart2, so
			// a third bar chart replaces the second in that slot while all of them stay in Charts.
			if (plotArea.BarChart == null)
				plotArea.BarChart = chart;
			else
				plotArea.BarChart2 = chart;

			plotArea.Charts.Add(chart);

			Push(pm, chart);
		}
		#endregion //LoadBarChart

		#region LoadBar3DChart
		/// <summary>
		/// There is only one Bar3DChart slot, so a later 3D bar chart replaces an earlier one
		/// there, though both remain in Charts.
		/// </summary>
		public static void LoadBar3DChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_Bar3DChart chart = new CT_Bar3DChart()
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>()
			};

			plotArea.Bar3DChart = chart;

			plotArea.Charts.Add(chart);

			Push(pm, chart);
		}
		#endregion //LoadBar3DChart

		#region LoadOfPieChart
		/// <summary>
		/// CustSplit starts as an empty list so that custom split entries read later can be
		/// appended to it.
		/// </summary>
		public static void LoadOfPieChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_OfPieChart chart = new CT_OfPieChart()
			{
				CustSplit = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
				SerLines = new List<CT_ChartLines>()
			};

			// Uses the same two-slot rule as the doughnut chart: a third of-pie chart fills no
			// slot but is still added to Charts.
			if (plotArea.OfPieChart == null)
				plotArea.OfPieChart = chart;
			else if (plotArea.OfPieChart2 == null)
				plotArea.OfPieChart2 = chart;

			plotArea.Charts.Add(chart);

			Push(pm, chart);
		}
		#endregion //LoadOfPieChart

		#region LoadSurfaceChart
		/// <summary>
		/// Like the 3D bar chart, a surface chart has one slot, and a later surface chart replaces
		/// it while both stay in Charts.
		/// </summary>
		public static void LoadSurfaceChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_SurfaceChart chart = new CT_SurfaceChart()
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>()
			};

			plotArea.SurfaceChart = chart;

			plotArea.Charts.Add(chart);

			Push(pm, chart);
		}
		#endregion //LoadSurfaceChart

		#region LoadSurface3DChart
		public static void LoadSurface3DChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_Surface3DChart chart = new CT_Surface3DChart()
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>()
			};

			plotArea.Surface3DChart = chart;

			plotArea.Charts.Add(chart);

			Push(pm, chart);
		}
		#endregion //LoadSurface3DChart

		#region LoadBubbleChart
		/// <summary>
		/// Ser is created here because TryLoad_CT_BubbleSer adds series directly with bc.Ser.Add,
		/// which would throw a NullReferenceException if the list were null.
		/// </summary>
		public static void LoadBubbleChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_BubbleChart chart = new CT_BubbleChart()
			{
				ExtLst = new List<CT_Extension>(),
				Ser = new List<CT_BubbleSer>(),
				AxId = new List<CT_UnsignedInt>(),
			};

			plotArea.BubbleChart = chart;

			plotArea.Charts.Add(chart);

			Push(pm, chart);
		}

		#endregion //LoadBubbleChart

		#region LoadValAx
		/// <summary>
		/// All axis kinds share the plot area's single Axes list in document order; the new axis is
		/// pushed so that its child elements load into it.
		/// </summary>
		public static void LoadValAx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_ValAx valAx = new CT_ValAx();

			plotArea.Axes.Add(valAx);

			Push(pm, valAx);
		}
		#endregion //LoadValAx

		#region LoadCatAx
		public static void LoadCatAx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_CatAx catAx = new CT_CatAx();

			plotArea.Axes.Add(catAx);

			Push(pm, catAx);
		}
		#endregion //LoadCatAx

		#region LoadDateAx
		public static void LoadDateAx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_DateAx dateAx = new CT_DateAx();

			plotArea.Axes.Add(dateAx);

			Push(pm, dateAx);
		}
		#endregion //LoadDateAx

		#region LoadSerAx
		public static void LoadSerAx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_SerAx serAx = new CT_SerAx();

			plotArea.Axes.Add(serAx);

			Push(pm, serAx);
		}
		#endregion //LoadSerAx

		#region LoadDTable
		/// <summary>
		/// A data table is not added to Charts or Axes; it only sets DTable, replacing any earlier
		/// one.
		/// </summary>
		public static void LoadDTable(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>(pm, false);

			if (plotArea == null)
				return;

			CT_DTable dTable = new CT_DTable();

			plotArea.DTable = dTable;

			Push(pm, dTable);
		}
		#endregion //LoadDTable

		#region LoadGrouping
		/// <summary>
		/// Reads a grouping element and stores it on the enclosing chart. The parent's type decides
		/// which value type is read, because bar charts and area/line charts use different grouping
		/// enumerations.
		/// </summary>
		public static void LoadGrouping(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

			Type[] types = new Type[] 
			{
				typeof(CT_BarChart),
				typeof(CT_Bar3DChart),
			};

			// Bar charts are tried first, and they take ST_BarGrouping values.
			ISupportSetProperty ichart = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);

			// If the parent chart has a BarGrouping type then load it.
			//
			if ( ichart != null )
			{
				CT_BarGrouping.Read(pm, out ST_BarGrouping stVal);
				CT_BarGrouping barGrouping = new CT_BarGrouping() { Val = stVal };
				// Both grouping kinds use the same property id; the parent chart's SetProperty
				// receives either a CT_BarGrouping or a CT_Grouping.
				ichart.SetProperty(ElementPropertyIds.Grouping, barGrouping);
			}
			else
			{
				// Area and line charts take ST_Grouping values; under any other parent, or with no
				// parent, the element is ignored.
				types = new Type[] 
				{
					typeof(CT_AreaChart),
					typeof(CT_Area3DChart),
					typeof(CT_LineChart),
					typeof(CT_Line3DChart)
				};

				ichart = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);

				// If the parent chart has a CT_Grouping type then load it.
				//
				if (ichart == null)
					return;

				CT_Grouping.Read(pm, out ST_Grouping stVal);
				CT_Grouping grouping = new CT_Grouping() { Val = stVal };

				ichart.SetProperty(ElementPropertyIds.Grouping, grouping);
			}
		}
		#endregion //LoadGrouping

		#region LoadVaryColors
		/// <summary>
		/// Only the 13 chart types listed accept vary colors; surface and stock charts are not
		/// among them, so the element is ignored under those parents.
		/// </summary>
		public static void LoadVaryColors(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

			Type[] types = new Type[] 
			{
				typeof(CT_AreaChart),  
				typeof(CT_Area3DChart),
				typeof(CT_LineChart), 
				typeof(CT_Line3DChart),
				typeof(CT_RadarChart),
				typeof(CT_ScatterChart),
				typeof(CT_PieChart),
				typeof(CT_Pie3DChart),
				typeof(CT_DoughnutChart),
				typeof(CT_BarChart),
				typeof(CT_Bar3DChart),
				typeof(CT_OfPieChart),
				typeof(CT_BubbleChart)
			};

			ISupportSetProperty ichart = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);

			if (ichart == null)
				return;

			CT_Boolean varyColors = CT_Boolean.Read(pm, ElementNamespaceContext.Chart);

			ichart.SetProperty(ElementPropertyIds.VaryColors, varyColors);
		}
		#endregion //LoadVaryColors

		#region LoadSer
		/// <summary>
		/// Sends a series element to the first matching parent chart. The order of the checks
		/// matters, because the first TryLoad that finds its parent type creates the series and the
		/// rest are skipped.
		/// </summary>
		public static void LoadSer(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

			// Add an instance of a CT_AreaSer to the parent CT_AreaChart if the
			// parent area chart exists.
			//
			if (TryLoad_CT_AreaSer(pm))
				return;

			// Add an instance of a CT_BarSer to the parent CT_BarChart if the
			// parent bar chart exists.
			//
			if (TryLoad_CT_BarSer(pm))
				return;

			// Add an instance of a CT_BubbleSer to the parent CT_BubbleChart if the
			// parent bubble chart exists.
			//
			if (TryLoad_CT_BubbleSer(pm))
				return;

			// Add an instance of a CT_LineSer to the parent CT_LineChart if the
			// parent line chart exists.
			//
			if (TryLoad_CT_LineSer(pm))
				return;

			// Add an instance of a CT_PieSer to the parent CT_PieChart if the
			// parent pie chart exists.
			//
			if (TryLoad_CT_PieSer(pm))
				return;

			// Add an instance of a CT_RadarSer to the parent CT_RadarChart if the
			// parent radar chart exists.
			//
			if (TryLoad_CT_RadarSer(pm))
				return;

			// Add an instance of a CT_ScatterSer to the parent CT_ScatterChart if the
			// parent scatter chart exists.
			//
			if (TryLoad_CT_ScatterSer(pm))
				return;

			// Add an instance of a CT_SurfaceSer to the parent CT_SurfaceChart if the
			// parent surface chart exists.
			//
			TryLoad_CT_SurfaceSer(pm);
		}

		/// <summary>
		/// Returns false with no side effects when no area chart is found, which lets LoadSer try
		/// the next series type.
		/// </summary>
		private static bool TryLoad_CT_AreaSer(XmlPartManagerBase pm)
		{
			Type[] types = new Type[] 
			{
				typeof(CT_AreaChart),
				typeof(CT_Area3DChart)
			};

			ISupportSetProperty ichart = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);

			if (ichart == null)
				return false;

			// ParentChart links the series back to its chart; the as cast yields null if the found
			// parent does not implement IChart.
			CT_AreaSer areaSer = new CT_AreaSer()
			{
				DPt = new List<CT_DPt>(),
				Trendline = new List<CT_Trendline>(),
				ErrBars = new List<CT_ErrBars>(),
				ExtLst = new List<CT_Extension>(),
				ParentChart = ichart as IChart
			};

			// Area, bar, line and pie series are handed to their chart through SetProperty with
			// the Ser id, whereas bubble and radar series are added to the chart's Ser list
			// directly.
			ichart.SetProperty(ElementPropertyIds.Ser, areaSer);

			Push(pm, areaSer);

			return true;
		}

		private static bool TryLoad_CT_BarSer(XmlPartManagerBase pm)
		{
			Type[] types = new Type[] 
			{
				typeof(CT_BarChart),
				typeof(CT_Bar3DChart)
			};

			ISupportSetProperty ichart = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);

			if (ichart == null)
				return false;

			CT_BarSer barSer = new CT_BarSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				Trendline = new List<CT_Trendline>(),
				ParentChart = ichart as IChart

			};

			ichart.SetProperty(ElementPropertyIds.Ser, barSer);

			Push(pm, barSer);

			return true;
		}

		/// <summary>
		/// Finds the parent with Get&lt;CT_BubbleChart&gt; instead of a type list, and depends on
		/// LoadBubbleChart having created the Ser list.
		/// </summary>
		private static bool TryLoad_CT_BubbleSer(XmlPartManagerBase pm)
		{
			CT_BubbleChart bc = Get<CT_BubbleChart>(pm, false);

			if (bc == null)
				return false;

			CT_BubbleSer bubbleSer = new CT_BubbleSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				Trendline = new List<CT_Trendline>(),
				ErrBars = new List<CT_ErrBars>(),
				ParentChart = bc

			};

			bc.Ser.Add(bubbleSer);

			Push(pm, bubbleSer);

			return true;
		}

		/// <summary>
		/// Stock chart series are also CT_LineSer, so a series under a stock chart is loaded here.
		/// </summary>
		private static bool TryLoad_CT_LineSer(XmlPartManagerBase pm)
		{
			Type[] types = new Type[] 
			{
				typeof(CT_LineChart),
				typeof(CT_Line3DChart),
				typeof(CT_StockChart)
			};

			ISupportSetProperty ichart = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);

			if (ichart == null)
				return false;

			CT_LineSer lineSer = new CT_LineSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				Trendline = new List<CT_Trendline>(),
				ParentChart = ichart as IChart

			};

			ichart.SetProperty(ElementPropertyIds.Ser, lineSer);

			Push(pm, lineSer);

			return true;
		}

		/// <summary>
		/// Doughnut and of-pie charts hold pie series, so their series elements are loaded here
		/// too.
		/// </summary>
		private static bool TryLoad_CT_PieSer(XmlPartManagerBase pm)
		{
			Type[] types = new Type[] 
			{
				typeof(CT_PieChart),
				typeof(CT_Pie3DChart),
				typeof(CT_DoughnutChart),
				typeof(CT_OfPieChart)
			};

			ISupportSetProperty ichart = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);

			if (ichart == null)
				return false;

			CT_PieSer pieSer = new CT_PieSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				ParentChart = ichart as IChart
			};

			ichart.SetProperty(ElementPropertyIds.Ser, pieSer);

			Push(pm, pieSer);

			return true;
		}

		/// <summary>
		/// Like the bubble path, this looks up CT_RadarChart with Get and appends the series to
		/// rc.Ser directly instead of using SetProperty.
		/// </summary>
		private static bool TryLoad_CT_RadarSer(XmlPartManagerBase pm)
		{
			CT_RadarChart rc = Get<CT_RadarChart>(pm, false);

			if (rc == null)
				return false;

			CT_RadarSer radarSer = new CT_RadarSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				ParentChart = rc
			};

			rc.Ser.Add(radarSer);

			Push(pm, radarSer);

			return true;
		}
		#endregion //LoadSer
		#endregion //Public Methods
	}

	#endregion //ChartDeserializer
}
