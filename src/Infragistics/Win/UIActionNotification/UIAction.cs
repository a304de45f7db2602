using System;

namespace Infragistics.Win.UIActionNotification
{
	/// <summary>
	/// The user actions that raise a UI action notification.
	/// </summary>
	public enum UIAction
	{
		None,
		Keyboard,
		MouseDrag,
		MouseUp,
		MouseClick
	}
}
