using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeAutoSizeColumn event.
	/// </summary>
	public delegate void BeforeAutoSizeColumnEventHandler( object sender, BeforeAutoSizeColumnEventArgs e );
}
