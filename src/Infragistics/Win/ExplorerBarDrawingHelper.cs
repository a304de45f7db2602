/*
 * Draws the explorer bar's small glyphs: a bitmap of two stacked chevrons, a sort triangle,
 * separator lines, a row of splitter grab dots and a bitmap for the quick-customize overflow
 * button. Each method passes fixed unscaled sizes through DpiUtilities for the control. It then
 * builds polygon point arrays at the origin, moves them in place with GeometryUtilities, and
 * outlines and fills them. The two Image-returning methods create a new Bitmap that they never
 * dispose, so the caller owns it; the other methods paint into the Graphics of the
 * UIElementDrawParams passed in. The chevron and dot point builders are shared helpers, and the
 * class keeps no state between calls beyond its constants.
 */
namespace Infragistics.Win {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using Infragistics.Win.Layout;
    using Infragistics.Win.UltraWinExplorerBar;
    using System.Drawing.Imaging;
    using System.Security;

    internal static class ExplorerBarDrawingHelper
    {
        /// <summary>
        /// Side length, unscaled, of each splitter grab dot; left unscaled it gives 2x2 dark dots
        /// inside 3x3 highlight cells.
        /// </summary>
        private const int DEFAULT_UNSCALED_EXPLORERBAR_SPLITTER_INDICATOR_DOT_EXTENT = 2;

        /// <summary>
        /// Unscaled width and height of one expansion chevron; the height also sets the stroke
        /// thickness, at one pixel per 4 pixels of height.
        /// </summary>
        private static readonly Size DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE = new Size(5, 4);
        /// <summary>
        /// Unscaled bitmap size; two unscaled 5x4 chevrons stack to a 5x8 block that lands at
        /// offset (1,1) inside it.
        /// </summary>
        private static readonly Size DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_IMAGESIZE = new Size(7, 10);
        private static readonly Size DEFAULT_UNSCALED_DRAWNAVIGATIONOVERFLOWQUICKCUSTOMIZEBUTTONARROWSIZE = new Size(5, 4);
        /// <summary>
        /// Besides sizing the bitmap, its width and height set the overlap strip and the chamfer
        /// height in DrawNavigationOverflowQuickCustomizeButton.
        /// </summary>
        private static readonly Size DEFAULT_UNSCALED_DRAWNAVIGATIONOVERFLOWQUICKCUSTOMIZEBUTTONIMAGESIZE = new Size(16, 16);
        /// <summary>
        /// Inset at both ends of a vertical separator and at the left end of a horizontal one; the
        /// Office2003 view style uses no inset.
        /// </summary>
        private const int DEFAULT_UNSCALED_EXPLORERBAR_SEPARATOR_LINE_PADDING = 2;

        /// <summary>
        /// Returns a bitmap of two downward chevrons on a gray background; the second starts
        /// exactly where the first one's rows end, so they touch without overlapping.
        /// </summary>
        public static Image DrawExplorerBarExpandionIndicator(Control control)
        {
            // We will try to draw a 2-part arrow. In order to make the centered, we
            // will make sure we have an odd horizontal size since we will draw two
            // arrows which are the width - 1 above each other.
            Size arrowSize = DpiUtilities.ConvertToScaledDpi(control, ExplorerBarDrawingHelper.DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE);
            Size bitmapSize = DpiUtilities.ConvertToScaledDpi(control, ExplorerBarDrawingHelper.DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_IMAGESIZE);

            // We need to make sure that we have an odd width so that our two arrows
            // can be drawn vertically back to back with a one-pixel offset.
            while (arrowSize.Width % 2 == 0)
                --arrowSize.Width;

            Color bgColor = Color.FromArgb(192, 192, 192);
            Color fgColor = Color.Black;

            Point[] firstArrow = ExplorerBarDrawingHelper.GetExplorerBarExpansionIndicatorArrowPoints(arrowSize);
            Point[] lastArrow = ExplorerBarDrawingHelper.GetExplorerBarExpansionIndicatorArrowPoints(arrowSize);

            // Moving the copy down by the full arrow height stacks it directly below; the chevron
            // spans rows 0 to height-1, so rows never share pixels.
            Point shift = new Point(0, arrowSize.Height);
            GeometryUtilities.OffsetPoints(lastArrow, ref shift);

            int width = arrowSize.Width;
            int height = arrowSize.Height * 2;

            // Integer division rounds the centering offset down; unscaled, (7-5)/2 = 1 and
            // (10-8)/2 = 1.
            Point imagePoint = new Point((bitmapSize.Width - width) / 2,
                (bitmapSize.Height - height) / 2);

            GeometryUtilities.OffsetPoints(firstArrow, ref imagePoint);
            GeometryUtilities.OffsetPoints(lastArrow, ref imagePoint);

            // Not disposed here; ownership passes to the caller with the return value.
            Bitmap image = new Bitmap(bitmapSize.Width, bitmapSize.Height);

            using (Graphics g = Graphics.FromImage(image))
            using (Pen pen = new Pen(fgColor))
            using (Brush brush = new SolidBrush(fgColor))
            {
                g.Clear(bgColor);

                // Outlining before filling makes the outline pixels part of the shape, so the
                // one-pixel-thick chevron keeps its full extent.
                g.DrawPolygon(pen, firstArrow);
                g.FillPolygon(brush, firstArrow);

                g.DrawPolygon(pen, lastArrow);
                g.FillPolygon(brush, lastArrow);
            }

            return image;
        }

