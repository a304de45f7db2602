namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's FixedRowStyle setting.
	/// </summary>
	public enum FixedRowStyle
	{
		Default,
		Bottom,
		Top
	}
}
