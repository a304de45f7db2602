using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeRowRegionRemoved event.
	/// </summary>
	public class BeforeRowRegionRemovedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private RowScrollRegion rowScrollRegion;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="rowScrollRegion">The row scroll region of the event.</param>
		public BeforeRowRegionRemovedEventArgs( RowScrollRegion rowScrollRegion )
		{
			this.rowScrollRegion = rowScrollRegion;
		}

		/// <summary>
		/// The row scroll region passed to the event.
		/// </summary>
		public RowScrollRegion RowScrollRegion
		{
			get { return this.rowScrollRegion; }
		}
	}
}
