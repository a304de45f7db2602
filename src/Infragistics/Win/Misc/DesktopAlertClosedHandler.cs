using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="DesktopAlertClosedEventArgs"/>.
	/// </summary>
	public delegate void DesktopAlertClosedHandler( object sender, DesktopAlertClosedEventArgs e );
}
