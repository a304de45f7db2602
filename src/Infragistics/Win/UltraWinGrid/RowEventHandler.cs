using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterRowInsert event.
	/// </summary>
	public delegate void RowEventHandler( object sender, RowEventArgs e );
}
