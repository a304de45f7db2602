namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type DataLabelPos: the position of a data label; named as in the schema.
	/// </summary>
	internal enum ST_DataLabelPos
	{
		bestFit,
		b,
		ctr,
		inBase,
		inEnd,
		l,
		outEnd,
		r,
		t,
	}
}
