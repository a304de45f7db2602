using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileStateChangingEventArgs"/>.
	/// </summary>
	public delegate void TileStateChangingEventHandler( object sender, TileStateChangingEventArgs e );
}
