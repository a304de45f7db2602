using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Handles the <see cref="TabManager.TabScrolling"/> event.
	/// </summary>
	public delegate void TabScrollingEventHandler( object sender, TabScrollingEventArgs e );
}
