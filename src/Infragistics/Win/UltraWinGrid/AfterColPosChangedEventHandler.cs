using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterColPosChanged event.
	/// </summary>
	public delegate void AfterColPosChangedEventHandler( object sender, AfterColPosChangedEventArgs e );
}