        /// <summary>
        /// Outlines, without filling, a triangle inside imageRect, apex up when ascending and down
        /// otherwise; right and bottom are the last pixels inside the rectangle.
        /// </summary>
        public static void DrawSortIndicator(ref UIElementDrawParams drawParams, bool ascending, Rectangle imageRect, Color color)
        {
            int left = imageRect.Left;
            int right = imageRect.Right - 1;
            int top = imageRect.Top;
            int bottom = imageRect.Bottom - 1;
            int width = imageRect.Width;

            // An odd width gives the apex a whole-pixel center; for Left 0 and Width 8, left
            // becomes 1, width 7 and middle 4, so the apex is 3 pixels from each base corner at 1
            // and 7.
            if (width % 2 == 0)
            {
                --width;
                ++left;
            }

            int middle = left + width / 2;

            // This pen comes from drawParams and is not disposed here, unlike the pens the other
            // methods create with new.
            Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, color);
            Point[] arrow;

            if (ascending)
            {
                arrow = new Point[] {
                        new Point(middle, top), 
                        new Point(right, bottom), 
                        new Point(left, bottom), };
            }
            else
            {
                arrow = new Point[] {
                        new Point(left, top), 
                        new Point(right, top),
                        new Point(middle, bottom) };
            }

            drawParams.Graphics.DrawPolygon(pen, arrow);
        }

        /// <summary>
        /// Returns a six-point downward V whose top-left is the origin: down the left side, along
        /// the lower edge to the apex, up the right side, then back along the inner edge. For 5x4,
        /// pad is 1 and the points are (0,0),(0,1),(2,3),(4,1),(4,0),(2,2), so the shape fills rows
        /// 0 to 3 with a one-pixel stroke.
        /// </summary>
        private static Point[] GetExplorerBarExpansionIndicatorArrowPoints(Size arrowSize)
        {
            int offsetX = 0;
            int offsetY = 0;

            int x0 = arrowSize.Width;
            int y0 = arrowSize.Height;

            int x1 = x0 - 1;
            int y1 = y0 - 1;

            int xMiddle = arrowSize.Width / 2;
            int yMiddle = arrowSize.Height / 2;

            yMiddle = Math.Max(yMiddle, DEFAULT_UNSCALED_EXPLORERBAR_SEPARATOR_LINE_PADDING);

            float unscaledPad = 1f;
            Size unscaledArrowSize = DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE;
            // Thickness grows with height: one pixel per 4 unscaled height, so an arrow height of
            // 8 gives pad 2, and the Max keeps at least 1 for tiny arrows.
            float scalingFactor = (float)unscaledPad / unscaledArrowSize.Height;
            float scaledPad = arrowSize.Height * scalingFactor;
            int pad = (int)Math.Round(scaledPad);
            pad = Math.Max(1, pad);

            Point p0 = new Point(offsetX, offsetY);
            Point p1 = new Point(xMiddle, (y1 - pad));
            Point p2 = new Point(x1, offsetY);

            Point s0 = p0;
            Point s1 = p1;
            Point s2 = p2;

            Point shift = new Point(0, pad);

            s0.Offset(shift);
            s1.Offset(shift);
            s2.Offset(shift);

            return new Point[6] {
                p0, s0,
                s1, s2, p2, p1
                };
        }

