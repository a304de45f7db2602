using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="EditModeEventArgs"/>.
	/// </summary>
	public delegate void EnteredEditModeHandler( object sender, EditModeEventArgs e );
}
