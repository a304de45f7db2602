namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type VerticalAlignment of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_VerticalAlignment
	{
		top,
		center,
		bottom,
		justify,
		distributed,
	}
}
