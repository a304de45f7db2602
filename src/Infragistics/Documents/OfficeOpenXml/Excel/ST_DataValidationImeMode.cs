namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type DataValidationImeMode of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_DataValidationImeMode
	{
		noControl,
		off,
		on,
		disabled,
		hiragana,
		fullKatakana,
		halfKatakana,
		fullAlpha,
		halfAlpha,
		fullHangul,
		halfHangul,
	}
}
