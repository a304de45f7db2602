namespace Infragistics.Win.UltraWinTree
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Infragistics.Shared;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Infragistics.Win;

    /// <summary>
    /// A collection of selected objects.
    /// </summary>
    public class SelectedNodesCollection : Infragistics.Shared.SubObjectsCollectionBase, ICloneable
    {
        #region Private Variables

        /// <summary>
        /// Mirrors the list's members so Contains runs as a hash lookup; every path that adds to or
        /// clears the list must update this set too, or Contains gives wrong answers.
        /// </summary>
        private System.Collections.Generic.HashSet<UltraTreeNode> nodeCollectionKeyMap;

        /// <summary>
        /// Set only by the bool constructor; a cloned collection is a detached snapshot and Clear
        /// throws on it instead of touching the tree's selection.
        /// </summary>
        private bool cloned;

        private UltraTree control;

        #endregion Private Variables

        #region Constructor
        internal SelectedNodesCollection(UltraTree control)
        {
            // Only collections built with a control accept AddRange; the other constructors leave
            // this null.
            this.control = control;
        }

        public SelectedNodesCollection()
        {
        }

        internal SelectedNodesCollection(bool cloned)
        {
            this.cloned = cloned;
        }


        #endregion // Constructor

        #region Base Class Overrides

        #region InitialCapacity

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override int InitialCapacity
        {
            get { return 50; }
        }

		#endregion // InitialCapacity

		#region IsReadOnly

		/// <summary>
		/// Returns true since the collection can not be modified directly.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		#endregion // IsReadOnly

		/// <summary>
		/// Created lazily on first use, so a collection that never gets a node allocates no set.
		/// </summary>
		internal HashSet<UltraTreeNode> NodeCollectionKeyMap
		{
			get
			{
				if (null == this.nodeCollectionKeyMap)
				{
					this.nodeCollectionKeyMap = new HashSet<UltraTreeNode>();
				}
				return this.nodeCollectionKeyMap;
			}
		}

		internal int InternalAdd(UltraTreeNode selectedNode)
		{
			// A node already present is not listed twice, but the set is still updated so list and
			// set cannot drift apart.
			if (this.Contains(selectedNode))
			{
				// Need to add the node to the NodeCollectionKeyMap.
				// 
				AddToNodeCollectionKeyMap(selectedNode);

				return this.IndexOf(selectedNode);
			}

			// Need to add the node to the NodeCollectionKeyMap.
			// 
			AddToNodeCollectionKeyMap(selectedNode);

			return this.List.Add(selectedNode);
		}

		internal void InternalAddRange(object[] nodes)
		{
			// Adds without any duplicate check; callers must pass nodes not already in the list.
			List.AddRange(nodes);

			// Need to add the nodes to the NodeCollectionKeyMap.
			// 
			foreach (object n in nodes)
				this.NodeCollectionKeyMap.Add((UltraTreeNode)n);
		}

		internal void Remove(UltraTreeNode selectedNode)
		{
			this.InternalRemove(selectedNode);
			// Only remove that particular node from the map instead of clearing the whole map.
			//
			this.RemoveFromNodeCollectionKeyMap(selectedNode);
		}

        /// <summary>
        /// Silently ignores a node that is already selected, keeping the list free of duplicates.
        /// </summary>
        internal void InternalInsert(int index, UltraTreeNode selectedNode)
        {
            if (this.Contains(selectedNode))
                return;

            base.InternalInsert(index, selectedNode);

            // We need to keep the map uptodate at all times since it's used at various spots.
            //
            this.NodeCollectionKeyMap.Add(selectedNode);
        }

		#endregion // Base Class Overrides

		#region NodeEnumartor

		/// <summary>
		/// Gets an enumerator that can iterate through the object collection.
		/// </summary>
		/// <returns>An <see cref="NodeEnumerator"/> for the object collection.</returns>
		public new NodeEnumerator GetEnumerator( )
		{
			return new NodeEnumerator( this );
		}

		#endregion // NodeEnumartor

        #region this[int index]

        /// <summary>
        /// Returns the object at the specified index in the collection (read-only).
        /// </summary>
        public UltraTreeNode this[int index]
        {
            get { return (UltraTreeNode)base.GetItem(index); }
        }
        #endregion // this[int index]

        #region Clear

        /// <summary>
        /// Clears the selected objects collection.
        /// </summary>
        public void Clear()
        {
            // An empty collection returns early, which also keeps this[0] below from indexing an
            // empty list.
            if ( this.Count < 1 )
                return;

			// Check for cloned and throw the exception so we don't cause side effects to 
			// the original.
			//
			if ( this.cloned )
				throw new NotSupportedException( SR.GetString( "LE_V3_Exception_42" ) );

			// The list itself is left untouched; the control replaces the selection with the empty
			// clone, so only the set entries are dropped here.
			NodeEnumerator enumerator = this.GetEnumerator( );
			try
			{
				while( enumerator.MoveNext( ) )
				{
					UltraTreeNode node = enumerator.Current;

					// It is more efficient to only modify that collections map corresponding to the
					// nodes being removed instead of clearing all of the maps.
					//
					this.RemoveFromNodeCollectionKeyMap( node );
				}
			}
			finally
			{
				IDisposable d = enumerator;
				if ( d != null )
					d.Dispose( );
			}

			// The owning control is read from the first node; with no control nothing is notified
			// and only the set has been emptied.
			if ( null != this[0].Control )
            {
                // Notify the owner control that selection has changed.
                SelectedNodesCollection emptySelection = new SelectedNodesCollection( true );
                this[0].Control.SelectNewSelection( emptySelection );
            }
        }
        #endregion // Clear

        internal void InternalSortByPosition()
        {
            // Zero or one node is already in order, and nodes without a control are not sorted.
            if ( this.Count < 2 )
                return;

            UltraTree tree = this[0].Control;

            if ( null == tree )
                return;

            this.List.Sort( new NodesByIndexComparer( ) );
        }

        #region SortByPosition

        /// <summary>
        /// Sorts the nodes in the collection by their position in the Nodes collection.
        /// </summary>
        public void SortByPosition()
        {
            this.InternalSortByPosition( );
        }
        #endregion // SortByPosition

        #region CopyTo

		/// <summary>
        /// Copies the elements of the collection to an array, starting at the specified index in the array.
        /// </summary>
        /// <param name="array">The array that is the destination of the elements copied from the collection.</param>
        /// <param name="index">Zero-based index in array at which copying begins.</param>
        public void CopyTo(UltraTreeNode[] array, int index)
        {
            base.CopyTo(array, index);
        }
        #endregion // CopyTo

		#region CloneContents Method 

		internal void CloneContents( SelectedNodesCollection source )
		{
			this.List.Clear( );

			// The set is rebuilt from the source list so it matches the copied list exactly.
			this.NodeCollectionKeyMap.Clear( );

			if ( source.Count > 0 )
			{
				// We need to keep the node collection key map uptodate at all times.
				// 
				foreach ( UltraTreeNode node in source.List )
					this.NodeCollectionKeyMap.Add( node );

				this.List.AddRange( source.List );
			}
		}

		#endregion // CloneContents Method 

		#region AddNodes Method

		internal void AddNodes( System.Collections.ArrayList nodeArray )
		{
			if ( nodeArray.Count > 0 )
			{
				// Always add the items to the map.
				//
				this.List.AddRange( nodeArray );
				foreach ( object n in nodeArray )
					this.NodeCollectionKeyMap.Add( (UltraTreeNode)n );
			}
		}

		#endregion // AddNodes Method

		#region CutToClipboard

		/// <summary>
		/// Copies first; if the copy fails (empty selection) nothing is removed from the tree.
		/// </summary>
		internal bool CutToClipboard( )
		{
			if ( !this.CopyToClipboard() )
				return false;

			UltraTree tree = this[ 0 ].Control;
			if ( null == tree )
				return false;

			// With cross-collection selection the nodes may have different parents, so the other
			// path removes each from its own collection.
			if ( tree.CanSelectAcrossCollections )
				return this.CutToClipboardAcrossCollections( tree );

			TreeNodesCollection nodes = this[ 0 ].ParentNodesCollection;
			if ( null == nodes )
				return false;

            // Get a node to activate after this one is deleted.
            //
            UltraTreeNode newActiveNode = tree.GetNewActiveNodeAfterDeletion( tree.ActiveNode );

			// Remove the item from the collection.
			//
			if ( tree.HideSelection )
				tree.Invalidate( );

			// Every node is removed from the first node's parent collection, which assumes all
			// selected nodes share that parent.
			foreach ( UltraTreeNode node in this )
			{
				nodes.Remove( node );
				tree.SelectedNodes.InternalRemove( node );
			}

            if ( null != newActiveNode )
            {
                tree.ActiveNode = newActiveNode;

                // Only bring this into view if it does not already have an invalid selection
                if ( tree.ActiveNode == newActiveNode )
					newActiveNode.BringIntoView( );
            }

			tree.UIElement.DirtyChildElements( );
			return true;
		}

		private bool CutToClipboardAcrossCollections( UltraTree tree )
		{
			UltraTreeNode newActiveNode = tree.GetNewActiveNodeAfterDeletion( tree.ActiveNode );

			// Remove the item from the collection.
			if ( tree.HideSelection )
				tree.Invalidate( );

			int count = this.Count;

			// To improve performance use a hashtable instead of comparing each node
			// against the other nodes in the collection.
			//
			System.Collections.Hashtable hash = new System.Collections.Hashtable( count );
			for ( int i = 0; i < count; i++ )
			{
				UltraTreeNode node = this[ i ];
				hash.Add( node, node );
			}

			SelectedNodesCollection tmpSelectedNodes = tree.SelectedNodes;

			for ( int i = 0; i < count; i++ )
			{
				UltraTreeNode node = this[ i ];
				TreeNodesCollection nodesColl = ( null == node ? null : node.ParentNodesCollection );

				if ( null == nodesColl )
					return false;

				// If none of the node's ancestors are selected then remove the 
				// node from its owning collection.
				//
				bool remove = true;

				// Use the node ancestor chain to walk on the ancestors of the node.
				//
				for ( UltraTreeNode ancestor = node.Parent; null != ancestor; ancestor = ancestor.Parent )
				{
					if ( hash.ContainsKey( ancestor ) )
					{
						remove = false;
						break;
					}
				}

				if ( remove )
					nodesColl.Remove( node );	

				// Removed from the selection whether or not it was detached from its parent.
				tmpSelectedNodes.InternalRemove( node );
			}

			if ( null != newActiveNode )
			{
				tree.ActiveNode = newActiveNode;

                // Only bring this into view if it does not already have an invalid selection
				if ( tree.ActiveNode == newActiveNode )
					newActiveNode.BringIntoView( );		
			}

			tree.UIElement.DirtyChildElements( );
			return true;
		}

		#endregion // CutToClipboard

		#region CopyToClipboard

        internal bool CopyToClipboard( )
        {
			if ( this.Count < 1 )
				return false;

			TreeNodesCollection nodes = new TreeNodesCollection( this.Count );
			nodes.AddRangeInternal( this );

			if ( this.ShouldSerializeTag() )
				nodes.Tag = this.Tag;

			// The second argument keeps the data on the clipboard after the application exits.
			System.Windows.Forms.Clipboard.SetDataObject( nodes, true );
			return true;
        }
		#endregion // CopyToClipboard Method 

        #region Clone
        /// <summary>
        /// Creates a copy of the collection.
        /// </summary>
		public virtual object Clone( )
		{
			// Marked as cloned so Clear on the copy throws instead of changing the tree's
			// selection.
			SelectedNodesCollection clone = new SelectedNodesCollection( true );
			clone.CloneContents( this );

			// Copy the tag over.
			//
			if ( this.ShouldSerializeTag() )
				clone.Tag = this.Tag;

			return clone;
		}
        #endregion // Clone

        #region InternalClearList

        internal void InternalClearList()
        {
            // Leaves the key map untouched; the caller must clear or rebuild the set as well.
            this.List.Clear();
        }

        #endregion //InternalClearList

		#region AddRange

		/// <summary>
		/// Adds the specified set of nodes to the selection.
		/// </summary>
		/// <param name="nodes">Nodes to be added to the selection.</param>
		/// <param name="clearExistingSelection">If set to true, clears out the existing selection before adding the new selection.</param>
		public void AddRange( System.Collections.Generic.List<UltraTreeNode> nodes, bool clearExistingSelection )
		{
			if ( null == nodes )
				throw new ArgumentNullException( "nodes" );

			this.AddRange( nodes.ToArray( ), clearExistingSelection );
		}

		/// <summary>
		/// Adds the specified set of nodes to the selection.
		/// </summary>
		/// <param name="nodes">Nodes to be added to the selection.</param>
		/// <param name="clearExistingSelection">If set to true, clears out the existing selection before adding the new selection.</param>
		public void AddRange( UltraTreeNode[] nodes, bool clearExistingSelection )
		{
			if ( null == this.control )
				throw new Exception( SR.GetString( "LE_SelectedNodes_AddRange_NotSupported" ) );

			if ( null == nodes )
				throw new ArgumentNullException( "nodes" );

			int arrayCount = nodes.Length;
			int count = this.Count;

			// Tracks existing and accepted nodes so duplicates in the input are dropped in one
			// lookup each.
			Dictionary<UltraTreeNode, object> dic = new Dictionary<UltraTreeNode, object>( count + arrayCount );
			
			if ( ! clearExistingSelection )
			{
				for ( int i = 0; i < count; i++ )
					dic.Add( this[i], null );
			}

			bool canSelectAcrossCollections = this.control.CanSelectAcrossCollections;

			// Without cross-collection selection, new nodes must share one parent collection: that
			// of the kept selection, else that of the first new node, or none for an empty array.
			TreeNodesCollection prevCollection = canSelectAcrossCollections
				? null : ( this.Count > 0 && ! clearExistingSelection )
				? this[0].ParentNodesCollection : nodes.Length == 0
				? null : nodes[0].ParentNodesCollection;       

			for ( int i = 0; i < arrayCount; i++ )
			{
				UltraTreeNode node = nodes[i];

				if ( null == node )
					throw new Exception( SR.GetString( "LE_SelectedNodes_AddRange_ArrayHasNullMember" ) );

				if ( node.Control != this.control )
					throw new Exception( SR.GetString( "LE_SelectedNodes_AddRange_DifferentControl" ) );

                // Don't add the node whose CanBeSelectedInAddRange is false.
                //
                if ( dic.ContainsKey( node ) || null != prevCollection && node.ParentNodesCollection != prevCollection || ! node.CanBeSelectedInAddRange )
					nodes[i] = null;
				else
				{
					dic.Add( nodes[i], null );
					// The node also goes into this collection's set now, before the control
					// applies the new selection.
					this.AddToNodeCollectionKeyMap( nodes[i] );
				}
			}

			// Existing nodes are added first, so the new selection keeps their order and the new
			// nodes follow.
			SelectedNodesCollection selectedNodes = new SelectedNodesCollection( true );
			
            #region Add existing selection

            // If clearExistingSelection is false, then add the existing selection to the new selection.
            //
            if ( ! clearExistingSelection )
            {
                for ( int i = 0; i < count; i++ )
                {
                    UltraTreeNode node = this[i];

                    selectedNodes.InternalAdd( node );
                }
            }

            #endregion // Add existing selection

            #region Add new selection
			
			for ( int i = 0; i < arrayCount; i++ )
            {
                UltraTreeNode node = nodes[i];
                if ( null != node )
                    selectedNodes.InternalAdd( node );
            }

            #endregion // Add new selection

			control.SelectNewSelection( selectedNodes, true );
		}

		#endregion // AddRange

        #region Contains

        /// <summary>
        /// Indicates whether the specified object is contained in this selected nodes collection.
        /// </summary>
        /// <param name="item">Object to check</param>
        /// <returns>True if the oject is containd and false otherwise.</returns>
        public bool Contains( UltraTreeNode item )
        {
            return this.NodeCollectionKeyMap.Contains( item );
        }

        #endregion // Contains

        #region NodesByIndexComparer

        private class NodesByIndexComparer : IComparer
		{
			#region IComparer Implementation

			int IComparer.Compare( object x, object y )
			{
				UltraTreeNode node1 = x as UltraTreeNode;
				UltraTreeNode node2 = y as UltraTreeNode;

				// Nulls sort before any node; equal references compare as 0.
				if ( node1 == node2 )
					return 0;
				else if ( null == node1 )
					return -1;
				else if ( null == node2 )
					return 1;
				
				// See if the nodes are descendants of each other.
				//
				int? compareByAncestor = this.CompareByAncestor( node1, node2 );
				if ( compareByAncestor != null )
					return compareByAncestor.Value;

				return CompareByIndex( node1, node2 );
			}

			private static int CompareByIndex( UltraTreeNode node1, UltraTreeNode node2 )
			{
				int index1 = node1.Index, index2 = node2.Index;

				// Never returns 0, so two distinct nodes with equal Index still get an order.
				if ( index1 < index2 )
					return -1;
				else
					return 1;
			}

			private int? CompareByAncestor( UltraTreeNode x, UltraTreeNode y )
			{
				int x_level = null != x ? x.Level : 0;
				int y_level = null != y ? y.Level : 0;

				// Siblings are left to the plain index comparison.
				if ( x.ParentNodesCollection == y.ParentNodesCollection )
					return null;

				// If the levels are different try the one that's at greater level depth finding
				// the ancestor of the node at the lower depth level.
				//
				if ( x.Level > y.Level )
				{
					while ( x.Level > y.Level )
					{
						x = x.Parent;

						if ( x == y )
							return 1;
					}
				}
				else if ( y.Level > x.Level )
				{
					while ( y.Level > x.Level )
					{
						y = y.Parent;

						if ( y == x )
							return -1;
					}
				}

				// Climbs both in step until they are siblings, then their indexes decide the order
				// of the whole branches.
				while ( null != x && null != y && x.ParentNodesCollection != y.ParentNodesCollection )
				{
					x = x.Parent;
					y = y.Parent;
				}

				return CompareByIndex( x, y );
			}

			#endregion // IComparer Implementation
		}

        #endregion // NodesByIndexComparer

		#region AddToNodeCollectionKeyMap

		private void AddToNodeCollectionKeyMap( UltraTreeNode node )
		{
			// Need to add the node to the NodeCollectionKeyMap.
			// 
			this.NodeCollectionKeyMap.Add( node );
		}

		#endregion // AddToNodeCollectionKeyMap

		#region RemoveFromNodeCollectionKeyMap

		private void RemoveFromNodeCollectionKeyMap( UltraTreeNode node )
		{
			// Removing a missing node is a no-op, so repeated removals are harmless.
			if ( this.NodeCollectionKeyMap.Contains( node ) )
				this.NodeCollectionKeyMap.Remove( node );
		}

		#endregion // RemovefromNodeCollectionKeyMap
    }
}
