using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterSortChange event.
	/// </summary>
	public delegate void BandEventHandler( object sender, BandEventArgs e );
}
