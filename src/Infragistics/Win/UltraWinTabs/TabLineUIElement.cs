/*
 * Draws the line that separates a tab row from its page area, leaving a gap where the selected tab
 * meets it. DrawBorders picks pens from the resolved tab style, orientation and appearance colors,
 * then goes through the exclusion-aware DrawLine overload, which cuts the line around the selected
 * tab's clip rectangle. Each remaining piece goes to the virtual DrawLine, which turns a rectangle
 * into the endpoints of one edge and applies mirroring and right-to-left adjustment. When a theme
 * is in use, DrawTheme handles the property-page styles by drawing the themed tab pane through one
 * or two clip strips instead. The tab manager, set through Reset, supplies style, orientation,
 * selection, role and appearance.
 */
namespace Infragistics.Win.UltraWinTabs
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// UIElement for a tab/page area line.
    /// </summary>
    public class TabLineUIElement : UIElement
    {
        /// <summary>
        /// Assigned only through Reset, which throws on null, so the constructor always leaves it
        /// set.
        /// </summary>
        private TabManager tabManager;

        /// <summary>
        /// Initializes a new instanceof the <see cref="TabLineUIElement"/> class.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="tabManager"></param>
        public TabLineUIElement(UIElement parent, TabManager tabManager)
            : base(parent)
        {
            this.Reset(tabManager);
        }

        /// <summary>
        /// Falls back to TopLeft without a manager, which the DrawLine overloads treat the same as
        /// their horizontal default case.
        /// </summary>
        private TabOrientation Orientation
        {
            get
            {
                if (this.tabManager == null)
                    return TabOrientation.TopLeft;

                return this.tabManager.TabOrientationResolved;
            }
        }

        /// <summary>
        /// Reads the manager without a null check, so callers test tabManager first, as DrawBorders
        /// does before the switch.
        /// </summary>
        private TabStyle Style
        {
            get { return this.tabManager.StyleResolved; }
        }

        /// <summary>
        /// Gets the UIRole of the element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                if (this.tabManager == null)
                    return null;

                // The line shares the client area role with the page area instead of having a role
                // of its own.
                return this.tabManager.GetRole(TabManager.TabRole.ClientArea);
            }
        }

        /// <summary>
        /// Updates the internal state based on the specified <paramref name="tabManager"/>.
        /// </summary>
        /// <param name="tabManager"></param>
        public void Reset(TabManager tabManager)
        {
            if (tabManager == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_186"));

            this.tabManager = tabManager;
        }

        /// <summary>
        /// Draws borders.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            if (this.tabManager == null)
                return;

            // The selected tab's gap is computed once here and shared by every style branch below.
            UIElement selectedUIElement = this.GetSelectedTabElement();
            bool isVerticalTab = this.tabManager.IsVerticalTab;
            Rectangle rc = this.Rect;
            // The gap is the selected tab's ClipRect, but only when its full Rect overlaps this
            // line. Otherwise Empty is passed as the gap.
            Rectangle rcExclusion = selectedUIElement != null && rc.IntersectsWith(selectedUIElement.Rect)
                ? selectedUIElement.ClipRect
                : Rectangle.Empty;

            // Styles with no case here fall out of the switch and draw nothing, just like the
            // three listed first.
            switch (this.Style)
            {
                case TabStyle.Default:
                case TabStyle.StateButtons:
                case TabStyle.Wizard:
                    return;

                case TabStyle.PropertyPage:
                case TabStyle.PropertyPageSelected:
                    {
                        Rectangle rcLine = rc;
                        TabOrientation orientation = this.Orientation;
                        // True when tabs sit on the top or left, where the line lies on the bottom
                        // or right edge of its rectangle. These orientations get light pens, and
                        // bottom and right orientations get dark ones.
                        bool reverseVertical = orientation == TabOrientation.LeftTop || orientation == TabOrientation.LeftBottom ||
                            orientation == TabOrientation.TopLeft || orientation == TabOrientation.TopRight;

                        // The 3D base color is preferred, and the back color is used when it is
                        // empty. Comparing the result with SystemColors.Control picks the "1" or
                        // "2" variant of each pen type.
                        Color backColor = drawParams.AppearanceData.BorderColor3DBase;
                        if (backColor.IsEmpty)
                            backColor = drawParams.AppearanceData.BackColor;

                        bool isControlColor = backColor == SystemColors.Control;

                        Pen penToUse;
                        Pen secondPen;

                        if (reverseVertical)
                        {
                            penToUse = drawParams.GetPen(isControlColor ? DrawCache.PenType.LightLight1 : DrawCache.PenType.LightLight2, backColor);
                            secondPen = drawParams.GetPen(isControlColor ? DrawCache.PenType.LightLight1Color2 : DrawCache.PenType.LightLight2Color2, backColor);
                        }
                        else
                        {
                            penToUse = drawParams.GetPen(isControlColor ? DrawCache.PenType.DarkDark1 : DrawCache.PenType.DarkDark2, backColor);
                            secondPen = drawParams.GetPen(isControlColor ? DrawCache.PenType.DarkDark1Color2 : DrawCache.PenType.DarkDark2Color2, backColor);
                        }

                        // Draws a two-pixel line. For top tabs with rc.Y=20 and Height=2, the
                        // second pen is drawn with Y shifted to 19, so its bottom-1 is row 20. The
                        // main pen then draws at row 21, nearest the page.
                        if (reverseVertical)
                        {
                            if (isVerticalTab)
                                rcLine.X -= 1;
                            else
                                rcLine.Y -= 1;

                            // The shift uses X for vertical tabs because the left and right
                            // orientations draw a vertical line at an X position.
                            this.DrawLine(ref drawParams, secondPen, orientation, rcLine, rcExclusion);

                            // Restores the original position, so the main pen lands on the edge
                            // the rectangle itself defines.
                            if (isVerticalTab)
                                rcLine.X += 1;
                            else
                                rcLine.Y += 1;

                            this.DrawLine(ref drawParams, penToUse, orientation, rcLine, rcExclusion);
                        }
                        else
                        {
                            // For bottom or right tabs, the main pen takes the original edge. The
                            // second pen is then moved one pixel further from the tabs, so with
                            // rc.Y=20 the rows are 20 and 21.
                            this.DrawLine(ref drawParams, penToUse, orientation, rcLine, rcExclusion);

                            if (isVerticalTab)
                                rcLine.X += 1;
                            else
                                rcLine.Y += 1;

                            this.DrawLine(ref drawParams, secondPen, orientation, rcLine, rcExclusion);
                        }
                    }
                    return;

                // Draws a single-pixel line. Dark Color2 pens are used for bottom and right tabs,
                // and light Color2 pens for every other orientation.
                case TabStyle.VisualStudio:
                    {
                        Color borderColor = drawParams.AppearanceData.BorderColor3DBase;
                        if (borderColor.IsEmpty)
                            borderColor = drawParams.AppearanceData.BackColor;

                        bool isControlColor = borderColor == SystemColors.Control;
                        Pen borderPen = null;

                        switch (this.Orientation)
                        {
                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                            case TabOrientation.RightTop:
                            case TabOrientation.RightBottom:
                                borderPen = drawParams.GetPen(isControlColor
                                    ? DrawCache.PenType.DarkDark1Color2
                                    : DrawCache.PenType.DarkDark2Color2, borderColor);
                                break;

                            default:
                                borderPen = drawParams.GetPen(isControlColor
                                    ? DrawCache.PenType.LightLight1Color2
                                    : DrawCache.PenType.LightLight2Color2, borderColor);
                                break;
                        }

                        this.DrawLine(ref drawParams, borderPen, this.Orientation, rc, rcExclusion);
                    }
                    return;

                // The flat styles use the border color, or the fore color if that is empty,
                // instead of the 3D base or back color used above.
                case TabStyle.Flat:
                case TabStyle.Excel:
                case TabStyle.PropertyPageFlat:
                case TabStyle.PropertyPage2003:
                case TabStyle.VisualStudio2005:
                case TabStyle.Office2007Ribbon:
                case TabStyle.Office2010Ribbon:
                    {
                        Color borderColor = drawParams.AppearanceData.BorderColor;
                        if (borderColor.IsEmpty)
                            borderColor = drawParams.AppearanceData.ForeColor;

                        bool isControlColor = borderColor == SystemColors.Control;

                        // The Color variant of the DarkTab pen is used only when the border color
                        // is exactly SystemColors.Control.
                        Pen borderPen = drawParams.GetPen(isControlColor ? DrawCache.PenType.DarkTabColor : DrawCache.PenType.DarkTab, borderColor);

                        this.DrawLine(ref drawParams, borderPen, this.Orientation, rc, rcExclusion);

                    }
                    return;
            }
        }

        /// <summary>
        /// Draws the line with a gap cut out for exclusionRect. When the two do not overlap, the
        /// whole rectangle goes straight to the virtual overload.
        /// </summary>
        private void DrawLine(ref UIElementDrawParams drawParams, Pen pen, TabOrientation tabOrientation, Rectangle rect, Rectangle exclusionRect)
        {
            if (!rect.IntersectsWith(exclusionRect))
            {
                this.DrawLine(ref drawParams, pen, tabOrientation, rect);
                return;
            }

            // Left and right orientations draw vertical lines, so the gap is cut along Y. Top,
            // bottom and any other orientation are cut along X.
            switch (tabOrientation)
            {
                case TabOrientation.LeftTop:
                case TabOrientation.LeftBottom:
                case TabOrientation.RightTop:
                case TabOrientation.RightBottom:
                    // The line's vertical extent is replaced by the invalid rectangle's extent, so
                    // the pieces cover only the span being repainted.
                    rect.Y = drawParams.InvalidRect.Y;
                    rect.Height = drawParams.InvalidRect.Height;

                    // The piece above the gap runs from the top down to exclusionRect.Top. It is
                    // skipped when the gap starts at or above the top.
                    if (rect.Top < exclusionRect.Top)
                        this.DrawLine(ref drawParams, pen, tabOrientation, new Rectangle(rect.Left, rect.Top, rect.Width, exclusionRect.Top - rect.Top));

                    // The piece below the gap runs from exclusionRect.Bottom to the end. It is
                    // skipped when the gap reaches the end or beyond.
                    if (exclusionRect.Bottom < rect.Bottom)
                        this.DrawLine(ref drawParams, pen, tabOrientation, new Rectangle(rect.Left, exclusionRect.Bottom, rect.Width, rect.Bottom - exclusionRect.Bottom));
                    break;

                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:
                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:
                default:
                    // With an invalid span of 0..200 and a gap of 50..120, the two calls below
                    // draw X 0..50 and X 120..200.
                    rect.X = drawParams.InvalidRect.Left;
                    rect.Width = drawParams.InvalidRect.Width;

                    if (rect.Left < exclusionRect.Left)
                        this.DrawLine(ref drawParams, pen, tabOrientation, new Rectangle(rect.Left, rect.Top, exclusionRect.Left - rect.Left, rect.Height));

                    if (exclusionRect.Right < rect.Right)
                        this.DrawLine(ref drawParams, pen, tabOrientation, new Rectangle(exclusionRect.Right, rect.Top, rect.Right - exclusionRect.Right, rect.Height));
                    break;
            }
        }

        /// <summary>
        /// Draws a portion of the tab/page area line.
        /// </summary>
        /// <param name="drawParams"></param>
        /// <param name="pen"></param>
        /// <param name="tabOrientation"></param>
        /// <param name="rect"></param>
        protected virtual void DrawLine(ref UIElementDrawParams drawParams, Pen pen, TabOrientation tabOrientation, Rectangle rect)
        {
            // Picks the rectangle's edge nearest the page area. Right and Bottom are exclusive, so
            // the far endpoint uses Right - 1 or Bottom - 1. For top tabs, rect (10,5,100,2) gives
            // the points (10,6) and (109,6).
            Graphics graphics = drawParams.Graphics;
            Point p1;
            Point p2;

            switch (tabOrientation)
            {
                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:
                    p1 = new Point(rect.Left, rect.Top);
                    p2 = new Point(rect.Right - 1, rect.Top);
                    break;

                case TabOrientation.LeftTop:
                case TabOrientation.LeftBottom:
                    p1 = new Point(rect.Right - 1, rect.Top);
                    p2 = new Point(rect.Right - 1, rect.Bottom - 1);
                    break;

                case TabOrientation.RightTop:
                case TabOrientation.RightBottom:
                    p1 = new Point(rect.Left, rect.Top);
                    p2 = new Point(rect.Left, rect.Bottom - 1);
                    break;

                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:
                default:
                    p1 = new Point(rect.Left, rect.Bottom - 1);
                    p2 = new Point(rect.Right - 1, rect.Bottom - 1);
                    break;
            }

            // Both endpoints are mirrored and then adjusted for right-to-left before drawing. This
            // keeps the line on the correct side when the layout is flipped.
            drawParams.MirrorPointIfNeeded(ref p1);
            drawParams.MirrorPointIfNeeded(ref p2);
            drawParams.AdjustForRightToLeft(ref p1);
            drawParams.AdjustForRightToLeft(ref p2);

            graphics.DrawLine(pen, p1, p2);
        }

        /// <summary>
        /// Draws the back color.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // do nothing
        }

        /// <summary>
        /// Draws the image background.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // do nothing
        }

        /// <summary>
        /// Returns null when there is no manager or no selected tab. Callers also check the
        /// returned element for null before using its rectangles.
        /// </summary>
        private UIElement GetSelectedTabElement()
        {
            if (this.tabManager == null || this.tabManager.SelectedTabItem == null)
                return null;

            return this.tabManager.GetUIElement(this.tabManager.SelectedTabItem);
        }

        /// <summary>
        /// Called when the element's appearance needs to be resolved.
        /// </summary>
        /// <param name="appearance">Appearance object that should have relevant properties set.</param>
        /// <param name="requestedProps">Property settings that are being requested for resolution</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The field is copied to a local before the null check and the resolve call.
            TabManager manager = this.tabManager;

            if (manager != null)
                manager.ResolveTabLineAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Used to draw the element using the current XP theme.
        /// </summary>
        /// <returns>True if the theme draw is sucessful. False if the default draw should be performed.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // Returns false without a manager, and for every style except the two property-page
            // styles. In those cases the default, non-themed drawing is used.
            if (this.tabManager == null)
                return false;

            TabStyle tabStyle = this.tabManager.StyleResolved;

            switch (tabStyle)
            {
                case TabStyle.PropertyPage:
                case TabStyle.PropertyPageSelected:
                    {
                        Rectangle rc = this.Rect;
                        // rcOrig keeps the unenlarged rectangle, which sets how thick the clip
                        // strips below are across the line.
                        Rectangle rcOrig = rc;
                        // Since only one element draws the borders, the rectangle is enlarged on the
                        // side shared with the tabs and offset on the opposite side of the tab line.
                        //
                        TabOrientation orientation = this.tabManager.TabOrientationResolved;

                        // For bottom tabs with rc.Y=100 and Height=2, the result is Y=91 and
                        // Height=12. The pane then spans rows 91..102 and overhangs the line by
                        // nine rows toward the page and one toward the tabs.
                        switch (orientation)
                        {
                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                                // enlarge the rectangle to overlap the line sharing
                                // the border with the tabs
                                rc.Height += 10;
                                // give it an offset so it goes outside of the tabline and outside of 
                                // the tab area
                                rc.Y -= 9;
                                break;

                            case TabOrientation.LeftTop:
                            case TabOrientation.LeftBottom:
                                // enlarge the rectangle to overlap the line sharing
                                // the border with the tabs
                                rc.Width += 10;
                                break;

                            case TabOrientation.RightTop:
                            case TabOrientation.RightBottom:
                                // enlarge the rectangle to overlap the line sharing
                                // the border with the tabs
                                rc.Width += 10;
                                // give it an offset so it goes outside of the tabline and outside of 
                                // the tab area
                                rc.X -= 9;
                                break;

                            default:
                                // enlarge the rectangle to overlap the line sharing
                                // the border with the tabs
                                rc.Height += 10;
                                break;
                        }

                        UIElement selectedUIElement = this.GetSelectedTabElement();

                        // When the selected tab overlaps the enlarged pane, the pane is drawn up
                        // to twice, through strips before and after the selected tab. This leaves
                        // the selected tab's span undrawn.
                        if (selectedUIElement != null && rc.IntersectsWith(selectedUIElement.Rect))
                        {
                            Rectangle selectedRect = selectedUIElement.Rect;
                            bool isVerticalTab = this.tabManager.IsVerticalTab;
                            bool drawResult = false;

                            // Pass 0 draws the strip before the selected tab and pass 1 the strip
                            // after it. A pass is skipped when the selected tab's edge lines up
                            // with the pane's edge on that side.
                            for (int i = 0; i < 2; i++)
                            {
                                Rectangle clipRect;

                                if (isVerticalTab)
                                {
                                    if (i == 0 && selectedRect.Top != rc.Top)
                                    {
                                        // vertical line over tabs. above selected
                                        clipRect = new Rectangle(rcOrig.X, rc.Top, rcOrig.Width, selectedRect.Top - rc.Top);
                                        // Vertical strips are not mirrored. Only the horizontal
                                        // strips below go through MirrorRectIfNeeded before
                                        // AdjustForDrawing.
                                        drawParams.AdjustForDrawing(ref clipRect);
                                        drawResult = XPThemes.Tab.DrawTabPane(ref drawParams, rc, clipRect);
                                    }
                                    else
                                        if (i == 1 && selectedRect.Bottom != rc.Bottom)
                                        {
                                            // vertical line over tabs. below of selected
                                            clipRect = new Rectangle(rcOrig.X, selectedRect.Bottom, rcOrig.Width, rc.Bottom - selectedRect.Bottom + 1);
                                            drawParams.AdjustForDrawing(ref clipRect);
                                            drawResult = XPThemes.Tab.DrawTabPane(ref drawParams, rc, clipRect);
                                        }
                                }
                                else
                                {
                                    if (i == 0 && selectedRect.Left != rc.Left)
                                    {
                                        // Horizontal line over tabs. left of selected
                                        clipRect = new Rectangle(rc.X, rcOrig.Top, selectedRect.Left - rc.Left, rcOrig.Height);
                                        drawParams.MirrorRectIfNeeded(ref clipRect, false);
                                        drawParams.AdjustForDrawing(ref clipRect);
                                        drawResult = XPThemes.Tab.DrawTabPane(ref drawParams, rc, clipRect);
                                    }
                                    else
                                        if (i == 1 && selectedRect.Right != rc.Right)
                                        {
                                            // Horizontal line over tabs. right of selected
                                            clipRect = new Rectangle(selectedRect.Right, rcOrig.Top, rc.Right - selectedRect.Right + 1, rcOrig.Height);
                                            drawParams.MirrorRectIfNeeded(ref clipRect, false);
                                            drawParams.AdjustForDrawing(ref clipRect);
                                            drawResult = XPThemes.Tab.DrawTabPane(ref drawParams, rc, clipRect);
                                        }
                                }
                            }

                            // Holds the result of the last DrawTabPane call only. It stays false
                            // when the selected tab lines up with both ends and no strip is drawn.
                            return drawResult;
                        }

                        // With no overlap, the whole pane is drawn, clipped to the invalid
                        // rectangle.
                        return XPThemes.Tab.DrawTabPane(ref drawParams, rc, drawParams.InvalidRect);
                    }
            }

            return false;
        }

    }
}
