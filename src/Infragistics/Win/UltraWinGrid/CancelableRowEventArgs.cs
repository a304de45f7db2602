using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for cancelable events that concern a row.
	/// </summary>
	public class CancelableRowEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridRow row;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="row">The row of the event.</param>
		public CancelableRowEventArgs( UltraGridRow row )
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
