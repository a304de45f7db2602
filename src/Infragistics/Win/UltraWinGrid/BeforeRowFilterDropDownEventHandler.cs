using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeRowFilterDropDown event.
	/// </summary>
	public delegate void BeforeRowFilterDropDownEventHandler( object sender, BeforeRowFilterDropDownEventArgs e );
}
