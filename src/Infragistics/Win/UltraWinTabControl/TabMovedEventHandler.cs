using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.TabMoved"/> event.
	/// </summary>
	public delegate void TabMovedEventHandler( object sender, TabMovedEventArgs e );
}
