using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemExitingEditMode"/> event.
	/// </summary>
	public delegate void ItemExitingEditModeEventHandler( object sender, ItemExitingEditModeEventArgs e );
}
