using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="NavigationPathParseErrorEventArgs"/>.
	/// </summary>
	public delegate void NavigationPathParseErrorHandler( object sender, NavigationPathParseErrorEventArgs e );
}
