using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="ActionButtonEventArgs"/>.
	/// </summary>
	public delegate void ActionButtonClickedHandler( object sender, ActionButtonEventArgs e );
}
