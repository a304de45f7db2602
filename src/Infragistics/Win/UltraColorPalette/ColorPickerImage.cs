namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The images of the palette's buttons.
	/// </summary>
	public enum ColorPickerImage
	{
		ColorGrabberNormal,
		OptionsButtonNormal,
		SwapButtonNormal,
		SwapButtonNormalSmall
	}
}
