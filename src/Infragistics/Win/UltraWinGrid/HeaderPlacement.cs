namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where the column headers of a row island are shown.
	/// </summary>
	public enum HeaderPlacement
	{
		Default,
		OncePerGroupedRowIsland,
		FixedOnTop,
		RepeatOnBreak,
		OncePerRowIsland
	}
}
