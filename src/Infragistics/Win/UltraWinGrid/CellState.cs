namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's CellState setting.
	/// </summary>
	[System.Flags]
	public enum CellState
	{
		None = 0,
		Active = 1,
		RowActive = 2,
		Override = 4,
		Selected = 8,
		RowSelected = 16,
		ActiveRow = 32,
		ActiveCell = 64,
		HotTrackedRow = 128,
		HotTrackedCell = 256
	}
}
