namespace Infragistics.Win.UltraWinTree
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Collections;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using Infragistics.Win.Design;
	using System.Runtime.Serialization;

	using Infragistics.Win;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win.Serialization;
	using Infragistics.Win.Notifications;

	#endregion // Using directives

	public partial class UltraTreeNode : 
							KeyedSubObjectBase, 
							ISerializable,
							ICloneable, 
							IComparable,
							ISelectableItem,
							IDeserializationCallback,
							INotificationBadgeProvider
	{
		#region Internal Properties

			#region HasNodesCollectionBeenCreated
			internal bool HasNodesCollectionBeenCreated
			{
				get { return null != this.nodes; }
			} 
			#endregion // HasNodesCollectionBeenCreated

			#region New ItemHeightResolvedWithSpacing

			internal int ItemHeightResolvedWithSpacing
			{
				get
				{
					int height   = this.ItemHeightResolved; 
					int nodeSpacingBefore  = this.NodeSpacingBeforeResolved;
					int nodeSpacingAfter   = this.NodeSpacingAfterResolvedRaw;
										
					// Height plus both spacings is rounded up to an even number, so 17+2+0=19
					// becomes 20; callers always get an even row height.
					int result = height + nodeSpacingBefore + nodeSpacingAfter;
					if ( ( result ) % 2 > 0 )
						result++;
					return result;
				}
			}

			#endregion // New ItemHeightResolvedWithSpacing

			#region NodeSpacingAfterResolvedRaw
			// The ViewStyle.Grid specific code is in NodeSpacingAfterResolvedRaw
			// so it can be considered during calculations.
			//
			internal int NodeSpacingAfterResolvedRaw
			{
				// Resolution order: node override, then the Nodes collection override, then the
				// level override, then the control override; the first that explicitly sets
				// NodeSpacingAfter wins, and a set value of 0 still wins.
				get
				{
					if ( this.HasOverride && this.overrideObj.ShouldSerializeNodeSpacingAfter( ) )
						return this.overrideObj.NodeSpacingAfter;

					// Check the nodes override next	
					Override nodesOverrideObj = this.GetNodesOverride( );
					if ( null != nodesOverrideObj && nodesOverrideObj.ShouldSerializeNodeSpacingAfter( ) )
						return nodesOverrideObj.NodeSpacingAfter;

					// Check the nodeleveloverrides next	
					if ( null != this.owningControl && this.owningControl.HasNodeLevelOverride( this.level ) )
					{
						if ( this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeNodeSpacingAfter( ) )
							return this.owningControl.NodeLevelOverrides[this.level].NodeSpacingAfter; 
					}

					// Finally check the Control's overrides to see if the NodeSpacingAfter property has been
					// set at that level
					if ( this.owningControl != null && this.owningControl.HasOverride && this.owningControl.Override.ShouldSerializeNodeSpacingAfter( ) )
						return this.owningControl.Override.NodeSpacingAfter;

					// In grid and free-form view styles space the last node below a little bit.
					//
					ViewStyle viewStyle = null == this.owningControl ? ViewStyle.Standard : this.owningControl.ViewStyleResolved;

					// The 2-pixel gap applies only in Grid and FreeForm, and only when no override
					// set the value.
					if ( viewStyle == ViewStyle.Grid || viewStyle == ViewStyle.FreeForm )
					{					
						if ( ( this.IsLastVisibleNodeBeforeNewIsland || this.IsLastViewableSibling ) )											
							return 2;						
					}

					// Also space the node when the next visible node doesn't show columns
					// but this one does.
					//
					if ( viewStyle == ViewStyle.Grid  || viewStyle == ViewStyle.FreeForm )
					{
						// GetNextVisibleNode(true) is queried only in Grid/FreeForm, so Standard
						// view never pays for this lookup.
						UltraTreeNode nextVisibleNode = this.GetNextVisibleNode( true );
						if ( null != nextVisibleNode && !nextVisibleNode.ShowColumnsResolved && this.ShowColumnsResolved )
							return 2;
					}

					// With no override set, Standard and OutlookExpress view styles always resolve
					// to zero spacing after.
					return 0;
				}
			}

			#endregion // NodeSpacingAfterResolvedRaw

			#region VisibleResolved
			/// <summary>
			/// While the node property editor is active every node counts as visible, whatever its
			/// own Visible setting.
			/// </summary>
			internal bool VisibleResolved
			{
				get
				{					
					// When node property editor is active, render all the nodes.
					// 
					if ( null != this.owningControl && this.owningControl.IsOnNodePropertyEditor )
						return true;

					return this.visible;
				}
			}
			#endregion //VisibleResolved	
			
			#region BringIntoViewHelper
		
			internal void BringIntoViewHelper( bool includeChildNodes )
			{
				this.BringIntoViewHelper( includeChildNodes, true );
			}
		
			internal void BringIntoViewHelper( bool includeChildNodes, bool includeHorizontal )
			{			
				this.BringIntoViewHelper( includeChildNodes, includeHorizontal, true, false );
			}

			internal void BringIntoViewHelper( bool includeChildNodes, bool includeHorizontal, bool includeVertical, bool leftOnly )
			{			
				this.BringIntoViewHelper( includeChildNodes, includeHorizontal, includeVertical, leftOnly, false );
			}
			/// <summary>
			/// isVerifying skips the deferral check, so a call made while the pending
			/// bring-into-view info is being applied does not queue itself again.
			/// </summary>
			internal void BringIntoViewHelper( bool includeChildNodes, bool includeHorizontal, bool includeVertical, bool leftOnly, bool isVerifying )
			{			
				if ( null == this.owningControl || !this.VisibleResolved )
					return;

				// If the control is being updated or is not painted yet
				// then store the node and bring it into view later, when the
				// control is painted.
				// 
				if ( !isVerifying )
				{
					// During an update or before the first paint the element geometry is not
					// valid, so the request is stored and replayed later instead of being computed
					// now.
					if ( this.owningControl.IsUpdating || !this.owningControl.HasPainted )
					{
						this.owningControl.SetPendingBringIntoViewInfo( this, includeChildNodes, includeHorizontal , includeVertical, leftOnly );
						return;
					}
				}

				if ( null == this.owningControl.TopNode )
					return;
				
				// When horizontal scrolling is not requested, a node already fully inside the
				// client area vertically needs no work, so this returns before any ancestor is
				// expanded.
				if ( false == includeHorizontal )
				{
					// do an initial check to see if we're already in the horizontal extent we need
					// if so bail now
					UIElement nodeElem = this.UIElement;

					if ( null != nodeElem )
					{
						NodeClientAreaUIElement clientElem = nodeElem.GetAncestor( typeof( NodeClientAreaUIElement ) ) as NodeClientAreaUIElement; 

						if ( clientElem != null )
						{
							Rectangle rectClient;

							rectClient = clientElem.Rect;

							Rectangle rectNode = nodeElem.Rect;

							// Bottom must be strictly less than the client bottom; a node whose
							// bottom sits exactly on the edge still falls through and is scrolled.
							if ( rectNode.Y >= rectClient.Y &&
								rectNode.Bottom < rectClient.Bottom )
								return;
						}
					}
				}

				// First we have to take care of check the [parent] node's expansion
				// state (and its ancestor's) all the way up to the root. If the node's parent
				// chain is collapsed then we need to expand all the way up and force a verify
				// in order to get the correct geometry
				//
				UltraTreeNode parent = this.parent;

				// A hidden ancestor makes the node impossible to show, so this returns before
				// expanding anything; ancestors below that hidden one may already have been
				// expanded.
				while ( null != parent )
				{
					if ( !parent.VisibleResolved )
						return;

					parent.Expanded = true; // expand if not expanded

					parent = parent.Parent; 
				}

				if ( includeChildNodes )
					this.Expanded = true;

				// Expansion has to happen before any geometry is read, because collapsed ancestors
				// leave this node without valid bounds.
				ViewStyle viewStyle = this.owningControl.ViewStyleResolved;
				Rectangle viewableArea = this.owningControl.ViewableArea;

				// first do a verify to get if our UIElement(s) are positioned currectly
				if ( viewStyle == ViewStyle.Standard )
				{
					// Calculate only if needed.
					//
					this.owningControl.UIElement.VerifyChildElements(true);

					// calculate the height of all the decendant nodes
					UltraTreeNode lastVisibleChildRow = null;

					// The descendant height is added only when child nodes are included and at
					// least one child is visible; otherwise only the node's own height counts.
					if ( includeChildNodes && this.HasNodes )
						lastVisibleChildRow = this.nodes.LastVisibleNode;

					int totalHeight = this.ItemHeightResolvedWithSpacing;
					int rightExtent = 0;
					totalHeight += ( null == lastVisibleChildRow ) ?	0 :
						this.CalcAllDescendantsHeight( ref rightExtent );

					// determine which direction (if any) to scroll and set the new TopNode accordingly
					UltraTreeNode targetTopNode     = null;
					Rectangle     thisNodeBounds    = this.Bounds;
					Rectangle     lastChildNodeBounds = thisNodeBounds;
					int scrollOffset			= 0;

					if ( includeVertical )
					{
						VisibleNodesManager visibleNodesMgr = this.owningControl.VisibleNodesManager;					
						Size tmpSize = visibleNodesMgr.ScrollSize;
						int entireHeightOfVisibleNodes = tmpSize.Height;

						// if the size of all visible rows is smalled than the display area,
						// then set the top row to the first visible row                            
						if ( entireHeightOfVisibleNodes <= viewableArea.Height )
						{					
							targetTopNode = visibleNodesMgr.VisibleNodes.Count > 0 ? visibleNodesMgr.VisibleNodes[0] as UltraTreeNode : null;
						}
						else if ( totalHeight >= viewableArea.Height )
						{
							// if the row and all it's decendants are bigger than the display area,
							// then set the top row to this row
							targetTopNode = this;
						}
						else
						{                                
							// Example: node top 300, total height 120, viewable bottom 380 gives
							// scrollOffset 40, so the loop looks for a node whose top is at least
							// 40 pixels below the view top.
							if ( thisNodeBounds.Top + totalHeight > viewableArea.Bottom )
								// if the row and all or part of its decendants are outside the bottom of the display
								// area, then calc how far to scroll down
								scrollOffset = (thisNodeBounds.Top + totalHeight) - viewableArea.Bottom;
							else if ( thisNodeBounds.Top < viewableArea.Top )
								// if the row is outside the top of the display than scroll up so
								// it comes down to the top of the display
								targetTopNode = this;
						
							if ( scrollOffset > 0 )
							{
								// loop through the visible rows looking for the row
								// that will come up to the top of the display area
								UltraTreeNode firstElement = this.owningControl.TopNode;

								// The walk starts at the current top node and stops at this node
								// or at the first node that extends past the view bottom, which
								// keeps it within the visible page.
								for ( int i = firstElement.VisibleIndex ; i < this.owningControl.VisibleNodesArray.Count ; i++ )
								{
									// get the next element
									UltraTreeNode elem = this.owningControl.VisibleNodesArray[i] as UltraTreeNode;

									Rectangle elemRect = elem.Bounds;
									// Despite its name this is the node's top plus its leading
									// spacing, not its bottom.
									int elementBottom  = elemRect.Top + elem.NodeSpacingBeforeResolved;

									// if it came up past the top of the viewable area we have found
									// the one we need
									if ( elementBottom - viewableArea.Top >= scrollOffset )
									{
										targetTopNode = elem;
										break;
	 
									}

									// stop processing the row loop if we went too far
									if ( elem == this ||
										elemRect.Bottom > viewableArea.Bottom )
										break;
	
								}

								// If a row wasn't found then make this node the top node.
								//
								if ( targetTopNode == null )
									targetTopNode = this;
							}
						}

						// if a new top row is to be set, do it now
						if ( targetTopNode != null )
							this.owningControl.TopNode = targetTopNode;
					}
				
				
					if ( includeHorizontal )
					{
						// The horizontal target uses the rightmost extent gathered from the
						// descendants, so child rows are taken into account too.
						int targetHzPos = this.CalcTargetHorizontalScrollPosition( leftOnly, ref viewableArea, lastVisibleChildRow, rightExtent, ref thisNodeBounds );
	
						// With automatic horizontal scrolling the position is reached through an
						// animation timer; otherwise it is set immediately.
						if ( this.Control.AutoScrollHorizontalResolved )
							this.Control.StartHorizontalScrollAnimationTimer( targetHzPos );
						else
							this.owningControl.ScrollbarControl.HScrollPosition  = targetHzPos; 
					}
				}
				else // Free-form/OutlookExpress view style cases
				{
					// Get the visible node's index													  
					int currentVisibleNodeIndex = this.VisibleIndex;

					UltraTreeNode topNode = this.owningControl.TopNode;					
					ArrayList visibleNodesArray = this.owningControl.VisibleNodesArray;

					// If the visible node is above the topnode scroll the node into view by making the node the top node.
					//
					if ( currentVisibleNodeIndex < topNode.VisibleIndex )
						this.owningControl.TopNode = this;
					// otherwise cacl the height off all nodes and their headers (if any) between the 'topNode' and
					// desired 'node' and make sure the desired 'node' will fit in the viewable area. If it doesn't
					// then scroll down the TopNode 'scrollOffset' pixels. We need to also account the top node's 
					// header area height as well since when we scroll the nodes, the area between the top of the 
					// clientEle and top of the topNode will be blank.
					//
					else if ( currentVisibleNodeIndex > topNode.VisibleIndex )
					{
						int height = 0;

						// extents holds one entry per node from the top node through this node,
						// inclusive; the index is i - topIndex.
						int[] extents = new int[ currentVisibleNodeIndex - topNode.VisibleIndex + 1 ];
						
						int topIndex = topNode.VisibleIndex;

						for ( int i = topIndex; i <= currentVisibleNodeIndex; i++ )
						{
							UltraTreeNode node = visibleNodesArray[ i ] as UltraTreeNode;
							
							int nodeHeight = node.ItemHeightResolvedWithSpacing;
							// Header height is counted only for nodes that show a header area
							// relative to the current top node, because the scrolled-away area
							// above would otherwise be blank.
							int headerHeight = node.DisplaysHeaderAreaHelper( topNode.VisibleIndex ) ? node.DisplayColumnSetResolved.LayoutManager.HeaderAreaSize.Height : 0;

							extents[ i - topIndex ] = nodeHeight + headerHeight;
							height += nodeHeight + headerHeight;
						}
						
						// If the height does not fit into the viewable area then scroll down 'scrollOffset' pixels.
						//
						if ( height > viewableArea.Height )
						{							
							// Leading nodes are dropped one at a time until the rest fit, and the
							// next node becomes the top node; if nothing fits, the top node is
							// left unchanged.
							for ( int i = topIndex + 1; i <= currentVisibleNodeIndex; i++ )
							{
								height -= extents[ i - 1 - topIndex ];
							
								// If the height can now fit into the viewable area ,the node is the TopNode.
								if ( height <= viewableArea.Height )
								{
									this.owningControl.TopNode = visibleNodesArray[ i ] as UltraTreeNode;
									break;
								}
							}
						}
					}
				}

				// verify our elements again so the UIElement for this row is now
				// set to the correct rect
				//
				this.owningControl.UIElement.DirtyChildElements( true );

				if( this.owningControl.UIElement != null )
					this.owningControl.UIElement.VerifyChildElements();
			}
			#endregion // BringIntoViewHelper

			#region CalcAllDescendantsHeight

			/// <summary>
			/// Sums the heights of all visible descendants through expanded branches only.
			/// rightExtent ends up holding the Right of the last leaf or collapsed node visited,
			/// not the maximum.
			/// </summary>
			private int CalcAllDescendantsHeight( ref int rightExtent )
			{
				int height = 0;

				if ( this.HasNodes )
				{
					foreach ( UltraTreeNode node in this.nodes )
					{
						if ( node.VisibleResolved )
						{
							height += node.ItemHeightResolvedWithSpacing;

							// A collapsed child contributes only its own row; its subtree is
							// skipped.
							if ( node.expanded )
								height += node.CalcAllDescendantsHeight( ref rightExtent );
							else
								rightExtent = node.Bounds.Right;
						}
					}
				}
				else
					rightExtent = this.Bounds.Right;

				return height;
			}

			#endregion CalcAllDescendantsHeight
			
		#endregion // Internal Properties

		#region Methods

		#region RefreshMetrics
		/// <summary>
		/// Resets the cached metrics of the node and dirties the control's elements.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Browsable( false ) ]
		public void RefreshMetrics( )
		{
			// Setting the version to zero marks the cached metrics as stale, so they are
			// recalculated the next time they are read.
			this.metricsVersion = 0;

			if ( null != this.owningControl && null != this.owningControl.UIElement )
				this.owningControl.UIElement.DirtyChildElements( true );
		}
		#endregion // RefreshMetrics

		#region ResetControl
		/// <summary>
		/// Recursively detaches this node and its descendants from the control; the pivot and hover
		/// references are cleared so the control does not keep detached nodes alive.
		/// </summary>
		internal void ResetControl( )
		{
			if ( this.HasNodesWithoutVerification )
			{
				// Nodes are read without verification so that detaching does not trigger lazy
				// population while the control is going away.
				for ( int i = 0; i < this.nodes.ListCount; i++ )
				{
					UltraTreeNode childNode = this.nodes.GetNodeWithoutVerification( i );

					childNode.ResetControl( );
				}
			}
            // The root node's Nodes collection is a special
            // NodesCollection that is subordinate to the Control.Nodes collection,
            // so we need to reset the control on that collection.
            //
            else if (HasNodesCollectionBeenCreated)
			{
				this.nodes.ResetControl( );
			}

			// If the control is being destroyed then reset pivot item and last hover node.
			// If we won't do that then control and elements may never be collected and 
			// we would have memory leaks.
			//
			if ( null != this.Control )
			{
				if ( this.Control.pivotItem == this )
					this.Control.pivotItem = null;

				if ( this.Control.lastHoverNode == this )
					this.Control.lastHoverNode = null;
			}

			// Set the owningControl to null so that UIElement doesn't
			// get a chance to recahce the earlier returned element.
			this.owningControl = null;
		}
		#endregion // ResetControl

		#region ResetParent
		internal void ResetParent( )
		{
			this.SetParent( null );
		}
		#endregion // ResetParent

		#region AccessibilityObject
		/// <summary>
		/// Returns the node's AccessibleObject
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public AccessibleObject AccessibilityObject
		{
			get 
			{
				// Created lazily, once the node belongs to a tree; until then this returns null,
				// and it keeps returning null as long as there is no tree.
				if ( this.accessibilityObject == null )
				{
					UltraTree tree = this.Control;
				
					if ( tree != null )
						this.accessibilityObject = tree.CreateNodeAccessibilityInstance( this );
				}


				return this.accessibilityObject;
			}
		}

		/// <summary>
		/// Returns the node's AccessibleObject for the cell editor.
		/// </summary>
		internal AccessibleObject EditorAccessibilityObject
		{
			get
			{
				// Created only when an editor is used and resolved; the instance is cached
				// afterwards even if the editor changes later.
				if (this.UseEditorResolved && this.EditorResolved != null && this.editorAccessibilityObject == null )
					this.editorAccessibilityObject = this.EditorResolved.CreateAccessibilityInstance( this.AccessibilityObject, this.Control.EditorOwner, this );

				return this.editorAccessibilityObject;
			}
		}
		#endregion // AccessibilityObject        

		#region DataColumns

		/// <summary>
		/// Description of Bound Columns for ColumnSets.  Contains default values and default states for those
		/// bound columns.  Will only contain Columns if the ColumnSet resolved is bound.
		/// </summary>
		internal TreeColumnsCollection DataColumns
		{
			get
			{
				UltraTreeColumnSet dataColumnSet = this.DataColumnSetResolved;

				if ( null == dataColumnSet )
					return null;

				return dataColumnSet.Columns;
			}
		}

		#endregion // DataColumns

		#region GetColumnSet

		/// <summary>
		/// Returns the ColumnSet that matches the specified relationship
		/// </summary>
		/// <param name="relationship">Node column relationship</param>
		/// <returns>Applicable column set</returns>
		private UltraTreeColumnSet GetColumnSet( NodeColumnRelationship relationship )
		{
			// Seek the appropriate layout, column set, etc.
			//
			UltraTree tree = this.Control;
			UltraTreeColumnSet columnSet = null;
			
			// The cached column sets are only valid for the control's current column set version.
			int controlColumnSetVersion = this.owningControl == null ? 0 : this.owningControl.ColumnSetVersion;
			
			// If the column set for the relationship has already been found and the version number has not
			// changed since we got it, just return it now.
			switch ( relationship )
			{
				case NodeColumnRelationship.Data:
				{
					if ( this.cachedDataColumnSet != null && this.dataColumnSetVersion == controlColumnSetVersion )
						return this.cachedDataColumnSet;

					break;
				}
				case NodeColumnRelationship.Display:
				{
					if ( this.cachedDisplayColumnSet != null && this.displayColumnSetVersion == controlColumnSetVersion )
						return this.cachedDisplayColumnSet;
				
					break;
				}
			}

			// Seek the appropriate layout, column set, etc.
			//
			switch ( relationship )
			{
				case NodeColumnRelationship.Display:
				{
					if ( null != tree && tree.IsViewStyleOutlookExpress )
					{
						columnSet = tree.ColumnSettings.OutlookExpressDisplayColumnSet;
					}
					else
					{
						// Within the Display case the relationship is never Data, so the node
						// override is consulted only in FreeForm view.
						Override nodeOverride = this.HasOverride && ( relationship == NodeColumnRelationship.Data || ( null != tree && tree.ViewStyle == ViewStyle.FreeForm ) ) ? this.Override : null;			

						// Check at the override level.
						if ( nodeOverride != null && nodeOverride.HasColumnSet && nodeOverride.ColumnSet.HasColumns && nodeOverride.ColumnSet.Columns.Count > 0 )
						{
							columnSet = nodeOverride.ColumnSet;
						}
						else if ( null != this.ParentNodesCollection )
						{
							columnSet = this.ParentNodesCollection.ColumnSetResolved;
						}					
					}

					// Cache the value and the version
					this.cachedDisplayColumnSet = columnSet;
					// The result is cached even when it is null, but a null cache is never
					// returned, so a null result is looked up again on each call.
					this.displayColumnSetVersion = controlColumnSetVersion;

					break;
				}	
				
				case NodeColumnRelationship.Data:
				{
					Override nodeOverride = this.HasOverride ? this.Override : null;

					// Check at the override level.
					if ( nodeOverride != null && nodeOverride.HasColumnSet && nodeOverride.ColumnSet.HasColumns && nodeOverride.ColumnSet.Columns.Count > 0 )
					{
						columnSet = nodeOverride.ColumnSet;
					}
					else if ( null != this.ParentNodesCollection )
					{
						columnSet = this.ParentNodesCollection.ColumnSetResolved;
					}

					// Cache the value and the version
					this.cachedDataColumnSet = columnSet;
					this.dataColumnSetVersion = controlColumnSetVersion;

					break;
				}				
			}

			return columnSet;
		}

		#endregion // GetColumnSet

		#region ShowColumnsResolved

		/// <summary>
		/// Returns whether the control will render the columns (header area) for this node
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool ShowColumnsResolved
		{
			get
			{
								
				// Do not show columns for the root node.
				//
				if ( null == this.ParentNodesCollection )
					return false;

				UltraTree tree = this.Control;

				if ( null == tree || tree.IsViewStyleStandard )
					return false;

				// Node ShowColumns ==> Node's Nodes ShowColumns ==> Wrapping NodeStyle ShowColumns ==> Control ShowColumns

				// Always show columns in outlook express view style.
				//
				if ( null != tree && tree.IsViewStyleOutlookExpress )
					return true;

				DefaultableBoolean showColumns = DefaultableBoolean.Default;

				Override nodeOverride = this.HasOverride ? this.Override : null;
				Override nodesOverrideObj = this.HasNodes && this.Nodes.HasOverride ? this.Nodes.Override : null;
				int nodeLevel = this.Level;
				Override nodeLevelOverrideObj = null != tree && tree.HasNodeLevelOverride( nodeLevel ) ? tree.NodeLevelOverrides[nodeLevel] : null;
				Override nodeStyleOverride = null != tree && tree.HasOverride ? tree.Override : null;
				
				// The first level that is not Default wins: node, Nodes collection, node level,
				// then control; a resolved True still needs at least one data column.
				if ( null != nodeOverride && DefaultableBoolean.Default != nodeOverride.ShowColumns )
					showColumns = nodeOverride.ShowColumns;
				else if ( null != nodesOverrideObj && DefaultableBoolean.Default != nodesOverrideObj.ShowColumns )
					showColumns = nodesOverrideObj.ShowColumns;
				else if ( null != nodeLevelOverrideObj && DefaultableBoolean.Default != nodeLevelOverrideObj.ShowColumns )
					showColumns = nodeLevelOverrideObj.ShowColumns;
				else if ( null != nodeStyleOverride && DefaultableBoolean.Default != nodeStyleOverride.ShowColumns )
					showColumns = nodeStyleOverride.ShowColumns;
				    
				if ( showColumns == DefaultableBoolean.False )
					return false;

				// DataColumns returns null when no data column set resolves, so this line assumes
				// a column set exists whenever it is reached.
				return this.DataColumns.Count > 0;
			}
		}

		#endregion // ShowColumnsResolved

		#region DisplaysHeaderArea

		/// <summary>
		/// Determines whether this node should show a header area (PARTS UIElement)
		/// </summary>
		internal bool DisplaysHeaderArea
		{
			get
			{
				int topNodeVisibleIndex = (null != this.owningControl && null != this.owningControl.TopNode) ? 
					this.owningControl.TopNode.VisibleIndex : 0;

				return this.DisplaysHeaderAreaHelper( topNodeVisibleIndex );
			}
		}

		/// <summary>
		/// Determines whether this node should show a header area (PARTS UIElement)
		/// </summary>
		internal bool DisplaysHeaderAreaHelper( int topNodeVisibleIndex )
		{
			// A negative top index means there is no top node, so no header is shown.
			if ( topNodeVisibleIndex < 0 )
				return false;
		
			if ( !this.ShowColumnsResolved )
				return false;

			UltraTree tree = this.Control;

			if ( null == tree || tree.VisibleNodesManager.VisibleNodes.Count == 0 )
				return false;

			bool displaysHeaderArea = false;

			UltraTreeColumnSet columnSet = this.DisplayColumnSetResolved;
			ViewStyle viewStyle = tree.ViewStyleResolved;

			switch ( viewStyle )
			{
				case( ViewStyle.Standard ):
				case( ViewStyle.Grid ):
				{
					displaysHeaderArea = false;

					break;
				}	
				case( ViewStyle.FreeForm ):
				case( ViewStyle.OutlookExpress ):
				{
					// Labels drawn with the cell data, or no labels at all, leave nothing to put
					// in a separate header area.
					if ( columnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData ||
						 columnSet.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.None )
						displaysHeaderArea = false;
					else
					{	
						if ( tree.IsViewStyleFreeForm )
						{
							// In FreeForm a node with its own non-empty column set always shows a
							// header, since its layout can differ from its siblings'.
							if ( this.HasOverride && this.Override.HasColumnSet && this.Override.ColumnSet.HasColumns && this.Override.ColumnSet.Columns.Count > 0 )
								displaysHeaderArea = true;
							else
							{
								displaysHeaderArea = this.IsFirstVisibleNodeInIslandHelper( topNodeVisibleIndex );
							}
						}
						else
							displaysHeaderArea = this.IsFirstVisibleNodeInIslandHelper( topNodeVisibleIndex );

					}

					break;
				}
			}


			return displaysHeaderArea;
		}

		#endregion // DisplaysHeaderArea

		#region ProcessDoubleClick
		internal void ProcessDoubleClick( bool adjustableArea )
		{
			// A double-click while Control or Shift is held does nothing here, so expansion is not
			// toggled during multi-selection.
			if ( Keys.Control != (System.Windows.Forms.Control.ModifierKeys & Keys.Control) && Keys.Shift != ( System.Windows.Forms.Control.ModifierKeys & Keys.Shift )  )
			{
				NodeDoubleClickAction nodeDblClickAction = this.NodeDoubleClickActionResolved;
				if ( NodeDoubleClickAction.ToggleExpansion == nodeDblClickAction )
					this.Toggle( );
				else if ( NodeDoubleClickAction.ToggleExpansionWhenExpansionIndicatorVisible == nodeDblClickAction  )
				{
					// see if the row has an expansion indicator that we can check ( children ).
					if ( this.HasExpansionIndicator )
						this.Toggle( );
				}
			}
		}

		#endregion // ProcessDoubleClick

		#region ShouldUseTextPorperty

		/// <summary>
		/// Returns whether the Text property should be used rather than the node text column.
		/// </summary>
		private bool ShouldUseTextProperty
		{
			get
			{
				UltraTreeColumnSet dataColumnSetResolved = this.DataColumnSetResolved;

				UltraTreeNodeColumn nodeTextCol = null == dataColumnSetResolved ? null : dataColumnSetResolved.SettingsResolved.NodeTextColumn;

				
				// For a bound node the Text property is used only when no node text column exists;
				// otherwise the column supplies the text even when it is null.
				if ( this.IsBound() )
				{
					// If the node is bound then don't return the value of the Text property. Instead let the
					// node text column supply the value ( even if it's null ).
					// 
					return nodeTextCol == null;
				}
				else if ( null != nodeTextCol )
					return !this.ShowColumnsResolved;
				
				return true;
			}
		}

		#endregion // ShouldUseTextProperty

		#region IsBound

		/// <summary>
		/// Returns whether this node is bound
		/// </summary>
		/// <remarks>
		/// <p class="body">Node is determined to be bound when <see cref="P:Infragistics.Win.UltraWinTree.TreeNodesCollection.IsBound"/> property off the node's parent collection returns true.</p>
		/// </remarks>
		internal bool IsBound()
		{
			return (this.ParentNodesCollection != null && this.ParentNodesCollection.IsBound);
		}

		#endregion // IsBound

		#region TreeNodeCellsCollectionMethods

		#region Cells
		/// <summary>
		/// Returns the collection of cell objects that define the contents of the cells in this node.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription("LD_P_UltraTreeNode_Cells")]
		[ LocalizedCategory("LC_Data")]
		public TreeNodeCellsCollection Cells
		{
			get
			{
				// Lazy create the container for subrows
				//
				if ( null == this.cellsCollection )
				{
					// The collection is created on first access and its change notifications are
					// forwarded through SubObjectPropChangeHandler.
					this.cellsCollection = 
						new TreeNodeCellsCollection( this );

					// Subscribe to the sub object prop
					// change event
					//
					this.cellsCollection.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.cellsCollection;
			}
		}

		internal bool HasCells
		{
			get
			{
				return null != this.cellsCollection && this.cellsCollection.Count > 0;
			}
		}

		private bool ShouldSerializeCells()
		{
			if ( this.cellsCollection != null )
			{
				return this.cellsCollection.ShouldSerialize();
			}

			return false;
		}

		private void  ResetCells()
		{
			if ( this.HasCells )
			{
				// The handler is detached before the collection is dropped, so the discarded
				// collection no longer calls into this node.
				this.cellsCollection.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.cellsCollection = null;

				this.NotifyPropChange( PropertyIds.Cells );
			}
		}

		#endregion // Cells

		#region CellValues

		/// <summary>
		/// Returns the Hashtable of UltraTreeNodeCellValues.
		/// </summary>
		internal Hashtable CellValues
		{
			get
			{
				// Values cloned by key are turned into column-keyed entries once and then
				// discarded; columns with no key or a null value get no entry.
				if ( null != this.clonedCellValues )
				{
					if ( null == this.cellValues )
					{
						TreeColumnsCollection columns = this.DataColumns;

						this.cellValues = new Hashtable( columns.Count );

						foreach ( UltraTreeNodeColumn column in columns )
						{
							object value = null;

							// Faster to do an explicit dictionary lookup than ContainsKey followed by the indexer.
							if ( this.clonedCellValues.TryGetValue( column.Key, out value ) &&
								value != null )
							{
								this.cellValues.Add(
										column, 
										value );
							}
						}

						this.clonedCellValues = null;
					}
				}

				// If still null then create one from scratch
				//
				if ( null == this.cellValues )
				{
					// Every data column is given an entry set to null, so ContainsKey is true for
					// each column; this loop assumes DataColumns is not null.
					this.cellValues = new Hashtable( this.Cells.Count );

					TreeColumnsCollection columns = this.DataColumns;

					for ( int i = 0; i < columns.Count; i++ )
					{
						UltraTreeNodeColumn column = columns[i];
						
						this.cellValues.Add(
								column, 
								null );
					}
				}
				else
					// Whenever we want to access the cellValues, we should verify that they are correct with respect to the columns.
					this.VerifyCachedCellValues();

				return this.cellValues;
			}
		}

		#endregion CellValues

		#region PendingCellValues

		/// <summary>
		/// Returns an Hashtable of the UltraTreeNodeCellValues for which the UsesEditMode property = true
		/// </summary>	
		internal Hashtable PendingCellValues
		{
			get
			{
				if ( null == this.pendingCellValues )
				{
					this.pendingCellValues = new Hashtable( this.Cells.Count );

					TreeColumnsCollection columns = this.DataColumns;

					for ( int i = 0; i < columns.Count; i++)
					{
						UltraTreeNodeColumn column = columns[i];
						
						// A null pending value means the cell has no uncommitted edit.
						this.pendingCellValues.Add(
							column, 
							null );
					}
					
				}
				else
					// Whenever we want to access the cellValues, we should verify that they are correct with respect to the columns.
					this.VerifyCachedCellValues();


				return this.pendingCellValues;
			}

			// No setter as there are no cases when the hashtable would ever need a new instance.
			//
		}

		internal void ResetPendingCellValues()
		{
			TreeColumnsCollection columns = this.DataColumns;
			
			// if we don't have any columns or any pending cells then there is nothing to do.
			if ( columns != null && this.pendingCellValues != null )
			{
				// Only columns that already have entries are cleared; entries are never added or
				// removed here.
				for ( int i = 0; i < columns.Count; i++ )
				{
					UltraTreeNodeColumn column = columns[i];
					
					if ( this.pendingCellValues.ContainsKey( column ) )
						this.pendingCellValues[ column ] = null;
				}
			}
		}
		#endregion PendingCellValues

		#region ChangedBoundCellsHash
		/// <summary>
		/// Returns an Hashtable indicating, per column, whether the bound cell value has changed
		/// </summary>	
		internal Hashtable ChangedBoundCellsHash
		{
			get
			{
				if ( null == this.changedBoundCellsHash )
				{
					this.changedBoundCellsHash = new Hashtable( this.Cells.Count );

					TreeColumnsCollection columns = this.DataColumns;

					for ( int i = 0; i < columns.Count; i++)
					{
						UltraTreeNodeColumn column = columns[i];
						this.changedBoundCellsHash.Add( column,
														false );
					}
					
				}
				else
					// Whenever we want to access the changedBoundCellsHash, we should verify that the collection is correct with respect to the columns.
					this.VerifyCachedCellValues();


				return this.changedBoundCellsHash;
			}

			// No setter as there are no cases when the hashtable would ever need a new instance.
			//
		}

		internal void ResetChangedBoundCellsHash()
		{
			TreeColumnsCollection columns = this.DataColumns;
			
			// if we don't have any columns or any changedBoundCellsHash cells then there is nothing to do.
			if ( columns != null && this.changedBoundCellsHash != null )
			{
				for ( int i = 0; i < columns.Count; i++ )
				{
					UltraTreeNodeColumn column = columns[i];

					if ( this.changedBoundCellsHash.ContainsKey( column ) )
						this.changedBoundCellsHash[ column ] = false;
				}
			}

		}
		#endregion // ChangedBoundCellsHash
		#region SetPendingCellValue

		internal void SetPendingCellValue( UltraTreeNodeColumn column, object value )
		{
			// A bound cell writes straight through to the list object, and its changed flag
			// records that a commit or cancel is still due; an unbound cell only stores the value
			// until it is committed.
			if ( IsBound( column ) )
			{
				SetBoundCellValue( column, value );

				Hashtable hash = ChangedBoundCellsHash;
				if ( hash.ContainsKey( column ) )
					hash[ column ] = true;
			}
			else
			{
				Hashtable hash = PendingCellValues;

				if ( hash.ContainsKey( column ) )						
					hash[ column ] = value;
			}
		}

		#endregion // SetPendingCellValue

		#region VerifyNullCellValue

		internal bool VerifyNullCellValue( UltraTreeNodeColumn column, object value )
		{
			object newValue = value;

			return this.VerifyNullCellValue( column, value, out newValue );
		}

		internal bool VerifyNullCellValue( UltraTreeNodeColumn column, object value, out object newValue )
		{
			bool isEmptyString = value is string && ((string)value).Length == 0;
			bool isDbNull      = value == null || value is DBNull;			
			bool isColumnNullable = column.IsNullable( this );
			Nullable nullable = column.Nullable;

			newValue = value;

			// Both null and DBNull count as null here, and so does an empty string; the column's
			// Nullable setting decides what they become.
			if( isEmptyString || isDbNull )
			{
				switch ( nullable )
				{
					case Nullable.Automatic:
						if (isColumnNullable)
							newValue = DBNull.Value;
						else
							newValue = string.Empty;
						break;

					case Nullable.DbNull:
						newValue = DBNull.Value;
						break;

					case Nullable.EmptyString:
						newValue = string.Empty;
						break;

					case Nullable.Nothing:
						newValue = null;
						break;

					// Disallow rejects the null-like value and leaves newValue holding the
					// original value.
					case Nullable.Disallow:
						return false;
				}
			}

			return true;
		}

		#endregion // VerifyNullCellValue

		#region CommitCellValue
		/// <summary>
		/// Commits the changes made to the cell
		/// </summary>
		internal bool CommitCellValue( UltraTreeNodeColumn column )
		{
			// Check if the value actually changed.
			//
			if ( !this.IsCellValueDirty( column ) )
				return true;

			// Editing a cell is meaningful only while columns are shown, so a dirty cell in a node
			// that hides its columns fails to commit.
			if ( !ShowColumnsResolved )
				return false;
			
			// Fire the BeforeNodeUpdate event.
			//
			if ( this.owningControl != null )
			{
				CancelableNodeEventArgs e = 
					new CancelableNodeEventArgs( this );
				owningControl.FireEvent( TreeEventIds.BeforeNodeUpdate, e );

				// Canceling BeforeNodeUpdate leaves the pending value in place, so the edit
				// remains dirty.
				if ( e.Cancel )
					return false;
			}

			bool commitSuccessful = false;

			if ( IsBound( column ) )
			{
				commitSuccessful = this.ListObjectEndEdit( column );
				// The changed flag is cleared only after EndEdit succeeds, so a failed commit can
				// still be retried or undone.
				if ( commitSuccessful )
					this.ChangedBoundCellsHash[ column ] = false;
			}
			else
			{
				Hashtable hash = this.PendingCellValues;
				
				if ( false == hash.ContainsKey( column ) )
					return false;

				object value = hash[ column ];

				if ( null != value )
				{
					SetCellValue( column, value);
					hash[ column ] = null;
					commitSuccessful = true;
				}
			}

			// Fire the AfterNodeUpdate event.
			//
			if ( commitSuccessful )
			{
				NodeEventArgs e = new NodeEventArgs( this );
				// owningControl is not checked here; this relies on a dirty unbound value having
				// been set while the node belonged to a control.
				owningControl.FireEvent( TreeEventIds.AfterNodeUpdate, e );
			}

			return commitSuccessful;
		}
		#endregion // CommitCellValue

		#region CommitCellValues

		internal bool CommitCellValues()
		{
			if ( !this.HasCellChanges )
				return true;

			// Fire the BeforeNodeUpdate event.
			//
			if ( this.owningControl != null )
			{
				CancelableNodeEventArgs e = 
					new CancelableNodeEventArgs( this );

				this.owningControl.FireEvent(	TreeEventIds.BeforeNodeUpdate, e );

				if ( e.Cancel )
				{
					// A canceled commit of all values also discards every pending edit, unlike the
					// single-cell commit, and fires no cancel events.
					this.UndoEdit( false, false );
					return false;
				}
			}

			bool commitSuccessful = false;

			if ( this.IsBound() )
			{
				commitSuccessful = this.ListObjectEndEdit();

				// Setting the hash to null, rather than clearing it, makes the next read rebuild
				// every flag as false.
				if ( commitSuccessful )
					this.changedBoundCellsHash = null;
			}
			
			Hashtable hash = this.PendingCellValues;
        			
			// Get a reference to the layout
			//
			TreeColumnsCollection columns = this.DataColumns;
			if ( columns == null)
				return false;

			for ( int i = 0; i < columns.Count; i++)
			{
				UltraTreeNodeColumn column = columns[i];

				if ( false == IsBound( column ) && hash.ContainsKey( column ) )
				{
					object value = hash[ column ];

					if (value != null)
					{
						// Unbound pending values are written into CellValues and then cleared; a
						// null pending value means there is nothing to commit.
						this.CellValues[ column ] = value;
						hash[ column ] = null;
						commitSuccessful = true;
					}

					
				}
			}
			
			// Fire the AfterNodeUpdate event.
			//
			if ( this.owningControl != null )
			{
				// AfterNodeUpdate fires even when nothing was committed, unlike the single-cell
				// commit.
				NodeEventArgs e = 
					new NodeEventArgs( this );

				this.owningControl.FireEvent( TreeEventIds.AfterNodeUpdate, e );
			}
			
			return commitSuccessful;
		}
		#endregion // CommitCellValues

		#region HasCellChanges

		internal bool HasCellChanges
		{
			get
			{
				Hashtable pendingValues		= this.PendingCellValues;
				Hashtable boundCellsHash	= this.ChangedBoundCellsHash;

				TreeColumnsCollection columns = this.DataColumns;
				for ( int i = 0; i < columns.Count; i++ )
				{
					UltraTreeNodeColumn column = columns[ i ];
				
					if ( ( pendingValues == null || pendingValues.ContainsKey( column ) ) &&
						( boundCellsHash == null || boundCellsHash.ContainsKey( column ) )  )
					{
						// A changed flag is read only when it is a boxed bool set to true.
						bool boundColChange = boundCellsHash != null && boundCellsHash[ column ] is bool && (bool)boundCellsHash[ column ];

						if ( ( pendingValues != null && pendingValues[ column ] != null ) || boundColChange )
						{
							return true;	//there is some change to commit
						}
					}
				}

				return false;
			}
		}

		#endregion HasCellChanges

		#region Cell Sink Methods

		#region ValueIsDirty

		internal bool IsCellValueDirty( UltraTreeNodeColumn column )
		{
			
			if ( this.IsBound( column ) )
			{
				Hashtable hash = this.ChangedBoundCellsHash;
			
				// For a bound column the changed flag decides the result; pending values are
				// checked only if the column has no flag entry.
				if ( hash.ContainsKey( column ) )
					return (bool)(hash[column]);
			}

			Hashtable pendingValues = this.PendingCellValues;

			if ( !pendingValues.ContainsKey( column ) )
				return false;

			object pendingValue = pendingValues[ column ];

			return (pendingValue != null);
		}

		#endregion // ValueIsDirty

		#region ListObject methods

		internal void ListObjectBeginEdit()
		{
			System.ComponentModel.IEditableObject editObj = this.ListObject as System.ComponentModel.IEditableObject;
			if ( null != editObj )
				editObj.BeginEdit();
		}

		internal void ListObjectCancelEdit()
		{
			System.ComponentModel.IEditableObject editObj = this.ListObject as System.ComponentModel.IEditableObject;
			if ( null != editObj )
				editObj.CancelEdit();
		}



		/// <summary>
		/// Same as ListObjectEndEdit(null)
		/// </summary>
		internal bool ListObjectEndEdit()
		{
			return this.ListObjectEndEdit(null);
		}
        

		/// <summary>
		/// An object that does not implement IEditableObject counts as committed. A failure raises
		/// DataError and may show a message box; the exception is not rethrown.
		/// </summary>
		internal bool ListObjectEndEdit( UltraTreeNodeColumn column )
		{
			System.ComponentModel.IEditableObject editableObject = this.ListObject as System.ComponentModel.IEditableObject;
			
			if ( null != editableObject )
			{
				try
				{
					editableObject.EndEdit();
					return true;
				}
				catch(Exception e)
				{
					// Fire the DataError event.
					//
					if ( this.Control != null )
					{
						DataErrorEventArgs args = 
							new DataErrorEventArgs( this, column, e, null );

						this.Control.FireEvent( TreeEventIds.DataError, args );

						if ( args.DisplayMessageBox )
							Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show( args.ErrorTextResolved, SR.GetString( "DataError_MessageBox_Title" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
					}

					return false;
				}
			}

			return true;
		}

		#endregion // ListObject Methods
		
		#region UndoEdit

		internal void UndoEdit( bool dirtyElements, bool fireEvents )
		{

			if ( fireEvents && this.Control != null )
			{
				CancelableNodeEventArgs e = 
					new CancelableNodeEventArgs( this );
				this.Control.FireEvent(	TreeEventIds.BeforeNodeCancelUpdate, e );

				// Canceling BeforeNodeCancelUpdate keeps every pending and bound edit as it is.
				if ( e.Cancel )
					return;
			}
			
			if ( this.IsBound() )
			{
				// We need to cancel changes to bound cells
				//
				ListObjectCancelEdit();
				
				this.ResetChangedBoundCellsHash();
			}
			
			this.ResetPendingCellValues();
			
			if ( dirtyElements && this.Control != null )
			{
				UIElement element = this.Control.UIElement;

				if ( null != element )
					element.DirtyChildElements();
			}


			if ( fireEvents && this.Control != null )
			{
				NodeEventArgs e = 
					new NodeEventArgs( this );
				this.Control.FireEvent( TreeEventIds.AfterNodeCancelUpdate, e );
			}

		}
		#endregion // UndoEdit

		#endregion // Cell Sink Methods

		#endregion // TreeNodeCellsCollectionMethods

		#endregion
	}
}
