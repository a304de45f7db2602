using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="ActionButtonToolTipDisplayingEventArgs"/>.
	/// </summary>
	public delegate void ActionButtonToolTipDisplayingHandler( object sender, ActionButtonToolTipDisplayingEventArgs e );
}
