using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeRowRegionSplit event.
	/// </summary>
	public class BeforeRowRegionSplitEventArgs : System.ComponentModel.CancelEventArgs
	{
		private RowScrollRegion originalRowScrollRegion;
		private RowScrollRegion newRowScrollRegion;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="originalRowScrollRegion">The original row scroll region of the event.</param>
		/// <param name="newRowScrollRegion">The new row scroll region of the event.</param>
		public BeforeRowRegionSplitEventArgs( RowScrollRegion originalRowScrollRegion, RowScrollRegion newRowScrollRegion )
		{
			this.originalRowScrollRegion = originalRowScrollRegion;
			this.newRowScrollRegion = newRowScrollRegion;
		}

		/// <summary>
		/// The original row scroll region passed to the event.
		/// </summary>
		public RowScrollRegion OriginalRowScrollRegion
		{
			get { return this.originalRowScrollRegion; }
		}

		/// <summary>
		/// The new row scroll region passed to the event.
		/// </summary>
		public RowScrollRegion NewRowScrollRegion
		{
			get { return this.newRowScrollRegion; }
		}
	}
}
