using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeColPosChanged event.
	/// </summary>
	public delegate void BeforeColPosChangedEventHandler( object sender, BeforeColPosChangedEventArgs e );
}
