using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeNodeUpdate"/> event.
	/// </summary>
	public delegate void BeforeNodeUpdateEventHandler( object sender, CancelableNodeEventArgs e );
}
