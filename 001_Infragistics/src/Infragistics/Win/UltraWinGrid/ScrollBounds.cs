namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How far the rows scroll: until the last row is at the top of the region, or until it is at the bottom (the
	/// region stays filled).
	/// </summary>
	public enum ScrollBounds
	{
		ScrollToLastItem,
		ScrollToFill
	}
}
