namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The events of the scroll bar control, as its event manager counts them: Scroll is the
	/// "before" event (its handler may change the new value), ValueChanged and PropertyChanged the
	/// "after" events (ids 2 and 3 of the manager's after group).
	/// </summary>
	public enum UltraScrollBarEventIds
	{
		Scroll = 0,
		ScrollTipShown = 1,
		ValueChanged = 2,
		PropertyChanged = 3
	}
}
