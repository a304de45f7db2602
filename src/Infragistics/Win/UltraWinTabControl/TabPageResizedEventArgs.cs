using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The arguments of the event raised after a tab page was resized.
	/// </summary>
	public class TabPageResizedEventArgs : EventArgs
	{
		private readonly UltraTabPageControl tabPage;

		/// <summary>
		/// Initializes a new instance with the values the event passes.
		/// </summary>
		public TabPageResizedEventArgs( UltraTabPageControl tabPage )
		{
			this.tabPage = tabPage;
		}

		/// <summary>
		/// Returns the tab page of the event.
		/// </summary>
		public UltraTabPageControl TabPage
		{
			get { return this.tabPage; }
		}
	}
}
