using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the events of the tile panel.
	/// </summary>
	public enum TilePanelEventID
	{
		TileClosed,
		TileClosing,
		TileDragged,
		TileDragging,
		TileDragOverPosition,
		TileDropped,
		TileMoved,
		TileMoving,
		TileStateChanged,
		TileStateChanging
	}
}
