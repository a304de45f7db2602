using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An error of a multi-cell operation (copy, cut, paste, delete, undo, redo) on a cell: the operation, the cell,
	/// the exception or the data error of the row update, and what the operation does next.
	/// </summary>
	public class MultiCellOperationErrorInfo
	{
		/// <summary>
		/// What a multi-cell operation does after an error.
		/// </summary>
		public enum ErrorAction
		{
			Stop,
			Revert,
			Continue,
			ClearCellAndContinue
		}

		private MultiCellOperation operation;
		private UltraGridCell cell;
		private Exception exception;
		private DataErrorInfo dataErrorInfo;
		private bool canContinueWithRemainingCells;
		private ErrorAction action;

		internal MultiCellOperationErrorInfo( MultiCellOperation operation, UltraGridCell cell, Exception exception,
			DataErrorInfo dataErrorInfo, bool canContinueWithRemainingCells )
		{
			this.operation = operation;
			this.cell = cell;
			this.exception = exception;
			this.dataErrorInfo = dataErrorInfo;
			this.canContinueWithRemainingCells = canContinueWithRemainingCells;
			this.action = canContinueWithRemainingCells ? ErrorAction.Continue : ErrorAction.Stop;
		}

		/// <summary>The operation that failed.</summary>
		public MultiCellOperation Operation
		{
			get { return this.operation; }
		}

		/// <summary>The cell the operation failed on, null when the error is not of a cell.</summary>
		public UltraGridCell Cell
		{
			get { return this.cell; }
		}

		/// <summary>The exception of the error, null for a data error of the row update.</summary>
		public Exception Exception
		{
			get { return this.exception; }
		}

		/// <summary>The data error of the row update, null for an exception.</summary>
		public DataErrorInfo DataErrorInfo
		{
			get { return this.dataErrorInfo; }
		}

		/// <summary>Whether the operation may go on with the cells after this one.</summary>
		public bool CanContinueWithRemainingCells
		{
			get { return this.canContinueWithRemainingCells; }
		}

		/// <summary>What the operation does next; continuing is only possible when there are cells left.</summary>
		public ErrorAction Action
		{
			get { return this.action; }
			set { this.action = value; }
		}
	}
}
