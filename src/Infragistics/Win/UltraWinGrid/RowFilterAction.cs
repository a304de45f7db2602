namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's RowFilterAction setting: what happens to the rows a filter leaves out.
	/// </summary>
	public enum RowFilterAction
	{
		Default,
		None,
		HideFilteredOutRows
	}
}
