using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The buttons of a desktop alert window.
	/// </summary>
	public enum DesktopAlertButtonType
	{
		None,
		AlertButton,
		PinButton,
		CloseButton,
		DropDownButton
	}
}
