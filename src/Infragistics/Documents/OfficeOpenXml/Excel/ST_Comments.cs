namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	// How the cell comments of a custom workbook view are shown (ECMA-376 Part 1, 18.18.13); the value names are written as they stand.
	internal enum ST_Comments
	{
		commNone,
		commIndicator,
		commIndAndComment,
	}
}
