using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterNodeCancelUpdate"/> event.
	/// </summary>
	public delegate void AfterNodeCancelUpdateEventHandler( object sender, NodeEventArgs e );
}
