using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Provides data for the ValidateCheckState events.
	/// </summary>
	public class ValidateCheckStateEventArgs : EventArgs
	{
		private CheckState newCheckState;

		/// <summary>
		/// Instantiates a new instance of the ValidateCheckStateEventArgs class with the specified value.
		/// </summary>
		public ValidateCheckStateEventArgs( CheckState newCheckState )
		{
			this.newCheckState = newCheckState;
		}
		
		/// <summary>
		/// Gets/sets the new state of the checkbox.
		/// </summary>
		public CheckState NewCheckState
		{
			get { return newCheckState; }
			set
			{
				// Assigning the current value again leaves the field unchanged.
				if ( value != newCheckState )
					newCheckState = value;
			}
		}
	} // end of class ValidateCheckStateEventArgs
}
