using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileMovingEventArgs"/>.
	/// </summary>
	public delegate void TileMovingEventHandler( object sender, TileMovingEventArgs e );
}
