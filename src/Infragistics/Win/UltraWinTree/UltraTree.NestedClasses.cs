/*
 * Nested helper types that connect the tree control to embedded editors, accessibility clients,
 * user settings, grid-bag column layout dragging and UI Automation. The editor owner maps each
 * editor's owner context back to an UltraTreeNode, so that entering or leaving edit mode, mouse
 * clicks, text wrapping and editor lookup all go through the node and the tree. The accessible
 * object and the UIA provider stub both present the tree's children in a fixed order: visible
 * nodes, active cell, base children and scroll bars for accessibility, and the column header area
 * before the nodes collection for UIA. The drag manager holds at most one
 * GridBagLayoutDragStrategy at a time. Each start method resets it before creating a new one, and
 * the end or abort methods discard it again.
 */
using System;


namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTree : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent,
		ISelectionManager, 	System.ComponentModel.ISupportInitialize,
		IScrollableControl, ISilentTextBoxOwner,
        IImageListProvider, Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo, System.Configuration.IPersistComponentSettings,
        IValidatorClient,
		Infragistics.Win.Touch.IGestureConsumer
	{
        #region UltraTreeEditorOwner class

        internal partial class UltraTreeEditorOwner : Infragistics.Win.EmbeddableEditorOwnerBase
        {
            /// <summary>
            /// Ends editing only when focus has left the form that contains the tree, for example
            /// when the user switches to another window. If focus moves to another control on the
            /// same form, the edit stays open.
            /// </summary>
            public override void OnEditorLostFocus(EmbeddableEditorBase editor)
            {
                // If we are in EndEdit (which we can get into by calling the
                // base GetEditor) just return.
                //
                if (tree.InEndEdit)
                    return;

                // The editor that lost focus must be the one editing the active node. Focus lost
                // by any other editor is ignored.
                if (tree.ActiveNode != null &&
                    tree.ActiveNode.IsEditing &&
                    editor == tree.ActiveNode.EditorResolved)
                {
                    // Starts as true so that an exception from the form check below leaves the
                    // edit open instead of ending it.
                    bool isActiveForm = true;

                    try
                    {
                        isActiveForm = Utilities.IsActiveFormRelated(tree, true);
                    }
                    catch
                    {
                    }

                    if (!isActiveForm)
                        tree.EndEdit(tree.ActiveNode, false);
                }
            }

            /// <summary>
            /// When an editor tries to enter edit mode by itself rather than through the tree's
            /// BeginEdit, the request is sent through BeginEdit so the tree decides. Otherwise it
            /// returns true and lets the editor proceed; this covers a BeginEdit already in
            /// progress and elements that are not inside a node of this tree.
            /// </summary>
            protected internal override bool OnEditorBeforeEnterEditMode(EmbeddableEditorBase editor, EmbeddableUIElementBase element)
            {
                if (tree.InBeginEdit == false)
                {
                    // Walks up from the embeddable element to the node element that hosts it. The
                    // node is read from that element, not from the owner context.
                    UIElement elem = element.GetAncestor(typeof(TreeNodeUIElement));
                    TreeNodeUIElement ultraElem = elem as TreeNodeUIElement;

                    if (ultraElem != null)
                    {
                        UltraTreeNode node = ultraElem.Node;

                        // Nodes that belong to a different control are not routed into this tree's
                        // BeginEdit.
                        if (node != null && node.Control == tree)
                            return tree.BeginEdit(ultraElem.Node, true, false);
                    }
                }

                // True lets the editor enter edit mode without the tree being involved.
                return true;
            }

            /// <summary>
            ///  MouseDown Event handler 
            /// Fires when there is a mouse down in the editor control 
            /// </summary>
            /// <param name="embeddableElem">UI element that is being edited</param>
            /// <param name="e">mousedownEventArgs - fires when there is a mousedown message in the editor control</param>
            /// 

            public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
            {
                // By default the message is passed on and the parent element is notified. The
                // branches below change these defaults for button and link clicks.
                e.EatMessage = false;
                // set the notify default to true
                e.NotifyParentElement = true;

                if (embeddableElem != null)
                {
                    // The owner context is expected to be the node. Any other context makes node
                    // null, so the button branch is skipped.
                    UltraTreeNode node = embeddableElem.OwnerContext as UltraTreeNode;

                    // A click on an editor button starts editing and stops the parent from being
                    // notified, so the same mouse down does not also count as a click that selects
                    // the node.
                    if (e.IsButton == true && node != null)
                    {
                        // turn on edit mode

                        this.tree.BeginEdit(node);


                        // set notify to false so the tree doesn't select the node
                        // when we handle the left mouse down
                        e.NotifyParentElement = false;
                    }

                    // if this is a link then we want to see if the tree should
                    // have focus and if the clicked on node should be activated
                    if (e.ElementType == EmbeddableClickEventArgs.EmbeddableElementType.Link)
                    {
                        // A link click first tries to activate the node. If SetActiveNode returns
                        // false (activation refused or cancelled), the message is eaten so the
                        // link does not act on a node that could not be activated.
                        bool skipLinkClick = this.tree.SetActiveNode(node) == false;

                        if (skipLinkClick)
                        {
                            e.EatMessage = true;
                            return;
                        }
                        else
                        {
                            e.EatMessage = false;
                        }
                    }
                }

            }

            /// <summary>
            /// MouseUp Event handler 
            /// Fires when there is a mouse up in the editor control 
            /// </summary>
            /// <param name="embeddableElem">UI element that is being edited</param>
            /// <param name="e">mouseup EventArgs - fires when there is a mouseup message in the editor control</param>

            public override void OnEditorMouseUp(EmbeddableUIElementBase embeddableElem, EmbeddableMouseEventArgs e)
            {
            }

            /// <summary>
            /// EditorDoubleClick Event handler overriden from the base
            /// Fires when there is a DoubleClick in the editor control 
            /// </summary>
            /// <param name="embeddableElem">UI element that is being edited</param>
            /// /// <param name="e">Double Click EventArgs - fires when there is a DoubleClick message in the editor control</param>

            public override void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
            {
                // A null element or a non-node context leaves node null, and the double click is
                // then ignored.
                UltraTreeNode node = embeddableElem == null ? null : embeddableElem.OwnerContext as UltraTreeNode;

                if (node != null)
                    node.ProcessDoubleClick(false);
            }

            /// <summary>
            /// This method allows editors to get and
            /// store edit mode information in the elements
            /// </summary>
            /// <param name="ownerContext">Owner context object</param>
            /// <param name="editorContext">Editor context object</param>

            public override void SetEditorContext(object ownerContext, object editorContext)
            {
                // Stores the editor's context on the node. It is silently dropped when the owner
                // context does not resolve to a node.
                UltraTreeNode node = this.GetNode(ownerContext);

                if (node != null)
                    node.EditorContext = editorContext;
            }

            /// <summary>
            /// Called prior to paint/text measure operations.
            /// </summary>
            /// <param name="ownerContext">Owner context object</param>
            /// <returns>True if the text along with ampersands should be displayed</returns>

            public override bool ShowHotkeyPrefix(object ownerContext)
            {
                // Always false, so node text is never given hotkey prefix handling by this owner.
                return false;
            }

            /// <summary>
            /// Called prior to paint/text measure operations when the contents of a string returned from the GetText is not empty.
            /// </summary>
            /// <param name="ownerContext">Owner context object</param>
            /// <returns>True if the text should be allowed to wrap in multiple lines</returns>

            public override bool WrapText(object ownerContext)
            {
                // Nodes follow their resolved Multiline setting. Any other owner context defaults
                // to wrapping.
                UltraTreeNode node = ownerContext as UltraTreeNode;

                if (node != null)
                    return node.MultilineResolved;

                return true;
            }

            /// <summary>
            /// Called to check for default editor cursor
            /// </summary>
            /// <param name="ownerContext">Owner context object</param>
            /// <returns>True if the embedded editor sets cursor to default while inside the cell element even while in edit mode.</returns>

            public override bool UseDefaultEditorCursor(object ownerContext)
            {
                // Always false, so the editor may set its own cursor while in edit mode.
                return false;
            }

            /// <summary>
            /// Keeps the base decision on whether to show the overflow indicator and which image to
            /// use, but always turns off the overflow tooltip.
            /// </summary>
            public override void ShouldShowOverflowIndicator(object ownerContext, out bool showOverflowIndicator, out bool showToolTip, out System.Drawing.Image indicatorImage)
            {
                base.ShouldShowOverflowIndicator(ownerContext, out showOverflowIndicator, out showToolTip, out indicatorImage);

                showToolTip = false;
            }

			public override Infragistics.Win.UltraWinScrollBar.ScrollBarLook GetScrollBarLook(object ownerContext)
			{
				// Reads the field once into a local so that the null check and the return use the
				// same reference. With no tree, no scroll bar look is supplied.
				UltraTree tree = this.tree;
				return tree == null ? null : this.tree.ScrollBarLook;
			}

            /// <summary>
            /// Gets a flag indicating whether the owner of editors is in design mode.
            /// </summary>
            public override bool DesignMode
            {
                get
                {
                    return this.tree.IsDesignMode;
                }
            }

            /// <summary>
            /// This method allows the control to return the editor the
            /// developer wants to apply to the current element.
            /// If this method is not overridden the control will
            /// look for an editor belonging to the Editors collection.
            /// </summary>
            /// <param name="ownerContext">Owner context object</param>
            public override EmbeddableEditorBase GetEditor(object ownerContext)
            {
                // Uses the node's resolved editor. When the context is not a node, it falls back
                // to the control-level resolved editor.
                UltraTreeNode node = this.GetNode(ownerContext);

                return node != null
                    ? node.EditorResolved
                    : this.tree.EditorResolved;
            }

            /// <summary>
            /// Method can be overriden to allow the element to be calculated
            /// </summary>
            /// <param name="ownerContext">Owner context object</param>
            public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
            {
                // Finds the node's UI element and returns the first descendant that is an
                // EmbeddableUIElementBase. It returns null when the context is not a node, the
                // node has no UI element, or no such descendant exists.
                UIElement element = null;
                UltraTreeNode node = GetNode(ownerContext);

                if (node != null)
                    element = node.UIElement;

                return element != null
                    ? element.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase
                    : null;
            }
        }

        #endregion // UltraTreeEditorOwner class

        #region TreeAccessibleObject class

        /// <summary>
        /// Class TreeAccessibleObject
        /// </summary>
        protected class TreeAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            /// <summary>
            /// The tree this object describes. It is kept so the child, focus and state members can
            /// read the tree's nodes, active cell and scroll bars.
            /// </summary>
            private UltraTree tree;

            /// <summary>
            /// Initializes a new instance of the <see cref="TreeAccessibleObject"/> class.
            /// </summary>
            /// <param name="tree">Tree</param>
            public TreeAccessibleObject(UltraTree tree)
                : base(tree)
            {
                this.tree = tree;
            }


            /// <summary>
            /// Bounds
            /// </summary>
            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    return base.Bounds;
                }
            }


            /// <summary>
            /// Get child
            /// </summary>
            /// <param name="index">Index</param>
            /// <returns>Accessible object</returns>
            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                // Children are indexed in this order: visible nodes, the active cell (if any),
                // base children, the horizontal scroll bar (if shown), then the vertical scroll
                // bar (if shown). This must match GetChildCount. Example: 3 visible nodes, an
                // active cell, 1 base child and both scroll bars give a count of 7. Index 3 is the
                // active cell, 4 is base child 0, 5 is the horizontal bar and 6 is the vertical
                // bar.
                if (index < 0 || index >= this.GetChildCount())
                    return null;

                if (index < tree.VisibleNodesArray.Count)
                {
                    // Entries in VisibleNodesArray that are not nodes yield null instead of
                    // throwing.
                    UltraTreeNode node = tree.VisibleNodesArray[index] as UltraTreeNode;

                    if (node == null)
                        return null;

                    return node.AccessibilityObject;
                }

                // Rebases the index past the node block. From here, 0 refers to the active cell
                // slot if there is one.
                index -= tree.VisibleNodesArray.Count;

                if (tree.ActiveCell != null)
                {
                    if (index == 0)
                        return tree.ActiveCell.AccessibilityObject;

                    --index;
                }


                // The index is now relative to the base children, and is rebased again past them
                // below.
                if (index < base.GetChildCount())
                    return base.GetChild(index);

                index -= base.GetChildCount();


                // With a horizontal bar shown, it takes index 0 and the vertical bar takes index
                // 1. Without one, the vertical bar takes index 0.
                if (((IScrollableControl)tree).IsScrollShown(
                    ScrollBarType.horizontal))
                {
                    if (index == 0)
                    {
                        // If the scroll bar is counted but its element cannot be found in the
                        // element tree, null is returned for that slot.
                        HorizontalScrollbarUIElement hscrollElem = (HorizontalScrollbarUIElement)tree.UIElement.GetDescendant(typeof(HorizontalScrollbarUIElement));
                        if (hscrollElem == null)
                            return null;

                        return hscrollElem.AccessibilityInstance;
                    }
                    else if (index == 1 && ((IScrollableControl)tree).IsScrollShown(
                        ScrollBarType.vertical))
                    {
                        VerticalScrollbarUIElement vscrollElem = (VerticalScrollbarUIElement)tree.UIElement.GetDescendant(typeof(VerticalScrollbarUIElement));
                        if (vscrollElem == null)
                            return null;

                        return vscrollElem.AccessibilityInstance;
                    }
                }
                else
                {
                    if (((IScrollableControl)tree).IsScrollShown(
                        ScrollBarType.vertical))
                    {
                        if (index == 0)
                        {
                            VerticalScrollbarUIElement vscrollElem = (VerticalScrollbarUIElement)tree.UIElement.GetDescendant(typeof(VerticalScrollbarUIElement));
                            if (vscrollElem == null)
                                return null;

                            return vscrollElem.AccessibilityInstance;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Get child count
            /// </summary>
            /// <returns>Child count</returns>
            public override int GetChildCount()
            {
                // Adds up the same four groups, in the same order, that GetChild walks through.
                int count = tree.VisibleNodesArray.Count;
                count += tree.ActiveCell == null ? 0 : 1;
                count += base.GetChildCount();
                count += ((IScrollableControl)tree).IsScrollShown(
                    ScrollBarType.horizontal) ? 1 : 0;
                count += ((IScrollableControl)tree).IsScrollShown(
                    ScrollBarType.vertical) ? 1 : 0;

                return count;
            }

            /// <summary>
            /// Get focused
            /// </summary>
            /// <returns>AccessibleObject</returns>
            public override System.Windows.Forms.AccessibleObject GetFocused()
            {
                // While the tree has focus, the request is passed to the active node's accessible
                // object, or this object is returned when there is no active node. Without focus,
                // it uses the base lookup of a focused child control.
                if (this.Tree.Focused)
                {
                    if (tree.ActiveNode != null)
                        return tree.ActiveNode.AccessibilityObject.GetFocused();

                    return this;
                }
                else
                    return this.GetFocusedChildControl();
            }

            /// <summary>
            /// Get selected
            /// </summary>
            /// <returns></returns>
            public override System.Windows.Forms.AccessibleObject GetSelected()
            {
                // Only the active node is reported as selected, whatever else the tree has
                // selected.
                if (tree.ActiveNode != null)
                    return tree.ActiveNode.AccessibilityObject;

                return null;
            }

            /// <summary>
            /// Hit test
            /// </summary>
            /// <param name="x">x</param>
            /// <param name="y">y</param>
            /// <returns>AccessibleObject</returns>
            public override System.Windows.Forms.AccessibleObject HitTest(int x, int y)
            {
                // Child controls are hit tested first. Only if none contains the point does it
                // fall back to the tree's UI element hierarchy, which returns null when the tree
                // has no UI element.
                System.Windows.Forms.AccessibleObject obj = this.GetChildControlAccessibleObject(x, y);
                if (obj != null)
                    return obj;

                UIElement element = tree.UIElement;

                return element == null ? null : element.HitTest(x, y);
            }

            /// <summary>
            /// Navigate
            /// </summary>
            /// <param name="navdir">navdir</param>
            /// <returns></returns>
            public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
            {
                return base.Navigate(navdir);
            }

            /// <summary>
            /// Role
            /// </summary>
            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    // An explicitly set AccessibleRole wins through the base. At Default, the tree
                    // reports itself as an outline.
                    if (this.tree.AccessibleRole != System.Windows.Forms.AccessibleRole.Default)
                        return base.Role;
                    else
                        return System.Windows.Forms.AccessibleRole.Outline;
                }
            }

            /// <summary>
            /// State
            /// </summary>
            public override System.Windows.Forms.AccessibleStates State
            {
                get
                {
                    // A disabled tree is only Unavailable. An enabled, visible tree is Focusable,
                    // and also Focused when focus is anywhere inside it. An enabled, hidden tree
                    // is Invisible. Offscreen is added in every case when the bounds are empty.
                    System.Windows.Forms.AccessibleStates state = System.Windows.Forms.AccessibleStates.None;

                    if (!this.tree.Enabled)
                        state |= System.Windows.Forms.AccessibleStates.Unavailable;
                    else
                    {
                        if (this.tree.Visible)
                        {
                            state |= System.Windows.Forms.AccessibleStates.Focusable;

                            if (this.tree.ContainsFocus)
                                state |= System.Windows.Forms.AccessibleStates.Focused;
                        }
                        else
                        {
                            state |= System.Windows.Forms.AccessibleStates.Invisible;
                        }
                    }

                    System.Drawing.Rectangle rectBounds = this.Bounds;
                    if (rectBounds.IsEmpty)
                        state |= System.Windows.Forms.AccessibleStates.Offscreen;

                    return state;
                }
            }

            /// <summary>
            /// Tree
            /// </summary>
            public UltraTree Tree
            {
                get
                {
                    return this.tree;
                }
            }
        }

        #endregion // TreeAccessibleObject class

        #region UltraTreeApplicationSettings Class
        /// <summary>
        /// Groups these user-scoped values under this name in the settings store.
        /// </summary>
        [System.Configuration.SettingsGroupName("Infragistics.Win.UltraWinTree.UltraTree")]
		public class UltraTreeApplicationSettings : UltraApplicationSettingsBase
		{
			public UltraTreeApplicationSettings(System.ComponentModel.IComponent owner, string settingsKey)
			:
			base(owner, settingsKey)
			{
			}

			/// <summary>
			/// Stored through the base indexer under a key equal to the property name, as
			/// ApplicationSettingsBase needs for property-backed settings.
			/// </summary>
			[System.Configuration.UserScopedSetting]
			public byte[] BinaryData
			{
				get
				{
					return (byte[])this["BinaryData"];
				}

				set
				{
					this["BinaryData"] = value;
				}
			}

			/// <summary>
			/// Same pattern as BinaryData, holding the layout in string form.
			/// </summary>
			[System.Configuration.UserScopedSetting]
			public string XmlData
			{
				get
				{
					return (string)this["XmlData"];
				}

				set
				{
					this["XmlData"] = value;
				}
			}
		}
		#endregion UltraTreeApplicationSettings Class

		#region UltraTreeGridBagLayoutDragManager

		/// <summary>
		/// Wraps a single GridBagLayoutDragStrategy for column header repositioning and header or
		/// cell span resizing. Callers use Start, Move, then End or Abort. Every start and end path
		/// resets the strategy, so a drag never continues with the strategy left over from an
		/// earlier one.
		/// </summary>
		internal class UltraTreeGridBagLayoutDragManager
		{
			private UltraTree ultraTree;
			Infragistics.Win.Layout.GridBagLayoutDragStrategy dragStrategy;

			internal UltraTreeGridBagLayoutDragManager(UltraTree ultraTree)
			{
				this.ultraTree = ultraTree;
			}

			/// <summary>
			/// Span resizing is on when the design-time interface forces it, or otherwise while the
			/// Control key is held.
			/// </summary>
			internal bool IsInSpanResizeMode
			{
				get
				{
					return (this.ultraTree as Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo).ForceSpanResizeMode 
						? true 
						: TreeUtils.IsControlKeyDown;
				}
			}

			/// <summary>
			/// Refuses when the column has no column set, when the resolved Allow setting for the
			/// requested drag type is None, or when the new drag manager's control is not this
			/// tree. On success it overwrites dragStrategy without disposing the old one, which is
			/// why callers reset first.
			/// </summary>
			private bool CreateDragStrategy(UltraTreeNodeColumn column, UltraTreeNodeColumnDragManager.DragType dragType)
			{
				UltraTreeColumnSet cs = column.ColumnSet;
				if (cs == null) return false;

				switch(dragType)
				{
					case UltraTreeNodeColumnDragManager.DragType.HeaderReposition:
						if (cs.SettingsResolved.AllowColMoving == Infragistics.Win.Layout.GridBagLayoutAllowMoving.None) return false;
						break;
					case UltraTreeNodeColumnDragManager.DragType.HeaderSpanResize:
						if (cs.SettingsResolved.AllowLabelSpanSizing == Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None) return false;
						break;
					case UltraTreeNodeColumnDragManager.DragType.CellSpanResize:
						if (cs.SettingsResolved.AllowCellSpanSizing == Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None) return false;
						break;
				}


				// Each strategy gets its own drag manager, bound to the column and the drag type.
				UltraTreeNodeColumnDragManager dragManager = new UltraTreeNodeColumnDragManager(column, dragType);
				
				UltraTree tree = dragManager.Control;
				if (tree == null || tree != ultraTree) return false;

				Infragistics.Win.Layout.GridBagLayoutDragStrategy ds = new Infragistics.Win.Layout.GridBagLayoutDragStrategy(dragManager);
				this.dragStrategy = ds;
	
				return true;
			}

			internal void ResetDragStrategy()
			{
				if (this.dragStrategy != null)
				{
					this.dragStrategy.Dispose();
					this.dragStrategy = null;
				}
			}

			/// <summary>
			/// Creates a strategy from the given manager only when none exists. Otherwise it
			/// returns the current one and ignores the argument.
			/// </summary>
			internal Infragistics.Win.Layout.GridBagLayoutDragStrategy GetDragStrategy(UltraTreeNodeColumnDragManager dragManager)
			{
				if (this.dragStrategy == null)
					this.dragStrategy = new Infragistics.Win.Layout.GridBagLayoutDragStrategy(dragManager);

				return this.dragStrategy;
			}
            
			internal bool ColumnRepositionDragStart( UltraTreeNodeColumn column, System.Drawing.Point cursorPos )
			{
				// Reset any strategy that still exists.
				//
				this.ResetDragStrategy();

				// Create our drag strategy based on the column 
				// we are dragging.
				//
				if ( ! this.CreateDragStrategy( column, UltraTreeNodeColumnDragManager.DragType.HeaderReposition ) )
					return false;

				// Reads back the manager created in CreateDragStrategy, both as the tree type and
				// as the layout interface.
				UltraTreeNodeColumnDragManager dragManager = this.dragStrategy.GridBagLayoutDragManager as UltraTreeNodeColumnDragManager;
				Infragistics.Win.Layout.IGridBagLayoutDragManager igblDragManager = dragManager;

				// A null result means the cursor is not over a layout item, so no drag starts and
				// false is returned.
				UIElement[] items = igblDragManager.GetLayoutItemElementsFromPoint(cursorPos);
				// see if the mouse down is over the header 
				if (items != null)
				{
					// The cursor's offset relative to the items is computed by the drag manager
					// and passed to DragStart.
					System.Drawing.Point offset = dragManager.GetMouseOffSet(items, cursorPos);
                    
					return this.dragStrategy.DragStart(items, offset);
				}

				return false;
			}

			internal void ColumnRepositionDragMove( System.Drawing.Point clientPos )
			{
				// Moves are ignored when no drag is in progress.
				if (this.dragStrategy != null)
					this.dragStrategy.DragMove(clientPos);
			}

			internal bool ColumnRepositionDragEnd(System.Drawing.Point clientPoint)
			{
				bool handled = false;

				// If we have a drag strategy let it handle the event
				//
				if (this.dragStrategy != null)
					handled = this.dragStrategy.DragEnd(clientPoint);

				// When the strategy did not handle the drop, the header under the point is
				// repainted. The strategy is reset either way.
				if (handled == false)
				{
					UIElement uiElem = this.ultraTree.UIElement.ElementFromPoint(clientPoint);

					// If the point is over a child element of a header, the method climbs to the
					// header element itself.
					if (uiElem != null && !(uiElem is UltraTreeNodeColumnHeaderUIElement))
						uiElem = uiElem.GetAncestor(typeof(UltraTreeNodeColumnHeaderUIElement));

					if (uiElem != null)
						uiElem.Invalidate();
				}

				// Clean up the drag strategy
				//
				this.ResetDragStrategy();

				return handled;
			}

			internal bool ColumnSpanResizeDragStart(UltraTreeNodeColumn column, bool isDragSpanHorizontal, UIElement element)
			{
				// Columns without a column set cannot be span resized, and the existing strategy
				// is kept in that case.
				UltraTreeColumnSet cs = column.ColumnSet;
				if (cs == null) return false;

				// Reset any strategy that still exists.
				//
				this.ResetDragStrategy();

				// Cell elements carry their node. For header elements the event receives a null
				// node.
				UltraTreeNode tn = element is UltraTreeNodeCellUIElement ? ((UltraTreeNodeCellUIElement)element).Node : null;

				BeforeNodeLayoutItemSpanResizeEventArgs e = new BeforeNodeLayoutItemSpanResizeEventArgs(tn, column);
				// Fires the cancelable Before event before any strategy is created. Cancelling
				// leaves the strategy empty, because the reset has already run.
				this.ultraTree.FireEvent(TreeEventIds.BeforeNodeLayoutItemSpanResize, e);
				
				if (!e.Cancel)
				{
					bool isHeader = element is UltraTreeNodeColumnHeaderUIElement;
					// Header elements resize the label span. Any other element resizes the cell
					// span, and each kind is checked against its own Allow setting.
					UltraTreeNodeColumnDragManager.DragType dragType = isHeader 
						? UltraTreeNodeColumnDragManager.DragType.HeaderSpanResize 
						: UltraTreeNodeColumnDragManager.DragType.CellSpanResize;

					// If creation is refused, dragStrategy stays null after the reset and no span
					// resize starts.
					if (!this.CreateDragStrategy(column, dragType))
						return false;

					bool separateHeaderArea = cs.SettingsResolved.HeadersInSeparateArea;
					// Labels count as beside the cells only for the Left and Right positions. Top,
					// bottom and any other position count as not beside.
					bool isLabelPositionOnSideOfCells = column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Left || column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Right;

					return this.dragStrategy.DragSpanStart(isDragSpanHorizontal, separateHeaderArea, isHeader, false, isLabelPositionOnSideOfCells);
				}
				else
					return false;
			}

			internal void ColumnSpanResizeDragMove(System.Drawing.Point clientPos, UIElement dragElement, Infragistics.Win.Layout.ILayoutItem headerDragItem, Infragistics.Win.Layout.ILayoutItem columnDragItem)
			{
				// Moves are ignored when no span resize is in progress.
				if (this.dragStrategy != null)
					this.dragStrategy.DragSpanMove(clientPos, dragElement, headerDragItem, columnDragItem);
			}

			internal void ColumnSpanResizeDragEnd(System.Drawing.Point clientPos, UIElement dragElement, Infragistics.Win.Layout.ILayoutItem headerDragItem, Infragistics.Win.Layout.ILayoutItem columnDragItem)
			{
				if (this.dragStrategy != null)
				{
					// Records the spans before the drop. The header item is read when one is
					// given, and the column item otherwise. The same choice is used again after
					// the drop so that old and new values can be compared.
					int oldSpanX = headerDragItem == null
						? ((Infragistics.Win.Layout.IGridBagConstraint)columnDragItem).SpanX
						: ((Infragistics.Win.Layout.IGridBagConstraint)headerDragItem).SpanX;

					int oldSpanY = headerDragItem == null
						? ((Infragistics.Win.Layout.IGridBagConstraint)columnDragItem).SpanY
						: ((Infragistics.Win.Layout.IGridBagConstraint)headerDragItem).SpanY;

					// Hides the drop indicator before DragSpanEnd and the reset dispose the
					// strategy.
					this.dragStrategy.HideDropIndicator();

					this.dragStrategy.DragSpanEnd(clientPos, dragElement, headerDragItem, columnDragItem);

					// Clean up the drag strategy
					//
					this.ResetDragStrategy();

					UltraTreeNode tn = dragElement is UltraTreeNodeCellUIElement	? ((UltraTreeNodeCellUIElement)dragElement).Node : null;
					// The owning column comes from whichever item was used above. If that item is
					// not a LayoutItemBase or has no column, no After event is fired.
					LayoutItemBase dragItemBase = (headerDragItem == null ? columnDragItem : headerDragItem) as LayoutItemBase;
					UltraTreeNodeColumn column = dragItemBase == null ? null : dragItemBase.OwningColumn;

					if (column != null)
					{
						int newSpanX = headerDragItem == null
							? ((Infragistics.Win.Layout.IGridBagConstraint)columnDragItem).SpanX
							: ((Infragistics.Win.Layout.IGridBagConstraint)headerDragItem).SpanX;

						int newSpanY = headerDragItem == null
							? ((Infragistics.Win.Layout.IGridBagConstraint)columnDragItem).SpanY
							: ((Infragistics.Win.Layout.IGridBagConstraint)headerDragItem).SpanY;

						// The After event fires only when a span actually changed. Example: a
						// header SpanX going from 2 to 3 fires it, while a drop back at 2 by 1
						// does not.
						if (newSpanX != oldSpanX || newSpanY != oldSpanY)
						{
							AfterNodeLayoutItemSpanResizeEventArgs e = new AfterNodeLayoutItemSpanResizeEventArgs(tn, column);
							this.ultraTree.FireEvent(TreeEventIds.AfterNodeLayoutItemSpanResize, e);
						}
					}
				}
			}

			/// <summary>
			/// Cancels a span resize without firing any event. It only hides the indicator and
			/// discards the strategy.
			/// </summary>
			internal void ColumnSpanResizeDragAbort()
			{
				if (null != this.dragStrategy)
				{
					this.dragStrategy.HideDropIndicator();

					this.ResetDragStrategy();
				}
			}

			internal void EnsureItemDoesntOverlap(UltraTreeNodeColumn column, bool right, bool below, bool belowFirst)
			{
				// Does nothing for columns with no column set, columns owned by another control,
				// or hidden columns.
				if (column.ColumnSet == null || column.Control != ultraTree || !column.Visible) return;

				// need to get a drag manager
				//
				UltraTreeNodeColumnDragManager dragManager = new UltraTreeNodeColumnDragManager(column, UltraTreeNodeColumnDragManager.DragType.HeaderReposition);

				Infragistics.Win.Layout.IGridBagLayoutDragManager igblDragManager = dragManager;

				// Takes the resolved constraints, lets the static helper move items so that the
				// dragged column does not overlap the others, and then writes the table back.
				System.Collections.Hashtable gridBagConstraints = igblDragManager.GetResolvedGCs();

				Infragistics.Win.Layout.GridBagLayoutDragStrategy.EnsureItemDoesntOverlap(igblDragManager.ItemBeingDragged, igblDragManager.GetVisibleLayoutItems(), gridBagConstraints, right, below, belowFirst);

				igblDragManager.SetResolvedGCs(gridBagConstraints, null);
			}
		}

		#endregion UltraTreeGridBagLayoutDragManager

        #region UltraTreeUIAProviderStub class

        /// <summary>
        /// Class UltraTreeUIAPrivderStub
        /// </summary>
        protected internal class UltraTreeUIAProviderStub : UltraControlBase.UltraControlUIAProviderStub, System.Windows.Automation.Provider.IItemContainerProvider
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="UltraTreeUIAProviderStub"/> class.
            /// </summary>
            /// <param name="ultraTree">The ultra tree.</param>
            public UltraTreeUIAProviderStub(UltraTree ultraTree)
                : base(ultraTree)
            {
            }


            /// <summary>
            /// Initializes a new instance of the <see cref="UltraTreeUIAProviderStub"/> class.
            /// </summary>
            /// <param name="ultraTree">The ultra tree.</param>
            /// <param name="controlElement">The control element.</param>
            public UltraTreeUIAProviderStub(UltraTree ultraTree, IUltraControlElement controlElement)
                : base(ultraTree, controlElement)
            {
            }


            /// <summary>
            /// Returns the element in the tree that contains the specified point.
            /// </summary>
            /// <param name="clientPoint">The point, in client coordinates</param>
            /// <returns></returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment ElementProviderFromPoint(System.Drawing.Point clientPoint)
            {
                // The base hit test finds the cell but not the editor inside it. When the hit is a
                // cell stub, the cell's editor stub is asked next, and its provider is preferred
                // if it returns one.
                System.Windows.Automation.Provider.IRawElementProviderFragment provider = base.ElementProviderFromPoint(clientPoint);

                if (provider == null)
                    return null;

                // Check if the element returned by the base class is the editor's element. If it
                // is then see if there's an editor provider on there that we can query since the
                // UIAutomation framework seems to be always using the base class to find the child
                // control based on the location of the mouse. In this case that failed. So handle
                // this here.
                // 
                UltraTreeNodeCell.CellUiaProviderStub cellUiaStub =
                    Infragistics.Win.UIAutomation.Utilities.GetStub(provider) as UltraTreeNodeCell.CellUiaProviderStub;
                if (null != cellUiaStub)
                {
                    System.Windows.Automation.Provider.IRawElementProviderFragment editorProvider 
                        = cellUiaStub.EditorUIAProviderStub.ElementProviderFromPoint(clientPoint);
                    if (null != editorProvider)
                        return editorProvider;
                }

                return provider;
            }


            /// <summary>
            /// Get control type
            /// </summary>
            /// <returns></returns>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                // Always reports the tree control type, whatever view style is in use.
                return System.Windows.Automation.ControlType.Tree;
            }


            /// <summary>
            /// Get first child
            /// </summary>
            /// <returns></returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                // Children are ordered as the column header area first, then the nodes collection.
                // The header area exists only in the Outlook Express style with a separate header
                // area.
                System.Windows.Automation.Provider.IRawElementProviderFragment chp = this.GetOutlookExpressColumnHeaderProvider();

                if (chp != null)
                    return chp;

                return this.GetNodesCollectionProvider();
            }


            /// <summary>
            /// Get last child
            /// </summary>
            /// <returns>IRawElementProviderFragment</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                // Mirrors GetFirstChild. The nodes collection is last, and the header provider is
                // used only if the nodes provider is null.
                System.Windows.Automation.Provider.IRawElementProviderFragment np = this.GetNodesCollectionProvider();

                if (np != null)
                    return np;

                return this.GetOutlookExpressColumnHeaderProvider();
            }


            /// <summary>
            /// Get is keyboard focusable
            /// </summary>
            /// <returns>bool</returns>
            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }


            /// <summary>
            /// Navigate children
            /// </summary>
            /// <param name="childStub">childstub</param>
            /// <param name="forward">Forward</param>
            /// <returns>IRawElementProviderFragment</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                // Only the two children defined here are navigated. From the header area, forward
                // goes to the nodes and backward to nothing. From the nodes, backward goes to the
                // header area, which may be null. Any other child is handled by the base.
                ColumnHeaderAreaUIElement.ColumnHeaderAreaUIElementUiaProviderStub chastub =
                    childStub as ColumnHeaderAreaUIElement.ColumnHeaderAreaUIElementUiaProviderStub;
                
                if (chastub != null)
                {
                    if (forward)
                        return this.GetNodesCollectionProvider();

                    return null;
                }
                
                TreeNodesCollection.NodesCollectionUiaProviderStub ncstub =
                    childStub as TreeNodesCollection.NodesCollectionUiaProviderStub;
                if (ncstub != null)
                {
                    if (forward)
                        return null;
                    
                    return this.GetOutlookExpressColumnHeaderProvider();
                }
                
                return base.NavigateChildren(childStub, forward);
            }


            /// <summary>
            /// Tree
            /// </summary>
            public UltraTree Tree
            {
                get
                {
                    // The tree is stored as the stub's context. A context of another type gives
                    // null.
                    return this.Context as UltraTree;
                }
            }


            /// <summary>
            /// Returns the node only when the provider is a fragment whose stub is a node stub. Any
            /// other provider gives null.
            /// </summary>
            private UltraTreeNode GetNodeFromProvider(System.Windows.Automation.Provider.IRawElementProviderSimple provider)
            {
                System.Windows.Automation.Provider.IRawElementProviderFragment fragment =
                    provider as System.Windows.Automation.Provider.IRawElementProviderFragment;
                if (fragment != null)
                {
                    Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub =
                        Infragistics.Win.UIAutomation.Utilities.GetStub(fragment);
                    UltraTreeNode.NodeUiaProviderStub nodeStub =
                        childStub as UltraTreeNode.NodeUiaProviderStub;

                    if (nodeStub != null)
                        return nodeStub.Node;
                }

                return null;
            }

            private System.Windows.Automation.Provider.IRawElementProviderFragment GetNodesCollectionProvider()
            {
                // Uses the provider of the top-level nodes collection's stub.
                return this.Tree.nodes.GetUiaProviderStub().Provider;
            }


            private System.Windows.Automation.Provider.IRawElementProviderFragment GetOutlookExpressColumnHeaderProvider()
            {
                UltraTree tree = this.Tree;

                // All three must hold for a header provider: the resolved settings call for a
                // separate header area in this view style, there is a display column set, and its
                // header area element is present in the UI.
                if (tree.ColumnSettings.SettingsResolved.HasSeparateHeaderAreaInOutlookExpressViewStyle)
                {
                    UltraTreeColumnSet columnSet = tree.ColumnSettings.OutlookExpressDisplayColumnSet;

                    if (columnSet != null)
                    {

                        ColumnHeaderAreaUIElement columnHeaderArea = tree.UIElement.GetDescendant(typeof(ColumnHeaderAreaUIElement), columnSet) as ColumnHeaderAreaUIElement;

                        if (columnHeaderArea != null)
                            return columnHeaderArea.UIAutomationProvider;
                    }
                }

                return null;
            }

            #region IItemContainerProvider Members

            /// <summary>
            /// Searches only the top-level Nodes collection, not child nodes. Property ids not
            /// defined in the automation property enum, and properties other than name and
            /// automation id, return null.
            /// </summary>
            System.Windows.Automation.Provider.IRawElementProviderSimple System.Windows.Automation.Provider.IItemContainerProvider.FindItemByProperty(System.Windows.Automation.Provider.IRawElementProviderSimple startAfter, int propertyId, object value)
            {
                if (!Enum.IsDefined(typeof(Infragistics.Win.UIAutomation.AutomationPropertyIds), propertyId))
                    return null;

                Infragistics.Win.UIAutomation.AutomationPropertyIds propertyEnum =
                    (Infragistics.Win.UIAutomation.AutomationPropertyIds)propertyId;

                switch (propertyEnum)
                {
                    case global::Infragistics.Win.UIAutomation.AutomationPropertyIds.NamePropertyId:
                        {
                            // Name search starts just after startAfter, or at 0 without it.
                            // Example: a startAfter node at index 2 makes the search begin at
                            // index 3.
                            string searchForName = value.ToString();

                            TreeNodesCollection nodes = this.Tree.Nodes;
                            int nodeIndex = 0;

                            if (startAfter != null)
                            {
                                UltraTreeNode startAfterNode =
                                    this.GetNodeFromProvider(startAfter);

                                nodeIndex = nodes.IndexOf(startAfterNode);

                                // A startAfter that is not a top-level node ends the search with
                                // null.
                                if (nodeIndex == -1)
                                    return null;

                                // Move past start node
                                ++nodeIndex;
                            }

                            for (int i = nodeIndex; i >= 0 && i < nodes.Count; ++i)
                            {
                                UltraTreeNode node = nodes[i];

                                // Hidden nodes are skipped in the name search.
                                if (!node.VisibleResolved)
                                    continue;

                                UltraTreeNode.NodeUiaProviderStub stub =
                                    node.GetUiaProviderStub(false);

                                string name;

                                // An existing stub supplies the name. Otherwise the default name
                                // is computed without creating a stub, so stubs are created only
                                // for the node that matches.
                                if (stub != null)
                                    name = stub.Name;
                                else
                                    name = UltraTreeNode.NodeUiaProviderStub.GetDefaultName(node);

                                // Case-sensitive match, because ignoreCase is false.
                                if (String.Compare(searchForName, name, false) == 0)
                                {
                                    if (stub == null)
                                        stub = node.GetUiaProviderStub(true);

                                    return stub.Provider;
                                }

                            }
                        }
                        // If no visible node matches, control breaks out and the method returns
                        // null.
                        break;
                    case global::Infragistics.Win.UIAutomation.AutomationPropertyIds.AutomationIdPropertyId:
                        {
                            // Ususally search properties allow for wild cards. For our case
                            // they refer to the Index, which shouldn't have a wild card.
                            string id = value.ToString();
                            
                            int nodeIndex;
                            // The automation id is read as the node's index in the top-level
                            // collection. Example: "2" selects nodes[2], while "x" or "-1" returns
                            // null.
                            bool parseSucceeded = int.TryParse(id, out nodeIndex);

                            // Not a valid number
                            if (!parseSucceeded)
                                return null;

                            TreeNodesCollection nodes = this.Tree.Nodes;

                            // Not a valid index
                            if (nodeIndex < 0 || nodeIndex >= nodes.Count)
                                return null;

                            UltraTreeNode node = nodes[nodeIndex];

                            if (startAfter != null)
                            {
                                UltraTreeNode startAfterNode =
                                    this.GetNodeFromProvider(startAfter);

                                int startAfterIndex = startAfterNode.Index;

                                // The indexed node must come after startAfter. Example: with
                                // startAfter at index 2, "2" returns null and "3" returns
                                // nodes[3]. Unlike the name search, hidden nodes are not skipped
                                // here.
                                if (nodeIndex <= startAfterIndex)
                                    return null;
                            }

                            UltraTreeNode.NodeUiaProviderStub nodeStub = node.GetUiaProviderStub();
                            return nodeStub.Provider;
                        }
                }

                return null;
            }

            #endregion
        }

        #endregion // UltraTreeUIAProviderStub class

        /// <summary>
        /// Gives a reason for activating a node, with only an undefined value and an active-cell
        /// value.
        /// </summary>
        internal enum NodeActivationReason
        {
            Undefined = 0,
            ActiveCell = 1,
        }
    }
}
