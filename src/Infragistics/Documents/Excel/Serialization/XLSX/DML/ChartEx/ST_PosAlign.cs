namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type PosAlign: the alignment of a chart element along its side; named as in the schema.
	/// </summary>
	internal enum ST_PosAlign
	{
		min,
		ctr,
		max,
	}
}
