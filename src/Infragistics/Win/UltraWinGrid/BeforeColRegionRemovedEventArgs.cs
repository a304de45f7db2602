using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeColRegionRemoved event.
	/// </summary>
	public class BeforeColRegionRemovedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ColScrollRegion colScrollRegion;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="colScrollRegion">The col scroll region of the event.</param>
		public BeforeColRegionRemovedEventArgs( ColScrollRegion colScrollRegion )
		{
			this.colScrollRegion = colScrollRegion;
		}

		/// <summary>
		/// The col scroll region passed to the event.
		/// </summary>
		public ColScrollRegion ColScrollRegion
		{
			get { return this.colScrollRegion; }
		}
	}
}
