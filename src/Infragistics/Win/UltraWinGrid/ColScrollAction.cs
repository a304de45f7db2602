namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ColScrollAction setting.
	/// </summary>
	public enum ColScrollAction
	{
		LineLeft,
		LineRight,
		PageLeft,
		PageRight,
		Left,
		Right
	}
}
