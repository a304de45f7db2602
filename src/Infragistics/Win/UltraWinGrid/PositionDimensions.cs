namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's PositionDimensions setting.
	/// </summary>
	public enum PositionDimensions
	{
		CellTextAndPicture,
		InsidePreRowSelectors,
		ExcludePreRowSelectorArea,
		ExcludeRowSelector,
		ExcludeCellRowBorder,
		ExcludeCellSpacing,
		ExcludeCellBorder,
		ExcludeCellPadding,
		ExcludeCellPicture,
		Outside,
		InsideRowSelectors
	}
}
