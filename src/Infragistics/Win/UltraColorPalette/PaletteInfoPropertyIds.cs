namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The properties of an UltraPaletteInfo and its rows and columns, as their change notifications name them.
	/// </summary>
	public enum PaletteInfoPropertyIds
	{
		AllowAlpha,
		Appearance,
		BorderStyle,
		Color,
		ColorComponents,
		ColorGrabberZoomAreaLocation,
		ColumnWidth,
		ColumnsCollection,
		CustomColors,
		CustomPaletteAppearance,
		GridPaletteRowLabelAppearance,
		GridPaletteRowSingleButtonAppearance,
		GridPaletteRowSingleButtonHotTrackingAppearance,
		GridPaletteRowStyle,
		GridPaletteSeparatorAppearance,
		LabelAppearance,
		LabelText,
		RowHeight,
		RowsCollection,
		ShowColorGrabber,
		ShowColorPreviewBox,
		ShowCustomColors,
		ShowHexColorTextBox,
		ShowOptionsButton,
		ShowSecondaryColor,
		ShowSwapButton,
		SingleRowButtonColor,
		SingleRowButtonText,
		SpacingAfter,
		SpacingBefore,
		TextBoxAppearance,
		ViewStyle
	}
}
