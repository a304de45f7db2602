namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// If and when the horizontal and vertical scroll bars are shown.
	/// </summary>
	public enum Scrollbars
	{
		None,
		Vertical,
		Both,
		Horizontal,
		Automatic
	}
}
