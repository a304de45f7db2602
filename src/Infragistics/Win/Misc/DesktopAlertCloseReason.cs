using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Why a desktop alert window closed.
	/// </summary>
	public enum DesktopAlertCloseReason
	{
		Disposed,
		Programmatic,
		AutoCloseTimerElapsed,
		Undefined,
		AlertButtonClicked,
		CloseButtonClicked,
		LinkClicked
	}
}
