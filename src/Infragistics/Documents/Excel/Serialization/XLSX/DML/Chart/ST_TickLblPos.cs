namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type TickLblPos: where the tick labels of an axis stand; named as in the schema.
	/// </summary>
	internal enum ST_TickLblPos
	{
		high,
		low,
		nextTo,
		none,
	}
}
