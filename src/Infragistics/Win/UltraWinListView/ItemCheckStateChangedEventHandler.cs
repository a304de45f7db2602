using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemCheckStateChanged"/> event.
	/// </summary>
	public delegate void ItemCheckStateChangedEventHandler( object sender, ItemCheckStateChangedEventArgs e );
}
