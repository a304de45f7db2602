namespace Infragistics.Win.CalcEngine
{
    /// <summary>
    ///  Represents an error in the results of a formula.
    /// </summary>
    /// <remarks>
    /// <p class="body"><b>UltraCalcErrorValue</b> represents an error in the results of a formula.</p>
    /// <p class="note"><b>Note:</b> When an UltraCalcErrorValue is returned from <see cref="UltraCalcManager.GetCellValue(string,bool)"/> it results in
    /// a <see cref="UltraCalcErrorException"/> being thrown as well as the <see cref="UltraCalcManager.FormulaError"/> event being fired.</p>
    /// </remarks>
    public class UltraCalcErrorValue
	{
		#region Member Variables

        private UltraCalcErrorCode errorCode;
        private string errorMessage;
        private object errorValue;

		#endregion // Member Variables
						
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCalcErrorValue"/> class with specified error code.
		/// </summary>
		/// <param name="code">The error code of the value.</param>
		/// <remarks>
		/// <p class="body">Initializes a new instance of the <see cref="UltraCalcErrorValue"/> class with specified error code.</p>
		/// </remarks>
		public UltraCalcErrorValue(UltraCalcErrorCode code)
		{
			this.errorCode = code;

			// Chooses a resource message by code. An unlisted code falls back to the unknown
			// message.
			if (code == UltraCalcErrorCode.Div)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Div");
			else if (code == UltraCalcErrorCode.NA)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_NA");
			else if (code == UltraCalcErrorCode.Num)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Num");
			else if (code == UltraCalcErrorCode.Reference)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Reference"); 
			else if (code == UltraCalcErrorCode.Value)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Value");
			else
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Unknown");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCalcErrorValue"/> class with specified error code and message.
		/// </summary>
		/// <param name="code">The error code of the value.</param>
		/// <param name="message">The error message of the value.</param>
		/// <remarks>
		/// <p class="body">Initializes a new instance of the <see cref="UltraCalcErrorValue"/> class with specified error code and message.</p>
		/// </remarks>
		public UltraCalcErrorValue(UltraCalcErrorCode code, string message)
		{
			this.errorCode = code;
			this.errorMessage = message;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCalcErrorValue"/> class with specified error code, message, and value.
		/// </summary>
		/// <param name="code">The error code of the value.</param>
		/// <param name="message">The error message of the value.</param>
        /// <param name="value">The error value of the value.</param>
		/// <remarks>
		/// <p class="body">Initializes a new instance of the <see cref="UltraCalcErrorValue"/> class with specified error code, message, and value.</p>
		/// </remarks>
		public UltraCalcErrorValue(UltraCalcErrorCode code, string message, object value)
		{
			this.errorCode = code;
			this.errorMessage = message;
			this.errorValue = value;
		}

		#endregion // Constructors
		
		#region Error code
		
		/// <summary>
		/// Returns the code of the error.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Code</b> property returns the code of the UltraCalcErrorValue.</p>
		/// </remarks>
		public UltraCalcErrorCode Code
		{
			get
			{ 
				return this.errorCode;
			}
		}

		#endregion // Error code

		#region Error Message
		/// <summary>
		/// Returns the message of the error.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Message</b> property returns the message of the <b>UltraCalcErrorValue</b>.</p>
		/// </remarks>
		public string Message 
		{
			get
			{ 
				return this.errorMessage; 
			}
		}
		#endregion // Error Message

		#region Error Value
		/// <summary>
		/// Returns the value of the error.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ErrorValue</b> property returns the value of the <b>UltraCalcErrorValue</b>.</p>
		/// </remarks>
        public object ErrorValue
		{
			get
			{ 
                return this.errorValue; 
            }
		}
		#endregion // Error Value

		#region ToString
		/// <summary>
		/// Converts the value of the error to a string.
		/// </summary>
		/// <returns>Returns a string representing the value of the error.</returns>
		/// <remarks>
		/// <p class="body">The ToString method converts the value of the UltraCalcErrorValue to a <b>string</b>.</p>
		/// </remarks>
		public override string ToString() 
		{
			// This is display text, separate from Message, which comes from the Error_ resource
			// strings or the caller.
			if (this.errorCode == UltraCalcErrorCode.Div)
				return Utilities.GetString("Value_UCErrorCode_Div");
			else if (this.errorCode == UltraCalcErrorCode.Num)
				return Utilities.GetString("Value_UCErrorCode_Num");
			else if (this.errorCode == UltraCalcErrorCode.NA)
				return Utilities.GetString("Value_UCErrorCode_NA");
			else if (this.errorCode == UltraCalcErrorCode.Value)
				return Utilities.GetString("Value_UCErrorCode_Value");
			else if (this.errorCode == UltraCalcErrorCode.Reference)
				return Utilities.GetString("Value_UCErrorCode_Reference");
			else
				return Utilities.GetString("Value_UCErrorCode_Unknown");
		}

		#endregion

        /// <summary>
        /// Throws an exception held as the error's value, if it is an UltraCalcException, so the
        /// original exception and stack are kept. Otherwise it wraps this error. It never returns
        /// normally.
        /// </summary>
        public void RaiseException()
        {
            if (errorValue is UltraCalcException)
                throw (UltraCalcException)errorValue;

            throw new UltraCalcErrorException(this);
        }
	}
}
