namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Determines whether the image is scrolled along with the text when the control is scrolled.
	/// </summary>
	public enum UseScrollWindow
	{
		Both,
		VerticalOnly,
		HorizontalOnly
	}
}
