using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeRowRegionScroll event: the region with its new position and a copy with the old one.
	/// </summary>
	public class BeforeRowRegionScrollEventArgs : System.ComponentModel.CancelEventArgs
	{
		private RowScrollRegion newState;
		private RowScrollRegion oldState;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="newState">The new state of the event.</param>
		/// <param name="oldState">The old state of the event.</param>
		public BeforeRowRegionScrollEventArgs( RowScrollRegion newState, RowScrollRegion oldState )
		{
			this.newState = newState;
			this.oldState = oldState;
		}

		/// <summary>
		/// The new state passed to the event.
		/// </summary>
		public RowScrollRegion NewState
		{
			get { return this.newState; }
		}

		/// <summary>
		/// The old state passed to the event.
		/// </summary>
		public RowScrollRegion OldState
		{
			get { return this.oldState; }
		}
	}
}
