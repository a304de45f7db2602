namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// How a row of the grid palette shows its colours.
	/// </summary>
	public enum GridPaletteRowStyle
	{
		/// <summary>A colour well for each column.</summary>
		ColorWells,
		/// <summary>One button over the whole row with its colour and text.</summary>
		SingleColorButton
	}
}
