namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The chart type of a group of series of a combination chart, without its variants.
	/// </summary>
	internal enum GroupSeriesType
	{
		Undefined,
		Area,
		AreaStacked,
		AreaStacked100,
		Bar,
		BarStacked,
		BarStacked100,
		Column,
		ColumnStacked,
		ColumnStacked100,
		Line,
		LineStacked,
		LineStacked100,
		Pie,
		Radar,
		Scatter,
	}
}
