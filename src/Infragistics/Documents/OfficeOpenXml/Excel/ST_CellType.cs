namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type CellType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_CellType
	{
		b,
		d,
		n,
		e,
		s,
		str,
		inlineStr,
	}
}
