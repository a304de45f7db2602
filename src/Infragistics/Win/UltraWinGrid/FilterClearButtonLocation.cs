namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's FilterClearButtonLocation setting.
	/// </summary>
	public enum FilterClearButtonLocation
	{
		Default,
		RowAndCell,
		Row
	}
}
