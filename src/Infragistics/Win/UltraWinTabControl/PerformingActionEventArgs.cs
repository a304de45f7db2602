using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The arguments of the event raised before the tab control performs an action; it may be cancelled.
	/// </summary>
	public class PerformingActionEventArgs : CancelEventArgs
	{
		private readonly UltraTabControlAction actionCode;

		/// <summary>
		/// Initializes a new instance with the values the event passes.
		/// </summary>
		public PerformingActionEventArgs( UltraTabControlAction actionCode )
		{
			this.actionCode = actionCode;
		}

		/// <summary>
		/// Returns the action code of the event.
		/// </summary>
		public UltraTabControlAction ActionCode
		{
			get { return this.actionCode; }
		}
	}
}
