namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type IntervalClosedSide: the side of a histogram bin that is closed; named as in the schema.
	/// </summary>
	internal enum ST_IntervalClosedSide
	{
		l,
		r,
	}
}
