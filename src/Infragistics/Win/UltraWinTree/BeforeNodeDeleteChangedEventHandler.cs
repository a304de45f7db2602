using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeDelete"/> event.
	/// </summary>
	public delegate void BeforeNodeDeleteChangedEventHandler( object sender, BeforeNodesDeletedEventArgs e );
}
