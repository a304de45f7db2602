namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The values of the simple type BlendMode of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_BlendMode
	{
		over,
		mult,
		screen,
		darken,
		lighten,
	}
}
