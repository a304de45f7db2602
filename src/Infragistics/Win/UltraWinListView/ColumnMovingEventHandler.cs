using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.ColumnMoving"/> event.
	/// </summary>
	public delegate void ColumnMovingEventHandler( object sender, ColumnMovingEventArgs e );
}
