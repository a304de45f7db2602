namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's CellHottrackInvalidationStyle setting.
	/// </summary>
	public enum CellHottrackInvalidationStyle
	{
		Never,
		OnlyIfHottrackAppearance
	}
}
