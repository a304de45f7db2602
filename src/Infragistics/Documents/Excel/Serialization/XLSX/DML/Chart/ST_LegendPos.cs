namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type LegendPos: the position of the legend; named as in the schema.
	/// </summary>
	internal enum ST_LegendPos
	{
		b,
		tr,
		l,
		r,
		t,
	}
}
