using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterNodeUpdate"/> event.
	/// </summary>
	public delegate void AfterNodeUpdateEventHandler( object sender, NodeEventArgs e );
}
