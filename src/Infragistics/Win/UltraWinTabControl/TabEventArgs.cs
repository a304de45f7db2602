using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The arguments of an event about a tab.
	/// </summary>
	public class TabEventArgs : EventArgs
	{
		private readonly UltraTab tab;

		/// <summary>
		/// Initializes a new instance with the values the event passes.
		/// </summary>
		public TabEventArgs( UltraTab tab )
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
