using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Groups of scroll bar events.
	/// </summary>
	public enum UltraScrollBarEventGroups
	{
		AllEvents,
		BeforeEvents,
		AfterEvents
	}
}
