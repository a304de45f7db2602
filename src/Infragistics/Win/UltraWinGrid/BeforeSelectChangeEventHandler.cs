using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeSelectChange event.
	/// </summary>
	public delegate void BeforeSelectChangeEventHandler( object sender, BeforeSelectChangeEventArgs e );
}
