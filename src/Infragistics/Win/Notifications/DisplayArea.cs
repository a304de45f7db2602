using System;

namespace Infragistics.Win.Notifications
{
	/// <summary>
	/// The area of an element a notification badge is placed in.
	/// </summary>
	public enum DisplayArea
	{
		Default,
		WholeArea,
		TextArea,
		IconArea
	}
}
