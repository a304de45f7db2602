namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type AxPos: the position of an axis; named as in the schema.
	/// </summary>
	internal enum ST_AxPos
	{
		b,
		l,
		r,
		t,
	}
}
