using System.Collections.Generic;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// A chart-type element of a plot area (barChart, lineChart, pieChart, ...; ECMA-376 Part 1, 21.2.2): its
	/// series, the axes it is plotted on and the settings the object model's chart takes from it.
	/// </summary>
	internal interface IChart
	{
		/// <summary>
		/// The ids of the axes the chart is plotted on (axId).
		/// </summary>
		List<CT_UnsignedInt> AxisIds { get; }

		/// <summary>
		/// The object model's chart type of the element, for the series given (null for the chart's own).
		/// </summary>
		ChartType GetChartType( CT_ChartSpace chartSpace, ISeries ser );

		int? GetFirstSliceAngle();

		/// <summary>
		/// The gap between the categories (gapWidth) and between the series of a 3-D chart (gapDepth); null where
		/// the element has none.
		/// </summary>
		void GetGap( out CT_GapAmount depth, out CT_GapAmount width );

		int? GetHoleSize();

		int? GetOverlap();

		/// <summary>
		/// The series lines (serLines) of the element, or null.
		/// </summary>
		CT_ChartLines GetSerLines();

		List<ISeries> GetSeries();

		bool? GetVaryColors();

		SeriesType SeriesType { get; }

		/// <summary>
		/// The shape of the bars of a 3-D bar chart, or null.
		/// </summary>
		ST_Shape? ST_Shape { get; }
	}
}
