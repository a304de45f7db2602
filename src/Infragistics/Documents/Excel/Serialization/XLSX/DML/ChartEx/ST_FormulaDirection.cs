namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type FormulaDirection: whether a formula of the data runs along a column or a row; named as in the schema.
	/// </summary>
	internal enum ST_FormulaDirection
	{
		col,
		row,
	}
}
