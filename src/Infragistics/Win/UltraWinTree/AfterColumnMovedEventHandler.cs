using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterColumnMoved"/> event.
	/// </summary>
	public delegate void AfterColumnMovedEventHandler( object sender, AfterColumnMovedEventArgs e );
}
