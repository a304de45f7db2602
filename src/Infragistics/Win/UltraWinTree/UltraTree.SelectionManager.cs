#region Using directives

using Infragistics.Shared;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Configuration;
using Design = Infragistics.Win.UltraWinTree.Design;
using System.Drawing.Imaging;
using Infragistics.Win;
using System.Drawing.Design;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// <b>UltraTree</b> displays a hierarchical collection of labeled items.  Each node can contain an image and/or text, and each 
	/// node can contain other nodes as children, creating a recursive tree-like structure.
	/// </summary>
    public partial class UltraTree : UltraControlBase, IUltraLicensedComponent, ISelectionManager, ISupportInitialize,
        IScrollableControl, ISilentTextBoxOwner, IImageListProvider, Design.ITreeDesignInfo,
        IPersistComponentSettings, IValidatorClient, Infragistics.Win.Touch.IGestureConsumer
    {
        #region ISelectionManager Members

        /// <summary>
        /// Columns and nodes share this selection manager. A column drag starts a reposition and
        /// returns true, while a node drag only sets the drag flag and returns false.
        /// </summary>
        bool ISelectionManager.OnDragStart(ISelectableItem item, System.Drawing.Point mousePosition)
        {
            // Dragging a column starts repositioning it unless the
            // BeforeColumnMoved event is cancelled.
            //
            if (item is UltraTreeNodeColumn)
            {
                UltraTreeNodeColumn column = item as UltraTreeNodeColumn;
                // The event fires before any state changes, so a cancel leaves selectedColumn
                // unset and OnDragMove and OnDragEnd ignore the drag.
                BeforeColumnMovedEventArgs e = new BeforeColumnMovedEventArgs(column);
                this.FireEvent(TreeEventIds.BeforeColumnMoved, e);

                if (e.Cancel)
                    return false;

                // A non-null selectedColumn is what tells OnDragMove and OnDragEnd that a column
                // reposition is under way.
                this.selectedColumn = column;
                this.GridBagLayoutDragManager.ColumnRepositionDragStart(this.selectedColumn, mousePosition);

                // Invalidate is skipped when there is no window handle yet, because there is
                // nothing to repaint.
                if (this.IsHandleCreated)
                    this.Invalidate();

                return true;
            }

            // By default no selection is allowed under a drag
            // operation.
            //
            this.dragInProgress = true;

            // Notify that a selection drag has started.
            //
            this.FireEvent(TreeEventIds.SelectionDragStart, null);

            // Returning false here tells the caller that this drag did not start a column move.
            return false;
        }

        void ISelectionManager.OnDragMove(ref MouseMessageInfo msginfo)
        {
            // Only a column reposition tracks the mouse here; a node selection drag does nothing
            // on move.
            if (this.selectedColumn != null)
            {
                Point point = new Point(msginfo.X, msginfo.Y);
                this.GridBagLayoutDragManager.ColumnRepositionDragMove(point);
            }
        }

        void ISelectionManager.OnDragEnd(bool cancelled)
        {
            if (this.selectedColumn != null)
            {
                // The field is cleared before any outcome is handled, so every path below ends the
                // column drag.
                UltraTreeNodeColumn column = this.selectedColumn;
                this.selectedColumn = null;

                // Control.MousePosition is in screen coordinates and is converted to client
                // coordinates so it can be compared with the control's rectangles.
                Point mousePoint = this.PointToClient(Control.MousePosition);
                // The horizontal bounds come from the zoom-adjusted viewable area, and the
                // vertical bounds come from the main element's rectangle. With no element, the
                // vertical bounds are Rectangle.Empty, so only a drop at Y = 0 counts as inside.
                Rectangle viewableRect = Utilities.GetRectangleForZoomFactor(this.ViewableArea, this.ZoomFactor, false);
                UIElement element = this.UIElement;
                Rectangle elementRect = element == null ? Rectangle.Empty : element.Rect;

                // Dropping outside of the control cancels the move.
                //
                if (mousePoint.X < viewableRect.Left || mousePoint.X > viewableRect.Right ||
                    mousePoint.Y < elementRect.Top || mousePoint.Y > elementRect.Bottom)
                    cancelled = true;

                if (!cancelled)
                {
                    // AfterColumnMoved and the metrics bump happen only when the drag manager
                    // reports that the layout actually changed. A drop that does not move the
                    // column raises no event.
                    if (this.GridBagLayoutDragManager.ColumnRepositionDragEnd(mousePoint))
                    {
                        // Bumping the metrics version makes node metrics be recalculated for the
                        // new column layout.
                        this.BumpMetricsVersion();

                        if (this.IsHandleCreated)
                            this.Invalidate();

                        AfterColumnMovedEventArgs e = new AfterColumnMovedEventArgs(column);
                        this.FireEvent(TreeEventIds.AfterColumnMoved, e);
                    }
                    // On a completed column drop, dragInProgress is left as it was; only a node
                    // selection drag clears it below.
                    return;
                }

                // A cancelled drop, or one outside the control, aborts the drag in the drag
                // manager and raises no AfterColumnMoved.
                this.GridBagLayoutDragManager.ColumnSpanResizeDragAbort();
                return;
            }

            // This is reached only when no column drag was active, and it ends the node selection
            // drag that OnDragStart began.
            this.dragInProgress = false;
        }

        /// <summary>
        /// Columns are never selectable through this path; only UltraTreeNode items are.
        /// </summary>
        bool ISelectionManager.SelectItem(ISelectableItem item, bool clearExistingSelection)
        {
            if (item is UltraTreeNodeColumn)
                return false;

            // For efficiency reasons, check to see if the node is already selected
            // and whether not we're clearing the existing selection, and forgo all
            // of this.  
            if (item.IsSelected
                && !clearExistingSelection)
                return false;

            // For efficiency reasons, also check to see if the node is already the only 
            // node being selected, and if so forgo.
            if (item.IsSelected
                && clearExistingSelection
                && this.SelectedNodes.Count == 1)
                return false;

            try
            {
                // The item is cast to UltraTreeNode in the finally block, so any non-column item
                // that reaches this point must be a tree node.
                return this.InternalSelectItem(item, clearExistingSelection, true);
            }
            finally
            {
                // AccessibilityNotify in the finally block so it gets called that
                // no matter which path we take, we always notify.  
                if (clearExistingSelection)
                    this.AccessibilityNotifyClientsInternal(AccessibleEvents.Selection,
                        ((UltraTreeNode)item).VisibleIndex);
                else
                    this.AccessibilityNotifyClientsInternal(AccessibleEvents.SelectionAdd,
                        ((UltraTreeNode)item).VisibleIndex);
            }
        }
        
        /// <summary>
        /// This mirrors SelectItem, except that clearing the selection is still worth doing even
        /// when the item is not selected.
        /// </summary>
        bool ISelectionManager.UnselectItem(ISelectableItem item, bool clearExistingSelection)
        {
            if (item is UltraTreeNodeColumn)
                return false;

            // For efficiency reasons, check to see if the node is already unselected
            // and we're not clearing the existing selection, and forgo all of this.  
            if (item.IsSelected == false
                && clearExistingSelection == false)
                return false;

            try
            {
                return this.InternalSelectItem(item, clearExistingSelection, false);
            }
            finally
            {
                // AccessibilityNotify in the finally block so it gets called that
                // no matter which path we take, we always notify.  
                this.AccessibilityNotifyClientsInternal(AccessibleEvents.SelectionRemove,
                ((UltraTreeNode)item).VisibleIndex);
            }
        }

        internal bool InternalSelectItem(ISelectableItem item, bool clearExistingSelection, bool select)
        {
            return this.InternalSelectItem(item, clearExistingSelection, select, true);
        }

        /// <summary>
        /// The return value means "cancelled", not "succeeded". It is true only when BeforeSelect
        /// was cancelled, and false when the node cannot be selected or the selection was applied.
        /// </summary>
        internal bool InternalSelectItem(ISelectableItem item, bool clearExistingSelection, bool select, bool invalidate)
        {	
            // This should only select actual tree nodes.
            //
            UltraTreeNode node = item as UltraTreeNode;

            // The node is used without a null check, so the item must be an UltraTreeNode.
            if ( node.CanBeSelected( clearExistingSelection ) == false )
                return false;
            
            SelectedNodesCollection newSelection = this.CalcNewSelection(node, clearExistingSelection, select);

            bool result = this.SelectNewSelection(newSelection, false, invalidate);
			
            if ( result == true )
                return true; 

            return false;
        }

        /// <summary>
        /// This builds a new collection rather than editing SelectedNodes, so BeforeSelect can see
        /// the proposed selection and cancel it before anything changes.
        /// </summary>
        internal SelectedNodesCollection CalcNewSelection(UltraTreeNode node, bool clearExistingSelection, bool select)
        {
            SelectedNodesCollection newSelection = new SelectedNodesCollection( true );
            if (clearExistingSelection == false)
            {
                SelectedNodesCollection selected = this.SelectedNodes;
                int count = selected.Count;

                for (int i = 0; i < count; i++)
                {
                    UltraTreeNode un = selected[i];
                    // When adding to the selection, the existing selection is copied first so that
                    // the toggled node is applied on top of it.
                    newSelection.InternalAdd(un);
                }
            }

            if (select)
                newSelection.InternalAdd(node);
            else
                newSelection.Remove(node);
            
            return newSelection;
        }

        /// <summary>
        /// This produces the proposed selection for a Shift-click range between the pivot item and
        /// the clicked item.
        /// </summary>
        internal SelectedNodesCollection CalcNewSelectionRange(UltraTreeNode item, bool clearExistingSelection, bool select)
        {
            SelectedNodesCollection newSelection = new SelectedNodesCollection( true );
            this.CalcSelectionRange(item, ref newSelection, clearExistingSelection, select);
            return newSelection;
        }

        /// <summary>
        /// This method requires pivotItem to be non-null; SelectRange ensures that before it gets
        /// here.
        /// </summary>
        private void CalcSelectionRange(UltraTreeNode item, ref SelectedNodesCollection newSelection, bool clearExistingSelection, bool select)
        {
            // Selecting across collections works on visible positions in the whole tree instead of
            // indexes among one set of siblings.
            if ( this.CanSelectAcrossCollections )
            {
                this.CalcSelectionRangeAcrossCollections( item, ref newSelection, clearExistingSelection, select );
                return;
            }

            // Within one collection, both indexes are sibling indexes, so the item and the pivot
            // are expected to share a parent.
            int itemIndex	  = item.Index;
            int pivotItemIndex = this.pivotItem.Index;

            int from, to;

            // The range never includes the pivot itself, which is inserted separately below. For
            // example, pivot 2 and item 5 give 3..5, and pivot 5 and item 2 give 2..4.
            if (itemIndex != pivotItemIndex)
            {
                if (itemIndex > pivotItemIndex)
                {
                    from = pivotItemIndex+1;
                    to   = itemIndex;
                }
                else
                {
                    from = itemIndex;
                    to   = pivotItemIndex-1;
                }

                // When unselecting, no range nodes are added, so the range drops out of the new
                // selection.
                if (select)
                {
                    TreeNodesCollection nodes = (item.Parent == null) ? this.Nodes : item.Parent.Nodes;

                    for (int i = from; i <= to; i++)
                    {
						UltraTreeNode n = nodes[i];

						// Disabled or hidden siblings inside the range are skipped, so a range can
						// come out shorter than to - from + 1 nodes.
						if(n.Enabled && n.Visible)
                            newSelection.InternalAdd(nodes[i]);
                    }
                }
            }
            else
            {
                // Here from and to are not read again; a click on the pivot adds nothing from the
                // range.
                from	= itemIndex;
                to		= itemIndex;
            }

            // pivot item must be inserted at the beginning of the list
            // in case it wasn't affected by the recently made selection
            // by the last Shift+Click
            //
            if (this.pivotItem.Selected && select)
            {
                // Index 0 keeps the pivot first in the new selection, ahead of the range nodes.
                newSelection.InternalInsert(0, this.pivotItem);
            }
            
            // sort out nodes which were not affected by the last call
            // to SelectNewSelection() and should not be unselected
            // unless clearExistingSelection is true in which case
            // the new selection is made from the scratch.
            if (clearExistingSelection == false && this.initialSelection != null)
            {
                int count = this.initialSelection.Count;

                // The loop walks backwards and inserts at 0, so the initial selection ends up at
                // the front in its original order. For example, [A, B] becomes [A, B, range...].
                for (int i = count-1; i >= 0; i--)
                {
                    UltraTreeNode node = this.initialSelection[i];

                    // When unselecting, the node at the pivot position must not
                    // be re-added from the initial selection.
                    //
                    if (select == true || node.Index != pivotItemIndex)
                    {
	                    // The node is removed first so that a node already added by the range is
	                    // not listed twice.
	                    newSelection.Remove(node);
                        newSelection.InternalInsert(0, node);
                    }
                }
            }

            // An empty result here means every node in the range was skipped, so the clicked item
            // is still selected if it is not already.
            if (this.initialSelection == null || this.initialSelection.Count == 0)
            {
                // We still want to add the item that we are shift selecting
                // to if none of the previous actually got selected.
                // e.g. if we are doing a shift select ahead of the pivot node
                //      and none of the nodes in between were enabled so none were
                //      selected
                //
                if (newSelection.Count == 0 && !item.Selected)
                {
                    newSelection.InternalAdd(item);
                }
            }
        }

        /// <summary>
        /// Calculates the new selection when selecting across multiple collections.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="newSelection"></param>
        /// <param name="clearExistingSelection"></param>
        /// <param name="select"></param>
        private void CalcSelectionRangeAcrossCollections( UltraTreeNode item, ref SelectedNodesCollection newSelection, bool clearExistingSelection, bool select )
        {
            // Visible indexes are positions in VisibleNodesArray, so from and to index straight
            // into that list.
            int itemIndex = item.VisibleIndex;
            int pivotItemIndex = this.pivotItem.VisibleIndex;

            // This is the flattened list of currently visible nodes. The range follows the display
            // order across parents and levels.
            ArrayList visibleNodes = this.VisibleNodesArray;

            int from, to;

            if ( itemIndex != pivotItemIndex )
            {
                if ( itemIndex > pivotItemIndex )
                {
                    from = pivotItemIndex + 1;
                    to = itemIndex;
                }
                else
                {
                    from = itemIndex;
                    to = pivotItemIndex - 1;
                }

                if ( select )
                {
                    for ( int i = from; i <= to; i++ )
                    {
                        // Every index from from to to must fall inside visibleNodes, which holds
                        // as long as both nodes are currently visible.
                        UltraTreeNode node = visibleNodes[ i ] as UltraTreeNode;

                        // CanBeSelected(false, false) decides eligibility here, in place of the
                        // Enabled/Visible check used within a single collection.
                        if ( node.CanBeSelected( false, false ) )
                            newSelection.InternalAdd( node );
                    }
                }
            }
            else
            {
                from = itemIndex;
                to = itemIndex;
            }

            // pivot item must be inserted at the beginning of the list
            // in case it wasn't affected by the recently made selection
            // by the last Shift+Click
            //
            if ( this.pivotItem.Selected && select )
                newSelection.InternalInsert( 0, this.pivotItem );

            // sort out nodes which were not affected by the last call
            // to SelectNewSelection() and should not be unselected
            // unless clearExistingSelection is true in which case
            // the new selection is made from the scratch.
            if ( clearExistingSelection == false && this.initialSelection != null )
            {
                int count = this.initialSelection.Count;

                for ( int i = count - 1; i >= 0; i-- )
                {
                    UltraTreeNode node = this.initialSelection[ i ];

                    // When unselecting, the node at the pivot position must not
                    // be re-added from the initial selection.
                    //
                    if ( select == true || node.VisibleIndex != pivotItemIndex )
                        newSelection.InternalInsert( 0, node );
                }
            }

            if ( this.initialSelection == null || this.initialSelection.Count == 0 )
            {
                // We still want to add the item that we are shift selecting
                // to if none of the previous actually got selected.
                //
                if ( newSelection.Count == 0 && !item.Selected )
                    newSelection.InternalAdd( item );
            }
        }
        
        /// <summary>
        /// This returns null for an empty input, meaning "use the original selection". Otherwise it
        /// returns a new collection in which each node is followed by its descendants, including
        /// collapsed ones.
        /// </summary>
        private SelectedNodesCollection GetSelectionWithAllDescendants(SelectedNodesCollection selectedNodes)
        {
            int count;

            // If we have no nodes, we return null to mean that the original collection is OK.
            if ( ( count = selectedNodes.Count ) == 0 )
                return null;

            SelectedNodesCollection expandedSelectedNodes = new SelectedNodesCollection( true );

            // The last node of the range marks where the descendant walk stops, so descendants
            // past the end of the range are not pulled in.
            UltraTreeNode endNode = selectedNodes[count - 1];

            for (int i = 0; i < count; ++i)
            {
                UltraTreeNode node = selectedNodes[i];

                // A node that cannot be selected is not added, but its descendants are still
                // visited.
                if (node.CanBeSelected(false))
                {
                    expandedSelectedNodes.InternalAdd(node);
                }

                this.SelectAllDescendants( node, ref expandedSelectedNodes, endNode );
            }

            return expandedSelectedNodes;
        }

        /// <summary>
        /// This returns false once lastNodeInSelection has been reached. That false propagates up
        /// and stops the whole walk, not just this branch.
        /// </summary>
        private bool SelectAllDescendants(UltraTreeNode parentNode, ref SelectedNodesCollection selectedNodes,
            UltraTreeNode lastNodeInSelection)
        {
            if (parentNode != null)
            {
                // A node with no visible children adds nothing and lets the walk continue with its
                // next sibling.
                if (false == parentNode.HasVisibleNodes)
                    return true;

                // The descendants of the last node in the range are deliberately left out.
                if (parentNode == lastNodeInSelection)
                    return false;

                TreeNodesCollection nodes = parentNode.Nodes;

                int count = nodes.Count;

                for (int j = 0; j < count; ++j)
                {
                    UltraTreeNode childNode = nodes[j];
                    if (childNode.CanBeSelected(false))
                    {
                        selectedNodes.InternalAdd(childNode);
                    }

                    // The end node is added before the walk stops, so the range still ends on it.
                    if (childNode == lastNodeInSelection)
                        return false;

                    if (false == SelectAllDescendants(childNode, ref selectedNodes, lastNodeInSelection))
                        return false;
                }
            }

            return true;
        }
        internal bool SelectNewSelection(SelectedNodesCollection selected)
        {
            return this.SelectNewSelection( selected, false );
        }

        internal bool SelectNewSelection(SelectedNodesCollection selected, bool isRangeSelect)
        {
            return this.SelectNewSelection(selected, isRangeSelect, true );
        }

        /// <summary>
        /// This returns true only when BeforeSelect cancels the change, and false once the
        /// selection has been applied. Callers pass that value straight through.
        /// </summary>
        internal bool SelectNewSelection(SelectedNodesCollection selected, bool isRangeSelect, bool invalidate)
        {
            // Get a clone of the existing selection so that we
            // can determine what changed.
            //
            SelectedNodesCollection oldSelection = this.SelectedNodes.Clone() as SelectedNodesCollection;

			#region Handle BeforeSelect here

			#region Setup collections

			// Collapsed descendants are added automatically only for range selections, and only
			// when the property is explicitly True.
			bool includeDescendants = isRangeSelect && this.IncludeCollapsedDescendantsOnRangeSelection == DefaultableBoolean.True;

			// Get the complete selection.
			SelectedNodesCollection allDescendantsSelection = includeDescendants
				? this.GetSelectionWithAllDescendants( selected )
				: null;

			// Then get the items to fire in the BeforeSelect event. If allDescendantsSelection is null, that means everything is to be selected
			// and we should use the original selection. If it is not null, that should be selected instead.
			SelectedNodesCollection nodesToBeSelected = allDescendantsSelection == null
				? selected
				: allDescendantsSelection;

			#endregion Setup collections

			#region Fire BeforeSelect

			// Handlers see the collection that will actually be applied, and can also turn on
			// descendant inclusion through the event args.
			BeforeSelectEventArgs e = new BeforeSelectEventArgs( nodesToBeSelected, includeDescendants );
			FireEvent( TreeEventIds.BeforeSelect, e );

			// On cancel, nothing has been modified yet, so the old selection stays intact and
			// AfterSelect does not fire.
			if ( e.Cancel )
				return true;

			// The BeforeSelect event handler may have requested that the collapsed
			// descendants be included in the range selection.
			//
			if ( isRangeSelect && e.IncludeCollapsedDescendantsOnRangeSelection )
			{
				if ( allDescendantsSelection == null )
					allDescendantsSelection = this.GetSelectionWithAllDescendants( selected );

				// If the expanded selection comes back null because the range was empty, the
				// original selection is kept.
				selected = allDescendantsSelection == null ? selected : allDescendantsSelection;
			}
            #endregion Fire BeforeSelect

			#endregion Handle BeforeSelect here

			{
				// Iterate over the old selection and set the selected flag to false
				// on the items that are to be unselected in the new selection.
				//
				// -------------------------------------------------------------------
				bool paintedAlready = false;
				// Every currently selected node is cleared first and the new ones are set
				// afterwards. A node present in both ends up selected, because setting wins.
				if ( null != this.selectedNodes )
				{
					foreach ( Infragistics.Shared.ISelectableItem item in this.selectedNodes )
					{
						if ( ((UltraTreeNode)item).InternalSelect( false ) )
							paintedAlready = true;
					}
				}
                
				foreach ( Infragistics.Shared.ISelectableItem item in selected )
				{
					if ( ((UltraTreeNode)item).InternalSelect( true ) )
						paintedAlready = true;
				}				
				// -------------------------------------------------------------------				

				this.SelectedNodes.CloneContents( selected );

				// If any node reported that it repainted, the child elements are re-laid out.
				// Otherwise a plain Invalidate is enough, and it is only done when requested.
				if ( paintedAlready )
					this.UIElement.DirtyChildElements( invalidate );
                else if ( invalidate )
                    this.Invalidate();
			}

			// AfterSelect receives the collection that was applied, which may include descendants
			// added during BeforeSelect.
			SelectEventArgs selectArgs = new SelectEventArgs(selected);
			FireEvent(TreeEventIds.AfterSelect,selectArgs);

            // Refresh the nodes whose selected appearance may have changed.
            //
			SelectedNodesCollection allSelected = this.SelectedNodes;

            // Cache the count so we don't have to get it
            // each time through the loop
            //
            int selectedNodesCount = allSelected.Count;
            int oldSelectionCount  = oldSelection.Count;
            // Two passes cover the new selection (0) and the old one (1), so nodes that became
            // selected and nodes that became unselected both pick up their appearance change.
            for (int selSetIndex = 0; selSetIndex < 2; selSetIndex++)
			{
                SelectedNodesCollection coll = selSetIndex == 0 ? allSelected : oldSelection;

				int count = selSetIndex == 0 ? selectedNodesCount : oldSelectionCount;

                for (int i = 0; i < count; i++)
                {
                    UltraTreeNode node = coll[i];

                    // Only nodes with a selected-node appearance need their metrics recalculated,
                    // because their size or look depends on the selected state.
                    if (node.HasSelectedNodeAppearance == true)
                    {
                        node.RefreshMetrics();
						
                        // Instead of dirtying the node, just invalidate the UI element.
                        // -------------------------------------------------------
						UIElement nodeUIElem = node.UIElement;
						if ( null != nodeUIElem )
							nodeUIElem.DirtyChildElements( );
						// -------------------------------------------------------
					}
				}
			}

			return false;
        }

        /// <summary>
        /// A plain click resets the pivot, while a range click keeps an existing pivot. Repeated
        /// Shift- or Shift+Ctrl-clicks therefore all extend from the same anchor.
        /// </summary>
        void ISelectionManager.SetPivotItem(ISelectableItem item, bool IsRangeSelect)
        {
            if ( item is UltraTreeNodeColumn )
                return;

			// If the pivot item already had been set from a prior shift-click,
			// it shouldn't change on subsequent shift-ctrl-clicks.
			//
			ISelectableItem currPivotItem = this.pivotItem;
			if ( IsRangeSelect && currPivotItem != null )
				return;

			this.pivotItem = item as UltraTreeNode;
		}

        /// <summary>
        /// This keeps a copy of the current selection so a later range selection can keep the
        /// nodes that were selected before it.
        /// </summary>
        void ISelectionManager.SetInitialSelection(ISelectableItem item)
        {
            this.initialSelection = this.SelectedNodes.Clone() as SelectedNodesCollection;
        }

        void ISelectionManager.TranslateItem(ref ISelectableItem item)
        {
        }

        /// <summary>
        /// The return value follows InternalSelectRange: true means cancelled, or that there was no
        /// pivot to range from.
        /// </summary>
        bool ISelectionManager.SelectRange(ISelectableItem item, bool clearExistingSelection)
        {
			if (item is UltraTreeNodeColumn)
				return false;

			ISelectionManager iselMgr = this;
			if (!iselMgr.IsItemSelectableWithCurrentSelection(item))
			{
				return false;
			}

            try
            {
                // Without a prior click, the active node serves as the anchor of the range.
                if (this.pivotItem == null)
                    this.pivotItem = this.ActiveNode;

                if (this.pivotItem != null)
                {
                    return this.InternalSelectRange(item, clearExistingSelection, true);
                }
                // With no pivot and no active node, nothing is selected.
                return true;    // pivot got deleted since the time it was selected pivot item was set ??
            }
            finally
            {
                // The accessibility notification runs in the finally block, so it happens even
                // when no range could be built.
                this.AccessibilityNotifyClientsInternal(AccessibleEvents.SelectionWithin, 0);
			}
		}

        bool ISelectionManager.UnselectRange(ISelectableItem item, bool clearExistingSelection)
        {
            if (item is UltraTreeNodeColumn)
                return false;

            return this.InternalSelectRange(item, clearExistingSelection, false);
        }

        /// <summary>
        /// The node is dereferenced without a check, so the item must be an UltraTreeNode. A
        /// disabled target node cancels the whole range.
        /// </summary>
        internal bool InternalSelectRange(ISelectableItem item, bool clearExistingSelection, bool select)
        {	
			UltraTreeNode node = item as UltraTreeNode;

			if (!node.EnabledResolved)
                return false;

            SelectedNodesCollection newSelection = this.CalcNewSelectionRange(node, clearExistingSelection, select);

            // Passing true as the range flag is what allows collapsed descendants to be included.
            bool result = this.SelectNewSelection(newSelection, true);
			
            if ( result == true )
                return true;

            return false;
        }

        #endregion // ISelectionManager Members

        #region Public Properties

		#region ActiveNode

        /// <summary>
        /// Returns true id the ActiveNode property has been set and not reset/default.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeActiveNode()
        {
            return this.activeNode != null;
        }
        
        /// <summary>
        /// Resets the ActiveNode to its default value of null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetActiveNode()
        {
            this.activeNode = null;
        }
		#endregion ActiveNode 

		#region HideSelection

		/// <summary>
		/// Indicates whether the selected nodes should be kept highlighted even if the control
		/// loses focus. Default is false.
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_HideSelection") ]
		[ LocalizedCategory("LC_Appearance") ]
		public bool HideSelection
		{
			get 
			{ 
				return this.hideSelection; 
			}
			set 
			{				
				// Refresh repaints immediately so the highlight reflects the new setting without
				// waiting for focus to change.
				if ( this.hideSelection != value )
				{
					this.hideSelection = value; 
					this.Refresh();
					this.NotifyPropChange( PropertyIds.HideSelection );
				}
			}
		}

		#endregion // HideSelection

		#region ImageList

		/// <summary>
		/// Indicates the imagelist to be used to provide images for the nodes.
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_ImageList") ]
		[ LocalizedCategory("LC_Appearance") ]
		public ImageList ImageList
		{
			get 
			{ 
				return this.imageList; 
			}
			set 
			{ 
				if ( this.imageList != value )
				{
					this.imageList = value; 

					this.NotifyPropChange( PropertyIds.ImageList );
				}
			}
		}

		#endregion // ImageList 
		
		#region LeftImagesSize

		/// <summary>
		/// Indicates the size of the images in the collection of leftimages
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_LeftImagesSize") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Size LeftImagesSize
		{
			get
			{
				return this.leftImagesSize;
			}
			set
			{
				if ( value != this.leftImagesSize )
				{
					// The setter bumps metrics, while ResetLeftImagesSize only notifies. A reset
					// does not force layout to be recalculated.
					this.leftImagesSize = value;

					// Otherwise after adding a node, the width of the left images
					// may not be taken into account.
					//
					this.BumpMetricsVersion( );

					this.NotifyPropChange( PropertyIds.LeftImagesSize );
				}
			}
		}

        /// <summary>
        /// Returns true if the LeftImagesSize property should be serialized.
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public bool ShouldSerializeLeftImagesSize()
        {
            // The 16x16 size is the default; any other size is serialized.
            Size empty = new Size(16,16);
            return this.leftImagesSize.Height != empty.Height || this.leftImagesSize.Width != empty.Width;
        }
        
        /// <summary>
        /// Resets the LeftImagesSize to its default value of 16x16.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetLeftImagesSize()
        {
            this.leftImagesSize = new Size(16,16);
            this.NotifyPropChange( PropertyIds.LeftImagesSize );
        }
		#endregion // LeftImagesSize 

		#region RightImagesSize

		/// <summary>
		/// Indicates the size of the images in the collection of rightimages
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_RightImageSize") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Size RightImagesSize
		{
			get
			{
				return this.rightImagesSize;
			}
			set
			{
				if ( value != this.rightImagesSize )
				{
					this.rightImagesSize = value;

					this.BumpMetricsVersion( );

					this.NotifyPropChange( PropertyIds.RightImagesSize );
				}
			}
		}

        /// <summary>
        /// Returns true if the RightImagesSize property should be serialized.
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public bool ShouldSerializeRightImagesSize()
        {
            Size empty = new Size(16,16);
            return this.rightImagesSize.Height != empty.Height || this.rightImagesSize.Width != empty.Width;
        }
        
		/// <summary>
		/// Resets the RightImagesSize to its default value of 16x16.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetRightImagesSize()
        {
            this.rightImagesSize = new Size(16,16);
            this.NotifyPropChange( PropertyIds.RightImagesSize );
        }
		#endregion // RightImagesSize 

		#region Indent

		/// <summary>
		/// Indicates the size of the indentation for each level
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_Indent") ]
		[ LocalizedCategory("LC_Appearance") ]
		public int Indent
		{
			get
			{
				return this.indent;
			}
			set
			{
				if ( value != this.indent )
				{
					// The indent changes the width of every level, so the metrics version is
					// bumped to re-lay out the nodes.
					this.indent = value;
					this.BumpMetricsVersion(); 
					this.NotifyPropChange( PropertyIds.Indent );
				}
			}
		}

        /// <summary>
        /// Returns true id the Indent property should be serialized.
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public bool ShouldSerializeIndent()
        {
            return this.indent != DEFAULT_INDENT;
        }
        
        /// <summary>
        /// Resets the Indent to its default value.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetIndent()
        {
            this.indent = DEFAULT_INDENT;
            this.NotifyPropChange( PropertyIds.Indent );
        }
		#endregion // Indent 
		
		#region NodeLevelOverrides
		/// <summary>
		/// Returns the collection of NodeLevelOverride objects which provide a way to override the settings 
		/// for the nodes at the level they occupy in the hierarchy.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_NodeLevelOverrides") ]
		[LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public NodeLevelOverridesCollection NodeLevelOverrides
		{
			get
			{
				if (this.nodeLevelOverrides == null)
				{
					// The collection is created lazily and hooked once, so changes inside an
					// override reach the control's property-change handling.
					this.nodeLevelOverrides = new NodeLevelOverridesCollection(this);
					this.nodeLevelOverrides.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.nodeLevelOverrides;
			}
		}

		/// <summary>
		/// Returns true if the NodeLevelOverrides collection contains one or more overrides. Designers can use this property to determine if the NodeLevelOverrides property should be 
		/// marked for persistence.
		/// </summary>
		protected bool ShouldSerializeNodeLevelOverrides()
		{
			if (this.nodeLevelOverrides != null)
				return this.nodeLevelOverrides.ShouldSerialize();
			return false;
		}

		/// <summary>
		/// Resets the NodeLevelOverrides collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNodeLevelOverrides()
		{
			// If the collection was never created, there is nothing to clear.
			if (this.nodeLevelOverrides != null)
			{
				this.nodeLevelOverrides.Clear();
			}
		}
		#endregion

		#region PathSeparator

		/// <summary>
		/// Indicates the seperator that appears between the nodes in the formatted text property.
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_PathSeparator") ]
		[ LocalizedCategory("LC_Appearance") ]
		public string PathSeparator
		{
			get
			{
				return this.pathSeparator;
			}
			set
			{
				if ( this.pathSeparator != value )
				{
					this.pathSeparator = value;
					this.NotifyPropChange( PropertyIds.PathSeparator );
				}	
			}
		}

        /// <summary>
        /// Returns true if the PathSeparator property should be serialized.
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public bool ShouldSerializePathSeparator()
        {
            // The backslash is the default separator and is not persisted.
            return this.pathSeparator != "\\";
        }
        
        /// <summary>
        /// Resets the PathSeparator to its default value of "\\".
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetPathSeparator()
        {
            // This goes through the property, so it notifies only if the value actually changes,
            // unlike the other Reset methods here.
            this.PathSeparator = "\\";
        }
		#endregion // PathSeparator 
        
		#region Scrollable

		/// <summary>
		/// Indicates the scrollability of the control.
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_Scrollable") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Scrollbar Scrollable
		{
			get 
			{ 
				return this.scrollable; 
			}
			set 
			{ 
				if ( this.scrollable != value )
				{ 
					// Out-of-range values cast to Scrollbar are rejected before they are stored.
					if ( !Enum.IsDefined( typeof( Scrollbar ), value ) )
						throw new InvalidEnumArgumentException( "value", (int) value, typeof( Scrollbar ) );

					this.scrollable = value; 
			
					this.NotifyPropChange( PropertyIds.Scrollable );
				}
			}
		}

        /// <summary>
        /// Returns true if the Scrollable property should be serialized.
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public bool ShouldSerializeScrollable()
        {
            return this.scrollable != Scrollbar.Default;
        }
        
        /// <summary>
        /// Resets the Scrollable to its default value of 
        /// Scrollbar.Default.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetScrollable()
        {
            this.scrollable = Scrollbar.Default;
            this.NotifyPropChange( PropertyIds.Scrollable );
        }
		#endregion // Scrollable 

		#region SelectedNodes

		/// <summary>
		/// Returns the <see cref="SelectedNodesCollection"/> containing all of the nodes that are selected.
		/// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [Browsable(false)]
        public SelectedNodesCollection SelectedNodes
        {
            get
            {
                // The collection is created lazily, so this getter never returns null.
                if ( this.selectedNodes == null )
                    this.selectedNodes = new SelectedNodesCollection( this );

                return this.selectedNodes;
            }
        }

        /// <summary>
        /// Returns true if the SelectedNodes property has been set and not reset/default.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSelectedNodes()
        {
            return this.selectedNodes != null && this.selectedNodes.Count > 0;
        }
		#endregion // SelectedNodes 
		
		#region EventManager
        
            [ Browsable(false) ]
            [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public TreeEventManager EventManager 
        { 
            get 
            {
                if (this.eventManager == null)
                    this.eventManager = new TreeEventManager(this);

                return this.eventManager; 
            }
        }
		#endregion // EventManager 
		
		#region SelectionStrategyFilter
		/// <summary>
		/// Returns or sets the instance of the class that implements the <see cref="ISelectionStrategyFilter"/> interface.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable(false)]
		public ISelectionStrategyFilter SelectionStrategyFilter
		{
			get 
			{
				return this.selectionStrategyFilter; 
			}
			set
			{
				if ( value != this.selectionStrategyFilter )
				{
					this.selectionStrategyFilter = value;
				}
			}
        }

        /// <summary>
        /// Returns true if the SelectionStrategyFilter property has been set and not reset/default.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSelectionStrategyFilter()
        {
            return this.selectionStrategyFilter != null;
        }
        
        /// <summary>
        /// Resets the SelectionStrategyFilter to its default value of null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetSelectionStrategyFilter()
        {
            this.selectionStrategyFilter = null;
        }
		#endregion //SelectionStrategyFilter
        
		#region ShowLines

		/// <summary>
		/// Indicates whether nodeconnecting lines should be displayed or not
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_ShowLines") ]
		[ LocalizedCategory("LC_Appearance") ]
		public bool ShowLines
		{
			get 
			{ 
				return this.showLines; 
			}
			
			set 
			{ 
				if ( this.showLines != value )
				{ 
					this.showLines = value; 
					this.NotifyPropChange( PropertyIds.ShowLines );
				}
			}
		}

        /// <summary>
        /// Returns true if the ShowLines property should be serialized.
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public bool ShouldSerializeShowLines()
        {
            return this.showLines != true;
        }
        
        /// <summary>
        /// Resets the ShowLines to its default value of true.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetShowLines()
        {
            this.showLines = true;
            this.NotifyPropChange( PropertyIds.ShowLines );
        }

        /// <summary>
        /// Returns the resolved value of the ShowLines property, taking into account the Outlook Express view styles.
        /// </summary>
        internal bool ShowLinesResolved
        {
            get
            {
                if (this.IsViewStyleOutlookExpress)
                    return false;

                return this.ShowLines;
            }
        }
		#endregion // ShowLines 
		
		#region ShowRootLines

		/// <summary>
		/// Indicates whether nodeconnecting lines should be displayed or not
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_ShowRootLines") ]
		[ LocalizedCategory("LC_Appearance") ]
		public bool ShowRootLines
		{
			get 
			{ 
				return this.showRootLines; 
			}
			set 
			{ 
				if ( this.showRootLines != value )
				{ 
					this.showRootLines = value; 
					this.BumpMetricsVersion( );
					this.NotifyPropChange( PropertyIds.ShowRootLines );
				}
			}
		}

        /// <summary>
        /// Returns true if the ShowRootLines property should be serialized.
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public bool ShouldSerializeShowRootLines()
        {
            return this.showRootLines != true;
        }
        
        /// <summary>
        /// Resets the ShowRootLines to its default value of true.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetShowRootLines()
        {
            this.showRootLines = true;
            this.NotifyPropChange( PropertyIds.ShowRootLines );
        }

        /// <summary>
        /// Returns the resolved value of the ShowRootLines property, taking into account the Outlook Express view styles.
        /// </summary>
        internal bool ShowRootLinesResolved
        {
            get
            {
                if (this.IsViewStyleOutlookExpress)
                    return false;

                return this.ShowRootLines;
            }
        }
        #endregion // ShowRootLines 

		#region Reset

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void Reset()
		{
			// Reset(true) restores the base settings. The selection filter is cleared separately,
			// and metrics are recalculated afterwards.
			this.Reset( true );

			this.ResetSelectionStrategyFilter();

			this.BumpMetricsVersion();     
		}

        /// <summary>
        /// Returns true if any properties have been set on the control and the Clone/Reset method can be used to persist the settings.
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable(EditorBrowsableState.Never) ]
        public bool ShouldSerialize()
        {
            // This is true if any single property differs from its default. Each check is
            // independent, so a new serializable property needs its own entry here.
            return     this.ShouldSerializeActiveNode()
					|| this.ShouldSerializeBorderStyle()
					|| this.ShouldSerializeHideSelection()
					|| this.ShouldSerializeImageList()
					|| this.ShouldSerializeLeftImagesSize()
					|| this.ShouldSerializeRightImagesSize()
					|| this.ShouldSerializeIndent()
					|| this.ShouldSerializeNodeLevelOverrides()
                    || this.ShouldSerializeOverride()
					|| this.ShouldSerializePathSeparator()
					|| this.ShouldSerializeScrollable()
					|| this.ShouldSerializeSelectedNodes()
					|| this.ShouldSerializeSelectionStrategyFilter()
					|| this.ShouldSerializeShowLines()
					|| this.ShouldSerializeShowRootLines()
					|| this.ShouldSerializeAllowAutoDragScrolling()
					|| this.ShouldSerializeAllowKeyboardSearch()
					|| this.ShouldSerializeAutoDragExpandDelay()
					|| this.ShouldSerializeFullRowSelect()
					|| this.ShouldSerializeImagePadding()
					|| this.ShouldSerializeScrollBarLook()
					|| this.ShouldSerializeViewStyle()
					|| this.ShouldSerializeUpdateMode()
					|| this.ShouldSerializeScrollBounds()
					|| this.ShouldSerializeSelectionBehavior()
					|| this.ShouldSerializeIncludeCollapsedDescendantsOnRangeSelection()
					|| this.ShouldSerializeExpansionIndicatorImageExpanded()
					|| this.ShouldSerializeExpansionIndicatorPadding()
					|| this.ShouldSerializeSaveSettingsFormat()
					|| this.ShouldSerializeColumnSettings()
					|| this.ShouldSerializeSettingsKey()
					|| this.ShouldSerializeExpansionIndicatorImageExpandedHotTracked()
					|| this.ShouldSerializeDisplayStyle()
					|| this.ShouldSerializeExpansionIndicatorColor()
					|| this.ShouldSerializeAutoScrollHorizontal()
					|| this.ShouldSerializeDataMember()
					|| this.ShouldSerializeHideExpansionIndicators()
					|| this.ShouldSerializeDrawsFocusRect()
					|| this.ShouldSerializeExpansionIndicatorImageCollapsed()
					|| this.ShouldSerializeSynchronizeCurrencyManager()
					|| this.ShouldSerializeNodeConnectorStyle()
					|| this.ShouldSerializeAppearance()
					|| this.ShouldSerializeExpansionIndicatorImageCollapsedHotTracked()
					|| this.ShouldSerializeSaveSettings()
					|| this.ShouldSerializeExpansionIndicatorSize()
					|| this.ShouldSerializeImageTransparentColor()
					|| this.ShouldSerializeNodeConnectorColor();
        }
		#endregion // Reset 

        #endregion // Public Properties

		#region System.ComponentModel.ISupportInitialize.BeginInit
		void System.ComponentModel.ISupportInitialize.BeginInit()
		{
			// While initializing is true, the control is being loaded.
			this.initializing = true;

			// Mark the existing column sets as inherited while initializing.
			if (this.columnSettings != null && this.columnSettings.HasColumnSets)
			{
				foreach( UltraTreeColumnSet set in this.columnSettings.ColumnSets )
				{
					// Column sets that exist before loading are flagged as Inherited.
					set.Inherited = true;
				}
			}

			this.OnBeginInit();
		}
		#endregion // System.ComponentModel.ISupportInitialize.BeginInit 

		#region System.ComponentModel.ISupportInitialize.EndInit

		void System.ComponentModel.ISupportInitialize.EndInit()
		{
            // Initializing is cleared before the dependent steps run, so back color sync and
            // OnEndInit run as a fully loaded control.
            this.HookDesignerHostLoaded();

            this.initializing = false;

			this.SynchBackColor( );

			this.OnEndInit();

			// Bumping this version last makes cached CanBeSelected results be recomputed against
			// the settings that were just loaded.
			this.BumpCanBeSelectedVersion( );
		}
		#endregion // System.ComponentModel.ISupportInitialize.EndInit 

		#region Internal Properties

		/// <summary>
		/// isInitializing property.
		/// </summary>
		internal bool Initializing
		{
			get
			{
				return this.initializing;
			}
		}
		#endregion // Internal Properties 
		#region ExpansionIndicatorColor

		/// <summary>
		/// Indicates the color of the image used for expansion indicators.
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_ExpansionIndicatorColor") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Color ExpansionIndicatorColor
		{
			get
			{
				return this.expansionIndicatorColor;
			}
			set
			{
				// Color equality compares name as well as ARGB, so a named color and an equal ARGB
				// color still count as a change.
				if ( value != this.expansionIndicatorColor )
				{
					this.expansionIndicatorColor = value;

					this.NotifyPropChange( PropertyIds.ExpansionIndicatorColor );
				}
			}
		}
		#endregion // ExpansionIndicatorColor
    }
}
