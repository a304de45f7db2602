using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ColumnResizing"/> event.
	/// </summary>
	public delegate void ColumnResizingEventHandler( object sender, ColumnResizingEventArgs e );
}
