using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeRowsDeleted event.
	/// </summary>
	public delegate void BeforeRowsDeletedEventHandler( object sender, BeforeRowsDeletedEventArgs e );
}
