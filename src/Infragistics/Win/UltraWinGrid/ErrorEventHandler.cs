using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's Error event.
	/// </summary>
	public delegate void ErrorEventHandler( object sender, ErrorEventArgs e );
}
