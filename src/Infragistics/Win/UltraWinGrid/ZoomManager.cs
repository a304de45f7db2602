using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Keeps the zoom of controls that show together (a grid and the grid of its column chooser) alike.
	/// </summary>
	internal static class ZoomManager
	{
		/// <summary>
		/// Zooms the target control as the source control is zoomed.
		/// </summary>
		internal static void SyncZoomLevels( UltraControlBase target, UltraControlBase source )
		{
			if ( null == target || null == source )
				return;

			target.ZoomFactor = source.ZoomFactor;
		}
	}
}
