namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	// The key of a sort condition (ECMA-376 Part 1, 18.18.73); the value names are written as they stand.
	internal enum ST_SortBy
	{
		value,
		cellColor,
		fontColor,
		icon,
	}
}