        /// <summary>
        /// Draws one separator line in the element rect, vertical or horizontal per the item's
        /// resolved SeparatorStyle; line width and the optional etched highlight depend on the
        /// bar's resolved view style.
        /// </summary>
        internal static void DrawExplorerBarSeparator(ref UIElementDrawParams drawParams,
            UltraExplorerBarItem item)
        {
            // The cast throws InvalidCastException if the element's control is not an
            // UltraExplorerBar.
            UltraExplorerBar bar = (UltraExplorerBar)drawParams.ControlElement.Control;
            Color color = drawParams.AppearanceData.ForeColor;
            Rectangle drawRect = drawParams.ElementDrawingRect;
            Point start = new Point(0, 0);
            Point end = new Point(0, 0);
            int padding = bar.IsViewStyleOffice2003 ? 0 : DpiUtilities.ConvertToScaledDpi(bar, ExplorerBarDrawingHelper.DEFAULT_UNSCALED_EXPLORERBAR_SEPARATOR_LINE_PADDING);
            UltraExplorerBarViewStyle viewStyle = bar.ViewStyleResolved;
            bool is3D;
            int logicalSize;

            // Office2000 is the only style that can be 3D; Office2003 and any unlisted style share
            // the 2-pixel flat line, and the listed XP, VisualStudio2005 and Office2007 styles get
            // a 1-pixel flat line.
            switch (viewStyle)
            {
                case UltraExplorerBarViewStyle.Office2000:
                    is3D = !bar.UseFlatModeResolved;
                    logicalSize = 1;
                    break;

                case UltraExplorerBarViewStyle.Office2003:
                default:
                    is3D = false;
                    logicalSize = 2;
                    break;

                case UltraExplorerBarViewStyle.XP:
                case UltraExplorerBarViewStyle.XPExplorerBar:
                case UltraExplorerBarViewStyle.VisualStudio2005:
                case UltraExplorerBarViewStyle.Office2007:
                    is3D = false;
                    logicalSize = 1;
                    break;
            }

            int scaledLogicalSize = DpiUtilities.ConvertToScaledDpi(bar, logicalSize);

            if (item.SettingsResolved.SeparatorStyle == SeparatorStyle.Vertical)
            {
                // Puts the line near the middle of the rect; a width of 10 with a 2-pixel line
                // gives an x offset of (10-2)/2 = 4.
                int left = drawRect.Left + (drawRect.Width - scaledLogicalSize) / 2;

                start = new Point(left,
                    drawRect.Top + padding);
                end = new Point(left,
                    drawRect.Bottom - padding);

                // In 3D the dark line steps back by half its width, so it and the highlight drawn
                // one width further on share the middle; for a 1-pixel line the integer half is 0
                // and nothing moves.
                if (is3D)
                {
                    start.Offset(-scaledLogicalSize / 2, 0);
                    end.Offset(-scaledLogicalSize / 2, 0);
                }
            }
            else
            {
                int top = drawRect.Top;
                
                drawRect.Height = scaledLogicalSize;

                int middle = top + scaledLogicalSize / 2;

                start = new Point(drawRect.Left + padding, middle);
                // The horizontal line runs from the padded left edge to the last pixel column,
                // Right - 1, half a line width below the top.
                end = new Point(drawRect.Right - 1, middle);

                if (is3D)
                {
                    start.Offset(0, -scaledLogicalSize / 2);
                    end.Offset(0, -scaledLogicalSize / 2);
                }
            }

            Graphics g = drawParams.Graphics;

            using (Pen pen = new Pen(color, scaledLogicalSize))
                g.DrawLine(pen, start, end);

            // If is3D flag is true then do the 3D border.
            //
            if (is3D)
            {
                // The highlight is the same line moved one line width right or down, drawn in
                // ControlLightLight beside the dark line to give the etched look.
                if (item.SettingsResolved.SeparatorStyle == SeparatorStyle.Vertical)
                {
                    start.Offset(scaledLogicalSize, 0);
                    end.Offset(scaledLogicalSize, 0);
                }
                else
                {
                    start.Offset(0, scaledLogicalSize);
                    end.Offset(0, scaledLogicalSize);
                }

                using (Pen pen = new Pen(SystemColors.ControlLightLight, scaledLogicalSize))
                    g.DrawLine(pen, start, end);
            }
        }

