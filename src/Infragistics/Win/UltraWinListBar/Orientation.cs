namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// The orientation of a list bar, as the explorer bar's designer reads it from a list bar it
	/// imports.
	/// </summary>
	public enum Orientation
	{
		Vertical,
		Horizontal
	}
}
