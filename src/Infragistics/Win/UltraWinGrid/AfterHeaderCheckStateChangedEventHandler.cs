using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterHeaderCheckStateChanged event.
	/// </summary>
	public delegate void AfterHeaderCheckStateChangedEventHandler( object sender, AfterHeaderCheckStateChangedEventArgs e );
}
