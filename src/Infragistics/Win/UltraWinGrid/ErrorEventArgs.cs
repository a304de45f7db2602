using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the grid's Error event. A handler that cancels it keeps the grid from showing
	/// the message.
	/// </summary>
	public class ErrorEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ErrorType errorType;
		private string errorText;
		private DataErrorInfo dataErrorInfo;
		private MultiCellOperationErrorInfo multiCellOperationErrorInfo;
		private MaskErrorInfo maskErrorInfo;

		/// <summary>
		/// Creates the event data of an error with a message.
		/// </summary>
		/// <param name="errorType">The kind of error.</param>
		/// <param name="errorText">The message.</param>
		public ErrorEventArgs( ErrorType errorType, string errorText )
		{
			this.errorType = errorType;
			this.errorText = errorText;
		}

		/// <summary>
		/// Creates the event data of a data error.
		/// </summary>
		/// <param name="dataErrorInfo">The error.</param>
		public ErrorEventArgs( DataErrorInfo dataErrorInfo ) : this( ErrorType.Data, null == dataErrorInfo ? null : dataErrorInfo.ErrorText )
		{
			this.dataErrorInfo = dataErrorInfo;
		}

		/// <summary>
		/// Creates the event data of an error of an operation on several cells.
		/// </summary>
		/// <param name="multiCellOperationErrorInfo">The error.</param>
		public ErrorEventArgs( MultiCellOperationErrorInfo multiCellOperationErrorInfo )
			: this( ErrorType.MultiCellOperation, null == multiCellOperationErrorInfo || null == multiCellOperationErrorInfo.Exception ? null : multiCellOperationErrorInfo.Exception.Message )
		{
			this.multiCellOperationErrorInfo = multiCellOperationErrorInfo;
		}

		/// <summary>
		/// Creates the event data of a mask error; a handler that cancels it keeps the mask editor from beeping.
		/// </summary>
		/// <param name="maskErrorInfo">The error.</param>
		public ErrorEventArgs( MaskErrorInfo maskErrorInfo ) : this( ErrorType.Mask, null == maskErrorInfo ? null : maskErrorInfo.ErrorText )
		{
			this.maskErrorInfo = maskErrorInfo;
		}

		/// <summary>
		/// The kind of error.
		/// </summary>
		public ErrorType ErrorType
		{
			get { return this.errorType; }
		}

		/// <summary>
		/// The message.
		/// </summary>
		public string ErrorText
		{
			get { return this.errorText; }
		}

		/// <summary>
		/// The data error, for an error of the kind Data.
		/// </summary>
		public DataErrorInfo DataErrorInfo
		{
			get { return this.dataErrorInfo; }
		}

		/// <summary>
		/// The error of the operation on several cells, for an error of the kind MultiCellOperation.
		/// </summary>
		public MultiCellOperationErrorInfo MultiCellOperationErrorInfo
		{
			get { return this.multiCellOperationErrorInfo; }
		}

		/// <summary>
		/// The mask error, for an error of the kind Mask.
		/// </summary>
		public MaskErrorInfo MaskErrorInfo
		{
			get { return this.maskErrorInfo; }
		}
	}
}
