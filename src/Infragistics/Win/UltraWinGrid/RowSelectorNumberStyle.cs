namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's RowSelectorNumberStyle setting.
	/// </summary>
	public enum RowSelectorNumberStyle
	{
		Default,
		None
	}
}
