using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemSelectionChanging"/> event.
	/// </summary>
	public delegate void ItemSelectionChangingEventHandler( object sender, ItemSelectionChangingEventArgs e );
}
