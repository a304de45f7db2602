using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The groups of events the event manager enables or disables together.
	/// </summary>
	public enum EventGroups
	{
		AllEvents,
		BeforeEvents,
		AfterEvents
	}
}
