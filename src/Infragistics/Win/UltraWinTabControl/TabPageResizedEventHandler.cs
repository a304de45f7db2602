using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.TabPageResized"/> event.
	/// </summary>
	public delegate void TabPageResizedEventHandler( object sender, TabPageResizedEventArgs e );
}
