namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The ids of the properties whose changes UltraPictureBox reports in its PropChangeInfo.
	/// </summary>
	public enum UltraPictureBoxPropertyIds
	{
		Appearance,
		AutoSize,
		BorderShadowColor,
		BorderShadowDepth,
		BorderStyle,
		DefaultImage,
		DrawBorderShadow,
		Image,
		ImageTransparentColor,
		MaintainAspectRatio,
		Padding,
		ScaleImage
	}
}
