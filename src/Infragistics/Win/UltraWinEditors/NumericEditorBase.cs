using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.CompilerServices;

namespace Infragistics.Win.UltraWinEditors
{
	#region ValidationErrorEventArgs Class
	/// <summary>
	/// Contains details about the event and data for ValidationError event.
	/// </summary>
	public class ValidationErrorEventArgs : System.EventArgs
	{
		#region Private Members

		private object lastValidValue;
		/// <summary>
		/// A validation error beeps and keeps focus unless a handler changes these values.
		/// </summary>
		private bool beep = true;
		private bool retainFocus = true;
		private string invalidText = string.Empty;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Class constructor.
		/// </summary>
		public ValidationErrorEventArgs() 
		{
			this.lastValidValue = null;
		}
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="lastValidValue">value of last valid value during input</param>
		public ValidationErrorEventArgs(object lastValidValue)
		{
			this.lastValidValue = lastValidValue;
		}
		
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="lastValidValue">value of last valid value during input.</param>
		/// <param name="invalidText">The text displayed in the editor.</param>
		public ValidationErrorEventArgs(object lastValidValue, string invalidText)
		{
			this.lastValidValue = lastValidValue;
			this.invalidText = invalidText;
		}
		#endregion // Constructor

		#region Properties
		/// <summary>
		/// Returns or sets a value indicating whether a system beep is sounded via SndPlay to provide feedback to the user when a validation error occurs. (Inherited from <see cref="EditorWithMask.BeepOnError"/>)
		/// </summary>
		public bool Beep
		{
			get { return this.beep; }
			set { this.beep = value; }
		}


		/// <summary>
		/// Returns or sets a value indicating whether the control loses focus when a validation error occurs.
		/// </summary>
		public bool RetainFocus
		{
			get { return this.retainFocus; }
			set { this.retainFocus = value; }
		}

		/// <summary>
		/// Returns the value of the last valid value during input
		/// </summary>
		public object LastValidValue
		{
			get { return this.lastValidValue; }
		}


		/// <summary>
		/// Returns the invalid text that was displayed in the editor.
		/// </summary>
		public string InvalidText
		{
			get { return this.invalidText; }
		}
		#endregion // Properties
	}
	#endregion ValidationErrorEventArgs Class

	#region Event argument classes

	#region SelectionChangeCommittedEventArgs

	/// <summary>
	/// Provides data for <see cref="ComboBoxBase.SelectionChangeCommitted"/> event.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Doing so is desirable for this scenario.")]
	public class SelectionChangeCommittedEventArgs : System.EventArgs
	{
		private SelectionChangeCommittedTrigger trigger;

		/// <summary>
		/// Initializes a new <see cref="SelectionChangeCommittedEventArgs"/>
		/// </summary>
		/// <param name="trigger"></param>
		public SelectionChangeCommittedEventArgs( SelectionChangeCommittedTrigger trigger )
		{
			this.trigger = trigger;
		}

		/// <summary>
		/// Returns an enum value from <see cref="SelectionChangeCommittedTrigger"/> to indicate what triggered that event.
		/// </summary>
		public SelectionChangeCommittedTrigger Trigger
		{
			get { return this.trigger; }
		}
	}

	#endregion // SelectionChangeCommittedEventArgs

	#endregion // Event argument classes
}
