namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's RowLayoutCellNavigation setting.
	/// </summary>
	public enum RowLayoutCellNavigation
	{
		Default,
		Snaking,
		Adjacent
	}
}
