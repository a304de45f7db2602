using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeMultiCellOperation event: the copy, cut, paste, delete, undo or redo about to run and its cell values.
	/// </summary>
	public class BeforeMultiCellOperationEventArgs : System.ComponentModel.CancelEventArgs
	{
		private MultiCellOperation operation;
		private MultiCellOperationInfo.CellValuesCollection newValues;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="operation">The operation of the event.</param>
		/// <param name="newValues">The new values of the event.</param>
		public BeforeMultiCellOperationEventArgs( MultiCellOperation operation, MultiCellOperationInfo.CellValuesCollection newValues )
		{
			this.operation = operation;
			this.newValues = newValues;
		}

		/// <summary>
		/// The operation passed to the event.
		/// </summary>
		public MultiCellOperation Operation
		{
			get { return this.operation; }
		}

		/// <summary>
		/// The new values passed to the event.
		/// </summary>
		public MultiCellOperationInfo.CellValuesCollection NewValues
		{
			get { return this.newValues; }
		}
	}
}
