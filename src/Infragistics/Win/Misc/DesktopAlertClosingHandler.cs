using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="DesktopAlertClosingEventArgs"/>.
	/// </summary>
	public delegate void DesktopAlertClosingHandler( object sender, DesktopAlertClosingEventArgs e );
}