        /// <summary>
        /// Paints nine grab dots in a row centered in the content area; each dot is a dark shape in
        /// the fore color with a lighter shape in the bar's light shading color laid over it.
        /// </summary>
        internal static void DrawExplorerBarSplitterIndicator(ref UIElementDrawParams drawParams)
        {
            UltraExplorerBar bar = (UltraExplorerBar)drawParams.ControlElement.Control;

            int logicalDotLength = DpiUtilities.ConvertToScaledDpi(bar, ExplorerBarDrawingHelper.DEFAULT_UNSCALED_EXPLORERBAR_SPLITTER_INDICATOR_DOT_EXTENT);
            int halfLogicalDotLength = logicalDotLength / 2;
            // Unscaled, extent 2 gives half 1 and highlight 3, so dots sit in 3x3 cells with
            // 1-pixel gaps: 9*3 + 8*1 = 35 wide, 3 tall, and each dot advances 4.
            int highlightLength = logicalDotLength * 2 - halfLogicalDotLength;
            Size dotSize = new Size(logicalDotLength, logicalDotLength);
            Size highlightDotSize = new Size(highlightLength, highlightLength);
            int offset = halfLogicalDotLength;
            Size displaySize = new Size(highlightDotSize.Width * 9 + offset * 8, highlightDotSize.Height);
            List<Point[]> darkDots = new List<Point[]>();
            List<Point[]> lightDots = new List<Point[]>();
            int advance = highlightDotSize.Width + offset;
            Rectangle highlightDotRect = new Rectangle(Point.Empty, highlightDotSize);

            for (int i = 0; i < 9; ++i)
            {
                // Both shapes start as the same dark-dot outline; the light copy is turned within
                // the larger highlight cell before both move to slot i.
                Point[] darkDot = ExplorerBarDrawingHelper.GetExplorerBarSplitterDarkDotPoint(dotSize, halfLogicalDotLength);
                Point[] lightDot = ExplorerBarDrawingHelper.GetExplorerBarSplitterDarkDotPoint(dotSize, halfLogicalDotLength);

                // The turn the bottom-right shaded point into the top-left lightest point
                // we've rotated 180 degrees.
                GeometryUtilities.RotatePoints180Degrees(highlightDotRect, ref lightDot);

                Point offsetPoint = new Point(advance * i, 0);
                GeometryUtilities.OffsetPoints(darkDot, ref offsetPoint);
                GeometryUtilities.OffsetPoints(lightDot, ref offsetPoint);

                darkDots.Add(darkDot);
                lightDots.Add(lightDot);
            }

            Rectangle contentRect = drawParams.ElementDrawingRectInsideBorders;
            // When the content is narrower or shorter than the row, these offsets go negative and
            // the row starts before the content edge.
            int xOffsetToCenter = (contentRect.Width - displaySize.Width) / 2;
            int yOffsetToCenter = (contentRect.Height - displaySize.Height) / 2;

            // Since we don't use rounding our points can end up ahead by one pixel.
            // This ends up making the dots not be centered. To fix this, use the
            // remainder when computing the offset.
            yOffsetToCenter += (contentRect.Width - displaySize.Width) % 2;

            Point startPoint = new Point(contentRect.Left + xOffsetToCenter, contentRect.Top + yOffsetToCenter);

            // The arrays are moved in place; the lists keep the same arrays, and those are what
            // get drawn below.
            foreach (Point[] dotPoints in darkDots)
                GeometryUtilities.OffsetPoints(dotPoints, ref startPoint);

            foreach (Point[] lightPoints in lightDots)
                GeometryUtilities.OffsetPoints(lightPoints, ref startPoint);

            Graphics g = drawParams.Graphics;
            Color  highlightColor = bar.NavigationSplitterBarGrabHandleLightShadingColor;

            using (Brush shadingBrush = new SolidBrush(drawParams.AppearanceData.ForeColor))
            using (Brush lightBrush = new SolidBrush(highlightColor))
            using (Pen shadingPen = new Pen(drawParams.AppearanceData.ForeColor))
            using (Pen lightPen = new Pen(highlightColor))
            {
            // Every dark dot is drawn before any light dot, so wherever the shapes cover the same
            // pixels the light color shows.
            foreach (Point[] dotPoints in darkDots)
                {
                    g.DrawPolygon(shadingPen, dotPoints);
                    g.FillPolygon(shadingBrush, dotPoints);
                }

                foreach (Point[] lightDot in lightDots)
                {
                    g.DrawPolygon(lightPen, lightDot);
                    g.FillPolygon(lightBrush, lightDot);
                }
            }
        }

