using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A data error: the exception, the value that was refused, the row and cell, what the grid
	/// was doing and the message.
	/// </summary>
	public class DataErrorInfo
	{
		private Exception exception;
		private object invalidValue;
		private UltraGridRow row;
		private UltraGridCell cell;
		private DataErrorSource source;
		private string errorText;

		/// <summary>
		/// Creates the error information.
		/// </summary>
		/// <param name="exception">The exception, or null.</param>
		/// <param name="invalidValue">The value that was refused, or null.</param>
		/// <param name="row">The row, or null.</param>
		/// <param name="cell">The cell, or null.</param>
		/// <param name="source">What the grid was doing.</param>
		/// <param name="errorText">The message.</param>
		public DataErrorInfo( Exception exception, object invalidValue, UltraGridRow row, UltraGridCell cell, DataErrorSource source, string errorText )
		{
			this.exception = exception;
			this.invalidValue = invalidValue;
			this.row = row;
			this.cell = cell;
			this.source = source;
			this.errorText = errorText;
		}

		/// <summary>
		/// The exception, or null.
		/// </summary>
		public Exception Exception
		{
			get { return this.exception; }
		}

		/// <summary>
		/// The value that was refused, or null.
		/// </summary>
		public object InvalidValue
		{
			get { return this.invalidValue; }
		}

		/// <summary>
		/// The row, or null.
		/// </summary>
		public UltraGridRow Row
		{
			get { return this.row; }
		}

		/// <summary>
		/// The cell, or null.
		/// </summary>
		public UltraGridCell Cell
		{
			get { return this.cell; }
		}

		/// <summary>
		/// What the grid was doing.
		/// </summary>
		public DataErrorSource Source
		{
			get { return this.source; }
		}

		/// <summary>
		/// The message.
		/// </summary>
		public string ErrorText
		{
			get { return this.errorText; }
		}
	}
}
