using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's FilterRow event.
	/// </summary>
	public delegate void FilterRowEventHandler( object sender, FilterRowEventArgs e );
}
