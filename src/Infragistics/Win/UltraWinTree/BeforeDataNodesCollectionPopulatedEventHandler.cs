using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeDataNodesCollectionPopulated"/> event.
	/// </summary>
	public delegate void BeforeDataNodesCollectionPopulatedEventHandler( object sender, BeforeDataNodesCollectionPopulatedEventArgs e );
}
