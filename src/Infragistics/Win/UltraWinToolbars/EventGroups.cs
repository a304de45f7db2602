using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The event groups values.
	/// </summary>
	public enum EventGroups
	{
		AllEvents,
		BeforeEvents,
		AfterEvents
	}
}
