using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeColumnMoved"/> event.
	/// </summary>
	public delegate void BeforeColumnMovedEventHandler( object sender, BeforeColumnMovedEventArgs e );
}
