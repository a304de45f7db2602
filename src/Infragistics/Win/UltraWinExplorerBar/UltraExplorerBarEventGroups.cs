using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The groups of events that can be disabled together.
	/// </summary>
	public enum UltraExplorerBarEventGroups
	{
		AllEvents,
		BeforeEvents,
		AfterEvents
	}
}
