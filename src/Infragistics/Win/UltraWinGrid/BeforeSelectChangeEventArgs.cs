using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeSelectChange event: the type of the items and the selection about to be made.
	/// </summary>
	public class BeforeSelectChangeEventArgs : System.ComponentModel.CancelEventArgs
	{
		private Type type;
		private Selected newSelections;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="type">The type of the event.</param>
		/// <param name="newSelections">The new selections of the event.</param>
		public BeforeSelectChangeEventArgs( Type type, Selected newSelections )
		{
			this.type = type;
			this.newSelections = newSelections;
		}

		/// <summary>
		/// The type passed to the event.
		/// </summary>
		public Type Type
		{
			get { return this.type; }
		}

		/// <summary>
		/// The new selections passed to the event.
		/// </summary>
		public Selected NewSelections
		{
			get { return this.newSelections; }
		}
	}
}
