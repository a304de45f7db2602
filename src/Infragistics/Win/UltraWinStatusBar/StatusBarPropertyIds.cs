namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// The properties of a status bar, its panels and their progress bars, as their change notifications name them.
	/// </summary>
	public enum StatusBarPropertyIds
	{
		Panels,
		Panel,
		Key,
		Text,
		Width,
		SizingMode,
		Style,
		WrapText,
		Appearance,
		FillAppearance,
		Visible,
		ProgressBarInfo,
		Minimum,
		Maximum,
		Value,
		SegmentWidth,
		ShowLabel,
		Label,
		ViewStyle,
	}
}
