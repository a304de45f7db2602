using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeBandHiddenChanged event.
	/// </summary>
	public delegate void BeforeBandHiddenChangedEventHandler( object sender, BeforeBandHiddenChangedEventArgs e );
}
