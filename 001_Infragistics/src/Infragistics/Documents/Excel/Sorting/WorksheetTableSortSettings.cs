namespace Infragistics.Documents.Excel.Sorting
{
	// Written from WorksheetTable.SortSettings (its callers take it as a SortSettings<WorksheetTableColumn>): the sort
	// settings of a table, whose conditions are keyed by the table's own columns.
	internal sealed class WorksheetTableSortSettings : SortSettings<WorksheetTableColumn>
	{
		internal WorksheetTableSortSettings( WorksheetTable table )
			: base( table, null )
		{
		}
	}
}
