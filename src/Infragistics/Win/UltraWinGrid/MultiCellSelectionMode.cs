namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's MultiCellSelectionMode setting.
	/// </summary>
	public enum MultiCellSelectionMode
	{
		Default,
		Standard,
		Snaking
	}
}
