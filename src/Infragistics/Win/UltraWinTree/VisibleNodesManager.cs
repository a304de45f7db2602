using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinTree
{	
	/// <summary>
	/// Keeps a flat, display-ordered list of the nodes that can currently be shown (every ancestor
	/// expanded and visible) and stores each node's position there in its VisibleIndex; hidden
	/// nodes get -1.
	/// </summary>
	internal class VisibleNodesManager
	{
		#region Member Variables

		private UltraTree									treeControl;
		private System.Collections.ArrayList				visibleNodes;
		/// <summary>
		/// When set, the next read of VisibleNodes rebuilds the whole list, so incremental Add,
		/// Remove and expand handling step aside while it is true.
		/// </summary>
		private bool										isDirty						= false;
		private bool										isScrollSizeDirty			= false;
		private bool										isInReinitialize			= false;
		private bool										isInRecalculateScrollSize	= false;
		/// <summary>
		/// Lazily built map from every node, shown or not, to its position in a depth-first walk of
		/// the whole tree; it is dropped only when the node collections change.
		/// </summary>
		private Dictionary<UltraTreeNode, int>				flatList;
		private System.Drawing.Size							scrollSize					= new System.Drawing.Size(0, 0);
		/// <summary>
		/// -1 means not yet calculated; the MaxTopNodeVisibleIndex getter fills it on demand.
		/// </summary>
		private int											maxTopNodeVisibleIndex		= (-1);

		#endregion Member Variables

		#region Constructor

		internal VisibleNodesManager( UltraTree treeControl )
		{
			this.treeControl = treeControl;
		}

		#endregion Constructor

		#region Reinitialize

		/// <summary>
		/// Rebuilds the visible list from scratch, then recomputes scroll size and scrollbars and
		/// keeps the top node valid. Skipped while the tree is updating, and re-entrant calls
		/// return at once.
		/// </summary>
		internal void Reinitialize( )
		{
			if ( this.IsUpdating )
				return;

			if ( this.isInReinitialize )
				return;

			this.isInReinitialize = true;

			System.Collections.ArrayList nodes = this.VisibleNodes;

			try
			{
				// The list is cleared before the rebuild, so if anything below throws, it stays
				// empty or partly filled until it is marked dirty again.
				nodes.Clear( );

				Infragistics.Win.DrawUtility.BeginGraphicsCaching( );

				try
				{

					UltraTreeNode treeTopNode = treeControl.TopNode;
					int			  topNodeVisIndex = Math.Max( treeTopNode != null ? treeTopNode.VisibleIndex : 0, 0 );
            
					 

					TreeNodesCollection collection = treeControl.Nodes;
					int nodeCount = collection.Count;

					bool isViewStyleStandard		= this.treeControl.IsViewStyleStandard;
					bool isViewStyleOutlookExpress	= this.treeControl.IsViewStyleOutlookExpress;

					for ( int i = 0; i < nodeCount; i++ )
					{
						UltraTreeNode node = collection.GetNodeWithoutVerification( i );

						// root nodes only need their own visibility checked
						if ( ! node.VisibleResolved )
						{
							node.VisibleIndex = -1;						
						}
						else
						{
							int index = nodes.Add( node );
							node.VisibleIndex = index;

							// remember the visible index of the top node
							if ( node == treeTopNode )
							{
								topNodeVisIndex = index;
							}
						}
						
						
						// Children are walked even when the root itself is hidden, because
						// ProcessDescendantNodes has to stamp -1 on every descendant that cannot
						// be shown.
						if ( node.HasNodes )
						{
							this.ProcessDescendantNodes( node, treeTopNode, ref topNodeVisIndex );
						}
					}

					// The size is zeroed and flagged dirty before the call so stale values are not
					// kept. While isInReinitialize is set, that call returns without doing
					// anything, so the real calculation happens on the next ScrollSize read.
					this.IsScrollSizeDirty = true;

					this.scrollSize = System.Drawing.Size.Empty;
					RecalulateScrollSize( false, false );

					this.DirtyScrollbars();

					// The top node's old position is passed on so that, if it is no longer shown,
					// the node now at that position takes its place.
					this.VerifyTopNode( topNodeVisIndex );

					this.treeControl.AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents.Reorder, -1);
				}
				finally
				{
					Infragistics.Win.DrawUtility.EndGraphicsCaching( );
				}
			}
			finally
			{
				this.isInReinitialize = false;
				// Node heights and count may have changed, so the cached maximum top index and the
				// scroll size are invalidated even when the rebuild fails.
				this.maxTopNodeVisibleIndex = -1;
				this.isScrollSizeDirty = true;
			}
		}


		/// <summary>
		/// Depth-first, in display order: each viewable child is appended before its own subtree,
		/// which keeps the list in the order the nodes are drawn.
		/// </summary>
		private void ProcessDescendantNodes( UltraTreeNode node, UltraTreeNode topNode, ref int topNodeVisibleIndex )
		{
			if ( ! node.HasNodes )
				return;

			TreeNodesCollection childNodes = node.Nodes;
			int childCount = childNodes.Count;
			
			bool isViewStyleStandard		= this.treeControl.IsViewStyleStandard;
			bool isViewStyleOutlookExpress	= this.treeControl.IsViewStyleOutlookExpress;

			for ( int i = 0; i < childCount; i++ )
			{
				UltraTreeNode childNode = childNodes.GetNodeWithoutVerification( i );

				if ( IsNodeViewable( childNode ) )
				{
					int index = this.VisibleNodes.Add( childNode );
					childNode.VisibleIndex = index;

					if ( childNode == topNode )
						topNodeVisibleIndex = index;

				}
				else
					childNode.VisibleIndex = -1;

				if ( childNode.HasNodes )
					ProcessDescendantNodes( childNode, topNode, ref topNodeVisibleIndex );
			}
		}

		/// <summary>
		/// Picks a valid top node: the node at the given visible index, clamped to the last one (or
		/// the first when every node fits in view), then walks up to the nearest ancestor whose
		/// VisibleResolved is true. Ends with null only when no nodes are shown.
		/// </summary>
		internal void VerifyTopNode( int oldVisibleIndex )
		{
			System.Collections.ArrayList nodes = this.VisibleNodes;

			if (this.treeControl.AllVisibleNodesAreInView)
				oldVisibleIndex = nodes.Count > 0 ? 0 : -1;

			// An index of -1, or an empty list, gives -1 here, which means no top node.
			oldVisibleIndex = Math.Min( oldVisibleIndex, nodes.Count - 1 );

			// set the top node to another visible node if the current one is hidden
			this.treeControl.InternalTopNode = oldVisibleIndex >= 0 ? nodes[ oldVisibleIndex ] as UltraTreeNode : null;

			UltraTreeNode tn = this.treeControl.InternalTopNode;

			for ( ; tn != null; tn = tn.Parent )
			{
				if ( tn.VisibleResolved )
					break;
			}

			this.treeControl.InternalTopNode = tn;
			this.VerifyScrollBoundsForTopNode( );
		}	

		#endregion Reinitialize

		#region VisibleNodes

		/// <summary>
		/// Reading this property can set off a full rebuild when the list is dirty. The flag is
		/// cleared first so that the Reinitialize it calls, which reads this property again, does
		/// not recurse.
		/// </summary>
		internal System.Collections.ArrayList VisibleNodes
		{
			get
			{
				if ( this.visibleNodes == null )
				{
					// Initial capacity is the total node count plus 500. For example, 1,200 nodes
					// gives room for 1,700 entries.
					this.visibleNodes = new System.Collections.ArrayList( this.TotalNodeCount + 500 );
				}

				if ( this.isDirty )
				{
					this.isDirty = false;
					this.Reinitialize( );

					// Bumped after each rebuild so that code caching vertical positions knows they
					// are stale.
					this.treeControl.VerticalPositionVersion++;
				}

				return this.visibleNodes;
			}
		}

		internal bool IsDirty
		{
			get
			{
				return this.isDirty;
			}

			set
			{
				this.MarkDirty( value, false );
			}
		}

		/// <summary>
		/// Pass collectionChanged=true when nodes were added or removed, so the flat order map is
		/// rebuilt. Expand or visibility changes alone keep it.
		/// </summary>
		internal void MarkDirty( bool value, bool collectionChanged )
		{
			this.isDirty = value;

			if ( collectionChanged )
				this.flatList = null;
		}

		internal bool IsScrollSizeDirty
		{
			get
			{
				return this.isScrollSizeDirty;
			}

			set
			{
				this.isScrollSizeDirty = value;
			}
		}


		private void RecalulateScrollSize( )
		{
			this.RecalulateScrollSize( this.isInReinitialize, this.isInRecalculateScrollSize );
		}


		/// <summary>
		/// Returns early while a rebuild or another recalculation is running, because scrollbar
		/// recalculation can read ScrollSize again.
		/// </summary>
		private void RecalulateScrollSize( bool isInReinitialize, bool isInRecalculateScrollSize )
		{
			if ( isInRecalculateScrollSize )
				return;

			bool originalIsInRecalculateScrollSize = this.isInRecalculateScrollSize;

			if ( ( isInReinitialize ) )
				return;

			if ( ! this.isScrollSizeDirty )
				return;

			try
			{
				this.isInRecalculateScrollSize = true;
				this.isScrollSizeDirty = false;

				System.Collections.ArrayList nodes = this.VisibleNodes;
				
				// Width is the widest node's right edge (its width plus OverallLeft). Height is
				// the sum of node heights, plus header areas in views other than Standard and
				// OutlookExpress.
				this.isScrollSizeDirty	= false;
				this.scrollSize			= System.Drawing.Size.Empty;

				bool isViewStyleStandard		= this.treeControl.IsViewStyleStandard;
				bool isViewStyleOutlookExpress	= this.treeControl.IsViewStyleOutlookExpress;

				Infragistics.Win.UltraWinTree.UltraTreeNode node = null;

				// ItemHeightResolvedWithSpacing and OverallLeft take per-node heights and the indent into account
				for ( int i = 0; i < nodes.Count; i++ )
				{
					node = (Infragistics.Win.UltraWinTree.UltraTreeNode)nodes[ i ];

					this.scrollSize.Height += node.ItemHeightResolvedWithSpacing;
					this.scrollSize.Width = Math.Max( this.ScrollSize.Width, node.Size.Width + node.OverallLeft );
					
					if ( ! isViewStyleStandard && ! isViewStyleOutlookExpress )
					{
						// add the height of the header area where one is displayed
						if ( node.DisplaysHeaderAreaHelper( 0 ) )
							this.scrollSize.Height += node.DisplayColumnSetResolved.LayoutManager.HeaderAreaSize.Height;
					}
				}

				System.Drawing.Size originalSize = this.scrollSize;

				// recalc the scrollbars
				this.treeControl.ScrollbarControl.SetHScrollbarDirty( true );
				this.treeControl.ScrollbarControl.SetVScrollbarDirty( true );

				// do NOT refresh the scrollbars again because this could cause a
				// method to be called that attempt to recalc the scrollbars again
				this.treeControl.ScrollbarControl.RecalcHScroll( );
				this.treeControl.ScrollbarControl.RecalcVScroll( );

				// The size is restored after the scrollbar recalculation in case that call changed
				// the field through a re-entrant path.
				this.scrollSize = originalSize;
			}
			finally
			{
				this.isInRecalculateScrollSize = originalIsInRecalculateScrollSize;
				this.isScrollSizeDirty = false;
			}
		}    

		#endregion VisibleNodes

		#region TotalNodeCount

		/// <summary>
		/// Counts every node in the tree, shown or not. It walks the whole tree, so cost is linear
		/// in node count.
		/// </summary>
		internal int TotalNodeCount
		{
			get
			{				 
				int childDescendentCount = 0;
  		
				TreeNodesCollection collection = treeControl.Nodes;
				int childCount				   = collection.Count;

				for ( int i = 0; i < childCount; i++ )
				{
					childDescendentCount += this.GetNumberOfDescendants( collection.GetNodeWithoutVerification( i ) );
				}

				return childDescendentCount + childCount;
			}
		}

		private int GetNumberOfDescendants( UltraTreeNode node )
		{
			if ( ! node.HasNodes )
				return 0;
   	
			int childCount				  = node.Nodes.Count;
			int childDescendentCount	  = 0;  		
			
			for ( int i = 0; i < childCount; i++ )
			{
				childDescendentCount += this.GetNumberOfDescendants( node.Nodes.GetNodeWithoutVerification( i ) );
			}

			return ( childDescendentCount + childCount );
		}  
		#endregion TotalNodeCount

		#region IsNodeViewable

		/// <summary>
		/// A node is viewable only when it and every ancestor are visible and every ancestor is
		/// expanded. Null gives false.
		/// </summary>
		internal bool IsNodeViewable( UltraTreeNode node )
		{
			if ( node == null || ! node.VisibleResolved )
				return false;		

			// if node has no parent, then always visible
			if ( node.Parent == null )
				return node.VisibleResolved;

			Infragistics.Win.UltraWinTree.UltraTreeNode parentNode = node.Parent;
    
			for ( ; parentNode != null;	parentNode = parentNode.Parent )
			{
				// every ancestor must be expanded and visible
				if ( ! parentNode.Expanded || ! parentNode.VisibleResolved )
					return false;
			}
			return true; 
		}

		#endregion IsNodeViewable
		
		#region ScrollSize

		internal System.Drawing.Size ScrollSize
		{
			get
			{
				if ( this.isScrollSizeDirty )
				{
					this.RecalulateScrollSize( );
				}

				return this.scrollSize;
			}
		}

		#endregion ScrollSize

		#region GetViewableDescendantNodes

		/// <summary>
		/// Collects the viewable descendants in display order into the list and grows scrollSize by
		/// their height and width as it goes. The nodes' VisibleIndex is set later by the caller.
		/// </summary>
		private void GetViewableDescendantNodes( UltraTreeNode node, ref System.Collections.ArrayList list )
		{
			if ( ! node.HasNodes )
				return;

			int childCount				  = node.Nodes.Count; 

			for( int i = 0; i < childCount; i++ )
			{
				UltraTreeNode childNode = node.Nodes.GetNodeWithoutVerification( i );

				if ( this.IsNodeViewable( childNode ) )
				{
					// we are not adding these to the array but just using the array as an intermediary
					list.Add( childNode );

					this.scrollSize.Height += childNode.ItemHeightResolvedWithSpacing;
					this.scrollSize.Width = Math.Max( this.scrollSize.Width, childNode.Size.Width + childNode.OverallLeft );
				}
				else
					childNode.VisibleIndex = -1;

				if ( childNode.HasNodes )
					GetViewableDescendantNodes( childNode, ref list );
			}
		} 
		#endregion GetViewableDescendantNodes

		#region ProcessExpandedStateChanged

		/// <summary>
		/// Ignored while the tree is updating or the list is already dirty, since a full rebuild
		/// will cover the change. Also ignored for hidden nodes, or nodes whose parent is collapsed
		/// or hidden.
		/// </summary>
		internal void ProcessExpandedStateChanged( UltraTreeNode node, bool expand )
		{
			if ( this.IsUpdating )
				return;

			// should not call reinitialize if tree already needs repositioning
			// this happens when node is initially created with an existing tree
			if ( this.IsDirty )
				return;

			if ( ! node.Visible || this.IsHiddenByAncestor( node ))
				return;

			this.ProcessDescendantVisibilityChange( node, expand, node.VisibleIndex );

		}
		#endregion ProcessExpandedStateChanged

		#region ProcessVisibleStateChanged

		internal bool ProcessVisibleStateChanged( UltraTreeNode node, bool visible )
		{
			if ( this.IsUpdating )
				return false;

			if ( visible )
				return this.Add( node );
			else
				return this.Remove( node );
		}
		#endregion ProcessVisibleStateChanged

		#region Add

		/// <summary>
		/// Inserts a node that has just become visible at its display-order position by comparing
		/// flat-tree positions. Returns false when that position cannot be found, and true when no
		/// change is needed (null input, dirty list, or hidden ancestor).
		/// </summary>
		internal bool Add( UltraTreeNode node )
		{
			if ( this.IsUpdating )
				return false;

			if ( node == null || this.IsDirty )
				return true;

			if ( this.IsHiddenByAncestor( node ) )
				return true;

			System.Collections.ArrayList nodes = this.VisibleNodes;
			int insertAt = -1;
			UltraTreeNode parent = node.Parent;

			if ( parent != null && parent.VisibleIndex < 0 )
				return true;
						
			Dictionary<UltraTreeNode, int> list = this.FlatList;

			int index = -1;

			if (!list.TryGetValue(node, out index))
				return false;

			// The scan starts just after the parent, since the node must sit below it.
			int parentVisIndex = parent != null ? nodes.IndexOf(parent) : -1;

			// start after the parent node if one exists
			int i = parentVisIndex + 1;
			int candidateIndex = -1;

			// A slot is chosen where the previous visible node comes earlier in tree order and the
			// current one comes later. The last position is never tried, so a node that belongs at
			// the end of the list is not placed and false is returned.
			for ( ; i <= nodes.Count - 1; i++)
			{
				UltraTreeNode candidatePreviousNode = i > 0 ? nodes[i - 1] as UltraTreeNode : null;
				UltraTreeNode candidateNode = nodes[i] as UltraTreeNode;

				//find out where the visibleNodes list index is from the flat list
				int candidatePreviousNodeFlatListIndex = -1;
				int nodeFlatListIndex = -1;

				if (candidatePreviousNode != null)
					list.TryGetValue(candidatePreviousNode, out candidatePreviousNodeFlatListIndex);

				if (candidateNode != null)
					list.TryGetValue(candidateNode, out nodeFlatListIndex);

				// safety check in case item not found
				if (candidatePreviousNode != null && candidatePreviousNodeFlatListIndex == -1 || nodeFlatListIndex == -1)
					return false;

				// is our index between the current index and the previous index?
				if (index > candidatePreviousNodeFlatListIndex && index < nodeFlatListIndex)
				{
					candidateIndex = i;
					break;
				}
			}

			if (candidateIndex >= 0)
			{
				insertAt = candidateIndex;
				// Set the node's visible index
				node.VisibleIndex = insertAt;

				nodes.Insert(insertAt, node);

				//refresh the index the all the other nodes
				for ( int j = insertAt; j < nodes.Count; j++ )
				{
					UltraTreeNode nodeToRefresh = nodes[ j ] as UltraTreeNode;
					nodeToRefresh.VisibleIndex = j;
				}
			}
			else
			{
				// it's not viewable
		    
				return false;
			}


			// now see if we need to insert any descendants
			if ( insertAt > -1 && node.HasNodes && node.Expanded )
			{			
				this.ProcessDescendantVisibilityChange( node, true, insertAt );
			}
			
			this.IsScrollSizeDirty = true;

			return true;
		}
		#endregion Add

		#region Remove
		
		/// <summary>
		/// Removes a node and its shown descendants from the list. If the node's stored index does
		/// not point back at it, the list is marked dirty for a full rebuild and false is returned.
		/// </summary>
		internal bool Remove( UltraTreeNode node )
		{
			if ( this.IsUpdating )
				return false;

			if ( node == null || this.IsDirty )
				return true;

			if ( this.IsHiddenByAncestor( node ) )
				return true;
			
			System.Collections.ArrayList nodes = this.VisibleNodes;
			int removeIndex = node.VisibleIndex;

			// This is captured before the removal, because after it the node is no longer in the
			// list.
			bool reverifyTopNode = ( this.treeControl.TopNode == node );

			// first check to see that our visible index is within range and that the 
			// node at that index is our node
			if ( removeIndex < 0 || removeIndex >= nodes.Count ||
				(UltraTreeNode)nodes[ removeIndex ] != node )
			{
				// if not then we know something is dirty so clean it up now
				this.IsDirty = true;
				return false;
			}

			// now see if we need to remove any descendants
			if ( removeIndex > -1 && node.HasNodes && node.Expanded )
			{			
				this.ProcessDescendantVisibilityChange( node, false, removeIndex );
			}
			
			// need to check on elements again because of potential dirty state change
			// within ProcessDescendants method
			if ( removeIndex < 0 || removeIndex >= nodes.Count ||
				(UltraTreeNode)nodes[ removeIndex ] != node )
			{
				// if not then we know something is dirty so clean it up now
				this.IsDirty = true;
				return false;
			}

			// Descendants were already removed just after the node, so the node is still at
			// removeIndex.
			nodes.RemoveAt( removeIndex );
			
			for ( int i = removeIndex; i < nodes.Count; i++ )
			{
				UltraTreeNode nodeToRefresh = nodes[ i ] as UltraTreeNode;
				nodeToRefresh.VisibleIndex = i;
			}
			
			this.IsScrollSizeDirty = true;

			if ( reverifyTopNode )
				VerifyTopNode( removeIndex );

			node.VisibleIndex = -1;

			return true;
		}

		/// <summary>
		/// Checks Visible and Expanded on every ancestor, from the immediate parent up to the root.
		/// </summary>
		private bool IsHiddenByAncestor( UltraTreeNode node )
		{
			if ( node == null )
				return true;

			if ( node.Parent == null == true )
				return false;

			UltraTreeNode parent = node.Parent;

			while ( parent != null )
			{
				if ( ! parent.Visible || ! parent.Expanded)
					return true;

				parent = parent.Parent;
			}

			return false;
		}
		#endregion Remove

		#region ProcessDescendantVisibilityChange

		/// <summary>
		/// For a collapse or hide, removes the contiguous run of deeper-level nodes after the
		/// parent. For an expand, replaces whatever follows the parent with its current viewable
		/// descendants. Nodes after that point are renumbered. The finally block always invalidates
		/// scroll data.
		/// </summary>
		private void ProcessDescendantVisibilityChange( UltraTreeNode parent, bool visible, int parentVisibleIndex )
		{
			try
			{
				//if dirty skip this step
				if ( this.IsDirty == false )
				{
					int		  descendantCount	= 0;
					UltraTreeNode childNode		= null;
					
					//remove
					if ( visible == false )
					{
						bool require_reinit = false;
						int endIndex = 0;

						// get the number of descendantnodes
						for ( int i = parentVisibleIndex+1; i < VisibleNodes.Count; i++ )
						{
							childNode = VisibleNodes[ i ] as UltraTreeNode;

							// Descendants sit directly after the parent with a greater Level; the
							// first node at the parent's level or above ends the run.
							if ( childNode.Level > parent.Level )
							{
								childNode.VisibleIndex = -1;
								descendantCount += 1;
							}
							
							if ( childNode.Level <= parent.Level )
								break;
						}

						this.VisibleNodes.RemoveRange(parentVisibleIndex + 1, descendantCount);
						
						//refresh the index the all the other nodes
						if (require_reinit)
						{
							for ( int i = 0; i < this.VisibleNodes.Count; i++ )
							{
								childNode = VisibleNodes[ i ] as UltraTreeNode;
								childNode.VisibleIndex = i;
							}
						}
						else
						{
							for ( int i = parentVisibleIndex + 1; i < this.VisibleNodes.Count; i++ )
							{
								childNode = VisibleNodes[ i ] as UltraTreeNode;
								childNode.VisibleIndex = i;
							}
						}

						// need this so that scrollsize gets recalculated
						this.DirtyScrollbars();
					}
						//add
						// insert the descendants into the list
						// rather than just re-using the list.
					else
					{
						descendantCount += this.GetNumberOfDescendants(parent);

						// instatiate and array to hold the descenants in
						System.Collections.ArrayList insertList = new System.Collections.ArrayList(descendantCount);

						//get the viewable descendant nodes in visible nodes
						this.GetViewableDescendantNodes( parent, ref insertList );
						
						// Remove the item range in a single operation
						int oldDescendantCount = this.GetDescendantCount(parentVisibleIndex);
						// Any previous descendant entries are cleared first so that expanding
						// twice does not duplicate them.
						if ( oldDescendantCount >= 0 )
							this.VisibleNodes.RemoveRange(parentVisibleIndex + 1, oldDescendantCount);

						// Insert the new items as a range
						this.VisibleNodes.InsertRange(parentVisibleIndex + 1, insertList);


						//refresh the visisble index the all the other nodes
						for ( int i = parentVisibleIndex + 1; i < this.VisibleNodes.Count; i++ )
						{
							childNode = VisibleNodes[ i ] as UltraTreeNode;

							childNode.VisibleIndex = i;
						}
						
						// need this so that scrollsize gets recalculated
						this.DirtyScrollbars();
					}
				}
			}
			finally
			{
				this.isScrollSizeDirty = true;
				this.DirtyMaxTopNodeVisibleIndex( );

				// We only need to verify the scroll bounds when we removed nodes.
				if ( visible == false )
					this.VerifyScrollBoundsForTopNode( );
			}
		} 
		#endregion ProcessDescendantVisibilityChange

		#region GetDescendantCount
		/// <summary>
		/// Counts the entries after the given index until the first node at the same or a shallower
		/// level. It assumes the index is in range.
		/// </summary>
		private int GetDescendantCount(int parentVisibleIndex)
		{
			// get the number of descendantnodes
			System.Collections.ArrayList temp = this.VisibleNodes;
			UltraTreeNode parentNode = temp[ parentVisibleIndex ] as UltraTreeNode;
			int start = parentVisibleIndex+1;

			int count = temp.Count;
			for ( int i = start; i < count; i++ )
			{
				UltraTreeNode childNode = temp[ i ] as UltraTreeNode;
				if ( childNode.Level <= parentNode.Level )
					return i - start;
			}

			return count - start;
		}
		#endregion GetDescendantCount

		#region DirtyScrollbars

		private void DirtyScrollbars( )
		{
			this.maxTopNodeVisibleIndex = -1;

			this.treeControl.ScrollbarControl.SetHScrollbarDirty( true );
			this.treeControl.ScrollbarControl.SetVScrollbarDirty( true );
			
			// perform immediately
			this.treeControl.ScrollbarControl.RecalcHScroll();
			this.treeControl.ScrollbarControl.RecalcVScroll();
		}
		#endregion DirtyScrollbars

		#region MaxTopNodeVisibleIndex

		/// <summary>
		/// Gives the largest index that may be the top row: 0 for an empty list, the last index
		/// under ScrollToLastItem, and otherwise the cached result of
		/// CalculateMaxTopNodeVisibleIndex.
		/// </summary>
		internal int MaxTopNodeVisibleIndex
		{
 			
			get
			{
				if ( this.VisibleNodes.Count == 0)
					return 0;

				if ( ScrollBounds.ScrollToLastItem == this.treeControl.ScrollBoundsResolved )
					return VisibleNodes.Count - 1;

				if ( this.maxTopNodeVisibleIndex == -1 )
					this.maxTopNodeVisibleIndex = CalculateMaxTopNodeVisibleIndex();

				return this.maxTopNodeVisibleIndex;
			}
		}

		/// <summary>
		/// Finds the first index from which the remaining nodes fit in the viewable height. For
		/// example, a height of 100 with rows of 30 fits three rows, so with 10 nodes the result is
		/// 7.
		/// </summary>
		private int CalculateMaxTopNodeVisibleIndex()
		{
			System.Collections.ArrayList nodes = VisibleNodes;
			int nodesCount = nodes.Count;

			int viewableHeight = this.treeControl.ViewableArea.Height;
			int currentHeight = 0;
			int resultIndex = nodesCount - 1;

			int index = nodesCount;

			// First scroll backwards from the end to see how many items fully fit in the control starting from the end.
			// This is relatively quick and will let us skip breaking out the code that accounts for
			// header areas and stuff if we don't have to.
			for ( int i = nodesCount - 1; i >= 0; i-- )
			{
				UltraTreeNode lastNode = nodes[ i ] as UltraTreeNode;
				int nodeHeight = lastNode.ItemHeightResolvedWithSpacing;
				currentHeight += nodeHeight;
				if ( currentHeight <= viewableHeight )
				{
					index--;
				}
				else
				{
					break;
				}
			}

			// Can't exceed the maximum value, obviously.
			index = Math.Min( index, nodesCount - 1 );

			// Can't go below the minimum value.
			index = Math.Max( index, 0 );

			ViewStyle viewStyle = this.treeControl.ViewStyleResolved;
			switch ( viewStyle )
			{
				case ViewStyle.Grid:
				case ViewStyle.FreeForm:
					break;
				default:
					// If we're not using a view style that shows a header, then
					// we can short circuit the process.
					resultIndex = index;
					return resultIndex;
			}

			// Scroll from the latest item.
			while ( index < nodesCount )
			{
				// Calcute the new starting height.
				currentHeight = 0;

				// In a view style that can show header areas the height of each
				// node depends on whether its header is shown.
				for ( int i = index; i < nodesCount; i++ )
				{
					UltraTreeNode lastNode = nodes[ i ] as UltraTreeNode;
					int nodeHeight = lastNode.ItemHeightResolvedWithSpacing;

					// This will return 0 if we don't show the header area.
					// Otherwise it will return the bounding area of the header area.
					int sizeOfNodeHeader = lastNode.DisplaysHeaderAreaHelper( index ) ? lastNode.DisplayColumnSetResolved.LayoutManager.HeaderAreaSize.Height : 0;

					currentHeight += nodeHeight + sizeOfNodeHeader;
					if ( currentHeight > viewableHeight )
					{
						break;
					}
				}

				if ( currentHeight <= viewableHeight )
					break;

				index++;
			}

			resultIndex = Math.Min( index, nodesCount - 1 );
			resultIndex = Math.Max( resultIndex, 0 );

			return resultIndex;
		}

		internal void DirtyMaxTopNodeVisibleIndex()
		{
			this.maxTopNodeVisibleIndex = -1;
		}

		#endregion MaxTopNodeVisibleIndex

		#region VerifyScrollBoundsForTopNode

		internal void VerifyScrollBoundsForTopNode()
		{
			// if the scroll bounds are set to scroll to fill, then
			// we need to check make sure the top node index will
			// keep the list full.
			VerifyScrollBoundsForTopNode( this.treeControl.ScrollBoundsResolved );
		}

		/// <summary>
		/// Validates the top node against the ScrollBounds method
		/// </summary>
		/// <param name="scrollBounds">The <see cref="ScrollBounds"/> validation method.</param>
		/// <param name="scrollToTopNodeInScrollToFill">If true and <paramref name="scrollBounds"/> is set to <see cref="ScrollBounds.ScrollToFill"/>, forces a vertical scroll to be done to ensure the top node is shown as the first item in the view.</param>
		internal void VerifyScrollBoundsForTopNode( ScrollBounds scrollBounds, bool scrollToTopNodeInScrollToFill = false )
		{
			// Under ScrollToFill, a top node past the maximum is pulled back to it. Under
			// ScrollToLastItem, the scroll position goes to 0 when all content fits in the view.
			if ( VisibleNodes.Count == 0 )
				return;

			switch ( scrollBounds )
			{
				case ScrollBounds.ScrollToFill:
					{
					int maxTopNodeVisibleIndex	= this.MaxTopNodeVisibleIndex;
					int topNodeVisibleIndex		= this.treeControl.TopNode != null ? this.treeControl.TopNode.VisibleIndex : -1;
                    
					if ( topNodeVisibleIndex > maxTopNodeVisibleIndex )
					{
						topNodeVisibleIndex				= maxTopNodeVisibleIndex;
						this.treeControl.TopNode	= VisibleNodes[ maxTopNodeVisibleIndex ] as UltraTreeNode;
					}

					if ( scrollToTopNodeInScrollToFill )
					{
						this.treeControl.ScrollbarControl.VScrollPosition = this.treeControl.TopNode.VisibleIndex;
					}
					else if ( -1 != topNodeVisibleIndex )
						this.treeControl.ScrollbarControl.VScrollPosition = topNodeVisibleIndex;
					break;
					}
			  
				case ScrollBounds.ScrollToLastItem:
					// scroll to the current top node unless everything fits in the view
					{
					UltraTreeNode topNode	= this.treeControl.TopNode;
					// Under ScrollToLastItem, TopNode is read without a null check, so this branch
					// expects a top node to be set.
					int topNodeVisibleIndex	= topNode.VisibleIndex;

					System.Drawing.Size viewableDisplaySize = this.treeControl.ViewableArea.Size;
					System.Drawing.Size scrollSize			= this.ScrollSize;
					
					if ( scrollSize.Height <= viewableDisplaySize.Height )
						topNodeVisibleIndex = 0;

					this.treeControl.ScrollbarControl.VScrollPosition = topNodeVisibleIndex;
					
					break;
					}
				}
		}
            
		#endregion VerifyScrollBoundsForTopNode

		#region IsInitializing
		internal bool IsInitializing
		{
			get { return this.isInReinitialize; }
		}
		#endregion IsInitializing

		#region IsUpdating
		private bool IsUpdating
		{
			get { return this.treeControl.IsUpdating; }
		}
		#endregion IsUpdating

		#region FlatList

		/// <summary>
		/// Built on first use by walking every node, so the values are depth-first positions. Add
		/// compares these values to find where a node belongs in display order.
		/// </summary>
		private Dictionary<UltraTreeNode, int> FlatList
		{
			get
			{
				if (this.flatList == null)
				{
					int length = visibleNodes == null ? 0 : visibleNodes.Count;
					flatList = new Dictionary<UltraTreeNode, int>(length);
					
					PopulateFlatList(treeControl.Nodes, ref flatList);
				}

				return flatList;
			}
		}
		#endregion FlatList

		#region PopulateFlatList

		private static void PopulateFlatList(TreeNodesCollection nodesCollection, ref Dictionary<UltraTreeNode, int> list)
		{
			int count = nodesCollection == null ? 0 : nodesCollection.Count;

			for (int i = 0; i < count; i++)
			{
				UltraTreeNode node = nodesCollection[i];

				// Using the current count as the value gives consecutive positions 0, 1, 2 and so
				// on. A node reached twice would make Add throw.
				list.Add(node, list.Count);

				if (node.HasNodes)
					PopulateFlatList(node.Nodes, ref list);
			}
		}
		#endregion PopulateFlatList
	}	
}
