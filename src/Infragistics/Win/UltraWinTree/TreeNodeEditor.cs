using System;
using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The design time editor of the tree's <see cref="UltraTree.Nodes"/>: the collection editor of its nodes.
	/// </summary>
	public class TreeNodeEditor : CollectionEditor
	{
		/// <summary>
		/// Creates the editor.
		/// </summary>
		public TreeNodeEditor( ) : base( typeof( TreeNodesCollection ) )
		{
		}

		/// <summary>
		/// The collection holds nodes.
		/// </summary>
		protected override Type CreateCollectionItemType( )
		{
			return typeof( UltraTreeNode );
		}
	}
}
