using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ColumnSorting"/> event.
	/// </summary>
	public delegate void ColumnSortingEventHandler( object sender, ColumnSortingEventArgs e );
}
