namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The events of an UltraColorPalette.
	/// </summary>
	public enum ColorPaletteEventIds
	{
		ColorChanged,
		ColorWellDoubleClick,
		ColorPreviewBoxClick,
		ColorPreviewBoxDoubleClick
	}
}
