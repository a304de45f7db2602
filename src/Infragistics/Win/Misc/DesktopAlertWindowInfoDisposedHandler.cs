using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the disposal of a desktop alert window's information.
	/// </summary>
	internal delegate void DesktopAlertWindowInfoDisposedHandler( UltraDesktopAlertWindowInfo windowInfo );
}
