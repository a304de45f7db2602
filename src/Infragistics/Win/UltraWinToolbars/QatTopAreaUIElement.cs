using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using System.Drawing.Drawing2D;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement hosting the quick access toolbar in the ribbon caption area.
	/// </summary>
	public class QatTopAreaUIElement : UIElement
	{
		#region Infrastructure

		internal QatTopAreaUIElement( RibbonCaptionAreaUIElement parent ) :
			 base( parent )
		{
		}

		private Ribbon Ribbon
		{
			get
			{
				return this.GetContext( typeof( Ribbon ) ) as Ribbon;
			}
		}

        /// <summary>
        /// The rect the QAT border and curves are drawn around. Example with the Office2007 style
        /// and the Orb button on a 100x26 rect at (0,0): the result is (12,2,79,23).
        /// </summary>
        private Rectangle ToolbarAreaRect
        {
            get
            {
                Rectangle rect = this.Rect;

                // The Office2007 style reserves 9 pixels on the right for the right-hand curve
                // drawn outside the toolbar.
                if (this.Ribbon.Style == RibbonStyle.Office2007)
                    rect.Width -= 9;

                // The Orb button overlaps the left side, so 12 pixels (the left curve width) are
                // skipped.
                if (this.Ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                {
                    rect.X += 12;
                    rect.Width -= 12;
                }

                if (this.Ribbon.Style == RibbonStyle.Office2007)
                {
                    rect.Y += 2;
                    rect.Height -= 3;
                }

                return rect;
            }
        }
		#endregion Infrastructure

        #region SettingsFormatting

        /// <summary>
        /// Builds an outline in this order: top edge, left edge, bottom edge, right curves. The
        /// left edge is either the curve cut by the Orb button or a small bevel of about 2 pixels.
        /// </summary>
        internal static GraphicsPath GetBorderPath(Rectangle rect, bool isApplicationMenuVisible)
        {
            // Return a GraphicsPath in the shape of the border curve around the edges of the qat
            GraphicsPath path = new GraphicsPath();

            // Top line
            path.AddLine(new Point(rect.Right, rect.Top), new Point(rect.Left, rect.Top));

            // Left curve
            if (isApplicationMenuVisible)
            {
                path.AddPath(GetLeftCurvePath(rect, true), false);
            }
            else
            {
                path.AddLine(new Point(rect.Left + 1, rect.Top + 1), new Point(rect.Left, rect.Top + 2));
                // The left edge runs from Top+1 to Bottom-3, leaving one-pixel diagonal steps at
                // both corners.
                path.AddLine(new Point(rect.Left, rect.Top + 1), new Point(rect.Left, rect.Bottom - 3));
                path.AddLine(new Point(rect.Left, rect.Bottom - 3), new Point(rect.Left + 1, rect.Bottom - 2));            
            }

            // Bottom line
            path.AddLine(new Point(rect.Left, rect.Bottom-1), new Point(rect.Right, rect.Bottom-1));

            // Right curve
            path.AddPath(GetRightCurvePath(rect, true), false);

            return path;
        }

        /// <summary>
        /// The fill region for the QAT. Left corners are either extended with the Orb curve or have
        /// pixels clipped off. The right-side curve piece is always added.
        /// </summary>
        internal static Region GetCurvedRegion(Rectangle rect, bool isApplicationMenuVisible)
        {
            Region region = new Region(rect);

            // Create a path around the top curves that will be XOR'd with the QAT region so that
            // its corners are cut out

            if (isApplicationMenuVisible)
            {
                GraphicsPath leftCurve = QatTopAreaUIElement.GetLeftCurvePath(rect, false);
                // The Orb curve lies left of rect, outside it, so it is added by union rather than
                // cut away.
                region.Union(leftCurve);
                leftCurve.Dispose();
            }
            else
            {
                // Xor on pixels inside the rect removes them, giving 3 clipped pixels at each left
                // corner to match the bevel in the border path.
                region.Xor(new Rectangle(new Point(rect.Left, rect.Top), new Size(2, 1)));
                region.Xor(new Rectangle(new Point(rect.Left, rect.Top + 1), new Size(1, 1)));

                region.Xor(new Rectangle(new Point(rect.Left, rect.Bottom - 1), new Size(2, 1)));
                region.Xor(new Rectangle(new Point(rect.Left, rect.Bottom - 2), new Size(1, 1)));
            }

            GraphicsPath rightCurve = QatTopAreaUIElement.GetRightCurvePath(rect, false);
            
            region.Union(rightCurve);
            rightCurve.Dispose();

            return region;
        }

        /// <summary>
        /// The curve is sampled on a circle of radius 25 whose centre sits 25 pixels left of
        /// rect.Left and 21 below rect.Top. It spans the 12 columns just left of the rect.
        /// </summary>
        private static GraphicsPath GetLeftCurvePath(Rectangle rect, bool isBorderPath)
        {

            int width = 12; // Width of the curve
            int height = 21; // Distance from the bottom edge to the center of the curve
            int effectiveRadius = 25; // Width of the curvature of the curve


            double sqrRadius = Math.Pow(effectiveRadius, 2);

            Point center = new Point(rect.Left - effectiveRadius, rect.Top + height);


            Point[] points = new Point[width];
            byte[] types = new byte[width];

            // Example: with rect.Left = 100, x runs from 89 to 100, one point per column.
            int minX = 1 + rect.Left - width;
            int x;
            int y;

            for (int i = 0; i < points.Length; i++)
            {
                if (i == 0)
                    x = minX;
                else
                    x = 1 + points[i - 1].X;

                // This stays real while |x - center.X| <= 25, which holds across the 12 columns
                // because x - center.X ranges over 14..25. The int cast truncates toward the
                // centre.
                y = center.Y - ((int)Math.Sqrt(sqrRadius - Math.Pow(x - center.X, 2)));
                // Points above the rect top are clamped onto the top line.
                if (y < rect.Top) y = rect.Top;

                points[i] = new Point(x, y);
                types[i] = (byte)(i == 0 ? 0 : 1);
            }

            // The filled region gets extra points so that the jagged edges of the curve leave no gaps.
            // The border path is drawn with a pen, where those points would show as an extra strip.
            if (isBorderPath == false)
            {
                List<Point> newPoints = new List<Point>();
                for (int i = 0; i < points.Length; i++)
                {
                    newPoints.Add(points[i]);

                    if (i != points.Length - 1)
                    {
                        int yDiff = points[i + 1].Y - points[i].Y;
                        if (yDiff > 1)
                        {
                            // Vertical filler points are added within the same column. A step of 2
                            // to 4 pixels gets one filler point, and a larger step gets yDiff/2 -
                            // 1 filler points.
                            int numberOfPoints = yDiff <= 4 ? 2 : yDiff / 2;
                            for (int j = 1; j < numberOfPoints; j++)
                                newPoints.Add(new Point(points[i].X, points[i].Y + j));
                        }
                    }
                }

                byte[] newTypes = new byte[newPoints.Count];
                // Path point type 0 starts a figure and type 1 is a line, so the whole curve is
                // one polyline.
                newTypes[0] = 0;
                for (int i = 1; i < newTypes.Length; i++)
                    newTypes[i] = 1;

                points = newPoints.ToArray();
                types = newTypes;
            }

            // Begins with a segment from rect.Left leftwards along the top, then the curve is
            // connected to it.
            GraphicsPath startPieceOfPath = new GraphicsPath(
                new Point[]
                    {
                        new Point(rect.Left, rect.Top),
                        new Point(rect.Left - width, rect.Top)
                    },
                new byte[] { 0, 1 });

            startPieceOfPath.AddPath(new GraphicsPath(points, types), true);

            return startPieceOfPath;
        }

        /// <summary>
        /// Builds two mirrored quarter-circle pieces of radius 8 to the right of rect.Right: one
        /// going down from the top and one going up toward the bottom. Between them is the edge
        /// beside the tab area.
        /// </summary>
        private static GraphicsPath GetRightCurvePath(Rectangle rect, bool isBorderPath)
        {
            int height = 8; // Distance from the top edge to the center of the curve
            double sqrRadius = Math.Pow(height, 2);
            Point center = new Point(rect.Right, rect.Top + height);
            
            // There are height + 1 points, one per pixel column from rect.Right to rect.Right + 8.
            Point[] points = new Point[height + 1];
            Point[] pointsM = new Point[height + 1];
            byte[] types = new byte[height + 1];

            points[0] = new Point(rect.Right, rect.Top);
            types[0] = 0;

            for (int i = 1; i < points.Length; i++)
            {
                int x = 1 + points[i - 1].X;
                double test = Math.Pow(x - center.X, 2);
                int y;

                // Past the circle's extent, x is pinned at Right + 8 and y steps down by one pixel
                // per point.
                if (test > sqrRadius)
                {
                    x = (rect.Right + height);
                    y = 1 + points[i - 1].Y;
                }
                else
                {
                    // Example at x = Right + 1: y = round(Top + 8 - sqrt(64 - 1)) = Top + 0.
                    y = (int)Math.Round(center.Y - Math.Sqrt(sqrRadius - Math.Pow(x - center.X, 2)));    
                }
                
                points[i] = new Point(x, y);
                types[i] = 1;
            }

            for (int i = points.Length - 1; i >= 0; i--)
            {
                // Mirrors each point vertically about the rect. Its distance below Top becomes the
                // same distance above Bottom, in reverse order, so pointsM runs from the inner end
                // outward.
                int x = points[i].Y - rect.Top;
                // If we are drawing the border path, we need an extra offset since the bottom of the border is one pixel lower
                // than the bottom of the filled path of the region.
                if (isBorderPath)
                    x++;

                pointsM[points.Length - (1 + i)] = new Point(points[i].X, rect.Bottom - x);
            }

            // We have to move all but the first and last points of the filled path one pixel to the right
            // so it cuts off a segment of the diagonal line in the bottom right corner. Otherwise, we will
            // see the jagged lines that we wanted to fix.
            if (!isBorderPath)
            {
                for (int i = 1; i < points.Length - 1; i++)
                    points[i].X++;
            }

            GraphicsPath path = new GraphicsPath(points, types);

            if (isBorderPath)
            {
                // For the border path, we just have to add a line from the last point of the curve (which is the top right corner)
                // to the first point of the other curve and then add the second curve. This line is the section of the QAT
                // border above the Ribbon tab area.
                path.AddLine(points[points.Length - 1], new Point(pointsM[0].X, pointsM[0].Y - 1));
                // The mirrored curve is added unconnected because a line to its start was added
                // explicitly just above.
                path.AddPath(new GraphicsPath(pointsM, types), false);
            }
            else
            {
                // For the filled path, we add the second curve to the path and then have to fill in an extra rectangle between the
                // curves that fills the top-left corner of the Ribbon tab area since it is right below where the curves exist in the QAT.
                path.AddPath(new GraphicsPath(pointsM, types), true);
                // A one-pixel-wide column at Right + 8 spanning from just above the end of the top
                // curve to past the start of the bottom curve. It closes the gap between the two
                // pieces.
                Rectangle bottomToFillRect = new Rectangle(new Point(rect.Right + height, points[points.Length - 1].Y - 1), new Size(1, 2 + pointsM[0].Y - points[points.Length - 1].Y));
                path.AddRectangle(bottomToFillRect);
            }

            return path;
        }
        #endregion //SettingsFormatting

        #region Overrides

		#region ClipSelf

		/// <summary>
		/// Determines if clipping should be performed for this element. Default is false.
		/// </summary>
		protected override bool ClipSelf
		{
			get			
			{
                // This dereferences Ribbon without a null check, unlike the other overrides, so it
                // relies on a ribbon being in context.
                RibbonStyle style = this.Ribbon.Style;

                switch (style)
                {
                    case RibbonStyle.Scenic:
                    case RibbonStyle.Office2010:
                    case RibbonStyle.Office2013:
                        return false;
                    default:
                        // Other styles clip only when a toolbar child exists, which limits
                        // painting to the curved Region.
                        return this.ChildElements.Count > 0;
                }
			}
		}
		#endregion ClipSelf
        #region Appearance

        #region DrawBackColor
        /// <summary>
        /// Draws the background color of the element
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            Ribbon ribbon = this.Ribbon;

            if (ribbon != null)
            {
                RibbonStyle style = ribbon.Style;

                switch (style)
                {
                    case RibbonStyle.Scenic:
                    case RibbonStyle.Office2010:
                    case RibbonStyle.Office2013:
                        base.DrawBackColor(ref drawParams);
                        return;
                }
            }

            Rectangle rect = this.RectInsideBorders;
            // The background is widened 11 pixels to the left and 9 to the right so the fill
            // covers the curve areas outside the inside-borders rect.
            Rectangle test = new Rectangle(new Point(rect.X - 12 + 1, rect.Y), new Size(rect.Width + 12 + 9, rect.Height));

            drawParams.DrawBackColor(ref drawParams.AppearanceData, test, drawParams.InvalidRect, drawParams.Element.Enabled);
        }
        #endregion DrawBackColor

        #region DrawBorders

        /// <summary>
        /// Draws the borders of the element.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            Ribbon ribbon = this.Ribbon;
            if (ribbon != null)
            {
                // Office2013 is in this list as in the DrawBackColor override, so it uses the
                // base border.
                if (ribbon.Style == RibbonStyle.Scenic ||
                    ribbon.Style == RibbonStyle.Office2010 ||
                    ribbon.Style == RibbonStyle.Office2013)
                {
                    base.DrawBorders(ref drawParams);
                    return;
                }
            }

            Rectangle toolbarRect = this.ToolbarAreaRect;

            // Draw the line on the bottom that the tabs sit on top of
            Point leftEndPoint = new Point(this.Rect.Left, toolbarRect.Bottom - 1);
            Point rightEndPoint = new Point(toolbarRect.Right + 2, toolbarRect.Bottom - 1);


            // Border color
            Pen borderPen = drawParams.GetPen(DrawCache.PenType.Solid, drawParams.AppearanceData.BorderColor);
            Pen borderPen2 = drawParams.GetPen(DrawCache.PenType.Solid2, drawParams.AppearanceData.BorderColor2);
            FileMenuButtonStyle fileMenuStyle = ribbon.FileMenuButtonStyleResolved;
            // The left curve is used only when the file menu button is an Orb.
            GraphicsPath path = GetBorderPath(toolbarRect, ribbon != null && fileMenuStyle == FileMenuButtonStyle.Orb);

            // We want the curves of the border to be drawn anti-aliased, so enable anti-aliasing before drawing these curves.
            SmoothingMode originalMode = drawParams.Graphics.SmoothingMode;
            // Anti-aliasing stays on through the glow lines and is restored on both exits.
            drawParams.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            drawParams.Graphics.DrawPath(borderPen, path);

            drawParams.Graphics.DrawLine(borderPen2, leftEndPoint, rightEndPoint);

            // If winforms or in another not themed environment, stop here
            if ((ribbon != null &&
                ribbon.ToolbarsManager != null &&
                ribbon.ToolbarsManager.StyleResolved != ToolbarStyle.Office2007) ||
                ribbon.IsOnGlassArea || 
                Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver ||
                Utilities.IsHighContrast)
            {
                drawParams.Graphics.SmoothingMode = originalMode;
                return;
            }

            // Outer Glow
            int glowWidth = 4;
            // An inactive caption lowers the glow alpha by 50. Example: Blue outer goes from 150
            // to 100.
            int shadowReduction = ribbon.DrawCaptionAsActive ? 0 : 50;

            // Define the colors for the glow
            Color outer = Color.Transparent;
            Color inner = Color.Transparent;
            switch (Office2007ColorTable.ColorSchemeResolved)
            {
                case Office2007ColorScheme.Blue:
                    outer = Color.FromArgb(150 - shadowReduction, Color.White);
                    inner = Color.FromArgb(75 - shadowReduction, Color.White);
                    break;
                case Office2007ColorScheme.Black:
                    outer = Color.FromArgb(225 - shadowReduction, drawParams.AppearanceData.BorderColor);
                    inner = Color.FromArgb(125 - shadowReduction, drawParams.AppearanceData.BorderColor);
                    break;
            }

            // The Orb curve pushes the glow start 12 pixels left, otherwise 2.
            int offset = fileMenuStyle != FileMenuButtonStyle.Orb ? 2 : 12;

            Rectangle rectInside = this.RectInsideBorders;
            
            // The top glow sits one pixel above the inside rect, and the inner glow line one pixel
            // above that.
            Point topLeftPoint = new Point(rectInside.Left - offset - 1, rectInside.Y - 1);
            Point topRightPoint = new Point(rectInside.Right + 4, topLeftPoint.Y);

            // The first and last 4 pixels (glowWidth) are drawn separately with gradients that
            // fade to transparent toward the ends.
            Point topLeftStart = new Point(topLeftPoint.X + glowWidth, topLeftPoint.Y);
            Point topRightEnd = new Point(topRightPoint.X - (1 + glowWidth), topRightPoint.Y);

            Point topLeftOuterPoint = new Point(topLeftPoint.X, topLeftPoint.Y - 1);
            Point topRightOuterpoint = new Point(topRightPoint.X, topRightPoint.Y - 1);
            Point topLeftInnerPoint = new Point(topLeftStart.X, topLeftStart.Y - 1);
            Point topRightInnerPoint = new Point(topRightEnd.X, topRightEnd.Y - 1);

            // Repeat the same thing from above for the bottom of the QAT
            Point bottomLeftPoint = new Point(rectInside.X - 2, rectInside.Bottom);
            Point bottomLeftStart = new Point(bottomLeftPoint.X + glowWidth, bottomLeftPoint.Y);
            Point bottomRightPoint = new Point(rectInside.Right + 4, rectInside.Bottom);
            Point bottomRightEnd = new Point(bottomRightPoint.X - (1 + glowWidth), bottomRightPoint.Y);


            // Draw small outer glow
            using (Pen glow = new Pen(outer))
            {
                drawParams.Graphics.DrawLine(glow, topLeftStart, topRightEnd);
                drawParams.Graphics.DrawLine(glow, bottomLeftStart, bottomRightEnd);
            }

            // Left to right
            using (LinearGradientBrush gb = new LinearGradientBrush(topLeftStart, topLeftPoint, outer, Color.Transparent))
            using (Pen p = new Pen(gb))
            {
                drawParams.Graphics.DrawLine(p, topLeftPoint, topLeftStart);
            }
            using (LinearGradientBrush gb = new LinearGradientBrush(topRightEnd, topRightPoint, outer, Color.Transparent))
            using (Pen p = new Pen(gb))
            {
                drawParams.Graphics.DrawLine(p, topRightEnd, topRightPoint);
            }
                
            // Inner glow
            using (Pen p = new Pen(inner))
            {
                drawParams.Graphics.DrawLine(p, topLeftInnerPoint, topRightInnerPoint);
            }

            // Left to right
            using (LinearGradientBrush gb = new LinearGradientBrush(topLeftInnerPoint, topLeftOuterPoint, inner, Color.Transparent))
            using (Pen p = new Pen(gb))
            {
                drawParams.Graphics.DrawLine(p, topLeftOuterPoint, topLeftInnerPoint);
            }
            using (LinearGradientBrush gb = new LinearGradientBrush(topRightInnerPoint, topRightOuterpoint, inner, Color.Transparent))
            using (Pen p = new Pen(gb))
            {
                drawParams.Graphics.DrawLine(p, topRightInnerPoint, topRightOuterpoint);
            }


            // Outer glow
            using (LinearGradientBrush gb = new LinearGradientBrush(bottomLeftStart, bottomLeftPoint, outer, Color.Transparent))
            using (Pen p = new Pen(gb))
            {
                drawParams.Graphics.DrawLine(p, bottomLeftPoint, bottomLeftStart);
            }
            using (LinearGradientBrush gb = new LinearGradientBrush(bottomRightEnd, bottomRightPoint, outer, Color.Transparent))
            using (Pen p = new Pen(gb))
            {
                drawParams.Graphics.DrawLine(p, bottomRightEnd, bottomRightPoint);
            }


            // Restore the smoothing mode
            drawParams.Graphics.SmoothingMode = originalMode;
        }
        #endregion DrawBorders

        #region DrawForeground

        /// <summary>
        /// Draws the foreground of the element.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            Ribbon ribbon = this.Ribbon;
            if (ribbon != null)
            {
                if (ribbon.Style == RibbonStyle.Scenic || ribbon.Style == RibbonStyle.Office2010)
                {
                    if (!Utilities.IsHighContrast)
                    {
                        using (GraphicsPath circlePath = new GraphicsPath())
                        {
                            circlePath.StartFigure();

                            Rectangle rect = this.Rect;
                            // Each end cap is a semicircle whose diameter is the rect height. The
                            // straight middle is the remaining width. If the width is less than
                            // the height, extraWidth is negative.
                            int shortChunkLength = rect.Height / 2;
                            int extraWidth = rect.Width - (shortChunkLength * 2);

                            circlePath.AddLine(rect.X + shortChunkLength, rect.Y, rect.X + shortChunkLength + extraWidth, rect.Y);
                            circlePath.AddArc(rect.X + extraWidth, rect.Y, shortChunkLength * 2, rect.Height - 1, -90, 180);
                            circlePath.AddLine(rect.X + shortChunkLength + extraWidth, rect.Y + rect.Height, rect.X + shortChunkLength, rect.Y + rect.Height);
                            circlePath.AddArc(rect.X, rect.Y, shortChunkLength * 2, rect.Height - 1, 90, 180);

                            circlePath.CloseFigure();

                            using (PathGradientBrush shinyBrush = new PathGradientBrush(circlePath))
                            {
                                shinyBrush.CenterColor = Color.FromArgb(64, Color.White);
                                // Focus scales make the centre colour cover 90% of the width and
                                // 30% of the height before fading to transparent at the edge.
                                shinyBrush.FocusScales = new PointF(0.9F, 0.3F);
                                shinyBrush.SurroundColors = new Color[] { Color.Transparent };
                                drawParams.Graphics.FillRectangle(shinyBrush, rect);
                            }
                        }
                    }
                }
            }

            base.DrawForeground(ref drawParams);
        }
 
        #endregion DrawForeground

        #region InitAppearance

        /// <summary>
        /// Used to initialize the appearance.
        /// </summary>
        /// <param name="appearance">The appearance data to initialize</param>
        /// <param name="requestedProps">The properties that should be resolved</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            Ribbon ribbon = this.Ribbon;

            if (ribbon != null)
            {
                ribbon.ResolveQatTopAreaAppearance(ref appearance, ref requestedProps);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion InitAppearance

        #endregion Appearance

        #region Non-Client Area Hit Testing
        /// <summary>
        /// Overridden. Returns a hit test code that indicates
        /// which type of part of the non-client area <paramref name="point"/> 
        /// is on.
        /// </summary>
        /// <param name="point">Point for which hit test code is to be returned</param>
        /// <returns>An enumerated integer value indicating the type of 
        /// UIElement the passed in point is over</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int GetNonClientHitTestCode(Point point)
        {
            // 0x01 is the Win32 HTCLIENT hit-test code, so the area counts as client space and is
            // not treated as caption for dragging.
            return 0x01;
        }

        #endregion

        #region PositionChildElements

        /// <summary>
        /// Positions the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
			// The existing toolbar element is reused across layouts, as in the bottom area.
			ToolbarUIElement existingToolbarElement = UIElement.ExtractExistingElement(this.childElementsCollection, typeof(ToolbarUIElement), true) as ToolbarUIElement;

			this.ChildElements.Clear();

            Ribbon ribbon = this.Ribbon;
            if ( ribbon != null && ribbon.RibbonContainer != null )
			{
				if (existingToolbarElement == null)
					existingToolbarElement = new ToolbarUIElement(this, ribbon.QuickAccessToolbar, ribbon.RibbonContainer);
				else
					existingToolbarElement.InitializeElement( ribbon.QuickAccessToolbar );

                // The width is adjusted before the rect is assigned so the toolbar gets the final
                // size.
                ribbon.Metrics.AdjustQatWidthIfNecessary();

                existingToolbarElement.Rect = this.RectInsideBorders;
                this.ChildElements.Add(existingToolbarElement);
			}
    
		}
        #endregion PositionChildElements
        
        #region Region
        /// <summary>
        /// Get the region around the elements.
        /// </summary>
        public override Region Region
        {
            get
            {
                // A null Region means the element paints its plain rectangle. Only the
                // Office2007-like path builds a shaped region.
                RibbonStyle style = this.Ribbon.Style;

                if (style == RibbonStyle.Scenic)
                    return null;


                if (style == RibbonStyle.Office2010)
                    return null;

                if (style == RibbonStyle.Office2013)
                    return null;

                // We need to return the layout-curved region with extra parts curved
                Region curvedRegion = QatTopAreaUIElement.GetCurvedRegion(this.ToolbarAreaRect, this.Ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb);


                Rectangle rectInside = this.RectInsideBorders;
                // Adds a 2-pixel strip above the area, from 13 left of the inside rect to 4 right
                // of it, so the top glow lines fall inside the region.
                Rectangle customizingBorder = new Rectangle(
                    new Point(rectInside.Left - 12 - 1, rectInside.Y - 2), new Size(rectInside.Width + 12 + 2 + 3, 2));

                // Adds a one-pixel row below, so the bottom glow lines are not clipped.
                Rectangle bottomTest = new Rectangle(new Point(rectInside.Left - 2, rectInside.Bottom), new Size(rectInside.Width + 2 + 5, 1));

                curvedRegion.Union(customizingBorder);
                curvedRegion.Union(bottomTest);

                return curvedRegion;
            }
        }

        #endregion

        #region .NET Update Methods

        #region RectInsideBorders

        /// <summary>
        /// Returns the rectangle inside borders.
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                // The Orb adjustment is applied before the Office2007 one. Example with both on a
                // 100x26 rect at (0,0): (14,2,77,23).
                Rectangle insideRect = this.Rect;

                if (this.Ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                {
                    insideRect.X += 12;
                    insideRect.Width -= 12;
                }

                if (this.Ribbon.Style == RibbonStyle.Office2007)
                {
                    insideRect.X += 2;
                    insideRect.Width -= 11;
                    insideRect.Y += 2;
                    insideRect.Height -= 3;
                }

                return insideRect;
            }
        }
        #endregion RectInsideBorders

        #region UIRole
        /// <summary>
        /// Returns the ui role to be used for styling. By default from the element <see cref="UIElement.Control"/>
        /// is returned. Derived classes should override this and base the value for the role based on
        /// the element's type.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                Ribbon r = this.Ribbon;

                if (null == r)
                    return null;

                return StyleUtils.GetRole(r.ToolbarsManager, StyleUtils.Role.QuickAccessToolbarTop);
            }
        } 
        #endregion //UIRole

        #endregion .NET Update Methods

        #endregion Overrides
    }
}
