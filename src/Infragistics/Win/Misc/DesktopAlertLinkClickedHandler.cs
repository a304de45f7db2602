using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="DesktopAlertLinkClickedEventArgs"/>.
	/// </summary>
	public delegate void DesktopAlertLinkClickedHandler( object sender, DesktopAlertLinkClickedEventArgs e );
}
