using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileClosedEventArgs"/>.
	/// </summary>
	public delegate void TileClosedEventHandler( object sender, TileClosedEventArgs e );
}
