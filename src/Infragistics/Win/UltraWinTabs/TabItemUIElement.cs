/*
 * Draws and drives one tab. The element takes its look, shape and child layout from the tab item
 * and the tab manager it is given, and passes each mouse event on to that manager. The Region
 * getter builds the shape: it cuts, slants or rounds corners according to the resolved style and
 * orientation, then trims the result to ClipSelfRect. ClipSelf turns on clipping for those same
 * styles, and Contains then tests points against DrawingRegion. PositionChildElements fills in the
 * image, text and alignments, then adds a lazily built close button whose space ChildElementRect
 * also keeps free. Mouse enter starts a per-element timer that auto-selects the tab after the
 * provider's delay; mouse leave, mouse down and disposal stop it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Tab element built on the image-and-text element. It is its own text host, so layout sets the
    /// image and text on this instance, and after the base layout it adds a close button when the
    /// manager asks for one.
    /// </summary>
    public class TabItemUIElement : ImageAndTextUIElementEx
    {
        /// <summary>
        /// Tab item shown by this element, also stored as PrimaryContext by the TabItem setter. It
        /// may be null, and most members check for that before using it.
        /// </summary>
        private ITabItem tabItem;
        /// <summary>
        /// Supplies style, orientation, sizes and item state, and receives the mouse notifications.
        /// It is set once by the constructor, and several members use it without a null check.
        /// </summary>
        private TabManager tabManager;
        /// <summary>
        /// Auto-select timer. It is non-null only between StartTimer and the next StopTimer, so at
        /// most one runs per element.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Close button child. CloseBtnElement creates it on first use, and every later layout pass
        /// reuses the same instance.
        /// </summary>
        private TabCloseButtonUIElement closeBtnElement;
        /// <summary>
        /// Optional extra clip. When set, ClipSelf is forced to true and Region is intersected with
        /// it.
        /// </summary>
        private Rectangle? clipSelfRect;




        #region Constructor
        public TabItemUIElement(UIElement parent, ITabItem tab, TabManager tabManager)
            : base(parent)
        {
            // Goes through the TabItem setter rather than the field, so PrimaryContext is set and
            // child elements are marked dirty at once.
            this.TabItem = tab;
            this.tabManager = tabManager;

            this.ShouldUseTypographicFormatString = true;
        }
        #endregion

        #region TabItem
        public ITabItem TabItem
        {
            get
            {
                return this.tabItem;
            }

            set
            {
                // Assigning the same item again changes nothing and dirties nothing.
                if (this.tabItem == value)
                    return;

                this.tabItem = value;

                // Keeps PrimaryContext in step with the item, including when the item is set to
                // null.
                this.PrimaryContext = value;

                // Children are only marked dirty outside a draw pass. The next layout then
                // rebuilds the image and text for the new item.
                if (this.IsDrawing == false)
                    this.DirtyChildElements();
            }
        }
        #endregion

        #region TabManager
        public TabManager TabManager
        {
            get
            {
                return this.tabManager;
            }
        }
        #endregion

        #region BorderStyle
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // The getter ignores any stored value and reports the manager's base border style,
                // or Solid when there is no manager. The setter still passes values to the base.
                var manager = this.TabManager;
                if (manager == null)
                    return UIElementBorderStyle.Solid;

                return manager.BaseBorderStyle;
            }

            set
            {
                base.BorderStyle = value;
            }
        }
        #endregion

        #region CancelCaptureOnEscape
        public override bool CancelCaptureOnEscape
        {
            get
            {
                // when the user starts a drag of the tabbm we don't want
                // that to be aborted if the user presses the escape button
                return false;
            }
        }
        #endregion

        #region WantsMouseHoverNotification
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                // give the tabitem a chance to show a tip
                return true;
            }
        }
        #endregion

        #region Enabled
        public override bool Enabled
        {
            get
            {
                // A tab counts as enabled only when both the element and its item are. With no
                // item it reports false even if the base is enabled, which also keeps OnMouseDown
                // from clicking a missing item.
                bool enabled = base.Enabled;
                if (enabled)
                {
                    ITabItem tabItem = this.TabItem;
                    if (tabItem != null)
                        return tabItem.Enabled;
                }

                return false;
            }

            set
            {
                base.Enabled = value;
            }
        }
        #endregion

        #region BorderSides
        public override Border3DSide BorderSides
        {
            get
            {
                // Sides come from the manager, so every tab of that manager reports the same
                // sides.
                return this.tabManager.TabBorderSides;
            }
        }
        #endregion

        #region DrawsFocusRect
        protected override bool DrawsFocusRect
        {
            get
            {
                // Focus is drawn only when the provider shows focus and the manager's state for
                // this item carries the Active flag. The Selected flag alone does not turn it on.
                if (this.tabManager.TabProvider.ShowFocus)
                    return (this.tabManager.GetTabItemState(this.tabItem) & TabState.Active) == TabState.Active;

                return false;
            }
        }
        #endregion

        #region IsSelectedTab
        private bool IsSelectedTab
        {
            // Reference comparison against the manager's selected item.
            get { return this.tabItem == this.tabManager.SelectedTabItem; }
        }
        #endregion

        #region ClipSelf
        protected override bool ClipSelf
        {
            get
            {
                // A set ClipSelfRect forces clipping, so Contains tests points against the clipped
                // shape.
                if (this.ClipSelfRect != null)
                    return true;

                var manager = this.TabManager;
                if (manager != null)
                {
                    // These are the same styles that Region gives a non-rectangular shape, so they
                    // clip to that shape. Any other style defers to the base.
                    switch (manager.StyleResolved)
                    {
                        default:
                            break;

                        case TabStyle.PropertyPage:
                        case TabStyle.PropertyPageSelected:
                        case TabStyle.VisualStudio2008:
                        case TabStyle.VisualStudio2010:
                        case TabStyle.Office2003Banner:
                        case TabStyle.ListBar:
                        case TabStyle.VisualStudio2005:
                        case TabStyle.ExcelDefault:
                            return true;
                    }
                }

                return base.ClipSelf;
            }
        }
        #endregion

        #region Region
        public override Region Region
        {
            get
            {
                // Stays null for styles not shaped below, and then the base region is used.
                Region finalRegion = null;

                var manager = this.TabManager;
                if (manager != null)
                {
                    switch (manager.StyleResolved)
                    {
                        default:
                            break;

                        case TabStyle.PropertyPage:
                        case TabStyle.PropertyPageSelected:
                        case TabStyle.Office2003Banner:
                        case TabStyle.VisualStudio2005:
                        case TabStyle.ExcelDefault:
                            {
                                // remove the corners from the region when using property or banner style
                                Region region = base.Region;

                                // Small corner triangles are built here and cut out of the base
                                // region. They are two pixels on a side at the top corners and
                                // three along the slanted edge at the bottom corners.
                                var clipPath = new GraphicsPath();
                                var rect = this.Rect;

                                // Example for top tabs with Rect at (10,20) and size 100x30: the
                                // triangles are (10,20),(12,20),(10,22) and
                                // (108,20),(110,20),(110,22), so both top corners lose a sliver.
                                // Bottom tabs cut the bottom corners, left tabs the two left
                                // corners, and right tabs the two right corners.
                                switch (manager.TabOrientationResolved)
                                {
                                    default:
                                        {
                                            clipPath.AddPolygon(
                                                new[] {
                                                        new Point(rect.Left, rect.Top),
                                                        new Point(rect.Left + 2, rect.Top),
                                                        new Point(rect.Left, rect.Top + 2) });
                                            // Each triangle is closed as its own figure, so the
                                            // path holds separate shapes rather than one joined
                                            // outline.
                                            clipPath.CloseFigure();

                                            clipPath.AddPolygon(
                                                new[] {
                                                        new Point(rect.Right - 2, rect.Top),
                                                        new Point(rect.Right, rect.Top),
                                                        new Point(rect.Right, rect.Top + 2) });
                                            clipPath.CloseFigure();
                                        }
                                        break;

                                    case TabOrientation.BottomLeft:
                                    case TabOrientation.BottomRight:
                                        {
                                            clipPath.AddPolygon(
                                                new[] {
                                                        new Point(rect.Left, rect.Bottom - 3),
                                                        new Point(rect.Left, rect.Bottom),
                                                        new Point(rect.Left + 2, rect.Bottom) });
                                            clipPath.CloseFigure();

                                            clipPath.AddPolygon(
                                                new[] {
                                                        new Point(rect.Right - 3, rect.Bottom),
                                                        new Point(rect.Right, rect.Bottom - 3),
                                                        new Point(rect.Right, rect.Bottom) });
                                            clipPath.CloseFigure();
                                        }
                                        break;

                                    case TabOrientation.LeftBottom:
                                    case TabOrientation.LeftTop:
                                        {
                                            clipPath.AddPolygon(
                                                new[] {
                                                            new Point(rect.Left, rect.Top),
                                                            new Point(rect.Left + 2, rect.Top),
                                                            new Point(rect.Left, rect.Top + 2) });

                                            clipPath.CloseFigure();

                                            clipPath.AddPolygon(
                                                new[] {
                                                            new Point(rect.Left, rect.Bottom - 3),
                                                            new Point(rect.Left, rect.Bottom),
                                                            new Point(rect.Left + 2, rect.Bottom) });

                                            clipPath.CloseFigure();
                                        }
                                        break;

                                    case TabOrientation.RightBottom:
                                    case TabOrientation.RightTop:
                                        {
                                            clipPath.AddPolygon(
                                                new[] {
                                                            new Point(rect.Right - 2, rect.Top),
                                                            new Point(rect.Right, rect.Top),
                                                            new Point(rect.Right, rect.Top + 2) });

                                            clipPath.CloseFigure();

                                            clipPath.AddPolygon(
                                                new[] {
                                                            new Point(rect.Right - 3, rect.Bottom),
                                                            new Point(rect.Right, rect.Bottom - 3),
                                                            new Point(rect.Right, rect.Bottom) });

                                            clipPath.CloseFigure();
                                        }
                                        break;
                                }

                                // Excluding the path removes the corners from the base region. The
                                // path is disposed once it has been applied.
                                region.Exclude(clipPath);
                                clipPath.Dispose();

                                finalRegion = region;
                            }
                            break;

                        case TabStyle.ListBar:
                            {
                                // generate the region for the listbar tab 
                                Region region = base.Region;

                                // List bar tabs get slanted ends. One sliver triangle is cut at
                                // each end, one at a time, reusing the same path after Reset.
                                var clipPath = new GraphicsPath();
                                var rect = this.Rect;

                                switch (manager.TabOrientationResolved)
                                {
                                    default:
                                        {
                                            // Example for top tabs with X 0, top 0 and bottom 20:
                                            // the triangle (-1,20),(7,0),(0,0) removes the area
                                            // left of a line from the bottom-left corner to seven
                                            // pixels in at the top, so the left edge slopes inward
                                            // toward the top.
                                            clipPath.AddLines(
                                                new[] {
                                                        new Point(rect.X - 1, rect.Bottom),
                                                        new Point(rect.X + 7, rect.Top),
                                                        new Point(rect.X, rect.Top)});
                                            clipPath.CloseFigure();

                                            // The first triangle is excluded before Reset so the
                                            // second can be built in the same path. The second is
                                            // excluded after the switch.
                                            region.Exclude(clipPath);
                                            clipPath.Reset();

                                            // In right-to-left layout the right-side cut has the
                                            // same shape but sits one pixel further right.
                                            if (this.RightToLeftResolved == false)
                                            {
                                                clipPath.AddLines(
                                                    new[] {
                                                            new Point(rect.Right - 8, rect.Top),
                                                            new Point(rect.Right, rect.Top),
                                                            new Point(rect.Right, rect.Bottom)});
                                            }
                                            else
                                            {
                                                clipPath.AddLines(
                                                   new[] { 
                                                            new Point(rect.Right -  7, rect.Top),
                                                            new Point(rect.Right + 1, rect.Top),
                                                            new Point(rect.Right + 1, rect.Bottom)});
                                               
                                            }

                                            clipPath.CloseFigure();
                                        }
                                        break;

                                    case TabOrientation.BottomLeft:
                                    case TabOrientation.BottomRight:
                                        {
                                            // For bottom tabs the cuts sit at the bottom edge
                                            // instead, so the tab narrows toward the bottom.
                                            clipPath.AddLines(
                                                new[] {
                                                        new Point(rect.X - 1, rect.Top),
                                                        new Point(rect.X + 7, rect.Bottom),
                                                        new Point(rect.X, rect.Bottom)});
                                            clipPath.CloseFigure();

                                            region.Exclude(clipPath);
                                            clipPath.Reset();

                                            clipPath.AddLines(
                                                new[] {
                                                        new Point(rect.Right - 8, rect.Bottom),
                                                        new Point(rect.Right, rect.Top),
                                                        new Point(rect.Right, rect.Bottom)});
                                            clipPath.CloseFigure();
                                        }
                                        break;

                                    case TabOrientation.LeftBottom:
                                    case TabOrientation.LeftTop:
                                        {
                                            // Left tabs slope at their top and bottom ends
                                            // instead. Each cut spans the full width and reaches
                                            // eight pixels along the left edge, so the ends narrow
                                            // toward the left.
                                            clipPath.AddLines(
                                                new[] {
                                                        new Point(rect.Left, rect.Top - 1),
                                                        new Point(rect.Right, rect.Top - 1),
                                                        new Point(rect.Left, rect.Top + 7)});
                                            clipPath.CloseFigure();
                                            region.Exclude(clipPath);
                                            clipPath.Reset();

                                            clipPath.AddLines(
                                                new[] {
                                                        new Point(rect.Left, rect.Bottom - 8),
                                                        new Point(rect.Left, rect.Bottom),
                                                        new Point(rect.Right, rect.Bottom)});
                                            clipPath.CloseFigure();
                                        }
                                        break;

                                    case TabOrientation.RightBottom:
                                    case TabOrientation.RightTop:
                                        {
                                            // Right tabs mirror the left case, with the deep point
                                            // of each cut on the right edge.
                                            clipPath.AddLines(
                                                new[] {
                                                        new Point(rect.Right, rect.Top - 1),
                                                        new Point(rect.Left, rect.Top - 1),
                                                        new Point(rect.Right, rect.Top + 7)});
                                            clipPath.CloseFigure();
                                            region.Exclude(clipPath);
                                            clipPath.Reset();

                                            clipPath.AddLines(
                                                new[] {
                                                        new Point(rect.Right, rect.Bottom - 8),
                                                        new Point(rect.Right, rect.Bottom),
                                                        new Point(rect.Left, rect.Bottom)});
                                            clipPath.CloseFigure();
                                        }
                                        break;
                                }

                                // Applies the second cut (or the only remaining one) before the
                                // region is taken as the result.
                                region.Exclude(clipPath);
                                finalRegion = region;
                            }
                            break;

                        case TabStyle.VisualStudio2008:
                            {
                                // The region is built from a rounded rectangle path alone, with 5
                                // passed to the helper. The rounded corners are on the side the
                                // orientation names: top by default, bottom, left or right.
                                Rectangle tabRect = this.Rect;

                                GraphicsPath clipPath;

                                switch (manager.TabOrientationResolved)
                                {
                                    default:
                                        clipPath = DrawUtility.GetRoundedRectPath(tabRect, 5, Corners.Top);
                                        break;

                                    case TabOrientation.BottomLeft:
                                    case TabOrientation.BottomRight:
                                        clipPath = DrawUtility.GetRoundedRectPath(tabRect, 5, Corners.Bottom);
                                        break;

                                    case TabOrientation.LeftBottom:
                                    case TabOrientation.LeftTop:
                                        clipPath = DrawUtility.GetRoundedRectPath(tabRect, 5, Corners.Left);
                                        break;

                                    case TabOrientation.RightBottom:
                                    case TabOrientation.RightTop:
                                        clipPath = DrawUtility.GetRoundedRectPath(tabRect, 5, Corners.Right);
                                        break;
                                }

                                // The region comes only from the path, so the base region plays no
                                // part for this style. The path is disposed once the region holds
                                // its shape.
                                Region region = new Region(clipPath);
                                clipPath.Dispose();

                                finalRegion = region;
                            }
                            break;

                        case TabStyle.VisualStudio2010:
                            {
                                Rectangle tabRect = this.Rect;

                                // The slope is sized from the tab's thickness across the strip:
                                // its width for vertical tabs and its height otherwise. The helper
                                // then builds the path for the resolved orientation.
                                var height = manager.IsVerticalTab ? tabRect.Width : tabRect.Height;
                                var slopeExtent = (int)TabUtilities.CalculatePropertyPage2003SlopeExtent(height);

                                var clipPath = TabUtilities.GetPropertyPage2003Path(manager.TabOrientationResolved, tabRect, slopeExtent);
                                var region = new Region(clipPath);

                                // While the manager is starting a drag, the path is widened twice
                                // with the pen and each widened outline is unioned into the
                                // region, so the region also covers the outline. The using block
                                // disposes the pen, and the path is disposed afterward.
                                if (manager.IsInitiatingDrag)
                                {
                                    using (var pen = new Pen(Color.Black, -1))
                                    {
                                        pen.Alignment = PenAlignment.Center;

                                        clipPath.Widen(pen);
                                        region.Union(clipPath);

                                        clipPath.Widen(pen);
                                        region.Union(clipPath);
                                    }
                                }

                                clipPath.Dispose();

                                finalRegion = region;
                            }
                            break;
                    }
                }

                // Fallback for styles not shaped above, and for a null manager.
                if (finalRegion == null)
                    finalRegion = base.Region;

                // ClipSelfRect trims whichever region was chosen, so a set clip always applies
                // last.
                if (this.ClipSelfRect != null)
                {
                    finalRegion.Intersect(this.ClipSelfRect.Value);
                }

                return finalRegion;
            }
        }
        #endregion

        #region ChildElementRect
        protected override Rectangle ChildElementRect
        {
            get
            {
                // Starts from the base child area and shrinks it for padding, the close button and
                // the selected tab's extra height, in that order.
                var rect = base.ChildElementRect;

                var manager = this.TabManager;
                if (manager != null)
                {
                    manager.RemoveTabPadding(ref rect);

                    // Selection here is read from the provider's state, while other members use
                    // the manager's GetTabItemState.
                    bool isTabSelected = (manager.TabProvider.GetTabItemState(this.TabItem) & TabState.Selected) == TabState.Selected;

                    // GetButtonRectangle receives rect by reference and its returned button
                    // rectangle is not used here. What is kept is the area left in rect, so the
                    // image and text are laid out beside the button that PositionChildElements
                    // places.
                    if (manager.CanShowCloseButton(this.TabItem))
                    {
                        // adjust the width when we will display close buttons
                        TabGroupUIElement.GetButtonRectangle(manager.ButtonSize, manager.GetCloseButtonTabOrientation(this.TabItem), ref rect, manager.ButtonAlignment, rect, 2, false);
                    }

                    // leave room for the selected extra height adjustment
                    // we'll put the adjustment into a space above the control
                    if (isTabSelected)
                    {
                        // Example: an increase of 2, plus a tab line height of 1 with the client
                        // edge shown, gives a total of 3. A top tab 20 high becomes 17; a bottom
                        // tab also moves down by 3; left and right tabs lose 3 of width instead,
                        // with right tabs also shifting right. A total of zero or less leaves rect
                        // unchanged.
                        int increase = manager.SelectTabHeightIncrease;
                        int selectedLineIncrease = 0;

                        // The tab line only counts when the client edge is displayed and its
                        // height is positive.
                        if (manager.DisplayTabClientEdge && manager.TabLineHeight > 0)
                            selectedLineIncrease = manager.TabLineHeight;

                        int total = selectedLineIncrease + increase;

                        if (total > 0)
                        {
                            switch (manager.TabOrientationResolved)
                            {
                                default:
                                case TabOrientation.TopLeft:
                                case TabOrientation.TopRight:
                                    // take away from the height
                                    rect.Height -= total;
                                    break;

                                case TabOrientation.BottomLeft:
                                case TabOrientation.BottomRight:
                                    // take away from the height and adjust the y
                                    rect.Height -= total;
                                    rect.Y += total;
                                    break;

                                case TabOrientation.LeftBottom:
                                case TabOrientation.LeftTop:
                                    // take away from the width
                                    rect.Width -= total;
                                    break;

                                case TabOrientation.RightBottom:
                                case TabOrientation.RightTop:
                                    // take away from the width and adjust the x
                                    rect.Width -= total;
                                    rect.X += total;
                                    break;
                            }
                        }
                    }
                }

                return rect;
            }
        }
        #endregion

        #region UIRole
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            // The manager resolves the role for this particular item.
            get { return this.TabManager.GetTabItemRole(this.tabItem); }
        }
        #endregion

        #region CloseBtnElement
        private TabCloseButtonUIElement CloseBtnElement
        {
            get
            {
                // Created on first use and kept, so the same child instance is re-added on every
                // layout.
                if (this.closeBtnElement == null)
                    this.closeBtnElement = new TabCloseButtonUIElement(this);

                return this.closeBtnElement;
            }
        }
        #endregion

        #region ThemedTabItemState
        protected virtual TabState ThemedTabItemState
        {
            // Virtual, so a derived element can report a different state to DrawTheme. By default
            // it is the manager's state for the item.
            get { return this.TabManager.GetTabItemState(this.TabItem); }
        }
        #endregion

        #region ClipSelfRect
        public Rectangle? ClipSelfRect
        {
            get { return this.clipSelfRect; }
            set { this.clipSelfRect = value; }
        }
        #endregion

        #region Method Overrrides

        #region DrawFocus
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            // The focus rectangle sits inside the borders, inset one pixel at the top and left and
            // two at the right and bottom. For example, an inner area from (0,0) to (40,20)
            // becomes (1,1) to (38,18).
            Rectangle rect = this.RectInsideBorders;

            rect = Rectangle.FromLTRB(rect.Left + 1, rect.Top + 1, rect.Right - 2, rect.Bottom - 2);

            drawParams.DrawFocusRectangle(rect);
        }
        #endregion

        // GetPadding - base implementation is sufficient

        #region GetBorderWidths
        public override UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, Border3DSide sides)
        {
            // Widths come from the manager; the style and sides arguments are not used.
            return this.tabManager.TabBorderWidths;
        }
        #endregion

        #region InitAppearance
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            var tabItem = this.TabItem;
            if (tabItem != null)
            {

                // The item resolves its own appearance for its current state first. Whatever is
                // still requested afterward is filled in by the base call at the end.
                var tabState = this.tabManager.GetTabItemState(tabItem);
                tabItem.ResolveAppearance(tabState, ref appearance, ref requestedProps);

                var manager = this.TabManager;
                if (manager != null)
                {
                    bool isVertical = manager.IsVerticalText;
                    bool isRotated = manager.IsRotatedText;

                    // we should have already set the appropriate orientation based on our
                    // style and text orientation resolved

                    HAlign thAlign = appearance.TextHAlign;
                    VAlign tvAlign = appearance.TextVAlign;
                    HAlign ihAlign = appearance.ImageHAlign;
                    VAlign ivAlign = appearance.ImageVAlign;

                    // If the control is rotated and the associated tab is horizontal
                    // then we need to translate the alignment
                    TabManager.TranslateAlignment(ref thAlign, ref tvAlign, isVertical, isRotated);
                    // Image alignment is translated the same way as the text alignment, then all
                    // four values are written back into the appearance.
                    TabManager.TranslateAlignment(ref ihAlign, ref ivAlign, isVertical, isRotated);

                    appearance.TextHAlign = thAlign;
                    appearance.TextVAlign = tvAlign;
                    appearance.ImageHAlign = ihAlign;
                    appearance.ImageVAlign = ivAlign;

                    // Unselected tabs in a multi-row style that highlights the selected tab get
                    // alpha 127, about half of 255. The exception is a hot tab while hot tracking
                    // is on.
                    if ((tabState & TabState.Selected) == 0 &&
                        this.tabManager.IsMultiRowTabStyle &&
                        this.tabManager.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.HighlightTab)
                    {
                        if ((tabState & TabState.Hot) == 0 || this.tabManager.TabProvider.HotTrack == false)
                        {
                            // Applies only when alpha was requested and the item's appearance has
                            // not set it. Clearing the request flag stops the base call from
                            // resolving another value over it.
                            if ((requestedProps & AppearancePropFlags.AlphaLevel) != 0 &&
                                appearance.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel) == false)
                            {
                                appearance.AlphaLevel = 127;
                                requestedProps &= ~AppearancePropFlags.AlphaLevel;
                            }
                        }
                    }
                }
            }

            // get the remaining appearance properties from the base class 
            //
            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion

        #region OnMouseEnter
        /// <summary>
        /// Starts the auto-select timer before telling the manager that the pointer entered this
        /// item.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            // forward the message
            base.OnMouseEnter();

            // start the timer
            this.StartTimer();

            // forward to the tabmanager
            this.tabManager.MouseEnterTab(this.TabItem);

            // With hot tracking, children are dirtied so they are rebuilt for the changed hover
            // state. This is skipped during a draw pass.
            if (this.tabManager.TabProvider.HotTrack && this.IsDrawing == false)
                this.DirtyChildElements();
        }
        #endregion

        #region OnMouseLeave
        /// <summary>
        /// Stopping the timer here keeps a tab the pointer has left from being auto-selected later.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // forward the message
            base.OnMouseLeave();

            // dispose the timer
            this.StopTimer();

            // forward to the tabmanager to take care of autoselect
            this.tabManager.MouseLeaveTab(this.TabItem);

            if (this.tabManager.TabProvider.HotTrack && this.IsDrawing == false)
                this.DirtyChildElements();
        }
        #endregion

        #region OnMouseDown
        /// <summary>
        /// Handling order: stop the auto-select timer, quit if the manager is disposed, let
        /// MouseDownTab claim the press, otherwise select the tab on a left press, let
        /// AfterMouseDownTab claim it, and only then fall through to the base. A true from either
        /// manager call returns true without reaching the base.
        /// </summary>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            bool isLeftButton = (e.Button & MouseButtons.Left) != 0;

            // don't let the tab select if we are in the middle of doing an auto-select
            this.StopTimer();

            // if something we're firing has killed the manager, don't proceed any further
            if (this.tabManager.Disposed)
                return false;

            var tabItem = this.TabItem;

            // Missing or hidden items skip both manager calls. Since Enabled is false with no
            // item, TabClick is only reached when an item exists, whether visible or not.
            if (tabItem != null &&
                tabItem.Visible &&
                this.tabManager.MouseDownTab(this, tabItem, e))
            {
                return true;
            }

            // is we didn't cancel the operation, select the tab on a left mouse down
            if (isLeftButton && this.Enabled)
                this.tabManager.TabClick(tabItem);

            if (tabItem != null && tabItem.Visible && this.tabManager.AfterMouseDownTab(this, tabItem, e))
                return true;

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion

        #region DrawBorders
        /// <summary>
        /// The manager may draw this tab's borders itself; a true return skips the base border
        /// drawing.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // see if we have some minor border work to do
            if (this.tabManager.DrawTabBorders(this.TabItem, ref drawParams))
                return;

            base.DrawBorders(ref drawParams);
        }
        #endregion

        #region Timer methods
        /// <summary>
        /// Restarts from scratch: any running timer is stopped first. No new timer is made without
        /// an item, when the manager is disposed, when auto-select is off, or while dragging.
        /// </summary>
        private void StartTimer()
        {
            this.StopTimer();

            if (this.TabItem == null || this.tabManager.Disposed)
                return;

            if (!this.tabManager.TabProvider.AutoSelect)
                return;

            if (this.tabManager.IsDragging)
                return;

            this.timer = Utilities.CreateTimer();
            this.timer.Tick += new EventHandler(this.OnTimerTick);

            // Delays below one are raised to 1 ms. A setting of 0 or -5 therefore fires almost at
            // once instead of being passed to the timer, whose Interval does not accept values
            // under one.
            int delay = this.tabManager.TabProvider.AutoSelectDelay;

            if (delay < 1)
                delay = 1;

            this.timer.Interval = delay;
            this.timer.Start();
        }

        /// <summary>
        /// Works as a one-shot: the timer is torn down on the first tick. The item is then
        /// auto-selected only if the control still exists, the manager is not disposed and no drag
        /// is in progress.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            this.StopTimer();

            // make sure the control was not destroyed
            if (this.Control == null || this.Control.IsDisposed || this.tabManager.Disposed)
                return;

            if (this.tabManager == null || this.tabManager.IsDragging)
                return;

            this.tabManager.AutoSelectTab(this.TabItem);
        }

        /// <summary>
        /// Does nothing when no timer exists. The handler is detached before disposal and the field
        /// cleared, so StartTimer and later calls see no timer.
        /// </summary>
        private void StopTimer()
        {
            if (this.timer == null)
                return;

            this.timer.Stop();
            this.timer.Tick -= new EventHandler(this.OnTimerTick);
            this.timer.Dispose();
            this.timer = null;
        }
        #endregion Timer methods

        #region OnDispose
        /// <summary>
        /// Stops the timer before base disposal, so no tick reaches a disposed element.
        /// </summary>
        protected override void OnDispose()
        {
            this.StopTimer();
            base.OnDispose();
        }
        #endregion

        #region OnMouseHover
        protected internal override void OnMouseHover()
        {
            var tabItem = this.TabItem;
            if (tabItem != null && !this.tabManager.Disposed)
            {
                // Compares the item's text length with the characters the text element actually
                // drew; tracking is turned on in PositionChildElements. For example, "Settings"
                // with 5 of 8 characters rendered gives false, which tells the manager the text
                // was cut short. Null text counts as fully shown.
                bool allTextRendered = tabItem.Text == null || tabItem.Text.Length == this.TextElement.CharactersRendered;

                this.tabManager.MouseHoverTab(this, tabItem, allTextRendered);
            }
        }
        #endregion

        #region OnClick
        /// <summary>
        /// Base handling runs first. The manager hears of the click only when there is an item and
        /// the manager is not disposed.
        /// </summary>
        protected internal override void OnClick()
        {
            base.OnClick();

            var tabItem = this.TabItem;
            if (tabItem != null && !this.tabManager.Disposed)
                this.tabManager.ClickTab(this, tabItem);
        }
        #endregion

        #region OnDoubleClick
        /// <summary>
        /// Same pattern as OnClick, for double clicks.
        /// </summary>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick(adjustableArea);

            var tabItem = this.TabItem;
            if (tabItem != null && !this.tabManager.Disposed)
                this.tabManager.DoubleClickTab(this, tabItem);
        }
        #endregion

        #region OnMouseMove
        /// <summary>
        /// Same pattern as OnClick, forwarding every move along with its event arguments.
        /// </summary>
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var tabItem = this.TabItem;
            if (tabItem != null && !this.tabManager.Disposed)
                this.tabManager.MouseMoveTab(this, tabItem, e);
        }
        #endregion

        #region OnMouseUp
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            // The base result is kept, but a true from the manager wins. A false from the manager,
            // or a missing item, leaves the base result.
            var handled = base.OnMouseUp(e);

            var tabItem = this.TabItem;
            if (tabItem != null && !this.tabManager.Disposed)
            {
                if (this.tabManager.MouseUpTab(this, tabItem, e))
                    return true;
            }

            return handled;
        }
        #endregion

        #region DrawTheme
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // see if we could draw the border from the theme
            TabStyle style = this.TabManager.StyleResolved;

            // Only the two property page styles try a themed draw; every other style returns false
            // so the element is drawn normally.
            switch (style)
            {
                case TabStyle.PropertyPage:
                case TabStyle.PropertyPageSelected:
                    {
                        // State is read through ThemedTabItemState so a derived element can change
                        // it. With the selected-only variant, a tab that is neither hot nor the
                        // manager's selected item returns false and is drawn without the theme.
                        TabState tabState = this.ThemedTabItemState;

                        UIElementButtonState state = this.Enabled ? UIElementButtonState.Normal : UIElementButtonState.Disabled;

                        // if the control is hot. redraw it as such
                        if ((tabState & TabState.Hot) == TabState.Hot)
                        {
                            // The hot state adds MouseOver, except when the control is sited in
                            // design mode.
                            Control control = drawParams.ControlElement.Control;
                            if (control == null || control.Site == null || control.Site.DesignMode == false)
                                state |= UIElementButtonState.MouseOver;
                        }
                        else if (style == TabStyle.PropertyPageSelected && this.TabManager.SelectedTabItem != this.TabItem)
                        {
                            // when using this style, anything other than the selected tab 
                            // should be drawn normally without any theme
                            return false;
                        }

                        // left and right tell the theme whether the tab touches the start or end
                        // of its parent. For left and right tabs the top and bottom edges take
                        // those roles. For example, a top tab whose Left equals the parent's Left
                        // gets left set to true.
                        bool left = false;
                        bool right = false;
                        Rectangle tabItemRect = this.Rect;

                        Rectangle rect = this.Parent.Rect;

                        TabLocation loc;

                        switch (this.TabManager.TabOrientationResolved)
                        {
                            default:
                                left = tabItemRect.Left == rect.Left;
                                right = tabItemRect.Right == rect.Right;
                                loc = TabLocation.Top;
                                break;

                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                                left = tabItemRect.Left == rect.Left;
                                right = tabItemRect.Right == rect.Right;
                                loc = TabLocation.Bottom;
                                break;

                            case TabOrientation.LeftBottom:
                            case TabOrientation.LeftTop:
                                left = tabItemRect.Top == rect.Top;
                                right = tabItemRect.Bottom == rect.Bottom;
                                loc = TabLocation.Left;
                                break;

                            case TabOrientation.RightBottom:
                            case TabOrientation.RightTop:
                                left = tabItemRect.Top == rect.Top;
                                right = tabItemRect.Bottom == rect.Bottom;
                                loc = TabLocation.Right;
                                break;
                        }

                        // The third flag is always passed as false here, and the theme call's
                        // result is returned as is.
                        return XPThemes.Tab.DrawTabItem(
                            left,
                            right,
                            false,
                            (tabState & TabState.Selected) != 0,
                            state,
                            ref drawParams,
                            tabItemRect,
                            drawParams.InvalidRect,
                            loc);
                    }
            }

            return false;
        }
        #endregion

        #region Contains
        public override bool Contains(Point point, bool ignoreClipping)
        {
            // With self clipping, a point must pass the base test and then lie inside
            // DrawingRegion, which is disposed after the test. Without self clipping, the base
            // test alone decides.
            if (this.ClipSelf)
            {
                // if we should clip and the point is outside of our rect - return false
                if (base.Contains(point, ignoreClipping) == false)
                    return false;

                Region region = this.DrawingRegion;

                try
                {
                    return region.IsVisible(point);
                }
                finally
                {
                    if (region != null)
                        region.Dispose();
                }
            }


            return base.Contains(point, ignoreClipping);
        }
        #endregion

        #region Invalidate
        public override void Invalidate(bool update)
        {
            var manager = this.TabManager;
            if (manager != null)
            {
                // For the property page and ribbon styles the tab is repainted through the control
                // directly, over a rectangle slightly larger than the drawing rect, and the base
                // invalidation is skipped.
                switch (manager.StyleResolved)
                {
                    case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:
                    case TabStyle.Office2007Ribbon:
                    case TabStyle.Office2010Ribbon:
                        {
                            Control control = this.Control;
                            UltraControlBase uc = control as UltraControlBase;

                            // Nothing is invalidated when there is no control or while an updating
                            // control is mid-update.
                            if (control == null || (uc != null && uc.IsUpdating))
                                return;


                            // we're just drawing something over the borders since the selected
                            // tab overlaps the border so just do a little extra work here.
                            //
                            Rectangle rect = this.DrawingRect;
                            Size size = rect.Size;

                            // Example: a drawing rect at (10,10) of size 50x20 is inflated by 1 to
                            // (9,9) of size 52x22, or by 2 for the ribbon styles. An empty size
                            // returns without invalidating and without calling the base.
                            if (size.IsEmpty == false)
                            {
                                if (manager.StyleResolved == TabStyle.Office2007Ribbon || manager.StyleResolved == TabStyle.Office2010Ribbon)
                                    rect.Inflate(2, 2);
                                else
                                    rect.Inflate(1, 1);

                                control.Invalidate(rect);

                                // update makes the control paint the invalidated area right away.
                                if (update)
                                    control.Update();
                            }

                            return;
                        }
                }
            }

            base.Invalidate(update);
        }
        #endregion

        #region PositionChildElements
        /// <summary>
        /// Fills in this element's own image and text settings from the item's resolved appearance,
        /// lets the base position the children, then adds the close button.
        /// </summary>
        protected override void PositionChildElements()
        {
            var manager = this.TabManager;
            var tabItem = this.TabItem;


            if (tabItem != null && manager != null)
            {
                // The element is its own text host, so textElement is this and the null check
                // always passes.
                ImageAndTextUIElementEx textElement = this;

                if (textElement != null)
                {
                    bool isVertical = manager.IsVerticalText;
                    bool isRotated = manager.IsRotatedText;
                    // The compressed single-row layout shows text only on the selected tab; other
                    // tabs get null text and show just their image.
                    bool abbrivatedLayout = manager.TabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowCompressed;

                    var tabItemState = manager.GetTabItemState(tabItem);
                    bool selected = (tabItemState & TabState.Selected) != 0;

                    // A fresh appearance with every render flag is resolved here, separately from
                    // the one InitAppearance builds for drawing.
                    AppearanceData appearance = new AppearanceData();
                    var overridenProps = AppearancePropFlags.AllRender;
                    tabItem.ResolveAppearance(tabItemState, ref appearance, ref overridenProps);

                    var thAlign = appearance.TextHAlign;
                    var tvAlign = appearance.TextVAlign;
                    var ihAlign = appearance.ImageHAlign;
                    var ivAlign = appearance.ImageVAlign;

                    // If the control is rotated and the associated tab is horizontal
                    // then we need to translate the alignment
                    TabManager.TranslateAlignment(ref thAlign, ref tvAlign, isVertical, isRotated);
                    TabManager.TranslateAlignment(ref ihAlign, ref ivAlign, isVertical, isRotated);

                    // The image is picked from the item's appearance and the manager's image list
                    // for it, and the color map is keyed on the appearance's image.
                    var imageList = manager.GetImageList(tabItem);
                    textElement.Image = appearance.GetImage(imageList);
                    textElement.ImageElement.ColorMaps = manager.GetImageColorMapTable(tabItem, appearance.Image);
                    textElement.ScaledImageSize = manager.TabProvider.ImageSize;
                    textElement.ScaleImage = manager.TabProvider.ScaleImages;


                    textElement.UseTextPlacement = false;
                    if (abbrivatedLayout && !selected)
                        textElement.Text = null;
                    else
                        textElement.Text = tabItem.Text;

                    textElement.TextHAlign = thAlign;
                    textElement.TextVAlign = tvAlign;
                    textElement.ImageHAlign = ihAlign;
                    textElement.ImageVAlign = ivAlign;

                    textElement.DrawsBackColor = true;
                    textElement.DrawsImageBackground = true;
                    // Character tracking feeds the truncation check in OnMouseHover. Left-button
                    // focus, rotation, vertical text, hotkey prefix and multi-line text are set on
                    // each layout.
                    textElement.TextElement.TrackCharactersRendered = true;
                    textElement.TextElement.FocusableMouseButtons = MouseButtons.Left;
                    textElement.RotateText = isRotated;
                    textElement.Vertical = isVertical;
                    textElement.HotkeyPrefix = manager.TabProvider.HotkeyPrefix;
                    textElement.MultiLine = true;
                }
            }

            // The base lays out the image and text children using the values set above.
            base.PositionChildElements();

            // The close button rectangle is the value returned by the same GetButtonRectangle call
            // that ChildElementRect makes, applied to the padded base child area.
            if (tabItem != null && manager != null && manager.ShowCloseButton(tabItem))
            {
                Rectangle rect = base.ChildElementRect;

                manager.RemoveTabPadding(ref rect);

                Rectangle clipRect = TabGroupUIElement.GetButtonRectangle(manager.ButtonSize,
                    manager.GetCloseButtonTabOrientation(tabItem), ref rect, manager.ButtonAlignment, rect, 2, false);

                this.CloseBtnElement.Rect = clipRect;
                // The single close button instance is added again after each base layout pass.
                this.ChildElements.Add(this.CloseBtnElement);
            }
        }
        #endregion

        #region OnCaptureAborted
        /// <summary>
        /// After base handling, the manager is told when capture ends abnormally.
        /// </summary>
        protected internal override void OnCaptureAborted()
        {
            base.OnCaptureAborted();

            // if the capture is aborted for some reason, notify the manager
            if (this.tabManager != null)
                this.tabManager.ElementCaptureAborted(this);
        }
        #endregion

        #region DrawBackColor
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // Right-to-left tabs draw their background mirrored. The try/finally pairs every begin
            // with an end, even if the base draw throws.
            var rtl = this.RightToLeftResolved;
            if (rtl)
                drawParams.BeginMirroringBackground();

            try
            {
                base.DrawBackColor(ref drawParams);
            }
            finally
            {
                if (rtl)
                    drawParams.EndMirroringBackground();
            }

            var item = this.TabItem;

            bool glow;
            Color glowColor;
            GlowOrientation glowOrientation;
            int glowWidth, glowHeight, borderThickness;
            bool drawAmbientGlow;

            // The manager decides through its out values whether to glow, and with what color,
            // direction, size, border thickness and ambient layer.
            this.TabManager.ShouldDrawGlow(item, out glow, out glowColor,
                out glowOrientation, out glowWidth, out glowHeight,
                out borderThickness, out drawAmbientGlow);

            // Glow is drawn over the background only when enabled with a non-empty color. The
            // ambient wash is an extra layer drawn on top of it.
            if (glow && glowColor != Color.Empty)
            {
                DrawUtility.DrawGlowGradient(drawParams.Element.Rect,
                    glowOrientation,
                    drawParams.Graphics, glowColor, Color.Transparent,
                    glowWidth, glowHeight,
                    borderThickness);

                if (drawAmbientGlow && this.TabManager != null)
                {
                    TabItemUIElement.DrawAmbientGlow(ref drawParams, this.TabManager.TabOrientationResolved, glowColor);
                }
            }
        }
        #endregion // DrawBackColor

        #region DrawAmbientGlow
        /// <summary>
        /// Fills the tab with a gradient between transparent and the glow color at alpha 75 of 255.
        /// Vertical gradients run top to bottom and horizontal ones left to right, so the tinted
        /// edge is the one away from the side the tabs sit on: bottom for top tabs, top for bottom
        /// tabs, right for left tabs, and left for right tabs.
        /// </summary>
        private static void DrawAmbientGlow(ref UIElementDrawParams drawParams, TabOrientation orientation, Color glowColor)
        {
            LinearGradientMode mode = LinearGradientMode.Vertical;
            Color glow = Color.FromArgb(75, glowColor);
            Color startColor = Color.Transparent;
            Color endColor = Color.Transparent;

            // Any orientation not listed leaves both colors transparent, so nothing visible is
            // drawn.
            switch (orientation)
            {
                case TabOrientation.LeftBottom:
                case TabOrientation.LeftTop:
                    mode = LinearGradientMode.Horizontal;
                    startColor = Color.Transparent;
                    endColor = glow;
                    break;
                case TabOrientation.RightBottom:
                case TabOrientation.RightTop:
                    mode = LinearGradientMode.Horizontal;
                    startColor = glow;
                    endColor = Color.Transparent;
                    break;
                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:
                    mode = LinearGradientMode.Vertical;
                    startColor = glow;
                    endColor = Color.Transparent;
                    break;
                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:
                    mode = LinearGradientMode.Vertical;
                    startColor = Color.Transparent;
                    endColor = glow;
                    break;
            }

            Graphics g = drawParams.Graphics;
            Rectangle rect = drawParams.Element.Rect;
            // The brush spans the element's rect, so the gradient covers the whole tab.
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, startColor, endColor, mode))
            {
                g.FillRectangle(brush, rect);
            }
        }
        #endregion DrawAmbientGlow
        #endregion

        #region NotificationBadgeProvider

        protected override Infragistics.Win.Notifications.INotificationBadgeProvider NotificationBadgeProvider
        {
            // Badges are offered only when the item implements the badge provider interface;
            // otherwise this returns null.
            get { return this.TabItem as Infragistics.Win.Notifications.INotificationBadgeProvider; }
        }

        #endregion //NotificationBadgeProvider
    }
}
