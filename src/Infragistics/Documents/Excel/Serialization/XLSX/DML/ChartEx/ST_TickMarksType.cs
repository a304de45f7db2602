namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type TickMarksType: where the tick marks of an axis stand; named as in the schema.
	/// </summary>
	internal enum ST_TickMarksType
	{
		_in,
		_out,
		cross,
		none,
	}
}
