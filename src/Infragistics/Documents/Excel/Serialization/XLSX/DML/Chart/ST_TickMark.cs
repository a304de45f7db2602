namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type TickMark: where the tick marks of an axis stand; named as in the schema.
	/// </summary>
	internal enum ST_TickMark
	{
		cross,
		@in,
		none,
		@out,
	}
}
