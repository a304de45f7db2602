namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// The look of a status bar.
	/// </summary>
	public enum ViewStyle
	{
		Default = 0,
		Standard = 1,
		Office2003 = 2,
		VisualStudio2005 = 3,
		Office2007 = 4,
	}
}
