namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's PerformAutoSizeType setting.
	/// </summary>
	public enum PerformAutoSizeType
	{
		None,
		VisibleRows,
		AllRowsInBand
	}
}
