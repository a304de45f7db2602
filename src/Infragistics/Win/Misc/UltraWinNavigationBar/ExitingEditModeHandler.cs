using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="ExitingEditModeEventArgs"/>.
	/// </summary>
	public delegate void ExitingEditModeHandler( object sender, ExitingEditModeEventArgs e );
}
