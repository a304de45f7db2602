using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemCheckStateChanging"/> event.
	/// </summary>
	public delegate void ItemCheckStateChangingEventHandler( object sender, ItemCheckStateChangingEventArgs e );
}
