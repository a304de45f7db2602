using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeSortChange event: the band and the sorted columns it is about to take.
	/// </summary>
	public class BeforeSortChangeEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridBand band;
		private SortedColumnsCollection sortedColumns;
		private ProcessMode processMode = ProcessMode.Lazy;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="band">The band of the event.</param>
		/// <param name="sortedColumns">The sorted columns of the event.</param>
		public BeforeSortChangeEventArgs( UltraGridBand band, SortedColumnsCollection sortedColumns )
		{
			this.band = band;
			this.sortedColumns = sortedColumns;
		}

		/// <summary>
		/// The band passed to the event.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>
		/// The sorted columns passed to the event.
		/// </summary>
		public SortedColumnsCollection SortedColumns
		{
			get { return this.sortedColumns; }
		}
	
		/// <summary>
		/// When the rows are sorted again after the change; Lazy unless a handler sets it.
		/// </summary>
		public ProcessMode ProcessMode
		{
			get { return this.processMode; }
			set { this.processMode = value; }
		}
	}
}
