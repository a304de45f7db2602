namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How far the rows scroll: until the last row is at the top of the region, or until it is at the bottom (the
	/// region stays filled).
	/// </summary>
	public enum ScrollBounds
	{
		ScrollToLastItem,
		ScrollToFill,
		/// <summary>The rows are not scrolled to bounds: a change of the sort leaves them to be rebuilt when the grid is next drawn.</summary>
		Disabled
	}
}
