using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemExitedEditMode"/> event.
	/// </summary>
	public delegate void ItemExitedEditModeEventHandler( object sender, ItemExitedEditModeEventArgs e );
}
