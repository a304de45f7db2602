namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type TextFontAlignType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_TextFontAlignType
	{
		auto,
		t,
		ctr,
		_base,
		b,
	}
}
