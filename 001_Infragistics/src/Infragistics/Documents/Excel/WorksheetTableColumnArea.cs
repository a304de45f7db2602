namespace Infragistics.Documents.Excel
{
	// Written from its callers (the .xlsx table part: the tableColumn element's headerRowDxfId/dataDxfId/totalsRowDxfId
	// with their cell style names, ECMA-376 Part 1 18.5.1.3): the areas of a table column that can have a format of
	// their own.
	public enum WorksheetTableColumnArea
	{
		DataArea,
		HeaderCell,
		TotalCell,
	}
}
