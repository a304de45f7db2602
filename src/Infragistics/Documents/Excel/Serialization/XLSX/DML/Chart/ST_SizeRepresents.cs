namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type SizeRepresents: what the size of a bubble stands for; named as in the schema.
	/// </summary>
	internal enum ST_SizeRepresents
	{
		area,
		w,
	}
}
