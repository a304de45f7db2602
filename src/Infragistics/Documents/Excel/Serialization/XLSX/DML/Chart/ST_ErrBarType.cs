namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type ErrBarType: the directions error bars extend in; named as in the schema.
	/// </summary>
	internal enum ST_ErrBarType
	{
		both,
		minus,
		plus,
	}
}
