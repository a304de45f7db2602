using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The arguments of the event raised after the active tab changed.
	/// </summary>
	public class ActiveTabChangedEventArgs : EventArgs
	{
		private readonly UltraTab tab;
		private readonly UltraTab previousActiveTab;

		/// <summary>
		/// Initializes a new instance with the values the event passes.
		/// </summary>
		public ActiveTabChangedEventArgs( UltraTab tab, UltraTab previousActiveTab )
		{
			this.tab = tab;
			this.previousActiveTab = previousActiveTab;
		}

		/// <summary>
		/// Returns the tab of the event.
		/// </summary>
		public UltraTab Tab
		{
			get { return this.tab; }
		}

		/// <summary>
		/// Returns the previous active tab of the event.
		/// </summary>
		public UltraTab PreviousActiveTab
		{
			get { return this.previousActiveTab; }
		}
	}
}
