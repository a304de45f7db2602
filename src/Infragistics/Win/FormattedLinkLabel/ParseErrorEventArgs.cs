#region Using Directives

using System;
using System.ComponentModel;

#endregion //Using Directives

namespace Infragistics.Win.FormattedLinkLabel
{
	#region ParseErrorEventArgs Class

	/// <summary>
	/// Event arguments for the <see cref="UltraFormattedLinkLabel.ParseError"/> event of the <b>UltraFormattedLinkLabel</b>.
	/// </summary>
	public class ParseErrorEventArgs : EventArgs
	{
		#region Member Vars

		private object value;
		private System.Exception exception;
		private object context;
		private TreatValueAs treatValueAs = TreatValueAs.Auto;

		#endregion //Member Vars

		#region Constructor(s)

		/// <summary>
		/// Initializes a new instance of the <see cref="ParseErrorEventArgs"/> class.
		/// </summary>
		/// <param name="value">The string that was unable to be parsed.</param>
		/// <param name="treatValueAs">Specifies how the value is to be treated when parsing.</param>
		/// <param name="exception">The exception object that was thrown.</param>
		/// <param name="context">The context value of the ParsedFormattedTextValue.</param>
		public ParseErrorEventArgs( object value, TreatValueAs treatValueAs, System.Exception exception, object context )
		{
			this.value = value;
			this.treatValueAs = treatValueAs;
			this.exception = exception;
			this.context = context;
		}

		#endregion Constructor(s)

		#region Properties

		#region Public

		/// <summary>
		/// Obtains the exception object that triggered the event.
		/// </summary>
		public System.Exception Exception
		{
			get { return this.exception; }
		}

		/// <summary>
		/// Returns the value that was unable to be parsed.
		/// </summary>
		public object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		/// <summary>
		/// Specifies how the Value is to be treated when parsing.
		/// </summary>
		public TreatValueAs TreatValueAs
		{
			get { return this.treatValueAs; }
			set
			{
				// Rejects undefined TreatValueAs values, including combined flag values, by
				// throwing InvalidEnumArgumentException.
				if (!System.Enum.IsDefined(typeof(TreatValueAs), value))
				{
					throw new System.ComponentModel.InvalidEnumArgumentException("TreatValueAs", (int)value, typeof(TreatValueAs));
				}

				this.treatValueAs = value;
			}
		}

		/// <summary>
		/// Returns the context of which the parsing error occurs.
		/// </summary>
		public object Context
		{
			get { return context; }
		}


		#endregion //Public

		#endregion Properties
	}

	#endregion ParseErrorEventArgs Class
}
