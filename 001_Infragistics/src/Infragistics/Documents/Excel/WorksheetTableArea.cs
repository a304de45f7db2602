namespace Infragistics.Documents.Excel
{
	// Written from its callers (the .xlsx table part: the table element's headerRowDxfId/dataDxfId/totalsRowDxfId and
	// tableBorderDxfId with their cell style names, ECMA-376 Part 1 18.5.1.2): the areas of a table that can have a
	// format of their own.
	public enum WorksheetTableArea
	{
		WholeTable,
		HeaderRow,
		DataArea,
		TotalsRow,
	}
}
