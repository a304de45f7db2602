using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeRowFilterChanged event.
	/// </summary>
	public delegate void BeforeRowFilterChangedEventHandler( object sender, BeforeRowFilterChangedEventArgs e );
}
