using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's InitializeRowsCollection event.
	/// </summary>
	public delegate void InitializeRowsCollectionEventHandler( object sender, InitializeRowsCollectionEventArgs e );
}
