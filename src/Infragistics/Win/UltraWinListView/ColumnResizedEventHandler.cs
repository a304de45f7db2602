using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ColumnResized"/> event.
	/// </summary>
	public delegate void ColumnResizedEventHandler( object sender, ColumnResizedEventArgs e );
}
