using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileDraggedEventArgs"/>.
	/// </summary>
	public delegate void TileDraggedEventHandler( object sender, TileDraggedEventArgs e );
}
