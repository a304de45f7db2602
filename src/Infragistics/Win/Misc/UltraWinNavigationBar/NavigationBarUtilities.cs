using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    /// <summary>
    /// Values and drawing helpers the navigation bar's elements share.
    /// </summary>
    internal static class NavigationBarUtilities
    {
        /// <summary>
        /// Margins of zero on every side.
        /// </summary>
        internal static Margins EmptyMargins
        {
            get { return new Margins(0, 0, 0, 0, false); }
        }

        /// <summary>
        /// The screen point a tool tip shows at: below the cursor, past its presumed height.
        /// </summary>
        internal static Point CursorLocationWithToolTipOffset
        {
            get
            {
                Point location = Cursor.Position;
                location.Y += NavigationBarMetrics.PresumedCursorHeight;
                return location;
            }
        }

        /// <summary>
        /// Places rectangles and draws the borders of the navigation bar's elements.
        /// </summary>
        internal static class Draw
        {
            /// <summary>
            /// Moves <paramref name="rectToAdjust"/> within <paramref name="containingRect"/> as the alignments say
            /// (Default as Left and Top) and clips it to it.
            /// </summary>
            internal static void AdjustRect(ref Rectangle rectToAdjust, Rectangle containingRect, HAlign hAlign, VAlign vAlign)
            {
                rectToAdjust.Location = containingRect.Location;

                if (hAlign == HAlign.Center)
                    rectToAdjust.X += (containingRect.Width - rectToAdjust.Width) / 2;
                else if (hAlign == HAlign.Right)
                    rectToAdjust.X = containingRect.Right - rectToAdjust.Width;

                if (vAlign == VAlign.Middle)
                    rectToAdjust.Y += (containingRect.Height - rectToAdjust.Height) / 2;
                else if (vAlign == VAlign.Bottom)
                    rectToAdjust.Y = containingRect.Bottom - rectToAdjust.Height;

                rectToAdjust.X = Math.Max(rectToAdjust.X, containingRect.X);
                rectToAdjust.Y = Math.Max(rectToAdjust.Y, containingRect.Y);
                rectToAdjust.Width = Math.Min(rectToAdjust.Width, containingRect.Right - rectToAdjust.X);
                rectToAdjust.Height = Math.Min(rectToAdjust.Height, containingRect.Bottom - rectToAdjust.Y);
            }

            /// <summary>
            /// Draws the borders of a button: the separator at its right edge when
            /// <paramref name="drawsOuterRightBorder"/> is true, and while it is hot tracked or pressed an outer
            /// ring, the middle ring of <paramref name="borderColorMiddle"/> (none when it is empty) and the
            /// inner edges of <paramref name="borderColorInner"/>.
            /// </summary>
            internal static void DrawButtonBordersHelper(Graphics g, Rectangle rect, Color borderColor, Color borderColorMiddle, Color borderColorInner,
                bool pressed, bool hotTracked, bool drawsOuterRightBorder, bool hasInnerRightBorder = true, bool hasInnerBottomBorder = true)
            {
                if (rect.Width <= 0 || rect.Height <= 0)
                    return;

                if (drawsOuterRightBorder)
                {
                    DrawLine(g, borderColor, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                    rect.Width -= NavigationBarMetrics.LocationButtonOuterRightBorderWidth;
                }

                if (!pressed && !hotTracked)
                    return;

                Rectangle ring = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                DrawRectangle(g, borderColor, ring);

                ring.Inflate(-1, -1);
                if (!borderColorMiddle.IsEmpty)
                {
                    DrawRectangle(g, borderColorMiddle, ring);
                    ring.Inflate(-1, -1);
                }

                if (ring.Width <= 0 || ring.Height <= 0 || borderColorInner.IsEmpty)
                    return;

                DrawLine(g, borderColorInner, ring.Left, ring.Top, ring.Right, ring.Top);
                DrawLine(g, borderColorInner, ring.Left, ring.Top, ring.Left, ring.Bottom);
                if (hasInnerRightBorder)
                    DrawLine(g, borderColorInner, ring.Right, ring.Top, ring.Right, ring.Bottom);
                if (hasInnerBottomBorder)
                    DrawLine(g, borderColorInner, ring.Left, ring.Bottom, ring.Right, ring.Bottom);
            }

            /// <summary>
            /// Draws a ring of the control's border in <paramref name="color"/> at <paramref name="opacity"/>,
            /// its corners cut by <paramref name="cornerSize"/> pixels and filled with
            /// <paramref name="cornerColor"/> (left open when it is empty): all four sides when
            /// <paramref name="allSides"/> is true, else the top and left sides only.
            /// </summary>
            internal static void DrawControlBorders(Graphics g, Rectangle rect, Color color, int opacity, Color cornerColor, int cornerSize, bool allSides)
            {
                if (rect.Width <= 2 * cornerSize || rect.Height <= 2 * cornerSize)
                    return;

                Color lineColor = Color.FromArgb(opacity, color);
                DrawLine(g, lineColor, rect.Left + cornerSize, rect.Top, rect.Right - cornerSize, rect.Top);
                DrawLine(g, lineColor, rect.Left, rect.Top + cornerSize, rect.Left, rect.Bottom - cornerSize);
                if (allSides)
                {
                    DrawLine(g, lineColor, rect.Left + cornerSize, rect.Bottom, rect.Right - cornerSize, rect.Bottom);
                    DrawLine(g, lineColor, rect.Right, rect.Top + cornerSize, rect.Right, rect.Bottom - cornerSize);
                }

                if (cornerColor.IsEmpty)
                    return;

                DrawLine(g, cornerColor, rect.Left, rect.Top + cornerSize - 1, rect.Left + cornerSize - 1, rect.Top);
                if (allSides)
                {
                    DrawLine(g, cornerColor, rect.Right - cornerSize + 1, rect.Top, rect.Right, rect.Top + cornerSize - 1);
                    DrawLine(g, cornerColor, rect.Left, rect.Bottom - cornerSize + 1, rect.Left + cornerSize - 1, rect.Bottom);
                    DrawLine(g, cornerColor, rect.Right - cornerSize + 1, rect.Bottom, rect.Right, rect.Bottom - cornerSize + 1);
                }
            }

            /// <summary>
            /// Draws the border of an item of the locations list: with rounded (cut) corners when
            /// <paramref name="outside"/> is true, else a plain rectangle.
            /// </summary>
            internal static void DrawLocationListItemBorders(Graphics g, Rectangle rect, Color color, bool outside)
            {
                if (rect.Width <= 2 || rect.Height <= 2)
                    return;

                if (!outside)
                {
                    DrawRectangle(g, color, rect);
                    return;
                }

                DrawLine(g, color, rect.Left + 1, rect.Top, rect.Right - 1, rect.Top);
                DrawLine(g, color, rect.Left + 1, rect.Bottom, rect.Right - 1, rect.Bottom);
                DrawLine(g, color, rect.Left, rect.Top + 1, rect.Left, rect.Bottom - 1);
                DrawLine(g, color, rect.Right, rect.Top + 1, rect.Right, rect.Bottom - 1);
            }

            private static void DrawLine(Graphics g, Color color, int x1, int y1, int x2, int y2)
            {
                using (Pen pen = new Pen(color))
                    g.DrawLine(pen, x1, y1, x2, y2);
            }

            private static void DrawRectangle(Graphics g, Color color, Rectangle rect)
            {
                if (rect.Width < 0 || rect.Height < 0)
                    return;

                using (Pen pen = new Pen(color))
                    g.DrawRectangle(pen, rect);
            }
        }
    }
}
