using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="ActiveLocationChangingEventArgs"/>.
	/// </summary>
	public delegate void ActiveLocationChangingHandler( object sender, ActiveLocationChangingEventArgs e );
}
