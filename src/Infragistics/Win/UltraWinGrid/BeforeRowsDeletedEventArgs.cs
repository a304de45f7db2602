using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeRowsDeleted event: the rows about to be deleted and whether the grid asks the user first.
	/// </summary>
	public class BeforeRowsDeletedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraGridRow[] rows;
		private bool displayPromptMsg;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="rows">The rows of the event.</param>
		/// <param name="displayPromptMsg">The display prompt msg of the event.</param>
		public BeforeRowsDeletedEventArgs( UltraGridRow[] rows, bool displayPromptMsg )
		{
			this.rows = rows;
			this.displayPromptMsg = displayPromptMsg;
		}

		/// <summary>
		/// The rows passed to the event.
		/// </summary>
		public UltraGridRow[] Rows
		{
			get { return this.rows; }
		}

		/// <summary>
		/// Whether the grid asks the user before it deletes the rows; a handler may turn the prompt off.
		/// </summary>
		public bool DisplayPromptMsg
		{
			get { return this.displayPromptMsg; }
			set { this.displayPromptMsg = value; }
		}
	}
}
