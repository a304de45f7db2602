using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeColRegionScroll event: the region with its new position and a copy with the old one.
	/// </summary>
	public class BeforeColRegionScrollEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ColScrollRegion newState;
		private ColScrollRegion oldState;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="newState">The new state of the event.</param>
		/// <param name="oldState">The old state of the event.</param>
		public BeforeColRegionScrollEventArgs( ColScrollRegion newState, ColScrollRegion oldState )
		{
			this.newState = newState;
			this.oldState = oldState;
		}

		/// <summary>
		/// The new state passed to the event.
		/// </summary>
		public ColScrollRegion NewState
		{
			get { return this.newState; }
		}

		/// <summary>
		/// The old state passed to the event.
		/// </summary>
		public ColScrollRegion OldState
		{
			get { return this.oldState; }
		}
	}
}
