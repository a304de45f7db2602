using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileMovedEventArgs"/>.
	/// </summary>
	public delegate void TileMovedEventHandler( object sender, TileMovedEventArgs e );
}
