using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeColPosChanged event: the column headers about to be moved, swapped, sized or hidden.
	/// </summary>
	public class BeforeColPosChangedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private PosChanged posChanged;
		private ColumnHeader[] columnHeaders;
		private PosChangedType posChangedType;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="posChanged">The pos changed of the event.</param>
		/// <param name="columnHeaders">The column headers of the event.</param>
		/// <param name="posChangedType">The pos changed type of the event.</param>
		public BeforeColPosChangedEventArgs( PosChanged posChanged, ColumnHeader[] columnHeaders, PosChangedType posChangedType )
		{
			this.posChanged = posChanged;
			this.columnHeaders = columnHeaders;
			this.posChangedType = posChangedType;
		}

		/// <summary>
		/// The pos changed passed to the event.
		/// </summary>
		public PosChanged PosChanged
		{
			get { return this.posChanged; }
		}

		/// <summary>
		/// The column headers passed to the event.
		/// </summary>
		public ColumnHeader[] ColumnHeaders
		{
			get { return this.columnHeaders; }
		}

		/// <summary>
		/// The pos changed type passed to the event.
		/// </summary>
		public PosChangedType PosChangedType
		{
			get { return this.posChangedType; }
		}
	}
}
