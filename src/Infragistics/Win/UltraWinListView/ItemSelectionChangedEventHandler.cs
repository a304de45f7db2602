using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemSelectionChanged"/> event.
	/// </summary>
	public delegate void ItemSelectionChangedEventHandler( object sender, ItemSelectionChangedEventArgs e );
}
