using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="SelectedLocationChangedEventArgs"/>.
	/// </summary>
	public delegate void SelectedLocationChangedHandler( object sender, SelectedLocationChangedEventArgs e );
}
