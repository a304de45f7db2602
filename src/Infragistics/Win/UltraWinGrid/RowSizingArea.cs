namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's RowSizingArea setting: where a row may be sized with the mouse.
	/// </summary>
	public enum RowSizingArea
	{
		Default,
		RowSelectorsOnly,
		EntireRow
	}
}
