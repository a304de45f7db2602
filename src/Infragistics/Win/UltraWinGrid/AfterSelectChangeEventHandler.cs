using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterSelectChange event.
	/// </summary>
	public delegate void AfterSelectChangeEventHandler( object sender, AfterSelectChangeEventArgs e );
}
