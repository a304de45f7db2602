using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="LocationExpandedEventArgs"/>.
	/// </summary>
	public delegate void LocationExpandedHandler( object sender, LocationExpandedEventArgs e );
}
