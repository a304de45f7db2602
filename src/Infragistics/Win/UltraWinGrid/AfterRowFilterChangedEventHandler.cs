using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterRowFilterChanged event.
	/// </summary>
	public delegate void AfterRowFilterChangedEventHandler( object sender, AfterRowFilterChangedEventArgs e );
}
