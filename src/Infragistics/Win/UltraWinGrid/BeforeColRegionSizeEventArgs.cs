using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeColRegionSize event: the two regions whose widths change.
	/// </summary>
	public class BeforeColRegionSizeEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ColScrollRegion region1;
		private ColScrollRegion region2;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="region1">The region1 of the event.</param>
		/// <param name="region2">The region2 of the event.</param>
		public BeforeColRegionSizeEventArgs( ColScrollRegion region1, ColScrollRegion region2 )
		{
			this.region1 = region1;
			this.region2 = region2;
		}

		/// <summary>
		/// The region1 passed to the event.
		/// </summary>
		public ColScrollRegion Region1
		{
			get { return this.region1; }
		}

		/// <summary>
		/// The region2 passed to the event.
		/// </summary>
		public ColScrollRegion Region2
		{
			get { return this.region2; }
		}
	}
}
