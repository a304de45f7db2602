using System.Collections.Generic;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// A series element of a chart-type element (ser; ECMA-376 Part 1, 21.2.2): its shared properties and the parts
	/// of the kinds of series that have them (null or false where the kind has none).
	/// </summary>
	internal interface ISeries
	{
		/// <summary>
		/// The categories or x values (cat, xVal).
		/// </summary>
		CT_AxDataSource CT_AxDataSource { get; }

		CT_ErrBars CT_ErrBars { get; }

		CT_Marker_Chart CT_Marker { get; }

		/// <summary>
		/// The values or y values (val, yVal).
		/// </summary>
		CT_NumDataSource CT_NumDataSource { get; }

		CT_PictureOptions CT_PictureOptions { get; }

		/// <summary>
		/// The chart-type element the series belongs to.
		/// </summary>
		IChart Chart { get; }

		/// <summary>
		/// The bubble sizes of a bubble series, read from the sheet.
		/// </summary>
		SeriesValues GetBubbleSizes( Sheet sheet, WorkbookLoadManagerExcel2007 loadManager );

		CT_DLbls GetDLbls( out CT_Extension_DataLabelsRange dataLabelsRangeExtension );

		List<CT_DPt> GetDataPoints();

		CT_UnsignedInt GetExplosion();

		/// <summary>
		/// The object model's chart type of the series in a chart of the type given.
		/// </summary>
		ChartType GetSeriesChartType( ChartType parentChartType, SeriesType seriesType );

		CT_Boolean GetSmooth();

		List<CT_Trendline> GetTrendlines();

		int Index { get; }

		bool InvertIfNegativeValue { get; }

		bool IsBubble3D { get; }

		/// <summary>
		/// Whether the series' shape properties say noFill.
		/// </summary>
		bool IsExplicitlyNoFill { get; }

		SeriesType SeriesType { get; }

		EG_SerShared SharedProps { get; }
	}
}