        /// <summary>
        /// Returns a transparent bitmap with two overlapping chevrons turned sideways near the top
        /// and a small downward triangle near the bottom, all black.
        /// </summary>
        public static Image DrawNavigationOverflowQuickCustomizeButton(Control control)
        {
            // We will try to draw a 2-part arrow. In order to make the centered, we
            // will make sure we have an odd horizontal size since we will draw two
            // arrows which are the width - 1 above each other.
            Size arrowSize = DpiUtilities.ConvertToScaledDpi(control, ExplorerBarDrawingHelper.DEFAULT_UNSCALED_DRAWNAVIGATIONOVERFLOWQUICKCUSTOMIZEBUTTONARROWSIZE);
            Size bitmapSize = DpiUtilities.ConvertToScaledDpi(control, ExplorerBarDrawingHelper.DEFAULT_UNSCALED_DRAWNAVIGATIONOVERFLOWQUICKCUSTOMIZEBUTTONIMAGESIZE);

            // We need to make sure that we have an odd width so that our two arrows
            // can be drawn vertically back to back with a one-pixel offset.
            while (arrowSize.Width % 2 == 0)
                --arrowSize.Width;

            Color fgColor = Color.Black;

            // Computer the Rectangle after drawing the arrow. This is just the unscaled, horizontal one.
            //
            float unscaledHeight = 1f;
            // The overlap strip is one unscaled pixel per 16 of bitmap width: round(16/16) = 1 for
            // the unscaled bitmap, and never below 1.
            float heightRatio = (float)unscaledHeight / DEFAULT_UNSCALED_DRAWNAVIGATIONOVERFLOWQUICKCUSTOMIZEBUTTONIMAGESIZE.Width;
            float scaledHeight = bitmapSize.Width * heightRatio;
            int sizeOfRectangleBelowArrows = (int)Math.Round(scaledHeight);
            sizeOfRectangleBelowArrows = Math.Max(sizeOfRectangleBelowArrows, 1);

            // Chamferd Corner will be the length of the edge of the Rectangle below Arrows 
            // so using the unscale values.
            //
            float unscaledChamferedCornerWidth = 1f;
            // The chamfer height scales the same way from the bitmap height, giving 1 for an
            // unscaled 16-pixel bitmap.
            heightRatio = unscaledChamferedCornerWidth / DEFAULT_UNSCALED_DRAWNAVIGATIONOVERFLOWQUICKCUSTOMIZEBUTTONIMAGESIZE.Height;
            scaledHeight = bitmapSize.Height * heightRatio;
            int heightOfChamferedCorner = (int)Math.Round(scaledHeight);
            heightOfChamferedCorner = Math.Max(heightOfChamferedCorner, 1);

            Point[] firstArrow = ExplorerBarDrawingHelper.GetExplorerBarExpansionIndicatorArrowPoints(arrowSize);
            Point[] lastArrow = ExplorerBarDrawingHelper.GetExplorerBarExpansionIndicatorArrowPoints(arrowSize);

            // Shifting by height minus the chamfer makes the chevrons share
            // heightOfChamferedCorner rows; unscaled, the 4-row chevrons sit 3 apart and overlap
            // by one row.
            Point shift = new Point(0, arrowSize.Height - heightOfChamferedCorner);
            GeometryUtilities.OffsetPoints(lastArrow, ref shift);

            Rectangle rect = new Rectangle(Point.Empty, arrowSize);
            // Both are turned a quarter turn inside the original arrow rectangle, and the size is
            // swapped to match, so the pair now lies side by side.
            GeometryUtilities.RotatePoints90DegreesLeft(rect, ref firstArrow);
            GeometryUtilities.RotatePoints90DegreesLeft(rect, ref lastArrow);
            arrowSize = new Size(arrowSize.Height, arrowSize.Width);

            float padToCenterArrows = 0.125f;

            // The top margin is an eighth of the bitmap height: round(16 * 0.125) = 2 for the
            // unscaled bitmap.
            int pixelsToCenterArrows = (int)Math.Round((double)bitmapSize.Height * padToCenterArrows);

            // Two swapped-width chevrons minus the strip; unscaled, 4*2 - 1 = 7, so the pair
            // starts at x (16-7)/2 = 4 and y 2.
            int arrowWidth = (arrowSize.Width * 2) - sizeOfRectangleBelowArrows;
            int arrowHeight = arrowSize.Height;

            Point arrowAreafirstPopint = new Point((bitmapSize.Width - arrowWidth) / 2,
                pixelsToCenterArrows);

            GeometryUtilities.OffsetPoints(firstArrow, ref arrowAreafirstPopint);
            GeometryUtilities.OffsetPoints(lastArrow, ref arrowAreafirstPopint);


            // The triangle width is forced odd so its apex falls on a whole pixel; unscaled, 7 - 1
            // = 6 becomes 5, giving apex offset 2, depth 2 and points (0,0),(4,0),(2,2).
            int chamferedCornerWidht = arrowWidth - sizeOfRectangleBelowArrows;

            while (chamferedCornerWidht % 2 == 0)
                --chamferedCornerWidht;

            int arrowOffset = chamferedCornerWidht / 2;
            int yOffsetOfArrow = chamferedCornerWidht / 2;

            Point[] customizeArrow = new Point[]
            {
                new Point(0,0),
                new Point(chamferedCornerWidht - 1, 0),
                new Point(arrowOffset, yOffsetOfArrow)
            };

            int yEndOfCustomizeArrow = bitmapSize.Height - 1;

            // The horizontal offset rounds up; unscaled, (16-5)/2 = 5 plus remainder 1 gives x 6,
            // and y is 15 - (2+2) = 11, so the apex lands on row 13 with the same 2-row margin at
            // the bottom as at the top.
            int xOffsetFromRight = (bitmapSize.Width - chamferedCornerWidht) / 2;
            xOffsetFromRight += (bitmapSize.Width - chamferedCornerWidht) % 2;

            Point cutomizeArrowLocation = new Point(xOffsetFromRight, yEndOfCustomizeArrow - (yOffsetOfArrow + pixelsToCenterArrows));

            GeometryUtilities.OffsetPoints(customizeArrow, ref cutomizeArrowLocation);


            Bitmap image = new Bitmap(bitmapSize.Width, bitmapSize.Height);

            using (Graphics g = Graphics.FromImage(image))
            using (Pen pen = new Pen(fgColor))
            using (Brush brush = new SolidBrush(fgColor))
            {
                // Cleared to transparent, so only the black shapes carry color.
                g.Clear(Color.Transparent); 

                g.DrawPolygon(pen, firstArrow);
                g.FillPolygon(brush, firstArrow);

                g.DrawPolygon(pen, lastArrow);
                g.FillPolygon(brush, lastArrow);

                g.DrawPolygon(pen, customizeArrow);
                g.FillPolygon(brush, customizeArrow);
            }

            return image;
        }

