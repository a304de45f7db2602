using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the events of the group box.
	/// </summary>
	public enum GroupBoxEventId
	{
		ExpandedStateChanging,
		ExpandedStateChanged
	}
}
