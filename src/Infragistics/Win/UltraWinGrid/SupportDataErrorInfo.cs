namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SupportDataErrorInfo setting.
	/// </summary>
	public enum SupportDataErrorInfo
	{
		Default,
		None,
		RowsAndCells,
		RowsOnly,
		CellsOnly
	}
}
