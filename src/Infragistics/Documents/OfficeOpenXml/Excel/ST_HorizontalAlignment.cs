namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type HorizontalAlignment of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_HorizontalAlignment
	{
		general,
		left,
		center,
		right,
		fill,
		justify,
		centerContinuous,
		distributed,
	}
}
