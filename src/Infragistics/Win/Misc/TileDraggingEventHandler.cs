using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileDraggingEventArgs"/>.
	/// </summary>
	public delegate void TileDraggingEventHandler( object sender, TileDraggingEventArgs e );
}
