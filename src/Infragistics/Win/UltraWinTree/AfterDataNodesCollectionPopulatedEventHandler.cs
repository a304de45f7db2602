using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterDataNodesCollectionPopulated"/> event.
	/// </summary>
	public delegate void AfterDataNodesCollectionPopulatedEventHandler( object sender, AfterDataNodesCollectionPopulatedEventArgs e );
}
