using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Handles the event that passes a <see cref="ToolTipDisplayingEventArgs"/>.
	/// </summary>
	public delegate void ToolTipDisplayingHandler( object sender, ToolTipDisplayingEventArgs e );
}
