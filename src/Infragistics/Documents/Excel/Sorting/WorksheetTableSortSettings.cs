namespace Infragistics.Documents.Excel.Sorting
{
	// The sort settings of a table, whose conditions are keyed by the table's own columns.
	internal sealed class WorksheetTableSortSettings : SortSettings<WorksheetTableColumn>
	{
		internal WorksheetTableSortSettings( WorksheetTable table )
			: base( table, null )
		{
		}
	}
}
