using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeRowFilterDropDownPopulate event.
	/// </summary>
	public delegate void BeforeRowFilterDropDownPopulateEventHandler( object sender, BeforeRowFilterDropDownPopulateEventArgs e );
}
