using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterBandHiddenChanged event.
	/// </summary>
	public delegate void AfterBandHiddenChangedEventHandler( object sender, AfterBandHiddenChangedEventArgs e );
}
