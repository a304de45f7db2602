using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="EditModeEventArgs"/>.
	/// </summary>
	public delegate void ExitedEditModeHandler( object sender, EditModeEventArgs e );
}
