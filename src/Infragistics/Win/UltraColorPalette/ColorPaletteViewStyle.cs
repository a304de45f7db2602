namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// Which parts the palette shows and how it lays them out.
	/// </summary>
	public enum ColorPaletteViewStyle
	{
		/// <summary>The grid palette, the continuous palette with its sliders, the preview and the colour components.</summary>
		Combined,
		/// <summary>The grid palette with the preview and the hex box above it.</summary>
		GridPalette,
		/// <summary>The continuous palette with its sliders, the preview and the colour components.</summary>
		ContinuousPalette,
		/// <summary>The continuous palette with horizontal sliders beside the preview and the colour components.</summary>
		Compact,
		/// <summary>The continuous palette, its sliders, the hex box and the preview.</summary>
		Minimal
	}
}
