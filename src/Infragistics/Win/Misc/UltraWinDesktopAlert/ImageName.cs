using System;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
	/// <summary>
	/// The images of the desktop alert; each names its embedded resource.
	/// </summary>
	public enum ImageName
	{
		DesktopAlert,
		pg_DesktopAlertPin_Office2007,
		pg_DesktopAlertX_Office2007,
		pg_DesktopAlertDropDown_Office2007,
		pg_DesktopAlertGrip_Office2007,
		UltraCalloutBackground_Office2007,
		CloseButton_Office2007,
		CloseButton_WindowsLiveMessenger,
		DropDownButton,
		GripIndicator,
		PinButton,
		UnpinButton,
		Default_Button_16,
		Default_Caption_16,
		Default_Image_32
	}
}
