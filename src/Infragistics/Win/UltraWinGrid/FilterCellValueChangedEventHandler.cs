using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's FilterCellValueChanged event.
	/// </summary>
	public delegate void FilterCellValueChangedEventHandler( object sender, FilterCellValueChangedEventArgs e );
}
