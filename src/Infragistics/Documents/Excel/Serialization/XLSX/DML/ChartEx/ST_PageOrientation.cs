namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type PageOrientation: the orientation of the page of a chart; named as in the schema.
	/// </summary>
	internal enum ST_PageOrientation
	{
		_default,
		portrait,
		landscape,
	}
}