        /// <summary>
        /// Outlines one dark dot from the origin: the full top edge, then, only when half the
        /// extent exceeds 1, a step down and inward, then back to the left edge. With extent 2 and
        /// half 1 it is the triangle (0,0),(1,0),(0,1); with extent 4 and half 2 it is
        /// (0,0),(3,0),(3,2),(1,2),(1,4),(0,3).
        /// </summary>
        private static Point[] GetExplorerBarSplitterDarkDotPoint(Size dotSize, int halfDotExtent)
        {
            List<Point> list = new List<Point>();
            Point basePoint = Point.Empty;

            list.Add(basePoint);

            Point secondPoint = basePoint;
            secondPoint.Offset(dotSize.Width - 1, 0);
            list.Add(secondPoint);

            if (halfDotExtent > 1)
            {
                Point thirdPoint = secondPoint;
                thirdPoint.Offset(0, halfDotExtent);
                list.Add(thirdPoint);

                Point fourthPoint = thirdPoint;
                fourthPoint.Offset(-halfDotExtent, 0);
                list.Add(fourthPoint);

                Point fifthPoint = fourthPoint;
                fifthPoint.Offset(0, halfDotExtent);
                list.Add(fifthPoint);
            }

            Point sixthPoint = basePoint;
            sixthPoint.Offset(0, dotSize.Height - 1);
            list.Add(sixthPoint);

            return list.ToArray();
        }


    }
}
