namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// What a status bar panel shows.
	/// </summary>
	public enum PanelStyle
	{
		/// <summary>The panel's text.</summary>
		Text = 0,
		/// <summary>A progress bar (<see cref="UltraStatusPanel.ProgressBarInfo"/>).</summary>
		Progress = 1,
		/// <summary>Today's date.</summary>
		Date = 2,
		/// <summary>The time of day.</summary>
		Time = 3,
	}
}
