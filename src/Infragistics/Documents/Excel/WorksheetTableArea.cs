namespace Infragistics.Documents.Excel
{
	// The areas of a table that can have a format of their own.
	public enum WorksheetTableArea
	{
		WholeTable,
		HeaderRow,
		DataArea,
		TotalsRow,
	}
}
