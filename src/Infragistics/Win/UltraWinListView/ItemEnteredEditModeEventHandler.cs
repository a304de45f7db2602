using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemEnteredEditMode"/> event.
	/// </summary>
	public delegate void ItemEnteredEditModeEventHandler( object sender, ItemEnteredEditModeEventArgs e );
}
