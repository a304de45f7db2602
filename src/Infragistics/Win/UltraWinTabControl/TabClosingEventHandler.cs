using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.TabClosing"/> event.
	/// </summary>
	public delegate void TabClosingEventHandler( object sender, TabClosingEventArgs e );
}
