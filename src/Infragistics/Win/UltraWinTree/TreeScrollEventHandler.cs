using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.Scroll"/> event.
	/// </summary>
	public delegate void TreeScrollEventHandler( object sender, TreeScrollEventArgs e );
}
