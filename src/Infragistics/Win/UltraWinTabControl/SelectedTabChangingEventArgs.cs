using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The arguments of the event raised before the selected tab changes; it may be cancelled.
	/// </summary>
	public class SelectedTabChangingEventArgs : CancelEventArgs
	{
		private readonly UltraTab tab;

		/// <summary>
		/// Initializes a new instance with the values the event passes.
		/// </summary>
		public SelectedTabChangingEventArgs( UltraTab tab )
		{
			this.tab = tab;
		}

		/// <summary>
		/// Returns the tab of the event.
		/// </summary>
		public UltraTab Tab
		{
			get { return this.tab; }
		}
	}
}
