using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the AfterSelectChange event: the type of the items whose selection changed.
	/// </summary>
	public class AfterSelectChangeEventArgs : System.EventArgs
	{
		private Type type;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="type">The type of the event.</param>
		public AfterSelectChangeEventArgs( Type type )
		{
			this.type = type;
		}

		/// <summary>
		/// The type passed to the event.
		/// </summary>
		public Type Type
		{
			get { return this.type; }
		}
	}
}
