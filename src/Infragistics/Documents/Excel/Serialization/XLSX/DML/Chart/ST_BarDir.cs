namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type BarDir: the direction of the bars of a bar chart; named as in the schema.
	/// </summary>
	internal enum ST_BarDir
	{
		bar,
		col,
	}
}
