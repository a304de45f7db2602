using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeSortChange event.
	/// </summary>
	public delegate void BeforeSortChangeEventHandler( object sender, BeforeSortChangeEventArgs e );
}
