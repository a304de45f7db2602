namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's MultiCellOperation setting.
	/// </summary>
	public enum MultiCellOperation
	{
		Undo,
		Copy,
		Cut,
		Delete,
		Paste,
		Redo
	}
}
