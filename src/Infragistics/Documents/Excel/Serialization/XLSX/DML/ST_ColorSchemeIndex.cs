namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The values of the simple type ColorSchemeIndex of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_ColorSchemeIndex
	{
		dk1,
		lt1,
		dk2,
		lt2,
		accent1,
		accent2,
		accent3,
		accent4,
		accent5,
		accent6,
		hlink,
		folHlink,
	}
}
