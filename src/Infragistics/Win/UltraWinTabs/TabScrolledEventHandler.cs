using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Handles the <see cref="TabManager.TabScrolled"/> event.
	/// </summary>
	public delegate void TabScrolledEventHandler( object sender, TabScrolledEventArgs e );
}
