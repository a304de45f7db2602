namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's EmptyRowStyle setting.
	/// </summary>
	public enum EmptyRowStyle
	{
		ExtendFirstCell,
		PrefixWithEmptyCell,
		ExtendRowSelector,
		HideRowSelector
	}
}
