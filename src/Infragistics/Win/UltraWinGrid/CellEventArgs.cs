using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for events that concern a cell.
	/// </summary>
	public class CellEventArgs : System.EventArgs
	{
		private UltraGridCell cell;

		/// <summary>
		/// Creates the event data for a cell.
		/// </summary>
		/// <param name="cell">The cell of the event.</param>
		public CellEventArgs( UltraGridCell cell )
		{
			this.cell = cell;
		}

		/// <summary>
		/// Creates the event data for the cell of a row in a column.
		/// </summary>
		/// <param name="row">The row of the cell.</param>
		/// <param name="column">The column of the cell.</param>
		public CellEventArgs( UltraGridRow row, UltraGridColumn column ) : this( row.Cells[ column ] )
		{
		}

		/// <summary>
		/// The cell passed to the event.
		/// </summary>
		public UltraGridCell Cell
		{
			get { return this.cell; }
		}
	}
}
