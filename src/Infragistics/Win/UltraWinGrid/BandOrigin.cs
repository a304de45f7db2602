namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's BandOrigin setting.
	/// </summary>
	public enum BandOrigin
	{
		RowSelector,
		PreRowArea,
		RowCellArea
	}
}
