using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeActivate"/>, <see cref="UltraTree.BeforeCollapse"/>, <see cref="UltraTree.BeforeExpand"/> and <see cref="UltraTree.BeforeLabelEdit"/> events.
	/// </summary>
	public delegate void BeforeNodeChangedEventHandler( object sender, CancelableNodeEventArgs e );
}
