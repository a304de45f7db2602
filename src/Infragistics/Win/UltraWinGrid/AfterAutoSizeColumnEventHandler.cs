using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterAutoSizeColumn event.
	/// </summary>
	public delegate void AfterAutoSizeColumnEventHandler( object sender, AfterAutoSizeColumnEventArgs e );
}
