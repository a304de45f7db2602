namespace Infragistics.Documents.Excel
{
	// The changes of a worksheet that only the worksheet makes. Numbered after the last ExcelChangeAction, so a
	// reported action is never taken for another.

	/// <summary>
	/// The kinds of change of a worksheet's cells, comments and hidden rows and columns.
	/// </summary>
	internal enum WorksheetChangeAction
	{
		DeleteCellComments = ExcelChangeAction.RowFormat + 1,
		DeleteCells,
		HideUnhideColumns,
		HideUnhideRows,
		InsertCells,
	}
}
