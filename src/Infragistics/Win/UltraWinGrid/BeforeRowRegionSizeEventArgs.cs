using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeRowRegionSize event: the two regions whose heights change.
	/// </summary>
	public class BeforeRowRegionSizeEventArgs : System.ComponentModel.CancelEventArgs
	{
		private RowScrollRegion region1;
		private RowScrollRegion region2;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="region1">The region1 of the event.</param>
		/// <param name="region2">The region2 of the event.</param>
		public BeforeRowRegionSizeEventArgs( RowScrollRegion region1, RowScrollRegion region2 )
		{
			this.region1 = region1;
			this.region2 = region2;
		}

		/// <summary>
		/// The region1 passed to the event.
		/// </summary>
		public RowScrollRegion Region1
		{
			get { return this.region1; }
		}

		/// <summary>
		/// The region2 passed to the event.
		/// </summary>
		public RowScrollRegion Region2
		{
			get { return this.region2; }
		}
	}
}
