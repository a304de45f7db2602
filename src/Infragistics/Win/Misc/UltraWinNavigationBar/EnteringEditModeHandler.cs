using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="CancelableEditModeEventArgs"/>.
	/// </summary>
	public delegate void EnteringEditModeHandler( object sender, CancelableEditModeEventArgs e );
}
