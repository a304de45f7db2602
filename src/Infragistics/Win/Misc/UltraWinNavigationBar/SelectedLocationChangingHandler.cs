using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="SelectedLocationChangingEventArgs"/>.
	/// </summary>
	public delegate void SelectedLocationChangingHandler( object sender, SelectedLocationChangingEventArgs e );
}
