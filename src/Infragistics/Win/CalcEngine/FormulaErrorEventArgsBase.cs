namespace Infragistics.Win.CalcEngine
{
    using System;

    /// <summary>
    /// Arguments for the FormulaError events.
    /// </summary>
    /// <remarks>
    /// <p class="body">This class contains the arguments for the 
    /// <see cref="UltraCalcManager.FormulaCalculationError"/> events for the member
    /// column, summary column, and summary row.</p>
    /// </remarks>
	public abstract class FormulaErrorEventArgsBase : EventArgs
	{
		#region Members

		/// <summary>
		/// Context is fixed at construction, while the display text can still be changed by
		/// handlers.
		/// </summary>
		private object context;
		private string errorDisplayText;

		#endregion // Members
				
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context">The context under which the exception applies, this may be a 
		/// CalcReference, string, or ColumnHeader, as well as others.</param>
		/// <param name="errorDisplayText">Provided by the ErrorInfo object provides a more 
		/// function-specific realization of the error.</param>
		protected FormulaErrorEventArgsBase
            (
			    object context,
			    string errorDisplayText
            )
		{
			// Both arguments are stored as given, and neither is checked for null.
			this.context = context;
			this.errorDisplayText = errorDisplayText;
		}

		#endregion // Constructor

		#region Context		
		
		/// <summary>
		/// Returns the context of the error event args.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>Context</b> provides the object in which the error was raised.
		/// This may be an UltraCalcManager property, an UltraCalcReference, or a string,
		/// as well as others.</p>
		/// </remarks>
        public object Context
        {
            get
            {
                return this.context;
            }
        }

		#endregion // Context

        #region ErrorDisplayText

		/// <summary>
		/// Sets the error display text associated with the event.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>ErrorDisplayText</b> provides a more calculation error- 
		/// specific error string than the one provided by the 
        /// <see cref="UltraCalcErrorValue"/> (<i>ErrorInfo</i> property).</p>
		/// </remarks>
        public string ErrorDisplayText
        {
            get
            {
                return this.errorDisplayText;
            }
            // Handlers can replace the text shown for the error.
            set
            {
                this.errorDisplayText = value;
            }
        }

        #endregion // ErrorDisplayText
    }

    #region FormulaCalculationErrorEventArgs

    /// <summary>
    /// Event arguments for a failed calculation. A handler can change the result value and the
    /// icon, while ErrorInfo stays read-only.
    /// </summary>
    public class FormulaCalculationErrorEventArgs : FormulaErrorEventArgsBase
    {
        #region Members

        private object errorValue;
        private UltraCalcErrorValue errorInfo;

        /// <summary>
        /// The icon is held, not copied. Disposing it elsewhere affects every holder.
        /// </summary>
        private System.Drawing.Icon errorIcon;

        #endregion // Members

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">The context under which the exception applies, this may be a 
        /// CalcReference, string, or ColumnHeader, as well as others.</param>
        /// <param name="errorDisplayText">Provided by the ErrorInfo object provides a more 
        /// function-specific realization of the error.</param>
		/// <param name="errorValue">The resulting value of the calculation.  This value
		/// may be set to influence the ultimate display of an error of a column.</param>
		/// <param name="errorInfo">Provides an error object generated during a calculation.
		/// Members include the error code, message, and value.</param>
		/// <param name="errorIcon">The default error icon to be displayed if an error occurs during
		/// a calculation.</param>
		public FormulaCalculationErrorEventArgs
                (
                    object context,
				    string errorDisplayText,
                    object errorValue,
                    UltraCalcErrorValue errorInfo,
                    System.Drawing.Icon errorIcon
                )
            : base(context, errorDisplayText)
        {
			this.errorValue = errorValue;
            this.errorInfo = errorInfo;
            this.errorIcon = errorIcon;
        }
        #endregion // Constructor
        
        #region ErrorValue

		/// <summary>
		/// Sets and gets the value of the error.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>ErrorValue</b> provides the result of the calculation.  
		/// This value may be set to influence the ultimate display of a column, row, 
		/// or grid error.</p>
		/// </remarks>
        public object ErrorValue
        {
            get
            {
                return this.errorValue;
            }
            // Lets a handler replace the value shown in place of the error.
            set
            {
                this.errorValue = value;
            }
        }

        #endregion // ErrorValue

        #region ErrorInfo
		/// <summary>
		/// Returns the formula error that occurred.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>ErrorInfo</b> provides a FormulaCalcError object that contains
		/// the error code, message, and value generated by the calculation.</p>
		/// </remarks>
		public UltraCalcErrorValue ErrorInfo
        {
            get
            {
                return this.errorInfo;
            }
        }

        #endregion // ErrorInfo

        #region ErrorDisplayIcon

		/// <summary>
		/// Sets and gets customized error icon for possible error indicator
		/// display (if supported formula engine.)
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>ErrorDisplayIcon</b> allows a custom error icon to be 
		/// displayed in the header of column when supported by the element.</p>
		/// </remarks>
        public System.Drawing.Icon ErrorDisplayIcon
        {
            get
            {
                return this.errorIcon;
            }
            set
            {
                this.errorIcon = value;
            }
        }
        #endregion // ErrorDisplayIcon
    }

    #endregion // FormulaCalculationErrorEventArgs
}
