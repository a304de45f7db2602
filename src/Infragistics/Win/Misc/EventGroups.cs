using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The groups of events the event managers enable and disable together.
	/// </summary>
	public enum EventGroups
	{
		AllEvents,
		BeforeEvents,
		AfterEvents
	}
}
