namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type SidePos: the side of the plot area a chart element stands at; named as in the schema.
	/// </summary>
	internal enum ST_SidePos
	{
		l,
		t,
		r,
		b,
	}
}
