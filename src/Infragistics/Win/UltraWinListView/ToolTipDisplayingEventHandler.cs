using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ToolTipDisplaying"/> event.
	/// </summary>
	public delegate void ToolTipDisplayingEventHandler( object sender, ToolTipDisplayingEventArgs e );
}
