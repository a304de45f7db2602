using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the combo's RowSelected event.
	/// </summary>
	public delegate void RowSelectedEventHandler( object sender, RowSelectedEventArgs e );
}
