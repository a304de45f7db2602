using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeRowInsert event: the band the row is added to and its parent row.
	/// </summary>
	public class BeforeRowInsertEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridBand band;
		private UltraGridRow parentRow;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="band">The band of the event.</param>
		/// <param name="parentRow">The parent row of the event.</param>
		public BeforeRowInsertEventArgs( UltraGridBand band, UltraGridRow parentRow )
		{
			this.band = band;
			this.parentRow = parentRow;
		}

		/// <summary>
		/// The band passed to the event.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>
		/// The parent row passed to the event.
		/// </summary>
		public UltraGridRow ParentRow
		{
			get { return this.parentRow; }
		}
	}
}
