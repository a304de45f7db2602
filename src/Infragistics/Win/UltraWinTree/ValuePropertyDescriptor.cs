/*
 * Property descriptor whose SetValue writes the value straight into the DataList of the node's
 * parent nodes collection, replacing the bound list item itself.
 */
using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Reports writable, since SetValue writes into the data list.
	/// </summary>
	internal class ValuePropertyDescriptor : ValuePropertyDescriptorBase
	{
		private TreeNodesCollection nodes;

		internal ValuePropertyDescriptor( Type type, TreeNodesCollection nodes, string name )
			: base( type, name )
		{
			this.nodes = nodes;
		}

		public override bool IsReadOnly
		{
			get
			{ 
				return false;
			}
		}

		public override void SetValue( object nodeObject, object value )
		{
			UltraTreeNode node = (UltraTreeNode) nodeObject;

			// For example, a node with ListIndex 3 replaces item 3 of its collection's DataList;
			// the object passed in must be an UltraTreeNode, or the cast throws.
			node.ParentNodesCollection.DataList[ node.ListIndex ] = value;
		}
	}
}
