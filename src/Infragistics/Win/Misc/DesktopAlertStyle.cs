using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The display styles of the desktop alert.
	/// </summary>
	public enum DesktopAlertStyle
	{
		Default,
		Office2007,
		WindowsLiveMessenger
	}
}
