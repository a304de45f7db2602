namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's RowScrollAction setting.
	/// </summary>
	public enum RowScrollAction
	{
		Top,
		LineUp,
		LineDown,
		PageUp,
		PageDown,
		Bottom
	}
}
