namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The values of the simple type ThemeColor of ECMA-376 Part 1 (WordprocessingML), named as in the schema.
	/// </summary>
	internal enum ST_ThemeColor
	{
		dark1,
		light1,
		dark2,
		light2,
		accent1,
		accent2,
		accent3,
		accent4,
		accent5,
		accent6,
		hyperlink,
		followedHyperlink,
		none,
		background1,
		text1,
		background2,
		text2,
	}
}
