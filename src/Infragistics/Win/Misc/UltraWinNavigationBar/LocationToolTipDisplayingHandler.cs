using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="LocationToolTipDisplayingEventArgs"/>.
	/// </summary>
	public delegate void LocationToolTipDisplayingHandler( object sender, LocationToolTipDisplayingEventArgs e );
}
