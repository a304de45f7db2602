using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ColumnMoved"/> event.
	/// </summary>
	public delegate void ColumnMovedEventHandler( object sender, ColumnMovedEventArgs e );
}
