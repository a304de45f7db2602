namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The properties of an UltraColorPalette, as their change notifications name them.
	/// </summary>
	public enum ColorPalettePropertyIds
	{
		PaletteInfo,
		Color
	}
}
