namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A colour of the workbook's theme. The value is the index a SpreadsheetML color element's theme attribute holds
	/// (ECMA-376 Part 1, 18.8.3 and 20.1.6.2 clrScheme, with the light and dark pairs first as the spreadsheet
	/// applications write them: 0 lt1, 1 dk1, 2 lt2, 3 dk2), and the slot of the colour in Workbook.ThemeColors.
	/// </summary>
	public enum WorkbookThemeColorType
	{
		Light1 = 0,
		Dark1 = 1,
		Light2 = 2,
		Dark2 = 3,
		Accent1 = 4,
		Accent2 = 5,
		Accent3 = 6,
		Accent4 = 7,
		Accent5 = 8,
		Accent6 = 9,
		Hyperlink = 10,
		FollowedHyperlink = 11,
	}
}
