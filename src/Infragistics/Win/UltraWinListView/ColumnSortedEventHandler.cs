using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ColumnSorted"/> event.
	/// </summary>
	public delegate void ColumnSortedEventHandler( object sender, ColumnSortedEventArgs e );
}
