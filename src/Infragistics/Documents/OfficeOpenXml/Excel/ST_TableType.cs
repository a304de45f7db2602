namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	// The source of a table's data (ECMA-376 Part 1, 18.18.80); the value names are written as they stand.
	internal enum ST_TableType
	{
		worksheet,
		xml,
		queryTable,
	}
}
