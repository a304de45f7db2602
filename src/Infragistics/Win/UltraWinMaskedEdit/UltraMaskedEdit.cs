#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Globalization;

using Infragistics.Shared;

using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Shared.Serialization;

using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.UltraWinMaskedEdit
{
	#region CharTypeConverter Class

	/// <summary>
	/// Converts from string type to Infragistics.Win.UltraWinMaskedEdit.DisplayCharBase using char converter.
	/// </summary>
	public class CharTypeConverter : System.ComponentModel.CharConverter
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the 
		/// Infragistics.Win.UltraWinMaskedEdit.CharTypeConverter class.
		/// </summary>
		public CharTypeConverter()
			:
			base()
		{
		}
		#endregion //Constructor

		#region ConvertFrom

		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
		/// <param name="culture">A CultureInfo . If null is passed, the current culture is assumed. </param>
		/// <param name="value">The Object to convert.</param>
		/// <returns>An Object that represents the converted value.</returns>
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				string s = (string) value;
				// Only a string of exactly one character maps straight to that char. Empty
				// strings, longer strings and other types go to CharConverter, which decides
				// whether to accept them or throw.
				if (1 == s.Length)
					return s[0];
			}

			// Now call the base implementation since none of the cases above has been
			// hit.
			//
			return base.ConvertFrom(context, culture, value);
		}
		#endregion //ConvertFrom
	}
	#endregion //CharTypeConverter Class
	
	#region InvalidOperationEventArgs Class

	/// <summary>	
	/// Event arguments used with UltraMaskedEdit.InvalidOperation event. If BeepOnError 
	/// property is set to true then a beep is produced when the event is been raised. 
	/// In the event handler, if one sets this argument's Beep property to false then 
	/// no beeps will be issued.	
	/// </summary>	
	public class InvalidOperationEventArgs : System.EventArgs
	{
		internal InvalidOperationEventArgs(string message)
		{
			this.message	= message;
		}

		private string	message;
		/// <summary>
		/// Beep defaults to true, so a handler must clear it to silence the beep.
		/// </summary>
		private bool	beep	= true;

		/// <summary>
		/// User specific message associated with the error..
		/// </summary>
		public string Message
		{
			get
			{
				// A null message is reported as an empty string, so handlers never receive null.
				if (null == this.message)
					return string.Empty;

				return this.message;
			}

		}

		/// <summary>
		/// Specifies whether or not a beep should be issued when this event is triggered.
		/// </summary>
		public bool Beep
		{
			get
			{
				return this.beep;
			}
			set 
			{
				this.beep = value;
			}
		}
	}
	#endregion //InvalidOperationEventArgs Class

	#region InvalidCharEventArgs Class

	/// <summary>
	/// Provides event arguments for reporting on invalid keys 
	/// entered into a masked edit..
	/// </summary>
	public class InvalidCharEventArgs : System.EventArgs
	{
		internal InvalidCharEventArgs(char c, DisplayCharBase dc)
		{
			this.c = c;
			this.dc = dc;
		}
	
		private char c;
		private DisplayCharBase dc;
		/// <summary>
		/// Beep is on by default, and handlers may switch it off.
		/// </summary>
		private bool beep = true;
	
	
		/// <summary>
		/// Character associated with the invalid edit.
		/// </summary>
		public char Char
		{
			get
			{
				return this.c;
			}
		}
		
		/// <summary>
		/// Display character associated with the invalid edit.
		/// </summary>
		public DisplayCharBase DisplayChar
		{
			get
			{
				return this.dc;
			}
		}

		/// <summary>
		/// Property to enable/disable the beep when this event gets triggered. The default
		/// value is set to true.
		/// </summary>
		public bool Beep
		{
			get
			{
				return this.beep;
			}

			set
			{
				this.beep = value;
			}
		}
	}
	#endregion //InvalidCharEventArgs Class
}
