using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's CellChange event.
	/// </summary>
	public delegate void CellEventHandler( object sender, CellEventArgs e );
}
