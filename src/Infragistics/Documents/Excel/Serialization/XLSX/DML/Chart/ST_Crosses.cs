namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type Crosses: where an axis crosses the other axis; named as in the schema.
	/// </summary>
	internal enum ST_Crosses
	{
		autoZero,
		max,
		min,
	}
}
