namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The colour model whose components the palette shows.
	/// </summary>
	public enum ColorComponents
	{
		/// <summary>Resolves to RGB.</summary>
		Default,
		/// <summary>Red, green and blue.</summary>
		RGB,
		/// <summary>Hue, saturation and luminance.</summary>
		HSL,
		/// <summary>Cyan, magenta, yellow and key (black).</summary>
		CMYK
	}
}
