using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The arguments of the event raised after the tab control performed an action.
	/// </summary>
	public class PerformedActionEventArgs : EventArgs
	{
		private readonly UltraTabControlAction actionCode;

		/// <summary>
		/// Initializes a new instance with the values the event passes.
		/// </summary>
		public PerformedActionEventArgs( UltraTabControlAction actionCode )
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
