namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// What a click on a colour preview box does.
	/// </summary>
	public enum ColorPreviewBoxClickAction
	{
		/// <summary>The primary colour's box is selected.</summary>
		PrimarySelect,
		/// <summary>The secondary colour's box is selected.</summary>
		SecondarySelect
	}
}
