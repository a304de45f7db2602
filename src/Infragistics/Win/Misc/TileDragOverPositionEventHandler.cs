using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileDragOverPositionEventArgs"/>.
	/// </summary>
	public delegate void TileDragOverPositionEventHandler( object sender, TileDragOverPositionEventArgs e );
}
