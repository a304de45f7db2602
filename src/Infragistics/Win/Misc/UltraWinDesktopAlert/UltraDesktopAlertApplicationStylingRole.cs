using System;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
	/// <summary>
	/// The application styling roles of the desktop alert.
	/// </summary>
	public enum UltraDesktopAlertApplicationStylingRole
	{
		DesktopAlertControlArea,
		DesktopAlertCaptionArea,
		DesktopAlertGripArea,
		DesktopAlertPinButton,
		DesktopAlertCaptionLink,
		DesktopAlertTextLink,
		DesktopAlertFooterTextLink,
		DesktopAlertButton,
		DesktopAlertCloseButton,
		DesktopAlertDropDownButton,
		DesktopAlertLink
	}
}
