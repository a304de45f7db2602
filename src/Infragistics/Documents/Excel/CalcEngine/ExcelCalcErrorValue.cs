namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// An error value of a calculation: its code, a message, and the object (usually an exception) it came from.
	/// </summary>
	public class ExcelCalcErrorValue
	{
		#region Member Variables

		// The #NAME? and #REF! errors are given out often by the references; they are immutable, so one
		// instance each is shared.
		internal static readonly ExcelCalcErrorValue NameError = new ExcelCalcErrorValue( ExcelCalcErrorCode.Name );
		internal static readonly ExcelCalcErrorValue ReferenceError = new ExcelCalcErrorValue( ExcelCalcErrorCode.Reference );

		private readonly ExcelCalcErrorCode errorCode;
		private readonly string errorMessage;
		private readonly object errorValue;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates an error value of the code, with the code's text as its message.
		/// </summary>
		public ExcelCalcErrorValue( ExcelCalcErrorCode code )
			: this( code, ExcelCalcErrorValue.GetErrorText( code ), null )
		{
		}

		/// <summary>
		/// Creates an error value of the code with a message.
		/// </summary>
		public ExcelCalcErrorValue( ExcelCalcErrorCode code, string message )
			: this( code, message, null )
		{
		}

		/// <summary>
		/// Creates an error value of the code with a message and the object the error came from.
		/// </summary>
		public ExcelCalcErrorValue( ExcelCalcErrorCode code, string message, object value )
		{
			this.errorCode = code;
			this.errorMessage = message;
			this.errorValue = value;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets the code of the error.
		/// </summary>
		public ExcelCalcErrorCode Code
		{
			get { return this.errorCode; }
		}

		/// <summary>
		/// Gets the message of the error.
		/// </summary>
		public string Message
		{
			get { return this.errorMessage; }
		}

		/// <summary>
		/// Gets the object the error came from, usually an exception; null when there is none.
		/// </summary>
		public object ErrorValue
		{
			get { return this.errorValue; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Throws the error: the calc exception it came from, or else an <see cref="UltraCalcErrorException"/>
		/// holding this value.
		/// </summary>
		public void RaiseException()
		{
			UltraCalcException exception = this.errorValue as UltraCalcException;
			if ( exception != null )
				throw exception;

			throw new UltraCalcErrorException( this );
		}

		/// <summary>
		/// Returns the error as a cell shows it, e.g. #DIV/0!.
		/// </summary>
		public override string ToString()
		{
			return ExcelCalcErrorValue.GetErrorText( this.errorCode );
		}

		// The error literals of ECMA-376 Part 1; a circularity shows as the #VALUE! error.
		internal static string GetErrorText( ExcelCalcErrorCode code )
		{
			switch ( code )
			{
				case ExcelCalcErrorCode.Reference:
					return "#REF!";
				case ExcelCalcErrorCode.Div:
					return "#DIV/0!";
				case ExcelCalcErrorCode.NA:
					return "#N/A";
				case ExcelCalcErrorCode.Num:
					return "#NUM!";
				case ExcelCalcErrorCode.Null:
					return "#NULL!";
				case ExcelCalcErrorCode.Name:
					return "#NAME?";
				default:
					return "#VALUE!";
			}
		}

		#endregion // Methods
	}
}
