namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// The events of an <see cref="UltraStatusBar"/> its elements raise through it.
	/// </summary>
	public enum StatusBarEventIds
	{
		/// <summary>Before the size grip begins to size the status bar's container.</summary>
		BeforeDragSizeGrip,
	}
}
