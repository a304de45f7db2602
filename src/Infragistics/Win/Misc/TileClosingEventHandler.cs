using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileClosingEventArgs"/>.
	/// </summary>
	public delegate void TileClosingEventHandler( object sender, TileClosingEventArgs e );
}
