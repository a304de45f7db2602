using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the FilterCellValueChanged event: the filter cell whose value changed and whether the new filter is applied.
	/// </summary>
	public class FilterCellValueChangedEventArgs : System.EventArgs
	{
		private UltraGridFilterCell filterCell;
		private bool applyNewFilter;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="filterCell">The filter cell of the event.</param>
		/// <param name="applyNewFilter">The apply new filter of the event.</param>
		public FilterCellValueChangedEventArgs( UltraGridFilterCell filterCell, bool applyNewFilter )
		{
			this.filterCell = filterCell;
			this.applyNewFilter = applyNewFilter;
		}

		/// <summary>
		/// The filter cell passed to the event.
		/// </summary>
		public UltraGridFilterCell FilterCell
		{
			get { return this.filterCell; }
		}

		/// <summary>
		/// The apply new filter passed to the event.
		/// </summary>
		public bool ApplyNewFilter
		{
			get { return this.applyNewFilter; }
		}
	}
}
