using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeRowResize event: the row and its new height.
	/// </summary>
	public class BeforeRowResizeEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridRow row;
		private int rowHeight;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="row">The row of the event.</param>
		/// <param name="rowHeight">The row height of the event.</param>
		public BeforeRowResizeEventArgs( UltraGridRow row, int rowHeight )
		{
			this.row = row;
			this.rowHeight = rowHeight;
		}

		/// <summary>
		/// The row passed to the event.
		/// </summary>
		public UltraGridRow Row
		{
			get { return this.row; }
		}

		/// <summary>
		/// The row height passed to the event.
		/// </summary>
		public int RowHeight
		{
			get { return this.rowHeight; }
		}
	}
}
