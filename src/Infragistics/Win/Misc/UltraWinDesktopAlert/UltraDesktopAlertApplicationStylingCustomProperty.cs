using System;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
	/// <summary>
	/// The custom application styling properties of the desktop alert.
	/// </summary>
	public enum UltraDesktopAlertApplicationStylingCustomProperty
	{
		Style,
		MainImageAreaBorderColor
	}
}
