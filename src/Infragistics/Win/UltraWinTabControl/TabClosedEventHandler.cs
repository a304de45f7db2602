using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.TabClosed"/> event.
	/// </summary>
	public delegate void TabClosedEventHandler( object sender, TabClosedEventArgs e );
}
