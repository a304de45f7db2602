using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The arguments of the event raised before a tab moves; it may be cancelled.
	/// </summary>
	public class TabMovingEventArgs : CancelEventArgs
	{
		private readonly UltraTab tab;
		private readonly UltraTab relativeTab;
		private readonly RelativePosition relativePosition;

		/// <summary>
		/// Initializes a new instance with the values the event passes.
		/// </summary>
		public TabMovingEventArgs( UltraTab tab, UltraTab relativeTab, RelativePosition relativePosition )
		{
			this.tab = tab;
			this.relativeTab = relativeTab;
			this.relativePosition = relativePosition;
		}

		/// <summary>
		/// Returns the tab of the event.
		/// </summary>
		public UltraTab Tab
		{
			get { return this.tab; }
		}

		/// <summary>
		/// Returns the relative tab of the event.
		/// </summary>
		public UltraTab RelativeTab
		{
			get { return this.relativeTab; }
		}

		/// <summary>
		/// Returns the relative position of the event.
		/// </summary>
		public RelativePosition RelativePosition
		{
			get { return this.relativePosition; }
		}
	}
}
