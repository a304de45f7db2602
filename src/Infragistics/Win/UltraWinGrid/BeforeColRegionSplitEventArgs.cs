using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeColRegionSplit event.
	/// </summary>
	public class BeforeColRegionSplitEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ColScrollRegion originalColScrollRegion;
		private ColScrollRegion newColScrollRegion;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="originalColScrollRegion">The original col scroll region of the event.</param>
		/// <param name="newColScrollRegion">The new col scroll region of the event.</param>
		public BeforeColRegionSplitEventArgs( ColScrollRegion originalColScrollRegion, ColScrollRegion newColScrollRegion )
		{
			this.originalColScrollRegion = originalColScrollRegion;
			this.newColScrollRegion = newColScrollRegion;
		}

		/// <summary>
		/// The original col scroll region passed to the event.
		/// </summary>
		public ColScrollRegion OriginalColScrollRegion
		{
			get { return this.originalColScrollRegion; }
		}

		/// <summary>
		/// The new col scroll region passed to the event.
		/// </summary>
		public ColScrollRegion NewColScrollRegion
		{
			get { return this.newColScrollRegion; }
		}
	}
}
