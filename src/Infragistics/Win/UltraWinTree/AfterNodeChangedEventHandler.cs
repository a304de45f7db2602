using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterActivate"/>, <see cref="UltraTree.AfterCheck"/>, <see cref="UltraTree.AfterCollapse"/>, <see cref="UltraTree.AfterExpand"/> and <see cref="UltraTree.AfterLabelEdit"/> events.
	/// </summary>
	public delegate void AfterNodeChangedEventHandler( object sender, NodeEventArgs e );
}
