/*
 * Values 0 to 3 in declared order; AllCells, zero, is the default.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetProtectedSelectionMode
	{
		AllCells,
		NoCells,
		UnlockedCells,
		LockedCells,
	}
}
