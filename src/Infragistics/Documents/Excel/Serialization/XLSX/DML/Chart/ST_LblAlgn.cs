namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type LblAlgn: the alignment of the tick labels of a category axis; named as in the schema.
	/// </summary>
	internal enum ST_LblAlgn
	{
		ctr,
		l,
		r,
	}
}
