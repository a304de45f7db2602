using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ItemEnteringEditMode"/> event.
	/// </summary>
	public delegate void ItemEnteringEditModeEventHandler( object sender, ItemEnteringEditModeEventArgs e );
}
