namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The values of the simple type TextAlignment of ECMA-376 Part 1 (WordprocessingML), named as in the schema.
	/// </summary>
	internal enum ST_TextAlignment
	{
		top,
		center,
		baseline,
		bottom,
		auto,
	}
}
