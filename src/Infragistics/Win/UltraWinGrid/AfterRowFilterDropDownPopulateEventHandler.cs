using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's AfterRowFilterDropDownPopulate event.
	/// </summary>
	public delegate void AfterRowFilterDropDownPopulateEventHandler( object sender, AfterRowFilterDropDownPopulateEventArgs e );
}
