using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileDroppedEventArgs"/>.
	/// </summary>
	public delegate void TileDroppedEventHandler( object sender, TileDroppedEventArgs e );
}
