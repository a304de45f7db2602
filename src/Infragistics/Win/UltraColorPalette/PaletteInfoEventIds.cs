namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The events of an UltraPaletteInfo.
	/// </summary>
	public enum PaletteInfoEventIds
	{
		BeforeCustomColorsChanged,
		AfterCustomColorsChanged
	}
}
