namespace Infragistics.Documents.Excel
{
	// The areas of a table column that can have a format of their own.
	public enum WorksheetTableColumnArea
	{
		DataArea,
		HeaderCell,
		TotalCell,
	}
}
