namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's CellDisplayStyle setting: how a cell that is not in edit mode draws its value.
	/// </summary>
	public enum CellDisplayStyle
	{
		Default,
		FullEditorDisplay
	}
}
