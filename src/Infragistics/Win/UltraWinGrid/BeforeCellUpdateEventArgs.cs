using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeCellUpdate event: the row, the column and the value about to be written.
	/// </summary>
	public class BeforeCellUpdateEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridRow row;
		private UltraGridColumn column;
		private object newValue;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="row">The row of the event.</param>
		/// <param name="column">The column of the event.</param>
		/// <param name="newValue">The new value of the event.</param>
		public BeforeCellUpdateEventArgs( UltraGridRow row, UltraGridColumn column, object newValue )
		{
			this.row = row;
			this.column = column;
			this.newValue = newValue;
		}

		/// <summary>
		/// The row passed to the event.
		/// </summary>
		public UltraGridRow Row
		{
			get { return this.row; }
		}

		/// <summary>
		/// The column passed to the event.
		/// </summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The new value passed to the event.
		/// </summary>
		public object NewValue
		{
			get { return this.newValue; }
		}
	}
}
