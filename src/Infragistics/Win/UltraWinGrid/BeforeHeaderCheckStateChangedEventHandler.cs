using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeHeaderCheckStateChanged event.
	/// </summary>
	public delegate void BeforeHeaderCheckStateChangedEventHandler( object sender, BeforeHeaderCheckStateChangedEventArgs e );
}
