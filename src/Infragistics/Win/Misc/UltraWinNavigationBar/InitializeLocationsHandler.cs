using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="InitializeLocationsEventArgs"/>.
	/// </summary>
	public delegate void InitializeLocationsHandler( object sender, InitializeLocationsEventArgs e );
}
