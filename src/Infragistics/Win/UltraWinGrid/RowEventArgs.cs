using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for events that concern a row.
	/// </summary>
	public class RowEventArgs : System.EventArgs
	{
		private UltraGridRow row;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="row">The row of the event.</param>
		public RowEventArgs( UltraGridRow row )
		{
			this.row = row;
		}

		/// <summary>
		/// The row passed to the event.
		/// </summary>
		public UltraGridRow Row
		{
			get { return this.row; }
		}
	}
}
