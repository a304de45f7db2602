using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="LocationCollapsedEventArgs"/>.
	/// </summary>
	public delegate void LocationCollapsedHandler( object sender, LocationCollapsedEventArgs e );
}
