namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	/// <summary>
	/// The values of the chart style (the chartStyle namespace of Office 2013) simple type ColorStyleMethodEnum: how a chart colour style gives the colours of the series; named as in the schema.
	/// </summary>
	internal enum ST_ColorStyleMethodEnum
	{
		cycle,
		withinLinear,
		acrossLinear,
		withinLinearReversed,
		acrossLinearReversed,
	}
}
