namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's CellClickAction setting: what a click on a cell does.
	/// </summary>
	public enum CellClickAction
	{
		Default,
		Edit,
		EditAndSelectText,
		RowSelect,
		CellSelect
	}
}
