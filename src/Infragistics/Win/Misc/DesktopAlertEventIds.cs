using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the events of the desktop alert.
	/// </summary>
	public enum DesktopAlertEventIds
	{
		AlertButtonClicked,
		AlertWindowClosing,
		AlertWindowClosed,
		DropDownButtonClicked,
		DesktopAlertLinkClicked,
		DesktopAlertClosing,
		DesktopAlertClosed
	}
}
