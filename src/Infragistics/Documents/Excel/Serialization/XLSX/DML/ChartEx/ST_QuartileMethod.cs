namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type QuartileMethod: how the quartiles of a box and whisker series are worked out; named as in the schema.
	/// </summary>
	internal enum ST_QuartileMethod
	{
		inclusive,
		exclusive,
	}
}
