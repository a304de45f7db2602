using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="LocationExpandingEventArgs"/>.
	/// </summary>
	public delegate void LocationExpandingHandler( object sender, LocationExpandingEventArgs e );
}
