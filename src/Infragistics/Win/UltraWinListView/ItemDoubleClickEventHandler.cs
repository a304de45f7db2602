using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemDoubleClick"/> event.
	/// </summary>
	public delegate void ItemDoubleClickEventHandler( object sender, ItemDoubleClickEventArgs e );
}
