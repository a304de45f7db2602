using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the AfterHeaderCheckStateChanged event: the column whose header check box changed, and the rows it stands for.
	/// </summary>
	public class AfterHeaderCheckStateChangedEventArgs : System.EventArgs
	{
		private UltraGridColumn column;
		private RowsCollection rows;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="column">The column of the event.</param>
		/// <param name="rows">The rows of the event.</param>
		public AfterHeaderCheckStateChangedEventArgs( UltraGridColumn column, RowsCollection rows )
		{
			this.column = column;
			this.rows = rows;
		}

		/// <summary>
		/// The column passed to the event.
		/// </summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The rows passed to the event.
		/// </summary>
		public RowsCollection Rows
		{
			get { return this.rows; }
		}
	}
}
