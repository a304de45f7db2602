/*
 * Represents one column header of an UltraTree, hosted either in a node's selectable area or in a
 * column header area, and bound to its UltraTreeNodeColumn through PrimaryContext and GetContext.
 * On each layout, PositionChildElements reuses old child elements where it can. It places an
 * optional image, a sort indicator at the right and text in the space that remains, all sized from
 * the column's header metrics and resolved settings. Resizing and span-resizing are delegated to
 * the column as an IAdjustableLayoutItem; a click selects the column and a double-click auto-sizes
 * it. Accessibility and UI Automation come from a nested accessible object and provider stub.
 */
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Draws headers with all four border sides, clips to itself and reports itself as adjustable.
    /// Whether a drag works at a given point is decided by the column.
    /// </summary>
    public class UltraTreeNodeColumnHeaderUIElement : HeaderUIElementBase
    {
        #region Member vars
        /// <summary>
        /// Set by Initialize, which both constructors call. Layout, appearance, adjustment and
        /// accessibility members all read it.
        /// </summary>
        private UltraTreeNodeColumn column;
        /// <summary>
        /// Created lazily by AccessibilityObject and then kept.
        /// </summary>
        private AccessibleObject accessibilityObject;
        #endregion Member vars

        #region Ctor
        /// <summary>
        /// The two constructors take the only two parent types that Node knows how to read.
        /// </summary>
        public UltraTreeNodeColumnHeaderUIElement(NodeSelectableAreaUIElement parent, UltraTreeNodeColumn column)
            : base(parent, true, true)
            { Initialize(column); }

        public UltraTreeNodeColumnHeaderUIElement(ColumnHeaderAreaUIElement parent, UltraTreeNodeColumn column)
            : base(parent, true, true)
            { Initialize(column); }

        /// <summary>
        /// Public, so an existing element can be re-targeted to another column. PrimaryContext is
        /// kept in step with the field.
        /// </summary>
        public void Initialize(UltraTreeNodeColumn column)
        {
            this.column = column;
            this.PrimaryContext = this.column;
        }
        #endregion Ctor

        #region Props
        public UltraTreeNode Node
        {
            get
            {
                // The node comes from whichever of the two supported parent kinds hosts this
                // header. Any other parent yields null.
                NodeSelectableAreaUIElement nodeSelElem = this.Parent as NodeSelectableAreaUIElement;
                if (null != nodeSelElem)
                    return nodeSelElem.Node;
                ColumnHeaderAreaUIElement colHeaderElem = this.Parent as ColumnHeaderAreaUIElement;
                if (null != colHeaderElem)
                    return colHeaderElem.Node;
                return null;
            }
        }

        public UltraTreeNodeColumn Column
        {
            get { return this.column; }
        }

        public UltraTree UltraTree
        {
            get { return this.Control as UltraTree; }
        }

        internal bool DesignMode
        {
            get { return column.DesignMode; }
        }

        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get { return System.Windows.Forms.Border3DSide.All; }
        }

        public override UIElementBorderStyle BorderStyle
        {
            get { return this.Column.SettingsResolved.BorderStyleColumnHeader; }
        }

        protected override bool ActiveThemeMouseTracking
        {
            get { return true; }
        }

        public override bool Adjustable
        {
            get { return true; }
        }
        #endregion Props

        #region Internal Properties

        protected override bool RequiresSeparator
        {
            get { return true; }
        }

        protected override bool ClipSelf
        {
            get { return true; }
        }
        #endregion Internal Properties

        #region Private Properties
        private bool AllowSort
        {
            get { return this.column.SettingsResolved.AllowSorting; }
        }

        private bool AllowResize
        {
            get { return this.column.SettingsResolved.AllowLabelSizing != LayoutSizing.None; }
        }

        private bool AllowSpanResize
        {
            get { return this.column.SettingsResolved.AllowLabelSpanSizing != Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None; }
        }

        private bool AllowReposition
        {
            get { return this.column.SettingsResolved.AllowMoving; }
        }

        private IAdjustableLayoutItem AdjustableLayoutItem
        {
            get { return this.column; }
        }
        #endregion Private Properties

        #region BaseOverrides

        #region HeaderUIElement

        protected override HeaderStyle HeaderStyle
        {
            get { return this.Column.SettingsResolved.HeaderStyle; }
        }
        #endregion HeaderUIElement

        public override Infragistics.Win.AppStyling.UIRole UIRole  //  if there is no UltraTreeRole, we return null
        {
            // The null-conditional chain yields null when the control isn't an UltraTree or has no
            // UltraTreeRole.
            get { return ((this.Control as UltraTree)?.ComponentRole as UltraTreeRole)?.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeColumnHeader)); }
        }

        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // Draw only, if themes are active.
            return this.UltraTree.ThemesActive && base.DrawTheme(ref drawParams);
        }

        protected override void InitAppearance(
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            this.InitAppearanceInternal(ref appearance, ref requestedProps);
        }

        protected override void PositionChildElements()
        {
            UltraTreeNodeColumn column = this.Column;
            ColumnSettingsResolved columnSettings = column.SettingsResolved;
            UltraTree tree = this.UltraTree;

            Rectangle rect = this.RectInsideBorders;
            string text = column.SettingsResolved.Text;
            SortType sortType = this.column.SettingsResolved.SortType;
            // The indicator appears only when the settings enable it and the column is actually
            // sorted. SortType.None hides it.
            bool showSortIndicator = columnSettings.ShowSortIndicators && sortType != Infragistics.Win.UltraWinTree.SortType.None;

            // Old children are detached. Each step below extracts a matching element from this
            // list to reuse, and elements that are not re-added are discarded.
            UIElementsCollection oldElements = this.ChildElements;
            childElementsCollection = null;

            // Now initialize/calc the image rects
            //
            AppearanceData appData = new AppearanceData();
            // Text and image alignment plus the image are resolved once and shared by the image
            // and text helpers.
            AppearancePropFlags requestedProps =   AppearancePropFlags.TextHAlign |
                                           AppearancePropFlags.TextVAlign |
                                           AppearancePropFlags.ImageHAlign |
                                           AppearancePropFlags.ImageVAlign |
                                           AppearancePropFlags.Image;
            this.InitAppearance(ref appData, ref requestedProps);

            // The image is laid out first, so its rect is known when the text area is trimmed.
            ImageUIElement imageElement = this.GetImageUIElement(oldElements, ref appData);

            // We need to remove from this rect the space used
            // by the image.
            //
            Rectangle imageContainingRect = rect;
            // Only one side is trimmed. Left or Right horizontal alignment is checked first. Only
            // when neither applies does Top or Bottom vertical alignment trim the height, and
            // centred images leave the rect unchanged. Example: a 16-pixel-wide image aligned Left
            // with 2-pixel padding moves X right by 18 and cuts Width by 18.
            if (imageElement != null)
            {
                Size imagePadding = this.column.Metrics.HeaderMetrics.ImagePadding;

                if (appData.ImageHAlign == HAlign.Left)
                {
                    imageContainingRect.X += imageElement.Rect.Width + imagePadding.Width;
                    imageContainingRect.Width -= imageElement.Rect.Width + imagePadding.Width;
                }
                else if (appData.ImageHAlign == HAlign.Right)
                {
                    imageContainingRect.Width -= imageElement.Rect.Width + imagePadding.Width;
                }
                else if (appData.ImageVAlign == VAlign.Top)
                {
                    imageContainingRect.Y += imageElement.Rect.Height + imagePadding.Height;
                    imageContainingRect.Height -= imageElement.Rect.Height + imagePadding.Height;
                }
                else if (appData.ImageVAlign == VAlign.Bottom)
                {
                    imageContainingRect.Height -= imageElement.Rect.Height + imagePadding.Height;
                }
            }

            Size textPadding = this.column.Metrics.HeaderMetrics.TextPadding;
            // The negative inflate shrinks every side by the text padding. For example, padding of
            // 3x1 removes 6 pixels of width and 2 of height.
            imageContainingRect.Inflate(textPadding.Width * -1, textPadding.Height * -1);

            // Next, let's do the sort indicator.
            //
            if (showSortIndicator)
            {
                Size siSize = this.column.Metrics.HeaderMetrics.SortIndicatorSize;
                Size siPadding = this.column.Metrics.HeaderMetrics.SortIndicatorPadding;
                // The indicator element includes padding on both sides, sits against the right
                // edge of the remaining area and is centred vertically. Example: an 8x8 indicator
                // with 2x2 padding gives 12x12. With area Right 100, Top 0 and Height 20, the rect
                // is (88, 4, 12, 12).
                Size siElementSize = new Size(siSize.Width + siPadding.Width * 2, siSize.Height + siPadding.Height * 2);
                Rectangle siRect = new Rectangle(imageContainingRect.Right - siElementSize.Width,
                                                 imageContainingRect.Top + imageContainingRect.Height / 2 - siElementSize.Height / 2,
                                                 siElementSize.Width,
                                                 siElementSize.Height);

                // An existing indicator is reused and re-initialized with the current direction
                // instead of being recreated.
                SortIndicatorUIElement siElem = UIElement.ExtractExistingElement((ArrayList)oldElements, typeof(SortIndicatorUIElement), true) as SortIndicatorUIElement;
                if (siElem == null)
                    siElem = new SortIndicatorUIElement(this, sortType);
                else
                    siElem.Initialize(sortType);

                siElem.Rect = siRect;
                this.ChildElements.Add(siElem);

                imageContainingRect.Width -= siElementSize.Width; // shrink the area so we can fit the text to the left of the indicator
            }

            // The text gets whatever area remains after the image, the text padding and the
            // indicator were removed.
            TextUIElement textElement = this.GetTextUIElement(oldElements, imageContainingRect, ref appData);

            // Children end up in this order: indicator, then image, then text.
            if (imageElement != null)
                this.ChildElements.Add(imageElement);

            if (textElement != null)
                this.ChildElements.Add(textElement);
        }

        /// <summary>
        /// Requests for the column type or any subclass of it are answered here directly, whatever
        /// checkParentElementContexts says. SortIndicatorUIElement relies on this to find its
        /// metrics.
        /// </summary>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            if (type != null)
            {
                if (type == typeof(UltraTreeNodeColumn) || type.IsSubclassOf(typeof(UltraTreeNodeColumn)))
                    return this.column;
            }

            return base.GetContext(type, checkParentElementContexts);
        }

        /// <summary>
        /// A header matches in two cases: a two-item context holding its node and column in either
        /// order, or a single UltraTreeNodeCell whose node and display column equal its own. In
        /// every other case the base search continues.
        /// </summary>
        public override UIElement GetDescendant(Type type, object[] contexts)
        {
            if (type != null && (type == this.GetType() || type.IsSubclassOf(this.GetType())))
            {
                if (contexts != null && contexts.Length == 2)
                {
                    UltraTreeNode nodeContext = contexts[0] as UltraTreeNode ??
                                    contexts[1] as UltraTreeNode;
                    UltraTreeNodeColumn columnContext = contexts[0] as UltraTreeNodeColumn ??
                                    contexts[1] as UltraTreeNodeColumn;

                    if (nodeContext != null && nodeContext == this.Node &&
                        columnContext != null && columnContext == this.column)
                        return this;
                }

                if (contexts != null && contexts.Length == 1)
                {
                    UltraTreeNodeCell cellContext = contexts[0] as UltraTreeNodeCell;

                    if (cellContext != null)
                    {
                        UltraTreeNode nodeContext = cellContext.Node;
                        // The cell carries a data column, so it is mapped to the node's display
                        // column before being compared with this header's column.
                        UltraTreeNodeColumn columnContext = cellContext.Node.GetDisplayColumnFromDataColumn(cellContext.Column);

                        if (nodeContext != null && nodeContext == this.Node &&
                            columnContext != null && columnContext == this.column)
                            return this;
                    }
                }
            }

            return base.GetDescendant(type, contexts);
        }

        public override bool SupportsLeftRightAdjustmentsFromPoint(Point point)
        {
            // The column can veto an adjustment at the point. Only when it allows one does the
            // base element's own check decide.
            if (!this.AdjustableLayoutItem.SupportsLeftRightAdjustmentsFromPoint(point, true))
                return false;

            return base.SupportsLeftRightAdjustmentsFromPoint(point);
        }

        public override bool SupportsUpDownAdjustmentsFromPoint(Point point)
        {
            if (!this.AdjustableLayoutItem.SupportsUpDownAdjustmentsFromPoint(point, true))
                return false;

            return base.SupportsUpDownAdjustmentsFromPoint(point);
        }

        public override void ApplyAdjustment(Point delta)
        {
            this.AdjustableLayoutItem.ApplyAdjustment(delta, this);
        }

        public override void GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range)
        {
            bool canAdjustLeftRight = this.SupportsLeftRightAdjustmentsFromPoint(point);
            bool canAdjustUpDown = this.SupportsUpDownAdjustmentsFromPoint(point);

            // Both directions give Both and left-right alone gives LeftRight. Everything else,
            // including neither, becomes UpDown.
            LayoutItemResizeDirection direction = canAdjustLeftRight && canAdjustUpDown ? LayoutItemResizeDirection.Both :
                canAdjustLeftRight ? LayoutItemResizeDirection.LeftRight : LayoutItemResizeDirection.UpDown;

            this.AdjustableLayoutItem.GetAdjustmentRange(point, out range, this, direction);
        }

        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // A click outside the resize area selects this column on the tree, but only when
            // sorting or moving is allowed.
            if (!adjustableArea)
            {
                if (this.AllowSort || this.AllowReposition)
                {
                    UltraTree tree = this.Control as UltraTree;
                    tree.SetSelectedColumn(this.column);
                }
            }

            // In span-resize mode, a press in the resize area makes this element capture the
            // mouse, so the drag keeps reaching it.
            if (adjustableArea && this.AllowSpanResize && this.UltraTree.GridBagLayoutDragManager.IsInSpanResizeMode)
                captureMouseForElement = this;

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        /// <summary>
        /// Double-clicking the resize area auto-sizes the column with its resolved auto-size mode
        /// when horizontal header resizing is allowed. Any other double-click goes to the base.
        /// </summary>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            // AdjustableItem Implementation.
            if (adjustableArea &&
                this.column.SettingsResolved.CanResizeHeaderHorizontal)
            {
                ColumnAutoSizeMode autoSizeMode = this.column.SettingsResolved.AutoSizeMode;
                this.column.PerformAutoResizeHelper(this, autoSizeMode);
            }
            else
            {
                base.OnDoubleClick(adjustableArea);
            }
        }

        protected override bool CanStartAdjustment(MouseEventArgs e)
        {
            // Orientation is Horizontal when the press point supports left-right adjustment and
            // Vertical otherwise. The column decides whether the adjustment may start.
            System.Windows.Forms.Orientation orientation = this.SupportsLeftRightAdjustmentsFromPoint(new Point(e.X, e.Y)) ?
                                     System.Windows.Forms.Orientation.Horizontal : System.Windows.Forms.Orientation.Vertical;

            return this.AdjustableLayoutItem.CanStartAdjustment(e, this.AllowSpanResize, orientation, this);
        }

        protected override void OnNewDeltaX(int newDeltaX)
        {
            // The column is told of each new delta before the base element handles it.
            this.AdjustableLayoutItem.OnNewDeltaX(newDeltaX, this);
            base.OnNewDeltaX(newDeltaX);
        }

        protected override void OnNewDeltaY(int newDeltaY)
        {
            this.AdjustableLayoutItem.OnNewDeltaY(newDeltaY, this);
            base.OnNewDeltaY(newDeltaY);
        }

        public override Cursor GetAdjustableCursor(Point point)
        {
            bool canAdjustLeftRight = this.SupportsLeftRightAdjustmentsFromPoint(point);
            bool canAdjustUpDown = this.SupportsUpDownAdjustmentsFromPoint(point);

            LayoutItemResizeDirection direction = canAdjustLeftRight && canAdjustUpDown ? LayoutItemResizeDirection.Both :
                     canAdjustLeftRight ? LayoutItemResizeDirection.LeftRight : LayoutItemResizeDirection.UpDown;

            // The column's cursor wins, and the base cursor is used only when the column returns
            // null.
            Cursor cursor = this.AdjustableLayoutItem.GetAdjustableCursor(point, this.AllowSpanResize, direction);

            if (cursor != null)
                return cursor;
            else
                return base.GetAdjustableCursor(point);
        }

        public override void OnElementAdjustmentAborted()
        {
            this.AdjustableLayoutItem.OnElementAdjustmentAborted();
        }
        #endregion // BaseOverrides

        #region Internal Methods
        /// <summary>
        /// Resolution runs in three steps on the same appearance and flags: the column's header
        /// appearance, then the base element's resolution, then the column's ultimate defaults. The
        /// defaults are therefore consulted last.
        /// </summary>
        internal void InitAppearanceInternal(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.column.SettingsResolved.ResolveColumnHeaderAppearance(ref appearance, ref requestedProps, false);
            base.InitAppearance(ref appearance, ref requestedProps);
            this.column.SettingsResolved.ResolveColumnHeaderAppearanceUltimateDefaults(ref appearance, ref requestedProps);
        }
        #endregion // Internal Methods

        #region Private Methods

        /// <summary>
        /// Returns null when no image resolves from the appearance and the tree's ImageList, or
        /// when the configured header image size has a zero width or height.
        /// </summary>
        private ImageUIElement GetImageUIElement(UIElementsCollection oldElements, ref AppearanceData appData)
        {
            UltraTree tree = this.UltraTree;

            Image image = appData.GetImage(tree.ImageList);

            if (image == null)
                return null;

            // Lets initialize the image rect.. if any.
            //
            Rectangle rect = this.RectInsideBorders;
            Size padding = this.column.Metrics.HeaderMetrics.ImagePadding;

            ImageUIElement imageElement = UIElement.ExtractExistingElement((ArrayList)oldElements,
                typeof(ImageUIElement), true) as ImageUIElement;

            if (imageElement == null)
                imageElement = new ImageUIElement(this, image);
            else
                imageElement.Image = image;

            // The drawn size comes from ColumnHeaderImageSize, not from the bitmap's own size.
            Size imageSize = this.column.SettingsResolved.ColumnHeaderImageSize;
            if (imageSize.Width == 0 || imageSize.Height == 0)
                return null;

            // The ratio is computed in floating point. Example: a 20x16 size gives a ratio of 1.25.
            double imageSizeRatio = (double)imageSize.Width / imageSize.Height;
            // Height is capped to the height inside the borders minus top and bottom padding.
            // Example: a 32x32 setting (ratio 1.0) in a 20-pixel-high rect with 2-pixel padding
            // caps the height at 16. Because 16 is below a 32-pixel bitmap, the width also becomes
            // 16.
            imageSize.Height = Math.Min(imageSize.Height, rect.Height - padding.Height * 2);
            // When the capped height is smaller than the source image, the width is recomputed
            // from the height and the ratio.
            if (imageSize.Height < image.Height)
                imageSize.Width = (int)(imageSize.Height * imageSizeRatio);

            Point center = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);

            // Left and Center are handled explicitly, and any other horizontal alignment places
            // the image at the right edge. Vertically, Top and Middle are explicit and all others
            // go to the bottom.
            int x = appData.ImageHAlign == HAlign.Left ? rect.Left + padding.Width :
                    appData.ImageHAlign == HAlign.Center ? center.X - imageSize.Width / 2 :
                    rect.Right - imageSize.Width - padding.Width;

            int y = appData.ImageVAlign == VAlign.Top ? rect.Top + padding.Height :
                    appData.ImageVAlign == VAlign.Middle ? center.Y - imageSize.Height / 2 :
                    rect.Bottom - imageSize.Height - padding.Height;

            imageElement.Rect = new Rectangle(new Point(x, y), imageSize);

            // Check for transparency...
            //
            System.Drawing.Color transparentColor = tree.ImageTransparentColorResolved;
            // When the tree's resolved transparent color is something other than
            // Color.Transparent, a one-entry color map turns that color transparent when the image
            // is drawn.
            if (transparentColor != Color.Transparent)
            {
                imageElement.ColorMaps = new System.Drawing.Imaging.ColorMap[] {
					new System.Drawing.Imaging.ColorMap()
				};
                imageElement.ColorMaps[0].NewColor = Color.Transparent;
                imageElement.ColorMaps[0].OldColor = transparentColor;

            }
            // Scaled is set whenever the computed size differs from the bitmap's own size in
            // either dimension.
            imageElement.Scaled = imageSize.Width != image.Size.Width ||
                                  imageSize.Height != image.Size.Height;

            return imageElement;
        }

        /// <summary>
        /// Returns null for null or empty header text. Otherwise it reuses or creates a
        /// TextUIElement in the given rect, multi-line, with wrapping taken from the column
        /// settings.
        /// </summary>
        private TextUIElement GetTextUIElement(UIElementsCollection oldElements, Rectangle containingRect, ref AppearanceData appData)
        {
            UltraTree tree = this.UltraTree;
            Rectangle rect = this.RectInsideBorders;
            ColumnSettingsResolved cs = this.column.SettingsResolved;
            string text = cs.Text;

            if (text == null || text.Length == 0)
                return null;

            TextUIElement textElement = UIElement.ExtractExistingElement((ArrayList)oldElements,
                typeof(TextUIElement), true) as TextUIElement;

            if (textElement == null)
                textElement = new TextUIElement(this, text);
            else
                textElement.Text = text;

            textElement.Rect = containingRect;
            textElement.TextHAlign = appData.TextHAlign;
            textElement.TextVAlign = appData.TextVAlign;
            textElement.MultiLine = true;
            textElement.WrapText = cs.HeaderWrapText;

            return textElement;
        }
        #endregion // Private Methods

        #region Accessibility

        public override bool IsAccessibleElement
        {
            get { return true; }
        }

        public override AccessibleObject AccessibilityInstance
        {
            get { return this.AccessibilityObject; }
        }

        /// <summary>
        /// Internal cached accessibility object for this element.
        /// </summary>
        private AccessibleObject AccessibilityObject
        {
            get
            {
                // Created on first use by the tree. If the control isn't an UltraTree, null is
                // returned and creation is tried again on the next call.
                if (accessibilityObject == null)
                {
                    UltraTree tree = this.Control as UltraTree;

                    if (tree != null)
                        accessibilityObject = tree.CreateHeaderAccessibilityInstance(this);
                }

                return accessibilityObject;
            }
        }

        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return new UltraTreeNodeColumnHeaderUIElementUiaProviderStub(this).Provider;
        }

        public override IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                // Inside a tree node, the node's own header provider for this column is returned.
                // Inside a header area, the provider comes from that area's node. Only otherwise
                // does the base provider apply.
                TreeNodeUIElement nodeElement = this.GetAncestor(typeof(TreeNodeUIElement)) as TreeNodeUIElement;
                if (nodeElement != null)
                    return this.Node.GetHeaderUiaProviderStub(this.Column).Provider;

                ColumnHeaderAreaUIElement headerAreaElement = this.GetAncestor(typeof(ColumnHeaderAreaUIElement)) as ColumnHeaderAreaUIElement;
                if (headerAreaElement != null)
                {
                    UltraTreeNode node = headerAreaElement.Node;
                    if (node != null)
                        return node.GetHeaderUiaProviderStub(this.Column).Provider;
                }

                return base.UIAutomationProvider;
            }
        }

        /// <summary>
        /// <see cref="AccessibleObjectWrapper"/> derived class for the column header element of an <b>UltraTree</b>.
        /// </summary>
        public class HeaderAccessibleObject : AccessibleObjectWrapper
        {
            #region Member Variables

            private UltraTreeNodeColumnHeaderUIElement headerUIElement = null;

            #endregion Member Variables

            #region Constructor

            public HeaderAccessibleObject(UltraTreeNodeColumnHeaderUIElement headerUIElement)
            {
                // The element is required because every member of this class reads it.
                if (headerUIElement == null)
                    throw new System.ArgumentNullException("headerUIElement");

                this.headerUIElement = headerUIElement;
            }

            #endregion Constructor

            #region Base Class Overrides

            #region Bounds

            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    UIElement element = this.headerUIElement;
                    // Empty bounds are returned for a disposed element or a missing control.
                    // Otherwise the clipped rect is converted to screen coordinates, which feeds
                    // the offscreen test in State.
                    if (element == null || element.Disposed)
                        return Rectangle.Empty;

                    Control control = element.Control;
                    if (control == null)
                        return Rectangle.Empty;

                    return control.RectangleToScreen(element.ClipRect);
                }
            }

            #endregion  // Bounds

            public override string DefaultAction
            {
                get
                {
                    // A sort action is offered only when sorting is allowed; otherwise the result
                    // is null.
                    if (this.headerUIElement.AllowSort)
                        return Infragistics.Shared.SR.GetString("DefaultAction_Sort");
                    return null;
                }
            }

            public override void DoDefaultAction()
            {
                if (this.headerUIElement.AllowSort)
                {
                    bool exclusive = true; // Always exclusive
                    // Toggles the direction: Ascending becomes Descending, and Descending or None
                    // becomes Ascending. The sort is passed to the column set with exclusive set
                    // to true.
                    SortType sortType = this.headerUIElement.Column.SettingsResolved.SortType == SortType.Ascending ?
                                        SortType.Descending : SortType.Ascending;

                    this.headerUIElement.Column.ColumnSet.Sort(this.headerUIElement.Column, sortType, (UltraTree)this.headerUIElement.Control, exclusive);
                }
            }

            public override AccessibleObject GetChild(int index)
            {
                // The header has no children.
                return null;
            }

            public override int GetChildCount()
            {
                // The header has no children.
                return 0;
            }

            public override AccessibleObject GetFocused()
            {
                // Returns this object only when State includes Focused. The State shown in this
                // class only ever adds Offscreen.
                if ((this.State & AccessibleStates.Focused) != AccessibleStates.Focused)
                    return null;

                return this.AccessibleObject;
            }

            protected override Control GetMarshallingControl()
            {
                return this.headerUIElement.Control;
            }

            public override AccessibleObject GetSelected()
            {
                // A header cannot have selected children.
                if ((this.State & AccessibleStates.Selected) != AccessibleStates.Selected)
                    return null;

                return this.AccessibleObject;
            }

            public override string Name
            {
                get
                {
                    string name = base.Name;
                    // An explicitly set name wins. A null or empty one falls back to the column's
                    // resolved text.
                    return name != null && name.Length > 0 ? name : this.headerUIElement.Column.TextResolved;
                }
                set
                {
                    base.Name = value;
                }
            }

            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    // Spatial navigation can be handled by the UIElement implementation.
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                        // Passing only the header type keeps navigation among column headers.
                        return this.headerUIElement.Navigate(navdir, new Type[] { typeof(UltraTreeNodeColumnHeaderUIElement) });

                    // Use the Left and Right options instead of navigating to siblings in Logical order.
                    case AccessibleNavigation.Next:
                        return this.headerUIElement.Navigate(AccessibleNavigation.Right, new Type[] { typeof(UltraTreeNodeColumnHeaderUIElement) });

                    case AccessibleNavigation.Previous:
                        return this.headerUIElement.Navigate(AccessibleNavigation.Left, new Type[] { typeof(UltraTreeNodeColumnHeaderUIElement) });

                    // The header has no children.
                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                        return null;
                }

                return base.Navigate(navdir);
            }

            public override AccessibleObject Parent
            {
                get
                {
                    // The parent of a column header is the tree control.
                    return this.headerUIElement.Control.AccessibilityObject;
                }
            }

            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.ColumnHeader;
                }
            }

            public override AccessibleStates State
            {
                get
                {
                    // Only the Offscreen flag is reported here.
                    AccessibleStates states = AccessibleStates.None;

                    // If the bounds are empty, the item is offscreen.
                    // If the item is scrolled out of view, the bounds will be empty.
                    Rectangle bounds = this.Bounds;
                    if (bounds.IsEmpty)
                        states |= AccessibleStates.Offscreen;

                    return states;
                }
            }

            public override string Value
            {
                get
                {
                    // The value is the column's key, and assignments to it are ignored.
                    return this.headerUIElement.column.Key;
                }
                set
                {
                }
            }

            #endregion Base Class Overrides
        }

        #region UltraTreeNodeColumnHeaderUIElementUiaProviderStub

        /// <summary>
        /// Supplies UI Automation data for the header: the HeaderItem control type, an id built
        /// from the column key, the resolved text as its name, no keyboard focus, and scrolling
        /// into view through IScrollItemProvider.
        /// </summary>
        internal class UltraTreeNodeColumnHeaderUIElementUiaProviderStub : UIElementUIAProviderStub, System.Windows.Automation.Provider.IScrollItemProvider
        {
            #region Constructor

            internal UltraTreeNodeColumnHeaderUIElementUiaProviderStub(UltraTreeNodeColumnHeaderUIElement columnHeaderUIElement)
                : base(columnHeaderUIElement)
            {
            }

            #endregion Constructor

            #region Base Class Overrides

            public UltraTreeNodeColumnHeaderUIElement UltraTreeNodeColumnHeaderUIElement
            {
                get { return this.Context as UltraTreeNodeColumnHeaderUIElement; }
            }

            protected override string GetAutomationId()
            {
                UltraTreeNodeColumn column = this.UltraTreeNodeColumnHeaderUIElement.Column;

                string key = column.Key;

                // When the key is null or empty, key is set to the column's index as a string. For
                // example, a column at index 3 yields "[Column Header] 3".
                if (string.IsNullOrEmpty(key))
                    column.ColumnSet.Columns.Exists(key = column.Index.ToString());

                return string.Format("[Column Header] {0}", key);
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.HeaderItem;
            }

            protected internal override string GetDefaultName()
            {
                return this.UltraTreeNodeColumnHeaderUIElement.Column.TextResolved;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }

            #endregion Base Class Overrides

            #region IScrollItemProvider

            void System.Windows.Automation.Provider.IScrollItemProvider.ScrollIntoView()
            {
                UltraTreeNodeColumn column = this.UltraTreeNodeColumnHeaderUIElement.Column;

                // Brings this column's cell on the first visible node into view. Nothing happens
                // when no node is visible.
                UltraTree tree = column.Control;
                UltraTreeNode firstNode = tree.FirstVisibleNode;

                if (firstNode != null)
                    firstNode.BringCellIntoView(column);
            }

            #endregion IScrollItemProvider
        }

        #endregion UltraTreeNodeColumnHeaderUIElementUiaProviderStub

        /// <summary>
        /// Get a value indicating whether this <see cref="UIElement"/> is hosting a UI Automation peer.
        /// </summary>
		public override bool IsUiaElement
		{
			// Always true, so this header is exposed as a UI Automation element.
			get { return true; }
		}

        #endregion Accessibility
    }
}
