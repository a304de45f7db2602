using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the AfterSummaryDialog event: the column whose summary dialog closed and whether summaries changed.
	/// </summary>
	public class AfterSummaryDialogEventArgs : System.EventArgs
	{
		private UltraGridColumn column;
		private bool summariesChanged;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="column">The column of the event.</param>
		/// <param name="summariesChanged">The summaries changed of the event.</param>
		public AfterSummaryDialogEventArgs( UltraGridColumn column, bool summariesChanged )
		{
			this.column = column;
			this.summariesChanged = summariesChanged;
		}

		/// <summary>
		/// The column passed to the event.
		/// </summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The summaries changed passed to the event.
		/// </summary>
		public bool SummariesChanged
		{
			get { return this.summariesChanged; }
		}
	}
}
