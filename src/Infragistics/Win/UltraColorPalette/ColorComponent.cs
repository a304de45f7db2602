namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// A component of a colour that the palette shows and edits in a text box of its own.
	/// </summary>
	public enum ColorComponent
	{
		Red,
		Green,
		Blue,
		Alpha,
		Hue,
		Saturation,
		Luminance,
		Cyan,
		Magenta,
		Yellow,
		Key
	}
}
