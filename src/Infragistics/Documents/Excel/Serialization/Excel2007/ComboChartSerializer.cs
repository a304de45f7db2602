/*
 * Groups a combo chart's series by chart-type group and axis group, then turns each group into one
 * DrawingML chart element on the plot area. GetSeriesGroups first records every series' position
 * in the collection, then files each series under a key from ComboChartGroup.BuildKey, skipping
 * series whose type group resolves to None. AddChartElement takes one resulting SeriesGroup, reads
 * that group's optional ComboChartGroup settings from the chart, builds the matching CT_* element
 * with per-series elements from ChartSerializer, and stores it in the first unset slot of its kind
 * on the plot area. ResolveChartType maps any chart type to one this serializer writes, and
 * ToSeriesType maps a type group to a series kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal class ComboChartSerializer
	{
		/// <summary>
		/// Builds the groups in two passes over the collection. Series sharing a chart type and
		/// axis group land in one SeriesGroup in collection order, and each keeps its
		/// collection-wide index for later serialization.
		/// </summary>
		public static IEnumerable<SeriesGroup> GetSeriesGroups(Infragistics.Documents.Excel.Charts.SeriesCollection seriesCollection)
		{
			Dictionary<string, SeriesGroup> seriesGroups = new Dictionary<string, SeriesGroup>();
			// Positions are captured before grouping. This lets GetIndex return a series' place in
			// the whole collection, not its place inside its group. Dictionary.Add throws if the
			// same series object appears twice in the collection.
			Dictionary<Infragistics.Documents.Excel.Charts.Series, int> indexes = new Dictionary<Infragistics.Documents.Excel.Charts.Series, int>();
			for (int i = 0; i < seriesCollection.Count; i++)
			{
				indexes.Add(seriesCollection[i], i);
			}

			for (int i = 0; i < seriesCollection.Count; i++)
			{
				Infragistics.Documents.Excel.Charts.Series series = seriesCollection[i];

				SeriesChartTypeGroup chartTypeGroup;
				// The out parameter reports the type group. None means the series has no combo
				// group here, so it is not placed in any group.
				string key = ComboChartGroup.BuildKey(series.ChartType, series.AxisGroup, out chartTypeGroup);
				if (chartTypeGroup != SeriesChartTypeGroup.None)
				{
					SeriesGroup seriesGroup = null;
					// The first series with a given key creates the group with that series' axis
					// group. Later series with the same key are appended to it.
					if (!seriesGroups.TryGetValue(key, out seriesGroup))
					{
						seriesGroup = new SeriesGroup(chartTypeGroup, series.AxisGroup);
						seriesGroups.Add(key, seriesGroup);
					}

					var plotOrder = seriesCollection.GetResolvedPlotOrder(series);
					// When no plot order is resolved, the loop position is used. For example, the
					// third series with no plot order passes index 2 and plot order 2.
					seriesGroup.AddSeries(series, indexes[series], plotOrder == null ? i : (int)plotOrder.Value);
				}
			}

			return seriesGroups.Values;
		}

		/// <summary>
		/// Emits the chart element for one series group into plotArea. Type groups not handled by
		/// the switch add nothing. Each case fills its series list in group order, using the
		/// collection index from GetIndex. Where the element has axes, it sets axis ids from
		/// sortedAxes for the group's axis group. The new element then goes into the first unset
		/// slot of its kind, such as AreaChart before AreaChart2.
		/// </summary>
		public static void AddChartElement(WorksheetChart igChart, Sheet sheet, System.Collections.Generic.List<Axis> sortedAxes, DML.Chart.CT_PlotArea plotArea, SeriesGroup seriesGroup, WorkbookSaveManagerExcel2007 saveManager)
		{
			DML.Chart.CT_PieChart pie;
			DML.Chart.ST_BarGrouping barGrouping;

			SeriesChartTypeGroup chartTypeGroup = seriesGroup.ChartTypeGroup;
			bool isPercentage = false;
			// IsStacked sets isPercentage only for the 100 variants, so isPercentage true always
			// comes with isStacked true.
			bool isStacked = ComboChartSerializer.IsStacked(chartTypeGroup, out isPercentage);

			// The group can be null. Every optional setting below, such as gap width, overlap,
			// first slice angle and hole size, is written only when both the group and the value
			// exist.
			ComboChartGroup group = igChart.GetComboChartGroup(chartTypeGroup, seriesGroup.AxisGroup);

			switch (chartTypeGroup)
			{
				case SeriesChartTypeGroup.Area:
				case SeriesChartTypeGroup.Area100:
				case SeriesChartTypeGroup.AreaStacked:
					{
						CT_AreaChart areaChart = new CT_AreaChart();

						// For example, Area100 gives stacked plus percentage, so percentStacked.
						// AreaStacked gives stacked, and Area gives standard.
						DML.Chart.ST_Grouping grouping = isStacked
							? isPercentage
							  ? DML.Chart.ST_Grouping.percentStacked
							  : DML.Chart.ST_Grouping.stacked
							: DML.Chart.ST_Grouping.standard;
						areaChart.Group.Grouping = new CT_Grouping() { Val = grouping };

						areaChart.Group.VaryColors = true;

						for (int i = 0; i < seriesGroup.Series.Count; i++)
						{
							Infragistics.Documents.Excel.Charts.Series s = seriesGroup.Series[i];
							uint index = seriesGroup.GetIndex(s);
							CT_AreaSer areaSer = ChartSerializer.To_CT_AreaSer(igChart, s, index, saveManager);
							areaChart.Group.Ser.Add(areaSer);
						}
						// The true argument is passed through as excludeSeriesAxis to
						// ChartSerializer.ToAxIdList.
						areaChart.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

						// allow a second area chart if the first already exists
						if (plotArea.AreaChart == null)
							plotArea.AreaChart = areaChart;
						else if (plotArea.AreaChart2 == null)
							plotArea.AreaChart2 = areaChart;

						break;
					}
				case SeriesChartTypeGroup.ColumnClustered:
				case SeriesChartTypeGroup.ColumnStacked:
				case SeriesChartTypeGroup.ColumnStacked100:
				case SeriesChartTypeGroup.BarClustered:
				case SeriesChartTypeGroup.BarStacked:
				case SeriesChartTypeGroup.BarStacked100:
					{
						// Column groups get the col direction and bar groups get bar. Stacking is
						// decided separately, so ColumnStacked100 becomes col with percentStacked.
						bool isColumn = ComboChartSerializer.IsColumn(chartTypeGroup);

						CT_BarChart barChart = new CT_BarChart();

						// Unstacked bar and column groups map to clustered, not standard, because
						// bar grouping uses its own enumeration.
						barGrouping = isStacked
										? isPercentage
										  ? DML.Chart.ST_BarGrouping.percentStacked
										  : DML.Chart.ST_BarGrouping.stacked
										: DML.Chart.ST_BarGrouping.clustered;
						barChart.Group.VaryColors = true;
						barChart.Group.Grouping = new CT_BarGrouping() { Val = barGrouping };

						DML.Chart.ST_BarDir barDir = isColumn
							? DML.Chart.ST_BarDir.col
							: DML.Chart.ST_BarDir.bar;
						barChart.Group.BarDir = new CT_BarDir() { Val = barDir };

						for (int i = 0; i < seriesGroup.Series.Count; i++)
						{
							Infragistics.Documents.Excel.Charts.Series s = seriesGroup.Series[i];
							uint index = seriesGroup.GetIndex(s);
							DML.Chart.CT_BarSer barSer = ChartSerializer.To_CT_BarSer(igChart, s, index, false, saveManager);
							barChart.Group.Ser.Add(barSer);
						}
						barChart.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

						// write gapWidth and overlap, if present
						if (group != null)
						{
							// The casts expect GapWidth to fit ushort and SeriesOverlap to fit
							// sbyte, since overlap may be negative.
							if (group.GapWidth != null)
								barChart.GapWidth = new DML.Chart.CT_GapAmount() { Val = (ushort)group.GapWidth.Value };
							if (group.SeriesOverlap != null)
								barChart.Overlap = new DML.Chart.CT_Overlap() { Val = (sbyte)group.SeriesOverlap.Value };
						}

						if (plotArea.BarChart == null)
							plotArea.BarChart = barChart;
						else if (plotArea.BarChart2 == null)
							plotArea.BarChart2 = barChart;

						break;
					}
				case SeriesChartTypeGroup.LineMarkers:
				case SeriesChartTypeGroup.LineMarkersStacked:
				case SeriesChartTypeGroup.LineMarkers100:
					{
						CT_LineChart lineChart = new CT_LineChart();

						DML.Chart.ST_Grouping grouping = isStacked
							? isPercentage
							  ? DML.Chart.ST_Grouping.percentStacked
							  : DML.Chart.ST_Grouping.stacked
							: DML.Chart.ST_Grouping.standard;
						lineChart.Group.VaryColors = true;
						lineChart.Group.Grouping = new CT_Grouping() { Val = grouping };

						// Line groups here are always written unsmoothed, whatever the series
						// themselves hold.
						lineChart.Smooth = false;

						for (int i = 0; i < seriesGroup.Series.Count; i++)
						{
							Infragistics.Documents.Excel.Charts.Series s = seriesGroup.Series[i];
							uint index = seriesGroup.GetIndex(s);
							CT_LineSer lineSer = ChartSerializer.To_CT_LineSer(igChart, s, index, saveManager);
							lineChart.Group.Ser.Add(lineSer);
						}
						lineChart.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

						if (plotArea.LineChart == null)
							plotArea.LineChart = lineChart;
						else if (plotArea.LineChart2 == null)
							plotArea.LineChart2 = lineChart;

						break;
					}
				// Pie, of-pie and doughnut elements get no axis ids, unlike the area, bar, line,
				// radar and scatter cases.
				case SeriesChartTypeGroup.PieChart:
					{
						pie = new CT_PieChart();

						pie.Group.VaryColors = true;

						for (int i = 0; i < seriesGroup.Series.Count; i++)
						{
							Infragistics.Documents.Excel.Charts.Series s = seriesGroup.Series[i];
							uint index = seriesGroup.GetIndex(s);
							DML.Chart.CT_PieSer pieSer = ChartSerializer.To_CT_PieSer(igChart, s, index, saveManager);
							pie.Group.Ser.Add(pieSer);
						}

						if (group != null)
						{
							if (group.FirstSliceAngle != null)
								pie.FirstSliceAng = new DML.Chart.CT_FirstSliceAng()
								{
									Val = (ushort)group.FirstSliceAngle.Value
								};
						}

						if (plotArea.PieChart == null)
							plotArea.PieChart = pie;
						else if (plotArea.PieChart2 == null)
							plotArea.PieChart2 = pie;

						break;
					}
				case SeriesChartTypeGroup.PieExploded:
				case SeriesChartTypeGroup.BarOfPie:
					{
						DML.Chart.CT_OfPieChart ofPie = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_OfPieChart();

						// BarOfPie splits the second plot as a bar. PieExploded is written as an
						// of-pie chart whose second plot is a pie.
						DML.Chart.ST_OfPieType splitType = chartTypeGroup == SeriesChartTypeGroup.BarOfPie
							? DML.Chart.ST_OfPieType.bar
							: DML.Chart.ST_OfPieType.pie;

						ofPie.OfPieType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_OfPieType() { Val = splitType };

						ofPie.Group.VaryColors = true;

						for (int i = 0; i < seriesGroup.Series.Count; i++)
						{
							Infragistics.Documents.Excel.Charts.Series s = seriesGroup.Series[i];
							uint index = seriesGroup.GetIndex(s);
							DML.Chart.CT_PieSer pieSer = ChartSerializer.To_CT_PieSer(igChart, s, index, saveManager);
							ofPie.Group.Ser.Add(pieSer);
						}

						if (group != null)
						{
							if (group.GapWidth != null)
								ofPie.GapWidth = new DML.Chart.CT_GapAmount() { Val = (ushort)group.GapWidth.Value };
						}

						if (plotArea.OfPieChart == null)
							plotArea.OfPieChart = ofPie;
						else if (plotArea.OfPieChart2 == null)
							plotArea.OfPieChart2 = ofPie;

						break;
					}
				case SeriesChartTypeGroup.DoughnutChart:
					{
						CT_DoughnutChart doughnut = new CT_DoughnutChart();

						doughnut.Group.VaryColors = true;

						for (int i = 0; i < seriesGroup.Series.Count; i++)
						{
							Infragistics.Documents.Excel.Charts.Series s = seriesGroup.Series[i];
							uint index = seriesGroup.GetIndex(s);
							DML.Chart.CT_PieSer pieSer = ChartSerializer.To_CT_PieSer(igChart, s, index, saveManager);
							doughnut.Group.Ser.Add(pieSer);
						}

						if (group != null)
						{
							if (group.DoughnutHoleSize != null)
								doughnut.HoleSize = new DML.Chart.CT_HoleSize() { Val = (byte)group.DoughnutHoleSize.Value };
						}

						if (plotArea.DoughnutChart == null)
							plotArea.DoughnutChart = doughnut;
						else if (plotArea.DoughnutChart2 == null)
							plotArea.DoughnutChart2 = doughnut;

						break;
					}
				case SeriesChartTypeGroup.Radar:
				case SeriesChartTypeGroup.RadarMarkers:
					{
						DML.Chart.CT_RadarChart radar = new DML.Chart.CT_RadarChart();
						radar.VaryColors = true;
						// The radar style comes from the type group, so Radar and RadarMarkers
						// share this case and differ only in style.
						radar.RadarStyle = DMLChartUtils.To_CT_RadarStyle(chartTypeGroup);

						// Guards against a Ser list that the new element did not create, so the
						// Add calls below have a list to fill.
						if (radar.Ser == null)
							radar.Ser = new System.Collections.Generic.List<DML.Chart.CT_RadarSer>();

						for (int i = 0; i < seriesGroup.Series.Count; i++)
						{
							Series s = seriesGroup.Series[i];
							uint index = seriesGroup.GetIndex(s);
							DML.Chart.CT_RadarSer radarSer = ChartSerializer.To_CT_RadarSer(igChart, s, index, saveManager);
							radar.Ser.Add(radarSer);
						}
						radar.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

						// Radar and scatter elements have four slots on the plot area, the other
						// kinds two.
						if (plotArea.RadarChart == null)
							plotArea.RadarChart = radar;
						else if (plotArea.RadarChart2 == null)
							plotArea.RadarChart2 = radar;
						else if (plotArea.RadarChart3 == null)
							plotArea.RadarChart3 = radar;
						else if (plotArea.RadarChart4 == null)
							plotArea.RadarChart4 = radar;

						break;
					}
				case SeriesChartTypeGroup.ScatterLine:
				case SeriesChartTypeGroup.ScatterMarkersNoLine:
					{
						DML.Chart.CT_ScatterChart scatter = new DML.Chart.CT_ScatterChart();
						scatter.VaryColors = true;
						scatter.ScatterStyle = DMLChartUtils.To_CT_ScatterStyle(chartTypeGroup);

						// Every scatter series in the group is converted with the group's first
						// series passed alongside it. The value is null only when the group is
						// empty, and then the loop does not run.
						Series firstSeries = seriesGroup.Series.Count > 0 ? seriesGroup.Series[0] : null;

						if (scatter.Ser == null)
							scatter.Ser = new System.Collections.Generic.List<DML.Chart.CT_ScatterSer>();

						for (int i = 0; i < seriesGroup.Series.Count; i++)
						{
							Series s = seriesGroup.Series[i];
							uint index = seriesGroup.GetIndex(s);
							DML.Chart.CT_ScatterSer scatterSer = ChartSerializer.To_CT_ScatterSer(igChart, s, firstSeries, index, saveManager, true);
							scatter.Ser.Add(scatterSer);
						}
						scatter.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

						if (plotArea.ScatterChart == null)
							plotArea.ScatterChart = scatter;
						else if (plotArea.ScatterChart2 == null)
							plotArea.ScatterChart2 = scatter;
						else if (plotArea.ScatterChart3 == null)
							plotArea.ScatterChart3 = scatter;
						else if (plotArea.ScatterChart4 == null)
							plotArea.ScatterChart4 = scatter;

						break;
					}
			}
		}

		/// <summary>
		/// Returns whether the group stacks and, through isPercentage, whether it stacks to 100
		/// percent. Groups not listed, such as pie, radar and scatter, return false with
		/// isPercentage false.
		/// </summary>
		private static bool IsStacked(SeriesChartTypeGroup chartTypeGroup, out bool isPercentage)
		{
			isPercentage = false;

			bool isStacked = false;

			switch (chartTypeGroup)
			{
				case SeriesChartTypeGroup.Area:
				case SeriesChartTypeGroup.ColumnClustered:
				case SeriesChartTypeGroup.BarClustered:
				case SeriesChartTypeGroup.LineMarkers:
					break;
				case SeriesChartTypeGroup.AreaStacked:
				case SeriesChartTypeGroup.ColumnStacked:
				case SeriesChartTypeGroup.BarStacked:
				case SeriesChartTypeGroup.LineMarkersStacked:
					isStacked = true;
					break;
				case SeriesChartTypeGroup.Area100:
				case SeriesChartTypeGroup.ColumnStacked100:
				case SeriesChartTypeGroup.BarStacked100:
				case SeriesChartTypeGroup.LineMarkers100:
					isStacked = true;
					isPercentage = true;
					break;
			}

			return isStacked;
		}

		/// <summary>
		/// True only for the three column groups. Every other group, bar groups included, returns
		/// false.
		/// </summary>
		private static bool IsColumn(SeriesChartTypeGroup chartTypeGroup)
		{
			switch (chartTypeGroup)
			{
				case SeriesChartTypeGroup.ColumnClustered:
				case SeriesChartTypeGroup.ColumnStacked:
				case SeriesChartTypeGroup.ColumnStacked100:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Resolves the actual serialized chart type from the provided (generic) chart type
		/// </summary>
		/// <param name="chartType">The chart type</param>
		/// <returns>Returns the resolved chart type</returns>
		public static ChartType ResolveChartType(ChartType chartType)
		{
			// Listed types are returned unchanged. Any other type is mapped by its family, and
			// within a family percentage is tested before stacked. For example, a type reported as
			// a stacked percentage column chart becomes ColumnStacked100, and a plain stacked one
			// becomes ColumnStacked.
			switch (chartType)
			{
				// return supported chart types as-is
				case ChartType.XYScatter:
				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterSmoothNoMarkers:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.Radar:
				case ChartType.RadarMarkers:
				case ChartType.RadarFilled:
				case ChartType.Area:
				case ChartType.AreaStacked:
				case ChartType.AreaStacked100:
				case ChartType.ColumnClustered:
				case ChartType.ColumnStacked:
				case ChartType.ColumnStacked100:
				case ChartType.BarClustered:
				case ChartType.BarStacked:
				case ChartType.BarStacked100:
				case ChartType.Line:
				case ChartType.LineStacked:
				case ChartType.LineStacked100:
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:
				case ChartType.Pie:
				case ChartType.PieOfPie:
				case ChartType.BarOfPie:
				case ChartType.Doughnut:
					{
						return chartType;
					}

				// map all other chart types to the closest supported type
				default:
					{
						bool isPercentage = false;
						// The stacking flags are read once and reused by the bar, line and area
						// branches.
						bool isStacked = WorksheetChart.IsStacked(chartType, out isPercentage);

						bool isColumn, isHorizontal;
						if (WorksheetChart.IsBarChart(chartType, out isColumn, out isHorizontal))
						{
							if (isColumn)
							{
								if (isPercentage) return ChartType.ColumnStacked100;
								else if (isStacked) return ChartType.ColumnStacked;
								else return ChartType.ColumnClustered;
							}
							else
							{
								if (isPercentage) return ChartType.BarStacked100;
								else if (isStacked) return ChartType.BarStacked;
								else return ChartType.BarClustered;
							}
						}
						else if (WorksheetChart.IsLineChart(chartType, ChartTypeContext.Default))
						{
							if (isPercentage) return ChartType.LineStacked100;
							else if (isStacked) return ChartType.LineStacked;
							else return ChartType.Line;
						}
						else if (WorksheetChart.IsAreaChart(chartType))
						{
							if (isPercentage) return ChartType.AreaStacked100;
							else if (isStacked) return ChartType.AreaStacked;
							else return ChartType.Area;
						}
						else if (WorksheetChart.IsPieOrDoughnutChart(chartType))
						{
							// Pie3D and Pie3DExploded map to Pie, and DoughnutExploded is returned
							// as itself. Other pie or doughnut types leave this branch without
							// returning and reach the checks below.
							if (chartType == ChartType.Pie3D ||
								chartType == ChartType.Pie3DExploded) return ChartType.Pie;
							else if (chartType == ChartType.DoughnutExploded) return ChartType.DoughnutExploded;
						}

						// Stock types become Line, bubble types become XYScatter, surface types
						// become Area, and anything still unmatched becomes BarClustered.
						if (WorksheetChart.IsStockChart(chartType))
						{
							return ChartType.Line;
						}
						else if (chartType == ChartType.Bubble ||
								 chartType == ChartType.Bubble3DEffect)
						{
							return ChartType.XYScatter;
						}
						else if (chartType == ChartType.Surface ||
							 chartType == ChartType.SurfaceWireframe ||
						     chartType == ChartType.SurfaceTopView ||
							 chartType == ChartType.SurfaceTopViewWireframe)
						{
							return ChartType.Area;
						}

						return ChartType.BarClustered;
					}
			}
		}

		/// <summary>
		/// Delegates to ChartSerializer.ToAxIdList with the same arguments.
		/// </summary>
		private static List<Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt> ToAxIdList(System.Collections.Generic.List<Axis> axes, Infragistics.Documents.Excel.Charts.AxisGroup axisGroup, bool excludeSeriesAxis)
		{
			return ChartSerializer.ToAxIdList(axes, axisGroup, excludeSeriesAxis);
		}

		/// <summary>
		/// Doughnut, exploded pie and bar-of-pie groups all map to Pie. Any group not listed, None
		/// included, falls to Bar.
		/// </summary>
		public static SeriesType ToSeriesType(SeriesChartTypeGroup chartTypeGroup)
		{
			switch (chartTypeGroup)
			{
				case SeriesChartTypeGroup.Area:
				case SeriesChartTypeGroup.Area100:
				case SeriesChartTypeGroup.AreaStacked:
					return SeriesType.Area;

				case SeriesChartTypeGroup.ColumnClustered:
				case SeriesChartTypeGroup.ColumnStacked:
				case SeriesChartTypeGroup.ColumnStacked100:
				case SeriesChartTypeGroup.BarClustered:
				case SeriesChartTypeGroup.BarStacked:
				case SeriesChartTypeGroup.BarStacked100:
					return SeriesType.Bar;

				case SeriesChartTypeGroup.LineMarkers:
				case SeriesChartTypeGroup.LineMarkersStacked:
				case SeriesChartTypeGroup.LineMarkers100:
					return SeriesType.Line;

				case SeriesChartTypeGroup.PieChart:
				case SeriesChartTypeGroup.PieExploded:
				case SeriesChartTypeGroup.DoughnutChart:
				case SeriesChartTypeGroup.BarOfPie:
					return SeriesType.Pie;

				case SeriesChartTypeGroup.Radar:
				case SeriesChartTypeGroup.RadarMarkers:
					return SeriesType.Radar;

				case SeriesChartTypeGroup.ScatterLine:
				case SeriesChartTypeGroup.ScatterMarkersNoLine:
					return SeriesType.Scatter;
				default:
					return SeriesType.Bar;
			}
		}
	}

	/// <summary>
	/// Holds the series of one chart-type and axis-group pair in the order they were added, with
	/// each series' index in the full series collection.
	/// </summary>
	internal class SeriesGroup
	{
		/// <summary>
		/// Maps each series to the collection index passed to AddSeries. GetIndex reads it back.
		/// </summary>
		private Dictionary<Infragistics.Documents.Excel.Charts.Series, int> _indexes;

		public SeriesGroup(SeriesChartTypeGroup chartTypeGroup, Infragistics.Documents.Excel.Charts.AxisGroup axisGroup)
		{
			this.ChartTypeGroup = chartTypeGroup;
			this.AxisGroup = axisGroup;
			this.Series = new List<Infragistics.Documents.Excel.Charts.Series>();
			this._indexes = new Dictionary<Infragistics.Documents.Excel.Charts.Series, int>();
		}

		/// <summary>
		/// Recomputed on each read from the type group and axis group, using the same BuildKey
		/// overload family that GetSeriesGroups uses to file series.
		/// </summary>
		public string Key
		{
			get
			{
				return ComboChartGroup.BuildKey(this.ChartTypeGroup, this.AxisGroup);
			}
		}

		public List<Infragistics.Documents.Excel.Charts.Series> Series { get; private set; }
		public SeriesChartTypeGroup ChartTypeGroup { get; private set; }
		public Infragistics.Documents.Excel.Charts.AxisGroup AxisGroup { get; private set; }

		public override string ToString()
		{
			// Formats the key followed by the series count.
			return string.Format("{0}; {1} series", this.Key, this.Series.Count);
		}

		/// <summary>
		/// The plot order argument is accepted but not stored. Adding the same series twice makes
		/// Dictionary.Add throw after the series has already been appended to Series.
		/// </summary>
		public void AddSeries(Infragistics.Documents.Excel.Charts.Series series, int index, int plotOrder)
		{
			this.Series.Add(series);
			this._indexes.Add(series, index);
		}

		/// <summary>
		/// Returns the stored collection index as uint. An unknown series returns 0, which cannot
		/// be told apart from the first series in the collection.
		/// </summary>
		public uint GetIndex(Infragistics.Documents.Excel.Charts.Series series)
		{
			int i = 0;
			if (this._indexes.TryGetValue(series, out i))
				return (uint)i;

			return 0;
		}
	}
}
