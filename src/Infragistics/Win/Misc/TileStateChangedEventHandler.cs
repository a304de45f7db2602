using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileStateChangedEventArgs"/>.
	/// </summary>
	public delegate void TileStateChangedEventHandler( object sender, TileStateChangedEventArgs e );
}
