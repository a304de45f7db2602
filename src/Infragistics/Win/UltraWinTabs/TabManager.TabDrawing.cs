/*
 * Draws one-pixel tab outlines for several looks: Office 2007 ribbon selected tabs, hot-tracked
 * selected ribbon tabs, Visual Studio 2005 tab borders and property-page tabs. Each drawing method
 * first adjusts the tab orientation (or border side) for right-to-left layout. It then picks
 * per-orientation coordinates from the tab rectangle and passes every segment through a DrawLine
 * helper, which skips segments that fall outside drawParams.InvalidRect. Most pens come from
 * drawParams.GetPen. The one pen built locally from a gradient brush is disposed at the end of its
 * method.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinTabs
{
    #region TabManager class

    /// <exclude/>
    /// <remarks>
    /// TabManager provides services that are common for the UltraTab control and 
    /// its associated ui elements.
    /// </remarks>
    public partial class TabManager : Infragistics.Shared.SubObjectBase, IToolTipItem
    {
        #region Private/Internal methods and properties

        #region DrawOffice2007RibbonSelectedInnerBorder

        /// <summary>
        /// Draws a selected ribbon tab's inner border as one-pixel segments using two pens: the
        /// appearance's BorderColor2 and a light color from the Office 2007 color table. Each pair
        /// of orientations shares one branch. Any orientation not listed falls into the top branch
        /// through default.
        /// </summary>
        private static void DrawOffice2007RibbonSelectedInnerBorder(
            TabOrientation side,
            Rectangle rect,
            ref UIElementDrawParams drawParams)
        {
            Pen boderPen = drawParams.GetPen(
                DrawCache.PenType.Solid,
                drawParams.AppearanceData.BorderColor2);

            Pen whitePen = drawParams.GetPen(
                DrawCache.PenType.Solid2, 
                Office2007ColorTable.Colors.TabSelectedInnerBorderColorLight);

            Graphics graphics = drawParams.Graphics;
            Rectangle invalidRect = drawParams.InvalidRect;

            // Mirroring here lets every branch below be written as if the layout were
            // left-to-right. Note that this method reads drawParams.RightToLeft, while the
            // hot-tracked variant reads Element.RightToLeftResolved.
            if (drawParams.RightToLeft)
                side = TabUtilities.GetTabOrientationForRTL(side);
            
            // In each branch the light lines are drawn first, then the border lines, then more
            // light lines. Where segments share pixels the later one wins, so reordering these
            // calls changes which color shows at the corners.
            switch (side)
            {
                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:
                default:
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Bottom - 2), new Point(rect.Left + 2, rect.Top + 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 3, rect.Top + 2), new Point(rect.Right - 3, rect.Bottom - 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Top + 2), new Point(rect.Right - 3, rect.Top + 2));
                    // These two-pixel stubs reach rect.Bottom, one row below the last row inside
                    // rect, because Rectangle.Bottom is exclusive.
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Bottom - 1), new Point(rect.Left + 1, rect.Bottom));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 2, rect.Bottom), new Point(rect.Right - 2, rect.Bottom - 1));

                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left + 1, rect.Bottom - 2), new Point(rect.Left + 1, rect.Top + 3));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Right - 2, rect.Top + 3), new Point(rect.Right - 2, rect.Bottom - 2));

                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Bottom - 1));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Right - 1, rect.Bottom - 1), new Point(rect.Right - 1, rect.Bottom));

                    // These rows are stepped: the Top+1 row is one pixel shorter at each end than
                    // the Top+2 row, which rounds the top corners. With Left 0 and Right 40, the
                    // Top+2 row covers x 1..38 and the Top+1 row covers x 2..37.
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Top + 2), new Point(rect.Right - 2, rect.Top + 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Top + 1), new Point(rect.Right - 3, rect.Top + 1));
                    break;

                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:
                    // This is the top branch flipped vertically. The light rows step inward toward
                    // the bottom, and the stubs reach rect.Top - 1, one row above rect.
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Bottom - 2), new Point(rect.Left + 2, rect.Top + 1));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 3, rect.Bottom - 2), new Point(rect.Right - 3, rect.Top + 1));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Bottom - 4), new Point(rect.Right - 3, rect.Bottom - 4));

                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Top - 1), new Point(rect.Left + 1, rect.Top));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 2, rect.Top), new Point(rect.Right - 2, rect.Top - 1));
                    
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left + 1, rect.Bottom - 2), new Point(rect.Left + 1, rect.Top + 1));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Right - 2, rect.Bottom - 2), new Point(rect.Right - 2, rect.Top + 1));

                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Top - 1));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Right - 1, rect.Top - 1), new Point(rect.Right - 1, rect.Top));
                    
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Bottom - 3), new Point(rect.Right - 2, rect.Bottom - 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Bottom - 2), new Point(rect.Right - 3, rect.Bottom - 2));

                    break;

                // For left-side tabs the long lines run horizontally. The stepped light columns at
                // Left+1 and Left+2 round the left end, and the stubs reach rect.Right, one column
                // past rect.
                case TabOrientation.LeftTop:
                case TabOrientation.LeftBottom:
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Bottom - 3), new Point(rect.Right - 2, rect.Bottom - 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Top + 2), new Point(rect.Right - 2, rect.Top + 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Top + 2), new Point(rect.Left + 3, rect.Bottom - 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 1, rect.Bottom - 2), new Point(rect.Right, rect.Bottom - 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 1, rect.Top + 1), new Point(rect.Right, rect.Top + 1));

                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left + 3, rect.Bottom - 2), new Point(rect.Right - 2, rect.Bottom - 2));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left + 3, rect.Top + 1), new Point(rect.Right - 2, rect.Top + 1));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Right - 1, rect.Bottom - 1), new Point(rect.Right, rect.Bottom - 1));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Right - 1, rect.Top), new Point(rect.Right, rect.Top));

                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Top + 1), new Point(rect.Left + 2, rect.Bottom - 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Top + 2), new Point(rect.Left + 1, rect.Bottom - 3));

                    break;

                // For right-side tabs the stepped light columns at Right-3 and Right-2 round the
                // right end. The stubs sit on the rect.Left column, reaching one pixel above Top
                // and one pixel above Bottom.
                case TabOrientation.RightTop:
                case TabOrientation.RightBottom:
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Top + 2), new Point(rect.Right - 4, rect.Top + 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Bottom - 3), new Point(rect.Right - 4, rect.Bottom - 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 4, rect.Top + 2), new Point(rect.Right - 4, rect.Bottom - 3));
                    
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left, rect.Top + 1), new Point(rect.Left + 1, rect.Top + 1));

                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left, rect.Bottom - 2), new Point(rect.Left + 1, rect.Bottom - 2));

                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left + 1, rect.Top + 1), new Point(rect.Right - 4, rect.Top + 1));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left + 1, rect.Bottom - 2), new Point(rect.Right - 4, rect.Bottom - 2));
                    
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Top - 1));
                    DrawLine(graphics, invalidRect, boderPen, new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Bottom - 1));

                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 3, rect.Top + 1), new Point(rect.Right - 3, rect.Bottom - 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 2, rect.Top + 2), new Point(rect.Right - 2, rect.Bottom - 3));
                    break;
            }
        }

        #endregion // DrawOffice2007RibbonSelectedInnerBorder

        #region DrawOffice2007RibbonSelectedHotTrackTab
        /// <summary>
        /// Draws a selected, hot-tracked ribbon tab. Its colors are derived from the appearance's
        /// BorderColor and BorderColor2. The side edges use a pen built on a gradient brush, and
        /// the two corner diagonals are drawn anti-aliased. Unlike the inner-border method, the
        /// switch has no default, so an unlisted orientation draws nothing.
        /// </summary>
        private static void DrawOffice2007RibbonSelectedHotTrackedTab(
            TabOrientation side,
            Rectangle rect,
            ref UIElementDrawParams drawParams,
            ITabItem tab)
        {
            Graphics graphics = drawParams.Graphics;
            Color borderColor = drawParams.AppearanceData.BorderColor;
            Color borderColor2 = drawParams.AppearanceData.BorderColor2;

            // Each outer channel doubles BorderColor2's channel, capped at 255 once the channel
            // reaches 128. For BorderColor2 (60, 100, 200) the outer color is (120, 200, 255).
            int outerR = borderColor2.R;
            if (outerR < 128)
                outerR = 2 * outerR;
            else
                outerR = 255;

            int outerG = borderColor2.G;
            if (outerG < 128)
                outerG = 2 * outerG;
            else
                outerG = 255;

            int outerB = borderColor2.B;
            if (outerB < 128)
                outerB = 2 * outerB;
            else
                outerB = 255;

            Color outerColor = Color.FromArgb(outerR, outerG, outerB);
            Color innerColorWhite = Color.FromArgb(200, Color.White);
            // inner2 is the average of the two border colors, and innerColor is the average of
            // inner2 and BorderColor2, so three quarters BorderColor2 plus one quarter
            // BorderColor. With BorderColor2 100 and BorderColor 200 per channel, inner2 is 150
            // and innerColor is 125. Integer division truncates.
            int r = (borderColor2.R + borderColor.R) / 2;
            int g = (borderColor2.G + borderColor.G) / 2;
            int b = (borderColor2.B + borderColor.B) / 2;
            Color inner1 = borderColor2;
            Color inner2 = Color.FromArgb(r, g, b);
            int r1 = (inner2.R + inner1.R) / 2;
            int g1 = (inner2.G + inner1.G) / 2;
            int b1 = (inner2.B + inner1.B) / 2;
            Color innerColor = Color.FromArgb(r1, g1, b1);
            // range is innerColor at alpha 128 (half opacity), and innerColorWhite is white at
            // alpha 200. Both blend with whatever is already painted under them.
            Color range = Color.FromArgb(128, innerColor);

            Rectangle invalidRect = drawParams.InvalidRect;

            Pen borderPen = null;
            LinearGradientBrush brush = null;

            if (drawParams.Element.RightToLeftResolved)
                side = TabUtilities.GetTabOrientationForRTL(side);

            // Despite its name, this variable is reassigned in turn to pens of four colors:
            // translucent white, outer, range and innerColor.
            Pen whitePen;
            
            switch (side)
            {
                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:
                    // white
                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, innerColorWhite);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Bottom - 1), new Point(rect.Left + 2, rect.Top + 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 3, rect.Top + 3), new Point(rect.Right - 3, rect.Bottom));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Top + 2), new Point(rect.Right - 3, rect.Top + 2));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, outerColor);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Bottom - 1), new Point(rect.Left + 1, rect.Top + 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 2, rect.Top + 3), new Point(rect.Right - 2, rect.Bottom));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, range);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Top + 2), new Point(rect.Right - 2, rect.Top + 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Top + 1), new Point(rect.Right - 3, rect.Top + 1));

                    // The innerColor pen is picked here but used only after the gradient side
                    // lines, for the edge along the outer end of the tab.
                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, innerColor);
                    // border
                    // левая
                    brush = new LinearGradientBrush(rect, inner2, inner1, LinearGradientMode.Vertical);
                    // The gradient spans the whole rect vertically, from inner2 at the top to
                    // inner1 at the bottom. A line drawn with this pen takes the colors of the
                    // band it crosses, not one fixed color.
                    borderPen = new Pen(brush);
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Top + 3));
                    // правая
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Right - 1, rect.Top + 3), new Point(rect.Right - 1, rect.Bottom));

                    // top
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Top), new Point(rect.Right - 4, rect.Top));
                    // Anti-aliasing is switched on only for the two corner diagonals. The old mode
                    // is restored right after, so later straight lines in this method and the
                    // caller's drawing stay pixel-exact.
                    SmoothingMode smothingModeOld = graphics.SmoothingMode;
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    //  left
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Left, rect.Top + 2), new Point(rect.Left + 2, rect.Top));
                    // right
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Right - 1, rect.Top + 2), new Point(rect.Right - 3, rect.Top));
                    graphics.SmoothingMode = smothingModeOld;
                    break;

                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:
                    // white
                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, innerColorWhite);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Bottom - 2), new Point(rect.Left + 2, rect.Top));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 3, rect.Bottom - 2), new Point(rect.Right - 3, rect.Top));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Bottom - 4), new Point(rect.Right - 3, rect.Bottom - 4));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, outerColor);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Bottom - 2), new Point(rect.Left + 1, rect.Top));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 2, rect.Bottom - 2), new Point(rect.Right - 2, rect.Top));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, range);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Bottom - 3), new Point(rect.Right - 2, rect.Bottom - 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Bottom - 2), new Point(rect.Right - 3, rect.Bottom - 2));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, innerColor);
                    // border
                    // левая
                    brush = new LinearGradientBrush(rect, inner2, inner1, LinearGradientMode.Vertical);
                    borderPen = new Pen(brush);
                    // For bottom tabs the side lines stop at Bottom - 4, leaving room for the
                    // diagonals at the bottom corners.
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom - 4));
                    // правая
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Right - 1, rect.Top), new Point(rect.Right - 1, rect.Bottom - 4));

                    // bottom
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Bottom - 1), new Point(rect.Right - 4, rect.Bottom - 1));
                    smothingModeOld = graphics.SmoothingMode;
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // left
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Left, rect.Bottom - 3), new Point(rect.Left + 2, rect.Bottom - 1));
                    // right
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Right - 1, rect.Bottom - 3), new Point(rect.Right - 3, rect.Bottom - 1));
                    graphics.SmoothingMode = smothingModeOld;
                    break;

                case TabOrientation.LeftTop:
                case TabOrientation.LeftBottom:
                    // white
                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, innerColorWhite);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Bottom - 3), new Point(rect.Right - 1, rect.Bottom - 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Top + 2), new Point(rect.Right - 1, rect.Top + 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Top + 2), new Point(rect.Left + 3, rect.Bottom - 3));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, outerColor);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Bottom - 2), new Point(rect.Right - 1, rect.Bottom - 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 3, rect.Top + 1), new Point(rect.Right - 1, rect.Top + 1));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, range);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 2, rect.Top + 1), new Point(rect.Left + 2, rect.Bottom - 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left + 1, rect.Top + 2), new Point(rect.Left + 1, rect.Bottom - 3));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, innerColor);
                    // border
                    // левая
                    brush = new LinearGradientBrush(rect, inner2, inner1, LinearGradientMode.Horizontal);
                    borderPen = new Pen(brush);
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Right - 1, rect.Bottom - 1), new Point(rect.Left + 3, rect.Bottom - 1));
                    // правая
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Right - 1, rect.Top), new Point(rect.Left + 3, rect.Top));

                    // The innerColor column at rect.Left closes the outer end of a left-side tab
                    // between its two diagonals.
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left, rect.Bottom - 4), new Point(rect.Left, rect.Top + 3));

                    SmoothingMode smothingModeOld1 = graphics.SmoothingMode;
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // top
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Left, rect.Top + 2), new Point(rect.Left + 2, rect.Top));
                    // bottom
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Left, rect.Bottom - 3), new Point(rect.Left + 2, rect.Bottom - 1));
                    graphics.SmoothingMode = smothingModeOld1;
                    break;

                case TabOrientation.RightTop:
                case TabOrientation.RightBottom:
                    // white
                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, innerColorWhite);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left, rect.Top + 2), new Point(rect.Right - 4, rect.Top + 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left, rect.Bottom - 3), new Point(rect.Right - 4, rect.Bottom - 3));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 4, rect.Top + 2), new Point(rect.Right - 4, rect.Bottom - 3));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, outerColor);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left, rect.Top + 1), new Point(rect.Right - 4, rect.Top + 1));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Left, rect.Bottom - 2), new Point(rect.Right - 4, rect.Bottom - 2));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, range);
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 3, rect.Top + 1), new Point(rect.Right - 3, rect.Bottom - 2));
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 2, rect.Top + 2), new Point(rect.Right - 2, rect.Bottom - 3));

                    whitePen = drawParams.GetPen(DrawCache.PenType.Solid, innerColor);
                    // border
                    // левая
                    brush = new LinearGradientBrush(rect, inner2, inner1, LinearGradientMode.Horizontal);
                    borderPen = new Pen(brush);
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Left, rect.Bottom - 1), new Point(rect.Right - 4, rect.Bottom - 1));
                    // правая
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Left, rect.Top), new Point(rect.Right - 4, rect.Top));

                    // This innerColor column at Right - 1 closes the outer end of a right-side
                    // tab.
                    DrawLine(graphics, invalidRect, whitePen, new Point(rect.Right - 1, rect.Top + 3), new Point(rect.Right - 1, rect.Bottom - 4));

                    SmoothingMode smothingModeOld2 = graphics.SmoothingMode;
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // top
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Right - 1, rect.Top + 2), new Point(rect.Right - 3, rect.Top));
                    // bottom
                    DrawLine(graphics, invalidRect, borderPen, new Point(rect.Right - 3, rect.Bottom - 1), new Point(rect.Right, rect.Bottom - 4));
                    graphics.SmoothingMode = smothingModeOld2;
                    break;
            }

            // borderPen stays null when the orientation matched no case. Only this locally created
            // pen is disposed here; pens obtained from GetPen are not disposed in this method.
            if ( borderPen != null )
                borderPen.Dispose( );
        }
        #endregion //DrawOffice2007RibbonSelectedHotTrackTab

        #region DrawBorderForVS2005Tab

        /// <summary>
        /// Draws a single border line of a Visual Studio 2005 style tab in the color table's tab
        /// border color, along the one side named by sidesToDraw.
        /// </summary>
        private static void DrawBorderForVS2005Tab( ref Rectangle rect, ref UIElementDrawParams drawParams, ref Border3DSide sidesToDraw ) {
			Graphics g = drawParams.Graphics;
			// Rectangle.Right and Bottom are exclusive, so one is subtracted to land on the last
			// pixel row and column. For X 10, Y 5, width 20, height 8, right is 29 and bottom is
			// 12.
			int bottom = rect.Bottom - 1;
			int top = rect.Top;
			int left = rect.Left;
			int right = rect.Right - 1;
			Color borderColor = VisualStudio2005ColorTable.Colors.TabBorderColor;
			Pen borderPen = drawParams.GetPen( DrawCache.PenType.Solid, borderColor );

            // sidesToDraw is passed by ref, so the switch uses whatever value this call leaves.
            // The caller also sees that value afterwards.
            drawParams.MirrorBorderSidesIfNeeded(ref sidesToDraw);

			// Only exact single-side values match a case. A combination of sides matches none and
			// draws nothing.
			switch ( sidesToDraw )
			{
				case Border3DSide.Left:
					DrawLine( g, drawParams.InvalidRect, borderPen, left, bottom, left, top );
					break;
				case Border3DSide.Top:
					DrawLine( g, drawParams.InvalidRect, borderPen, left, top, right, top );
					break;
				case Border3DSide.Right:
					DrawLine( g, drawParams.InvalidRect, borderPen, right, top, right, bottom );
					break;
				case Border3DSide.Bottom:
					DrawLine( g, drawParams.InvalidRect, borderPen, left, bottom, right, bottom );
					break;
			}
        }

        #endregion // DrawBorderForVS2005Tab

        #region DrawPropertyTab

        /// <summary>
        /// Draws a property-page style tab outline with four pens derived from baseColor. For the
        /// selected tab it trims or extends the side edges where the tab meets the content area.
        /// </summary>
        protected void DrawPropertyTab(TabOrientation side, 
            Rectangle rect, ref UIElementDrawParams drawParams, 
            Color baseColor, ITabItem tab)
        {
            // take care of right to left for side by mirroring the
            // TabOrientation
            //
			if ( drawParams.RightToLeft )
			{
				// Only left- and right-side orientations are mirrored for right-to-left. Top and
				// bottom tabs keep their orientation; the selected-tab join flags are flipped
				// further down instead.
				switch ( side )
				{
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						side = TabUtilities.GetTabOrientationForRTL( side );
						break;
				}
			}

			Graphics graphics = drawParams.Graphics;
			int bottom = rect.Bottom - 1;
			int top = rect.Top;
			int left = rect.Left;
			int right = rect.Right - 1;
			// When baseColor equals SystemColors.Control, each pen is requested with the 2005
			// variant of its pen type; otherwise the plain VSTO variant is used.
			bool hasDefaultBackColor = baseColor == SystemColors.Control;

			// In every branch aPen draws the outer edges leading into the top-left corner, and
			// bPen draws the row or column just inside them. cPen and dPen play the same roles on
			// the opposite edges.
			Pen aPen = drawParams.GetPen(
				hasDefaultBackColor ? DrawCache.PenType.VSTOProperty2005 : DrawCache.PenType.VSTOProperty, 
				baseColor );
			Pen bPen = drawParams.GetPen(
				hasDefaultBackColor ? DrawCache.PenType.VSTOAlt1_2005 : DrawCache.PenType.VSTOAlt1, 
				baseColor );
			Pen cPen = drawParams.GetPen(
				hasDefaultBackColor ? DrawCache.PenType.VSTOAlt3_2005 : DrawCache.PenType.VSTOAlt3, 
				baseColor );
			Pen dPen = drawParams.GetPen(
				hasDefaultBackColor ? DrawCache.PenType.VSTOAlt2_2005 : DrawCache.PenType.VSTOAlt2, 
				baseColor );

			// ITabItem is an interface, so == here compares references.
			bool isSelected = tab == this.SelectedTabItem;
			bool isJoinTouch_First = false, isJoinTouch_Second = false;

			if ( isSelected )
			{
				// The element's rectangle is clipped to its parent's rectangle before its edges
				// are compared with the tab group element's edges.
				Rectangle clientPaneRect = Rectangle.Intersect(
					drawParams.Element.Rect, drawParams.Element.Parent.Rect );
				Rectangle tabGroupPaneRect = tabGroupUIElement.Rect;

				// Vertical tabs compare top and bottom edges, while horizontal tabs compare left
				// and right edges. Each flag is true when the clipped rectangle shares that edge
				// with the tab group element.
				if ( this.IsVerticalTab )
				{
					isJoinTouch_First = clientPaneRect.Top == tabGroupPaneRect.Top;
					isJoinTouch_Second = clientPaneRect.Bottom == tabGroupPaneRect.Bottom;
				}
				else
				{
					isJoinTouch_First = clientPaneRect.Left == tabGroupPaneRect.Left;
					isJoinTouch_Second = clientPaneRect.Right == tabGroupPaneRect.Right;
				}

				// In right-to-left layout both flags are inverted. For top and bottom tabs this is
				// the only right-to-left adjustment, since their orientation was not mirrored
				// above.
				if (drawParams.RightToLeft)
				{
					isJoinTouch_First = !isJoinTouch_First;
					isJoinTouch_Second = !isJoinTouch_Second;
				}
			}

			// The clip region is saved here and put back at the end. Clip itself is not changed in
			// between; segments are culled against InvalidRect instead.
			Region oldClip = graphics.Clip;
			Rectangle clip = drawParams.InvalidRect;

			switch ( side )
			{
				case TabOrientation.TopLeft:
				case TabOrientation.TopRight:
					// The selected tab's side edges are shortened by one row, except on a side
					// whose join flag is set, where the line reaches the original bottom again.
					// With rect.Bottom 30, bottom becomes 29 and then 28; a joined side draws to
					// 29 and the other side to 28.
					if ( isSelected )
						bottom--;
					if (isJoinTouch_First)
						DrawLine(graphics,clip, aPen, left, bottom + 1, left, top + 3);
					else
						DrawLine(graphics,clip, aPen, left, bottom, left, top + 3);
					DrawLine(graphics, clip, aPen, left, top + 2, left + 2, top);
					DrawLine(graphics, clip, aPen, left + 3, top, right - 2, top);

					if (isJoinTouch_First)
						DrawLine(graphics, clip, bPen, left + 1, bottom + 1, left + 1, top + 2);
					else
						DrawLine(graphics, clip, bPen, left + 1, bottom, left + 1, top + 2);
					DrawLine(graphics, clip, bPen, left + 2, top + 1, right - 2, top + 1);
					DrawLine(graphics, clip, cPen, right - 1, top + 1, right, top + 2);

					if (isJoinTouch_Second)
						DrawLine(graphics, clip, cPen, right, top + 3, right, bottom + 1);
					else
						DrawLine(graphics, clip, cPen, right, top + 3, right, bottom);
					if (isJoinTouch_Second)
						DrawLine(graphics, clip, dPen, right - 1, top + 2, right - 1, bottom + 1);
					else
						DrawLine(graphics, clip, dPen, right - 1, top + 2, right - 1, bottom);
					break;


				// For bottom tabs the selected tab's open edge is at the top. top is raised by
				// one, and joined sides extend back up to top - 1.
				case TabOrientation.BottomLeft:
				case TabOrientation.BottomRight:
					if (isSelected)
						top++;

					if ( isJoinTouch_First )
						DrawLine( graphics, clip, aPen, left, bottom - 2, left, top - 1 );
					else
						DrawLine(graphics, clip, aPen, left, bottom - 2, left, top);

					if ( isJoinTouch_First )
						DrawLine( graphics, clip, bPen, left + 1, top - 1, left + 1, bottom - 1 );
					else
						DrawLine( graphics, clip, bPen, left + 1, top, left + 1, bottom - 1 );
					DrawLine(graphics, clip, dPen, left + 2, bottom - 1, right - 2, bottom - 1);

					if ( isJoinTouch_Second )
						DrawLine( graphics, clip, dPen, right - 1, top - 1, right - 1, bottom - 2 );
					else
						DrawLine( graphics, clip, dPen, right - 1, top, right - 1, bottom - 2 );
					DrawLine(graphics, clip, cPen, left + 2, bottom, right - 3, bottom);
					DrawLine(graphics, clip, cPen, right - 2, bottom, right, bottom - 2);

					if ( isJoinTouch_Second )
						DrawLine( graphics, clip, cPen, right, top - 1, right, bottom - 3 );
					else
						DrawLine( graphics, clip, cPen, right, top, right, bottom - 3 );
					break;


				// For left-side tabs the open edge is on the right. right is pulled in by one when
				// selected, and joined edges reach right + 1.
				case TabOrientation.LeftTop:
				case TabOrientation.LeftBottom:
					if ( isSelected )
						right--;

					DrawLine(graphics, clip, aPen, left, bottom - 2, left, top + 3);
					DrawLine(graphics, clip, aPen, left, top + 2, left + 2, top);

					if ( isJoinTouch_First )
						DrawLine( graphics, clip, aPen, left + 3, top, right + 1, top );
					else
						DrawLine( graphics, clip, aPen, left + 3, top, right, top );

					DrawLine(graphics, clip, bPen, left + 1, bottom - 2, left + 1, top + 2);

					if ( isJoinTouch_First )
						DrawLine( graphics, clip, bPen, left + 2, top + 1, right + 1, top + 1 );
					else
						DrawLine( graphics, clip, bPen, left + 2, top + 1, right, top + 1 );

					if ( isJoinTouch_Second )
						DrawLine( graphics, clip, cPen, left + 2, bottom, right + 1, bottom );
					else
						DrawLine( graphics, clip, cPen, left + 2, bottom, right, bottom );

					if ( isJoinTouch_Second )
						DrawLine( graphics, clip, dPen, left + 1, bottom - 1, right + 1, bottom - 1 );
					else
						DrawLine( graphics, clip, dPen, left + 1, bottom - 1, right, bottom - 1 );
					break;


				// For right-side tabs the open edge is on the left. left is moved in by one when
				// selected, and joined edges reach left - 1.
				case TabOrientation.RightTop:
				case TabOrientation.RightBottom:
					if (isSelected)
						left++;

					if (isJoinTouch_First)
						DrawLine(graphics, clip, aPen, left - 1, top, right - 3, top);
					else
						DrawLine(graphics, clip, aPen, left, top, right - 3, top);
					DrawLine(graphics, clip, aPen, right - 2, top, right - 1, top + 1);

					if (isJoinTouch_First)
						DrawLine(graphics, clip, bPen, left - 1, top + 1, right - 2, top + 1);
					else
						DrawLine(graphics, clip, bPen, left, top + 1, right - 2, top + 1);

					if (isJoinTouch_Second)
						DrawLine(graphics, clip, dPen, left - 1, bottom - 1, right - 2, bottom - 1);
					else
						DrawLine(graphics, clip, dPen, left, bottom - 1, right - 2, bottom - 1);
					DrawLine(graphics, clip, dPen, right - 1, bottom - 2, right - 1, top + 2);

					if (isJoinTouch_Second)
						DrawLine(graphics, clip, cPen, left - 1, bottom, right - 3, bottom);
					else
						DrawLine(graphics, clip, cPen, left, bottom, right - 3, bottom);
					DrawLine(graphics, clip, cPen, right - 2, bottom, right, bottom - 2);
					DrawLine(graphics, clip, cPen, right, top + 2, right, bottom - 3);
					break;
			}

			// Graphics.Clip hands back a Region object, so the one saved above is reassigned and
			// then disposed.
			graphics.Clip = oldClip;
			oldClip.Dispose( );
		}

        #endregion // DrawPropertyTab

        #region DrawLine

        /// <summary>
        /// Draws a segment only when it can touch the invalid area: either endpoint lies inside
        /// invalidRect, or the segment's bounding box intersects it.
        /// </summary>
        private static void DrawLine( Graphics g, Rectangle invalidRect, Pen pen, int ptX, int ptY,
			int ptX2, int ptY2 ) {
			int left = Math.Min( ptX, ptX2 );
			int top = Math.Min( ptY, ptY2 );
			int right = Math.Max( ptX, ptX2 );
			int bottom = Math.Max( ptY, ptY2 );
			// The bounding box of a vertical or horizontal segment has zero width or height and
			// would intersect nothing. So it is widened by one pixel: from (5,10) to (5,20) the
			// box becomes X 5, Y 10, width 1, height 10. A single point gains width only.
			Rectangle rect = Rectangle.FromLTRB( left, top, right, bottom );
			if ( rect.Width == 0 && ptX == ptX2 ) rect.Width += 1;
			else if ( rect.Height == 0 && ptY == ptY2 ) rect.Height += 1;
			// Rectangle.Contains excludes the right and bottom edges, so an endpoint lying exactly
			// on invalidRect.Right or Bottom does not count as inside.
			bool hv1 = invalidRect.Contains( ptX, ptY );
			bool hv2 = invalidRect.Contains( ptX2, ptY2 );
			bool hv3 = invalidRect.IntersectsWith( rect );
			if ( hv1 || hv2 || hv3 )
				g.DrawLine( pen, ptX, ptY, ptX2, ptY2 );
		}

        #endregion // DrawLine

        #region DrawVisualStudio2005Tab

		/// <summary>
		/// Draws a Visual Studio 2005 tab by forwarding every argument to the six-parameter
		/// overload, with false as the extra last argument.
		/// </summary>
		protected void DrawVisualStudio2005Tab( 
			TabOrientation side, 
			Rectangle rect, 
			ref UIElementDrawParams drawParams, 
			Color baseColor, 
			ITabItem tab ){
			this.DrawVisualStudio2005Tab( side, rect, ref drawParams, baseColor, tab, false );
        }

        #endregion // DrawVisualStudio2005Tab

		#endregion //Private/Internal methods and properties
    }

	#endregion //TabManager class
}
