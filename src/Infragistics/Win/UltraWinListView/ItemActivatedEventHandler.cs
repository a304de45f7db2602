using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemActivated"/> event.
	/// </summary>
	public delegate void ItemActivatedEventHandler( object sender, ItemActivatedEventArgs e );
}
