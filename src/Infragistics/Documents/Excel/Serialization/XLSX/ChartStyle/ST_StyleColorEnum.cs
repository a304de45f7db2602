namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	/// <summary>
	/// The values of the chart style (the chartStyle namespace of Office 2013) simple type StyleColorEnum: the colour value of a chart style that the chart picks; named as in the schema.
	/// </summary>
	internal enum ST_StyleColorEnum
	{
		auto,
	}
}
