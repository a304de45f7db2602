using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="ActiveLocationChangedEventArgs"/>.
	/// </summary>
	public delegate void ActiveLocationChangedHandler( object sender, ActiveLocationChangedEventArgs e );
}
