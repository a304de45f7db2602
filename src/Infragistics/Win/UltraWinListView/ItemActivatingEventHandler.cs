using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemActivating"/> event.
	/// </summary>
	public delegate void ItemActivatingEventHandler( object sender, ItemActivatingEventArgs e );
}
