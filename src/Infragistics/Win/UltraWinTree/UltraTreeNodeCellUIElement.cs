using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation.Provider;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Represents a cell in the UI. Deriving from AdjustableUIElement, this type allows for the
    /// adjustment of the cell size ( a.k.a. column width )
    /// </summary>
    public class UltraTreeNodeCellUIElement : AdjustableUIElement
    {
        private UltraTreeNode node;
        private UltraTreeNodeColumn column;
        private UltraTree treeControl = null;

        /// <summary>
        /// Boxed Border3DSide cache; null means it has not been computed yet. Initialize resets it
        /// so a reused element recalculates its borders for the new node and column.
        /// </summary>
        private object calculatedBorderSides = null;

        // The element for the cell, if it exists and is currently being hottracked. Helps us hottrack the cell.
        internal static UltraTreeNodeCellUIElement hotTrackingElement = null;

        #region Contructor

        /// <summary>
        /// Creates a new cell element for the specified column.
        /// </summary>
        public UltraTreeNodeCellUIElement( NodeSelectableAreaUIElement	parent, UltraTreeNodeColumn column ) : base( parent, true, true )
        {
            // The node comes from the parent selectable area, so the cell always belongs to that
            // area's node.
            this.Initialize( parent.Node, column );
        }

        #endregion Constructor

        /// <summary>
        /// Method that does the actual setting of the properties.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="column"></param>
        public void Initialize( UltraTreeNode node, UltraTreeNodeColumn column)
        {
            this.node = node;
            this.column = column;
            // Clear the cached border sides, since they depend on the node and column that were
            // just assigned.
            this.calculatedBorderSides = null;

            // PrimaryContext is set only when the node actually holds a cell for the data column.
            // Otherwise it stays as it is, and the Cell getter may fill it in later.
            if (this.node.Cells.HasCell(this.DataColumn))
                this.PrimaryContext = this.Cell;

            // Enabled is captured once here from the column settings. It is re-read only when
            // Initialize runs again.
            this.Enabled = this.column.SettingsResolved.IsCellEnabled(this.node);
        }

        /// <summary>
        /// The node of which this cell is a part.
        /// </summary>
        public UltraTreeNode Node { get { return this.node; } }

        /// <summary>
        /// The cell to which this element refers.
        /// </summary>
        public UltraTreeNodeCell Cell
        {
            get 
            {
                // A node with no cells yields null rather than indexing an empty collection.
                // Callers such as AccessibilityInstance and CreateUIAutomationProvider dereference
                // this result directly.
                UltraTreeNodeCell cell = this.node.Cells.Count <= 0 ? null : this.node.Cells[this.DataColumn];
                // The first read fills in a missing PrimaryContext. It never replaces one that is
                // already set.
                if (this.PrimaryContext == null)
                    this.PrimaryContext = cell;
                return cell;
            }
        }

        /// <summary>
        /// The column to which this element refers. This column could be the same as or different from <see cref="Cell"/>'s <b>Column</b>.
        /// </summary>
        public UltraTreeNodeColumn Column { get { return this.column; } }

        internal UltraTreeNodeColumn DataColumn
        {
            get
            {
                UltraTreeColumnSet colset = this.column.ColumnSet;

                // The displayed column and the data column can differ, so the node maps one to the
                // other. The cell contents always come from the data column.
                return node.GetDataColumnFromDisplayColumn(column);
            }
        }

        public UltraTree UltraTree
        {
            get
            {
                // Cached after the first successful cast. While it is still null, the cast is
                // retried on each read.
                if ( null == this.treeControl )
                    this.treeControl = this.Control as UltraTree;

                return this.treeControl;
            }
        }

        internal bool DesignMode
        {
            get { return this.column.DesignMode; }
        }

        /// <summary>
        /// Returns the sides that should have a border for this element.
        /// </summary>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                // The border sides are computed once per Initialize and then reused, because this
                // getter is read during both painting and child positioning.
                if ( this.calculatedBorderSides == null )
                {
                    Border3DSide sides = Border3DSide.All;

                    bool nodeDisplaysHeaderArea = this.node.DisplaysHeaderArea;

                    // Any arrangement other than labels stacked above the cells counts as a label
                    // layout: no column set, separate labels, or labels on the left, right or
                    // none.
                    bool labelLayout =
                        this.column.ColumnSet == null ||
                        this.column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate ||
                        this.column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Left ||
                        this.column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Right ||
                        this.column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.None;

                    bool headersLineUpVertically = this.HeadersLineUpVertically;

                    bool cellHasTopInset =
                        this.column.LayoutInfo.CellInsets.Top > 0;

                    if (labelLayout)
                    {
                        // Drop the top border only when the node draws a header area, every
                        // visible column sits on the same row with the same height, there is no
                        // top inset, and the node draws no border of its own. In that case the
                        // header area supplies the top line, and keeping both would draw a doubled
                        // line.
                        if (nodeDisplaysHeaderArea && headersLineUpVertically && !cellHasTopInset && this.node.BorderStyleNodeResolved == UIElementBorderStyle.None)
                            sides &= ~Border3DSide.Top;
                    }
                    else
                    {
                        // When we have separate labels on their own rows,
                        // the label above the cell provides the top border.
                        if(!labelLayout && this.column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Top && !cellHasTopInset)
                            sides &= ~Border3DSide.Top;
                    }

                    this.calculatedBorderSides = sides;
                }

                // Unbox the cached value. It is never null here because the branch above always
                // assigns it.
                return (Border3DSide)this.calculatedBorderSides;
            }
        }

        /// <summary>
        /// Returns the border style for this element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle 
        {
            get { return this.column.SettingsResolved.BorderStyleCell; }
        }

        /// <summary>
        /// Returns a value indicating if this element will clip its own drawn area.
        /// </summary>
        protected override bool ClipSelf
        {
            get { return true; }
        }

        /// <summary>
        /// Identifies the element as being adjustable and its order in the array of adjustable elements.
        /// </summary>
        public override bool Adjustable { get { return true; } }

        private bool AllowResize
        {
            get
            {
                // Any sizing mode except None allows cell resizing.
                return !(this.column.SettingsResolved.AllowCellSizing == LayoutSizing.None);
            }
        }

        private bool AllowSpanResize
        {
            get
            {
                return !(this.column.SettingsResolved.AllowCellSpanSizing == Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None);
            }
        }

        private IAdjustableLayoutItem AdjustableLayoutItem
        {
            get { return this.column; }
        }

        private bool HeadersLineUpVertically
        {
            get
            {
                // Checks whether every visible column shares one OriginY and one SpanY, which
                // means all cells sit on a single layout row.
                UltraTreeColumnSet rowSet = this.node.DisplayColumnSetResolved;

                VisibleColumnsCollection columns = rowSet.VisibleColumns;

                // -2 is a sentinel for "no column seen yet". With no visible columns the loop
                // never runs and the result is true.
                int originY = -2;
                int spanY = -2;

                for (int i = 0; i < columns.Count; i++)
                {
                    int newOriginY = columns[i].LayoutInfo.OriginY;

                    // The first column only records its values. Each later column must match them,
                    // and the first mismatch returns false.
                    if (originY != -2 && newOriginY != originY)
                        return false;

                    int newSpanY = columns[i].LayoutInfo.SpanY;

                    if (spanY != -2 && newSpanY != spanY)
                        return false;

                    originY = newOriginY;
                    spanY = newSpanY;
                }

                return true;
            }
        }

        protected override bool DrawsFocusRect
        {
            get
            {
                UltraTree ultraTree = this.UltraTree;

                // If the tree does not draw focus rectangles, no cell does either.
                if (!ultraTree.DrawsFocusRectResolved)
                    return false;

                if (ultraTree.HasActiveCell)
                {
                    bool isActive = ultraTree.IsActiveCell(this.node, this.DataColumn);

                    // when in cell edit mode the border is drawn by the cell
                    //
                    bool inEditMode = this.UltraTree.IsCellInEditMode;

                    // Only the active cell gets a frame. While that cell is in edit mode, the
                    // editor draws its own border, so this returns false.
                    if (isActive)
                        return !inEditMode;
                }
                return false;
            }
        }

        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            if (!this.DrawsFocusRect)
                return;

            if (this.BorderStyle == UIElementBorderStyle.None)
            {
                // Without a border style, the focus frame is drawn directly from the element rect,
                // made one pixel shorter.
                Rectangle focusRect = this.Rect;

                // columns will overlay each other so draw with the last
                // part of the focus rectangle.
                //
                focusRect.Height--;
                drawParams.DrawFocusRectangle(focusRect);
            }
            else
                base.DrawFocus(ref drawParams);
        }

        /// <summary>
        /// Returns a selectable item instance for identifying this element in quick lookups.
        /// </summary>
        // Returns null for cells that can't be made active. This will prevent getting
        // the 'hand' cursor when hovering over such cells.
        //
        public override Infragistics.Shared.ISelectableItem SelectableItem
        {
            get 
            {
                // Cells that cannot be activated return null, so they are not found as selectable
                // items.
                if (!this.column.SettingsResolved.CanActivateCell(this.node))
                    return null;

                return base.SelectableItem;
            }
        }

        /// <summary>
        /// Internal property used to determine if we have a tip to display on MouseOver.
        /// </summary>
        private bool ShouldDisplayTooltip
        {
            get
            {
                // A node that is not attached to a control has no tree to show a tooltip in.
                if (null == this.node.Control)
                    return false;

                UltraTree tree = this.UltraTree;

                // Don't show tooltip in edit mode.
                if (tree.IsCellInEditMode)
                    return false;

                if ( column.SettingsResolved.DisplaysCellTooltips )
                {
                    // If the element isn't clipped, there's no sense in showing the tooltip
                    EmbeddableUIElementBase descendant = GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

                    // A tooltip is wanted only when an embedded editor element exists and reports
                    // that its data is not fully visible. With no editor element, no tooltip is
                    // shown.
                    if (descendant != null)
                        return !(descendant.IsDataFullyVisible);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the UIRole based on the associated UI element type.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                //get the current style associated with the control
                UltraTree tree = this.Control as UltraTree;
                // With no tree, or a role of another type, no styling role is applied and null is
                // returned.
                UltraTreeRole role = tree == null ? null : tree.ComponentRole as UltraTreeRole;

                if (role != null)
                {
                    //get the appropriate role
                    return role.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeCell));
                }

                //no role is available
                return null;
            }
        }

        // Added a method to get the UIState so it only needs to
        // be determined in one place.
        //
        internal Infragistics.Win.AppStyling.RoleState UIState
        {
            get
            {
                // The flags accumulate: a cell can be Active, ActiveCell and HotTracked all at
                // once.
                RoleState state = RoleState.Normal;

                UltraTree tree = this.UltraTree;

                // This guard leaves the state at Normal when no tree is found.
                if (tree != null && node != null && column != null)
                {
                    if (node.IsActive)
                        state |= RoleState.Active;

                    if (tree.IsActiveCell(node, column))
                        state |= RoleState.ActiveCell;

                
                    // Reference comparison against the static hot-tracked element, so only this
                    // exact element instance counts as hot-tracked.
                    if (object.ReferenceEquals(this, hotTrackingElement))
                        state |= RoleState.HotTracked;
                }


                return state;
            }
        }

        /// <summary>
        /// Overridden. Called to set up the appearance of the element.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Appearance resolution is delegated to the column settings, which receive the node so
            // per-node values can apply.
            this.column.SettingsResolved.ResolveCellAppearance(this.node, ref appearance, ref requestedProps);
        }
        
        /// <summary>
        /// Positions the children of this element. 
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraTreeNode		node   = this.Node;
            UltraTreeNodeColumn column = this.DataColumn;
            UltraTree			tree   = this.UltraTree;
            Rectangle			rect   = this.RectInsideBorders;

            EmbeddableEditorBase editor = null;
            
            // Look up the cell by this element's column. If the node holds no cell for it, null is
            // passed to GetEditor.
            UltraTreeNodeCell cell = node.Cells.HasCell(column) ? node.Cells[column] : null;
            editor = column.SettingsResolved.GetEditor(cell);

            // Keep the old children aside and start a fresh collection. Elements of the matching
            // type are pulled out of the old set and reused instead of being recreated. Anything
            // not re-added is dropped.
            UIElementsCollection childElements = this.ChildElements;
            this.childElementsCollection = null;

            // The editor button depends on the UI state, so hover and activation can show or hide
            // it.
            bool showEditorButton = column.ShowEditorButton(node, this.UIState);

            EmbeddableUIElementBase embeddableElement = 
                (EmbeddableUIElementBase)UIElement.ExtractExistingElement( 
                childElements, editor.GetEmbeddableElementType(), true );
            
            // GetEmbeddableElement receives the reused element, or null when none was found, and
            // returns the element to position below.
            embeddableElement = editor.GetEmbeddableElement(this, column.EditorOwner, 
                this, 				
                showEditorButton,
                showEditorButton,
                false,
                embeddableElement );
            
            Rectangle cellRect = rect;

            UltraTreeNodeColumn displayColumn = node.GetDisplayColumnFromDataColumn( column );

            // Only the expansion-indicator column in Outlook Express view reserves indent space.
            // Other columns use the full rect.
            if ( tree.IsViewStyleOutlookExpress && displayColumn != null && displayColumn.IsExpansionIndicatorColumn )
            {
                // The indent grows with depth. At level 1 with an indent of 20, it is (1 + 1) * 20
                // = 40 pixels.
                int	indent = (node.Level + 1) * tree.IndentResolved;

                if ( node.HasExpansionIndicator )
                {
                    // Use a 9-pixel indicator when the node has no control to supply a resolved
                    // size.
                    int indicatorsize = node.Control == null ? 
                        9 : 
                        node.Control.ExpansionIndicatorSizeResolved.Width;

                    //	Adjusting the size to the appropriate touch mode
                    int adjustedSize = tree.AdjustForTouchMode(indicatorsize);

                    // The extra touch-mode space is split evenly, with integer division. For
                    // example, a size of 9 adjusted to 17 gives (17 - 9) / 2 = 4 pixels on each
                    // side.
                    int adjustedSpace = (adjustedSize - indicatorsize) / 2;


                    Rectangle expIndRect = cellRect;

					// Place the indicator so that it, plus the trailing gap, ends exactly at the
					// indent. With indent 40, size 9 and gap 4, the offset is 40 - 13 = 27.
					expIndRect.X += (indent - (indicatorsize + adjustedSpace));
                    // Center the indicator vertically. Both halves use integer division, so odd
                    // sizes round toward the top.
                    expIndRect.Y		= rect.Top + rect.Height / 2 - indicatorsize / 2;
                    expIndRect.Width	= indicatorsize;
                    expIndRect.Height	= indicatorsize;

                    // Add the indicator only if it starts inside the cell. A narrow cell can push
                    // it past the right edge.
                    if ( expIndRect.Left < rect.Right )
                    {
                        ExpansionIndicatorUIElement	expIndElem = 
                            UIElement.ExtractExistingElement( 
                            childElements, 
                            typeof(ExpansionIndicatorUIElement),
                            true ) as ExpansionIndicatorUIElement;

                        if ( expIndElem == null )
                            expIndElem = new ExpansionIndicatorUIElement( this );
				
                        expIndElem.Rect = expIndRect;
                        this.ChildElements.Add(expIndElem);
                    }

					// The editor starts after the indicator and its gap. In the example, 27 + 9 +
					// 4 = 40, which equals the indent, so indented and non-indented layouts line
					// up. The width can become zero or negative when the indent exceeds the cell.
					int x = expIndRect.Right + adjustedSpace;
					cellRect.X = x;
					cellRect.Width = rect.Right - x;
                }
                else
                {
                    // Adjust X and Width so that the editor or text fills up the
                    // entire width of this cell.
                    //
                    cellRect.X += indent;
                    cellRect.Width -= indent;
                }
            }



            // The editor element is added only when some of the cell is left after indenting.
            // Otherwise it stays out of the child collection.
            if (cellRect.Left < rect.Right )
            {
                // Account for borders by shrinking the rect.
                //
                UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( this.BorderStyle );
                Border3DSide borderSides = this.BorderSides;

                // For each missing top or bottom side, the height shrinks by that side's border
                // width. The X and Y position are left unchanged.
                if ( (borderSides & Border3DSide.Top) == 0 )
                    cellRect.Height -= borderWidths.Top;

                if ( (borderSides & Border3DSide.Bottom) == 0 )
                    cellRect.Height -= borderWidths.Bottom;

                embeddableElement.Rect = cellRect;

                this.ChildElements.Add(embeddableElement);
            }
        }

        // This is to allow the elements to be cloned to use when
        // showing the editor's open dialog.
        //
        /// <summary>
        /// Returns a context instance associated with this element.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="checkParentElementContexts"></param>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // Subclasses match as well. This lets cloned elements, such as those used for the
            // editor's dropdown, resolve the cell and column from this element.
            if (type != null && (type == typeof(UltraTreeNodeCell) || type.IsSubclassOf(typeof(UltraTreeNodeCell))))
                return this.Cell;

            if (type != null && (type == typeof(UltraTreeNodeColumn) || type.IsSubclassOf(typeof(UltraTreeNodeColumn))))
                return this.Column;

            return base.GetContext(type, checkParentElementContexts);
        }

        /// <summary>
        /// Returns a descendent associated with the specified element type
        /// </summary>
        /// <param name="type">The type of element to look for</param>
        /// <param name="contexts">The context that identifies the desired element</param>
        /// <returns>An element that matches the requested type and context</returns>
        public override UIElement GetDescendant(Type type, object[] contexts)
        {
            if ( type != null && ( type == this.GetType() || type.IsSubclassOf(this.GetType())))
            {
                // A matching node and column can appear in either order in the two-element context
                // array. Any other array length falls through to the base lookup.
                if ( contexts != null && contexts.Length == 2 )
                {
                    UltraTreeNode node = contexts[0] is UltraTreeNode ? contexts[0] as UltraTreeNode : 
                        contexts[1] is UltraTreeNode ? contexts[1] as UltraTreeNode : null;

                    UltraTreeNodeColumn column = contexts[0] is UltraTreeNodeColumn ? contexts[0] as UltraTreeNodeColumn : 
                        contexts[1] is UltraTreeNodeColumn ? contexts[1] as UltraTreeNodeColumn : null;

                    // Compared by reference, so the element is returned only for its own node and
                    // display column.
                    if ( node != null && node == this.node && column != null && column == this.column )
                        return this;
                }
            }

            return base.GetDescendant (type, contexts);
        }

        /// <summary>
        /// Returns true if the specified point can be uses to resize the element along the horizontal axis.
        /// </summary>
        public override bool SupportsLeftRightAdjustmentsFromPoint(Point point)
        {
            // The layout item is checked first and can veto resizing at this point. Only then does
            // the base element's own hit test apply.
            if ( !this.AdjustableLayoutItem.SupportsLeftRightAdjustmentsFromPoint( point, false ) )
                return false;

            return base.SupportsLeftRightAdjustmentsFromPoint( point );
        }

        /// <summary>
        /// Returns true if the specified point can be uses to resize the element along the vertical axis.
        /// </summary>
        public override bool SupportsUpDownAdjustmentsFromPoint(Point point)
        {
            if ( !this.AdjustableLayoutItem.SupportsUpDownAdjustmentsFromPoint( point, false ) )
                return false;

            return base.SupportsUpDownAdjustmentsFromPoint( point );
        }

        /// <summary>
        /// Applies the specified adjustment to the element.
        /// </summary>
        /// <param name="delta">The amount by which the element is adjusted.</param>
        public override void ApplyAdjustment(Point delta)
        {
            this.AdjustableLayoutItem.ApplyAdjustment( delta, this );
        }

        /// <summary>
        /// Returns the a structure that represents what dimensions of the element are adjustable presently,
        /// along with: (1) the minimum and maximum number of pixels that it's width or height can be adjusted,
        /// and (2) whether the row/column associated with this element provides the context from which an
        /// automatically computed adjustment range should be based.
        /// </summary>
        /// <param name="point">The point from which a preview is to be displayed.</param>
        /// <param name="range">If the row/column associated with this element has no minimum/maximum restrictions, this structure
        /// will tell you the minimum that you can shrink the element both horizontally and vertically, and the maximum that you
        /// can size either the width or the height based on the extent of the explicit minimum sizes specified for columns/rows.</param>
        public override void GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range)
        {
            bool allowHorizSizing = this.SupportsLeftRightAdjustmentsFromPoint( point );
            bool allowVertSizing  = this.SupportsUpDownAdjustmentsFromPoint( point );

            // Both directions give Both. Horizontal alone gives Horizontal. Anything else,
            // including neither direction, gives Vertical.
            LayoutItemResizeDirection oneWayDirection = allowHorizSizing && allowVertSizing ? LayoutItemResizeDirection.Both :
                !allowHorizSizing ? LayoutItemResizeDirection.Vertical : LayoutItemResizeDirection.Horizontal;

            this.AdjustableLayoutItem.GetAdjustmentRange( point, out range, this, oneWayDirection );
        }

        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // When span resizing was initiated from another control.
            //
            if ( adjustableArea && this.AllowSpanResize && this.UltraTree.GridBagLayoutDragManager.IsInSpanResizeMode )
                captureMouseForElement = this;

            EmbeddableUIElementBase embeddableElement = this.GetDescendant( typeof(EmbeddableUIElementBase) ) as EmbeddableUIElementBase;

            Point point = new Point( e.X, e.Y );

            // Don't do adjustments over embeddable elements.
            bool ctrlKeyDown = embeddableElement != null 
                && embeddableElement.Contains( point ) 
                && !this.SupportsLeftRightAdjustmentsFromPoint( point ) 
                && !this.SupportsUpDownAdjustmentsFromPoint( point );

            CellMouseDownInfo mdInfo = new CellMouseDownInfo( e, this, ctrlKeyDown );
            // The node sees the mouse-down before the base element processes it.
            this.node.OnCellMouseDown( mdInfo );

            return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
        }

        /// <summary>
        /// Called after a double click has occurred on the element.
        /// </summary>
        /// <param name="adjustableArea">Indicates if the double click occurred over an adjustable area of the element.</param>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            // A double click on the resize area auto-sizes the column and skips the base handling.
            // This happens only when horizontal resizing is allowed.
            if (adjustableArea && this.column.SettingsResolved.CanResizeCellHorizontal)
            {
                this.column.PerformAutoResizeHelper(this, this.column.SettingsResolved.AutoSizeMode);
                return;
            }

            base.OnDoubleClick(adjustableArea);
        }

        protected override bool CanStartAdjustment(System.Windows.Forms.MouseEventArgs e)
        {
            // Horizontal takes priority whenever left-right adjustment is possible at the pressed
            // point. Otherwise the adjustment is treated as vertical.
            System.Windows.Forms.Orientation direction = this.SupportsLeftRightAdjustmentsFromPoint( new Point( e.X, e.Y ) ) ?
                System.Windows.Forms.Orientation.Horizontal : System.Windows.Forms.Orientation.Vertical;

            return this.AdjustableLayoutItem.CanStartAdjustment( e, this.AllowSpanResize, direction, this );
        }

        protected override void OnNewDeltaX(int newDeltaX)
        {
            // The layout item is told about each new delta before the base element handles it.
            this.AdjustableLayoutItem.OnNewDeltaX( newDeltaX, this );
            
            base.OnNewDeltaX (newDeltaX);
        }

        protected override void OnNewDeltaY(int newDeltaY)
        {
            this.AdjustableLayoutItem.OnNewDeltaY( newDeltaY, this );

            base.OnNewDeltaY(newDeltaY);
        }

        /// <summary>
        /// Returns the cursor associated with this element.
        /// </summary>
        /// <param name="point">Point where adjustments can occur.</param>
        public override System.Windows.Forms.Cursor GetAdjustableCursor(Point point)
        {
            bool allowHorizSizing = this.SupportsLeftRightAdjustmentsFromPoint( point );
            bool allowVertSizing  = this.SupportsUpDownAdjustmentsFromPoint( point );

            LayoutItemResizeDirection oneWayDirection = allowHorizSizing && allowVertSizing ? LayoutItemResizeDirection.Both :
                !allowHorizSizing ? LayoutItemResizeDirection.Vertical : LayoutItemResizeDirection.Horizontal;


            Cursor cursor = this.AdjustableLayoutItem.GetAdjustableCursor( point, this.AllowSpanResize, oneWayDirection );

            // The layout item's cursor wins. The base cursor is used only when the layout item
            // returns null.
            if (null != cursor)
                return cursor;

            return base.GetAdjustableCursor (point);
        }

        /// <summary>
        /// Called when the adjustment mode for the element has been aborted.
        /// </summary>
        public override void OnElementAdjustmentAborted()
        {
            this.AdjustableLayoutItem.OnElementAdjustmentAborted();
        }

        protected internal override void OnMouseHover()
        {
            // We should be adding our own content
            //
            UltraTree ultraTree = this.UltraTree;
            ToolTip tooltip = ultraTree.ToolTip;
            Rectangle rectangle = ultraTree.RectangleToScreen(this.Rect);

            // If the element displaying the text is not clipped, use it for the tooltip, not just the cell itself
            EmbeddableUIElementBase embeddableUIElement = this.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

            // The tooltip shows the editor's content over the cell's screen rect. Nothing is shown
            // when the cell has no embedded editor element.
            if (embeddableUIElement != null)
                tooltip.Show(rectangle, true, true, true, Rectangle.Empty, false, false, embeddableUIElement.Editor, embeddableUIElement.Owner, this);

            // Always call the base implementation (like most element classes).
            //
            base.OnMouseHover();
        }

        protected internal override void OnMouseLeave()
        {
            // Need to hide the tooltip since we are using it now
            //
            UltraTree ultraTree = this.UltraTree;

            ToolTip tooltip = ultraTree.ToolTip;

                // Hide the tooltip on every leave, not only when this element showed it, so it
                // never outlives the pointer.
                tooltip.Hide();

            base.OnMouseLeave();

            // Do this after calling the base so that the base class has a chance to reset
            // the selectable item's element to the widest level equal to or higher than the element.
            //
            if ( object.ReferenceEquals( hotTrackingElement, this ) )
                hotTrackingElement = null;

            // setting the hottracking element to null may impact any child elements so
            // make sure we dirty our child elements.
            this.DirtyChildElements(true);
        }

        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();

            // Taking over hot tracking and dirtying the children makes them repaint with the
            // HotTracked state.
            hotTrackingElement = this;
            this.DirtyChildElements(true);
        }

        /// <summary>
        /// Indicates if the element wants the OnMouseHover event to be triggered by its parent.
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get 
            {
                return this.ShouldDisplayTooltip;
            }
        }

        #region Accessibiliy Implmentation

        /// <summary>
        /// Returns true since the inherited <see cref="ISelectableElement"/> interface indicates that this
        /// element implements the <see cref="ISelectableElement.IsAccessibleElement"/> property.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the cell associated with this element.
        /// </summary>
        public override System.Windows.Forms.AccessibleObject AccessibilityInstance
        {
            get 
            {
                // This dereferences Cell, which is null for a node without cells.
                return this.Cell.AccessibilityObject;
            }
        }
        #endregion //Accessibiliy Implmentation

        #region UI Automation

        /// <summary>
        /// Creates a UI automation peer for this element.
        /// </summary>
        /// <returns></returns>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return this.Cell.GetUiaProviderStub().Provider;
        }

        /// <summary>
        /// Returns the peer if it already exists or requests 
        /// one be created if it has not been initialized.
        /// </summary>
        public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
        {
            get 
            {
                // This calls CreateUIAutomationProvider on every read. The cell's stub supplies
                // the provider.
                return this.CreateUIAutomationProvider();
            }
        }

        /// <summary>
        /// Returns <see langword="true"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">The pseudo value of <see langword="true"/> indicates
        /// that UI automation is available for this element. The majority
        /// of UIElements will be able to obtain automation information.
        /// </para>
        /// </remarks>
        public override bool IsUiaElement
        {
            get { return true; }
        }

        #endregion //UI Automation
    }
}
