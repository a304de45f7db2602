using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeNodeCancelUpdate"/> event.
	/// </summary>
	public delegate void BeforeNodeCancelUpdateEventHandler( object sender, CancelableNodeEventArgs e );
}
