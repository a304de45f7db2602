namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type SeriesLayout: the layout of a series (the chart type of the newer charts); named as in the schema.
	/// </summary>
	internal enum ST_SeriesLayout
	{
		boxWhisker,
		clusteredColumn,
		funnel,
		paretoLine,
		regionMap,
		sunburst,
		treemap,
		waterfall,
	}
}
