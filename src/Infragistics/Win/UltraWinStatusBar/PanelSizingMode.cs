namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// How a status bar panel takes its width.
	/// </summary>
	public enum PanelSizingMode
	{
		/// <summary>The panel's <see cref="UltraStatusPanel.Width"/>.</summary>
		Fixed = 0,
		/// <summary>The width of the panel's content.</summary>
		Automatic = 1,
		/// <summary>A share of the width the other panels leave.</summary>
		Spring = 2,
	}
}
