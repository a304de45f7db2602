namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type DLblPos: the position of a data label; named as in the schema.
	/// </summary>
	internal enum ST_DLblPos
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
