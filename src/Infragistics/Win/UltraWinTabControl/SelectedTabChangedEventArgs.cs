using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The arguments of the event raised after the selected tab changed.
	/// </summary>
	public class SelectedTabChangedEventArgs : EventArgs
	{
		private readonly UltraTab tab;
		private readonly UltraTab previousSelectedTab;

		/// <summary>
		/// Initializes a new instance with the values the event passes.
		/// </summary>
		public SelectedTabChangedEventArgs( UltraTab tab, UltraTab previousSelectedTab )
		{
			this.tab = tab;
			this.previousSelectedTab = previousSelectedTab;
		}

		/// <summary>
		/// Returns the tab of the event.
		/// </summary>
		public UltraTab Tab
		{
			get { return this.tab; }
		}

		/// <summary>
		/// Returns the previous selected tab of the event.
		/// </summary>
		public UltraTab PreviousSelectedTab
		{
			get { return this.previousSelectedTab; }
		}
	}
}
