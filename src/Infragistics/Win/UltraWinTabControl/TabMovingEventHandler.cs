using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.TabMoving"/> event.
	/// </summary>
	public delegate void TabMovingEventHandler( object sender, TabMovingEventArgs e );
}
