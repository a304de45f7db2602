
/*
 * Clears cached extents held in the nodes of a row or column tree, either for every node or only
 * for the node at one item index, and keeps the owner's worksheet.
 */
namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Load on demand tree sub class that increments revision number when values are added or removed.
	/// </summary>
	internal class RowColumnLoadOnDemandTree<T> : LoadOnDemandTree<T>
		where T : RowColumnBase
	{
		#region Member Variables

		protected Worksheet worksheet;

		#endregion Member Variables

		#region Constructor

		public RowColumnLoadOnDemandTree( RowColumnCollectionBase<T> owner )
			: base( owner, owner.MaxCount )
		{
			this.worksheet = owner.Worksheet;
		}

		#endregion Constructor

		#region Methods

		public void ResetExtentCache( bool onlyVisibilityChanged )
		{
		    foreach ( BinaryTreeNode node in this.GetNodesEnumerator() )
		    {
				// Every node must be a RowColumnBinaryTreeNode; any other node type throws
				// InvalidCastException here.
				RowColumnBinaryTreeNode<T> rowColumnNode = ( RowColumnBinaryTreeNode<T> )node;
				rowColumnNode.ResetExtentCache( onlyVisibilityChanged );
			}
		}

		public void ResetExtentCache( int index, bool onlyVisibilityChanged )
		{
			if ( this.head == null )
				return;

			FindState result;
			RowColumnBinaryTreeNode<T> node = ( RowColumnBinaryTreeNode<T> )this.head.FindOrAdd( index, this.ConvertItemIndexToTreeIndex( index ), false, false, this, out result );
			// Only an index whose node already exists gets reset; any other lookup result leaves
			// the tree untouched.
			if ( result == FindState.ValueFound )
			{
				node.ResetExtentCache( onlyVisibilityChanged );
			}
		}

		#endregion Methods
	}
}
