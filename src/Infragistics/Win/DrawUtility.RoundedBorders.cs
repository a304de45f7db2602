/*
 * Builds clip regions and draws borders for the rounded element styles, fills radial glow
 * gradients, mixes RGB colors, and answers yes/no questions about button and border style enums.
 * CreateBorderRegion maps each rounded style to one of three region builders: single-pixel corner
 * cuts, an etched double outline, or ellipse corners of a fixed radius. Any other style gets a
 * plain rectangular region. The ribbon border methods are chains of overloads: state-based
 * overloads pick colors from button state flags, let non-empty appearance colors override them,
 * build pens, and pass them down to the pen-based overload. DrawGlowGradient finds a circle
 * through three edge points with GetCircleCenter and fills with a path gradient brush. ScreenDpi
 * measures once and caches the result in the shared screenDpi field.
 */
#region Using directives
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
#endregion // Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// Provides graphics related utility methods
	/// </summary>
	/// <remarks>The methods of this class can be used to draw and create
	/// regions to draw in various border styles</remarks>
    public partial class DrawUtility
    {
        #region Public Methods

        #region DrawRoundedBorder

        /// <summary>
        /// True when either the Themed or the ThemedWithGlow bit is set, so a value carrying both
        /// bits, or extra unrelated bits, still counts as themed.
        /// </summary>
        internal static bool UseThemedTextRendering(GdiDrawStringFlags flags)
        {
            return
                0 != (flags & GdiDrawStringFlags.Themed) ||
                0 != (flags & GdiDrawStringFlags.ThemedWithGlow);
        }

        /// <summary>
        /// Draws each qualifying edge as a straight line shortened by the corner radius, then
        /// finishes every corner with either an anti-aliased quarter arc or two short segments that
        /// square it off. The caller's smoothing mode is restored before returning.
        /// </summary>
        private static void DrawRoundedBorderHelper(
            IDrawCache drawCache,
            Graphics gr,
            Border3DSide sides,
            Corners roundedCorners,
            Pen pen,
            DrawCache.PenType penType,
            Rectangle rect,
            Rectangle invalidRect,
            int radius)
        {
            // A negative radius becomes zero, which skips the corner block below, so only the four
            // full-length edges are drawn.
            if (radius < 0) radius = 0;

            int halfWidth = rect.Width / 2;
            int halfHeight = rect.Height / 2;
            // The radius is capped at half the smaller side so arcs from opposite corners cannot
            // overlap; e.g. a 20x9 rect with radius 6 gives halfMin = min(10, 4) = 4, so maxRadius
            // = 4.
            int halfMin = Math.Min(halfWidth, halfHeight);

            int maxRadius = radius;
            if (radius > halfMin)
                maxRadius = halfMin;

            Rectangle newRect = rect;

            // A thick pen moves the left and top edges in by one pixel while right and bottom stay
            // put, so the rectangle loses one pixel in each dimension.
            if (penType == DrawCache.PenType.Thick)
            {
                newRect = Rectangle.FromLTRB(rect.Left + 1, rect.Top + 1, rect.Right, rect.Bottom);
            }			

            // Line coordinates at Right or Bottom would paint one pixel outside the rectangle, so
            // both sizes drop by one; a rect at X=0 with Width=10 gives newRect.Right = 9, the
            // last column inside it.
            newRect.Width = newRect.Width - 1;
            newRect.Height = newRect.Height - 1;

            // A side counts only when it is requested in sides and the invalid area reaches it,
            // with one pixel of slack on right and bottom. The corner code reuses these flags, so
            // an arc appears only when both of its adjacent sides qualify.
            bool left = invalidRect.Left <= newRect.Left && (sides & Border3DSide.Left) != 0;
            bool top = invalidRect.Top <= newRect.Top && (sides & Border3DSide.Top) != 0;
            bool right = invalidRect.Right >= newRect.Right - 1 && (sides & Border3DSide.Right) != 0;
            bool bottom = invalidRect.Bottom >= newRect.Bottom - 1 && (sides & Border3DSide.Bottom) != 0;

            // Each edge runs between the two radius offsets; with maxRadius 0 it spans the full
            // side and already meets its neighbours.
            if (left)
                gr.DrawLine(pen, newRect.Left, newRect.Bottom - maxRadius, newRect.Left, newRect.Top + maxRadius);
            if (top)
                gr.DrawLine(pen, newRect.Left + maxRadius, newRect.Top, newRect.Right - maxRadius, newRect.Top);
            if (right)
                gr.DrawLine(pen, newRect.Right, newRect.Top + maxRadius, newRect.Right, newRect.Bottom - maxRadius);
            if (bottom)
                gr.DrawLine(pen, newRect.Left + maxRadius, newRect.Bottom, newRect.Right - maxRadius, newRect.Bottom);

            if (maxRadius > 0)
            {
                int diam = 2 * maxRadius;
                // The current mode is saved so that every exit from this block hands the Graphics
                // back unchanged, while the arcs are drawn anti-aliased.
                SmoothingMode oldMode = gr.SmoothingMode;

                gr.SmoothingMode = SmoothingMode.AntiAlias;

                // adjThick is 1 for thick pens. It shrinks the top-left arc box, shifts the other
                // arc boxes up and left, and extends square-corner segments by one pixel so they
                // meet the neighbouring edge.
                int adjThick = penType == DrawCache.PenType.Thick ? 1 : 0;

                // The top-left arc sweeps from 180 to 270 degrees inside a diam-sized box at the
                // corner. With maxRadius 3 and a thin pen the box is (Left, Top, 6, 6), joining
                // the left edge line that ends at Top+3 and the top edge line that starts at
                // Left+3.
                if (left && top && 0 != (roundedCorners & Corners.TopLeft))
                    gr.DrawArc(pen, newRect.Left, newRect.Top, diam - adjThick, diam - adjThick, 180, 90);
                else
                {
                    // Square-corner segments for thick pens use the caller's original smoothing
                    // mode, and anti-aliasing is switched back on afterwards for the next arc.
                    if (adjThick > 0)
                        gr.SmoothingMode = oldMode;

                    // These two segments fill the gap between the corner and the point where the
                    // shortened edges begin, giving a square corner; the top segment starts
                    // adjThick further left so thick strokes close.
                    if (left)
                        gr.DrawLine(pen, new Point(newRect.Left, newRect.Top), new Point(newRect.Left, newRect.Top + maxRadius));

                    if (top)
                        gr.DrawLine(pen, new Point(newRect.Left - adjThick, newRect.Top), new Point(newRect.Left + maxRadius, newRect.Top));

                    if (adjThick > 0)
                        gr.SmoothingMode = SmoothingMode.AntiAlias;
                }

                // The bottom-right arc sweeps from 0 to 90 degrees; for a thin pen with Right=9
                // and diam=6 the box starts at X=3 and ends exactly on column 9.
                if (bottom && right && 0 != (roundedCorners & Corners.BottomRight))
                    gr.DrawArc(pen, newRect.Right - diam - adjThick, newRect.Bottom - diam - adjThick, diam, diam, 0, 90);
                else
                {
                    if (adjThick > 0)
                        gr.SmoothingMode = oldMode;

                    // Square bottom-right segments run adjThick past Right and Bottom so a thick
                    // stroke reaches the corner pixel.
                    if (right)
                        gr.DrawLine(pen, new Point(newRect.Right, newRect.Bottom - maxRadius), new Point(newRect.Right, newRect.Bottom + adjThick));

                    if (bottom)
                        gr.DrawLine(pen, new Point(newRect.Right - maxRadius, newRect.Bottom), new Point(newRect.Right + adjThick, newRect.Bottom));

                    if (adjThick > 0)
                        gr.SmoothingMode = SmoothingMode.AntiAlias;
                }

                // The top-right arc sweeps from 270 to 360 degrees, placed like the bottom-right
                // one horizontally but anchored at Top.
                if (top && right && 0 != (roundedCorners & Corners.TopRight))
                    gr.DrawArc(pen, newRect.Right - diam - adjThick, newRect.Top, diam, diam, 270, 90);
                else
                {
                    if (adjThick > 0)
                        gr.SmoothingMode = oldMode;

                    if (right)
                        gr.DrawLine(pen, new Point(newRect.Right, newRect.Top), new Point(newRect.Right, newRect.Top + maxRadius));

                    if (top)
                        gr.DrawLine(pen, new Point(newRect.Right - maxRadius, newRect.Top), new Point(newRect.Right + adjThick, newRect.Top));

                    if (adjThick > 0)
                        gr.SmoothingMode = SmoothingMode.AntiAlias;
                }

                // The bottom-left arc sweeps from 90 to 180 degrees. Its else branch does not turn
                // anti-aliasing back on because the mode is restored right after.
                if (bottom && left && 0 != (roundedCorners & Corners.BottomLeft))
                    gr.DrawArc(pen, newRect.Left, newRect.Bottom - diam - adjThick, diam, diam, 90, 90);
                else
                {
                    if (adjThick > 0)
                        gr.SmoothingMode = oldMode;

                    if (left)
                        gr.DrawLine(pen, new Point(newRect.Left, newRect.Bottom - maxRadius), new Point(newRect.Left, newRect.Bottom + adjThick));

                    if (bottom)
                        gr.DrawLine(pen, new Point(newRect.Left - adjThick, newRect.Bottom), new Point(newRect.Left + maxRadius, newRect.Bottom));
                }

                // Restores the caller's smoothing mode; this is needed because the arcs switched
                // it to AntiAlias.
                gr.SmoothingMode = oldMode;
            }
        }

        #endregion DrawRoundedBorder

        #region CreateBorderRegion

        /// <summary>
        /// Creates a region based on a rectangle and border style
        /// </summary>
        /// <param name="borderRect">Base rectangle for the border region</param>
        /// <param name="borderStyle">Border style influencing the size/shape</param>
        public static Region CreateBorderRegion(Rectangle borderRect, UIElementBorderStyle borderStyle)
        {
            // Rounds every corner by passing Corners.All.
            return CreateBorderRegion(borderRect, borderStyle, Corners.All);
        }

        /// <summary>
        /// Creates a region based on a rectangle and border style
        /// </summary>
        /// <param name="borderRect">Base rectangle for the border region</param>
        /// <param name="borderStyle">Border style influencing the size/shape</param>
        /// <param name="roundedCorners">Corners to render roun</param>
        public static Region CreateBorderRegion(
            Rectangle borderRect, UIElementBorderStyle borderStyle, Corners roundedCorners)
        {
            // Rounded uses radius 3, Rounded3 radius 4 and Rounded1 radius 2. RoundedSmallEtched
            // ignores roundedCorners. Default and any unlisted style fall through to a plain
            // rectangular region. Every path returns a new Region, and the caller is responsible
            // for disposing it.
            switch (borderStyle)
            {
                case UIElementBorderStyle.RoundedSmall:
                    return CreateRoundedSmallRegion(borderRect, roundedCorners);

                case UIElementBorderStyle.RoundedSmallEtched:
                    return CreateRoundedSmallEtchedRegion(borderRect);

                case UIElementBorderStyle.Rounded:
                    return CreateRoundedRegion(borderRect, 3, roundedCorners);

                case UIElementBorderStyle.Rounded3:
                    return CreateRoundedRegion(borderRect, 4, roundedCorners);

                case UIElementBorderStyle.Rounded1:
                    return CreateRoundedRegion(borderRect, 2, roundedCorners);

                case UIElementBorderStyle.Default:
                default:
                    break;
            }

            return new Region(borderRect);
        }

        /// <summary>
        /// Indicates if the specified border style must use the different drawing / border region creation methods (the 'Rounded' and 'RoundedEtched' styles).
        /// </summary>
        /// <param name="borderStyle"></param>
        /// <returns></returns>
        public static bool IsRoundedBorderStyle(UIElementBorderStyle borderStyle)
        {
            // Lists the same five styles that CreateBorderRegion handles specially; the two
            // switches must stay in step, or a style would be flagged as rounded but still get a
            // rectangular region.
            switch (borderStyle)
            {
                case UIElementBorderStyle.RoundedSmall:
                case UIElementBorderStyle.RoundedSmallEtched:
                case UIElementBorderStyle.Rounded:
                case UIElementBorderStyle.Rounded3:
                case UIElementBorderStyle.Rounded1:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a GDI+ Region that represents a rounded rectangle
        /// </summary>
        /// <param name="rect">Source rectangle of the rounded region</param>
        /// <param name="radius">Radius of the rounded corner</param>
        public static Region CreateRoundedRegion(Rectangle rect, int radius)
        {
            // Rounds every corner by passing Corners.All.
            return CreateRoundedRegion(rect, radius, Corners.All);
        }

        /// <summary>
        /// Returns a GDI+ Region that represents a rounded rectangle
        /// </summary>
        /// <param name="rect">Source rectangle of the rounded region</param>
        /// <param name="radius">Radius of the rounded corner</param>
        /// <param name="roundedCorners">Corners to be rounded</param>
        public static Region CreateRoundedRegion(Rectangle rect, int radius, Corners roundedCorners)
        {
            // Starts from a cross shape: the rect narrowed by radius on the left and right,
            // unioned with the rect shortened by radius at the top and bottom. This leaves a
            // radius-by-radius notch at each corner, which the paths below fill. For example, rect
            // (0,0,20,10) with radius 3 gives (3,0,14,10) ∪ (0,3,20,4).
            Rectangle tmpRect = rect;

            // Inflate with a negative amount shrinks both sides, so Inflate(-3, 0) on width 20
            // moves X by +3 and leaves width 14.
            tmpRect.Inflate(-radius, 0);
            Region region = new Region(tmpRect);

            tmpRect = rect;
            tmpRect.Inflate(0, -radius);
            region.Union(tmpRect);

            int diameter = radius * 2;
            Size sizeCorner = new Size(diameter, diameter);

            bool topLeft = 0 != (roundedCorners & Corners.TopLeft);
            bool bottomLeft = 0 != (roundedCorners & Corners.BottomLeft);
            bool topRight = 0 != (roundedCorners & Corners.TopRight);
            bool bottomRight = 0 != (roundedCorners & Corners.BottomRight);

            // Dispose of the paths as soon as they are no longer needed.
            using (GraphicsPath corner1 = new GraphicsPath())
            {

                // A rounded corner adds an ellipse of diameter 2*radius whose quarter fills the
                // notch with a curve. A square corner adds a radius-sized square that covers the
                // notch exactly.
                if (topLeft)
                    corner1.AddEllipse(new Rectangle(rect.Location, sizeCorner));
                else
                {
                    Rectangle cR = new Rectangle(rect.Left, rect.Top, radius, radius);
                    corner1.AddRectangle(cR);
                }
                region.Union(corner1);
            }

            using (GraphicsPath corner2 = new GraphicsPath())
            {
                // The top-right ellipse box ends at Right - 1 (X = Right - diameter - 1), while
                // the square fallback at Right - radius reaches Right.
                if (topRight)
                    corner2.AddEllipse(new Rectangle(new Point(rect.Right - diameter - 1, rect.Y), sizeCorner));
                else
                {
                    Rectangle cR = new Rectangle(rect.Right - radius, rect.Top, radius, radius);
                    corner2.AddRectangle(cR);
                }
                region.Union(corner2);
            }

            using (GraphicsPath corner3 = new GraphicsPath())
            {

                // The bottom-right ellipse box ends at Right - 1 and Bottom - 1; the square
                // fallback fills the notch up to Right and Bottom.
                if (bottomRight)
                    corner3.AddEllipse(new Rectangle(new Point(rect.Right - diameter - 1,
                        rect.Bottom - diameter - 1), sizeCorner));
                else
                {
                    Rectangle cR = new Rectangle(rect.Right - radius, rect.Bottom - radius, radius, radius);
                    corner3.AddRectangle(cR);
                }
                region.Union(corner3);
            }
            using (GraphicsPath corner4 = new GraphicsPath())
            {
                // The bottom-left ellipse box starts at rect.X and ends at Bottom - 1; the square
                // fallback sits flush with Left and Bottom.
                if (bottomLeft)
                    corner4.AddEllipse(new Rectangle(new Point(rect.X,
                        rect.Bottom - diameter - 1), sizeCorner));
                else
                {
                    Rectangle cR = new Rectangle(rect.Left, rect.Bottom - radius, radius, radius);
                    corner4.AddRectangle(cR);
                }
                region.Union(corner4);
            }
            return region;
        }

        private static Region CreateRoundedSmallRegion(Rectangle rect)
        {
            return CreateRoundedSmallRegion(rect, Corners.All);
        }

        /// <summary>
        /// Removes single corner pixels by unioning two rectangles: one trimmed horizontally on
        /// each side that has a rounded corner, the other trimmed vertically. The trim is decided
        /// per side, not per corner. With all corners, rect (0,0,10,5) gives (1,0,8,5) ∪
        /// (0,1,10,3), so pixel (0,0) falls in neither. TopLeft with BottomRight trims all four
        /// sides and drops all four corner pixels.
        /// </summary>
        private static Region CreateRoundedSmallRegion(Rectangle rect, Corners roundedCorners)
        {
            bool topLeft = 0 != (roundedCorners & Corners.TopLeft);
            bool bottomLeft = 0 != (roundedCorners & Corners.BottomLeft);
            bool topRight = 0 != (roundedCorners & Corners.TopRight);
            bool bottomRight = 0 != (roundedCorners & Corners.BottomRight);

            int left = topLeft || bottomLeft ? 1 : 0;
            int right = topRight || bottomRight ? 1 : 0;

            int adjWidth = left + right;

            Rectangle region1 = new Rectangle(rect.X + left, rect.Y,
                rect.Width - adjWidth, rect.Height);

            int top = topLeft || topRight ? 1 : 0;
            int bottom = bottomLeft || bottomRight ? 1 : 0;

            int adjHeight = top + bottom;

            Rectangle region2 = new Rectangle(rect.X, rect.Y + top,
                rect.Width, rect.Height - adjHeight);

            Region region = new Region(region1);
            region.Union(region2);

            return region;
        }

        /// <summary>
        /// The union of the four rectangles equals a small-rounded shape of size (W-1)x(H-1) at the
        /// rect's origin, joined with the same shape shifted one pixel right and down. For example,
        /// with W=10 and H=8, region1 (1,0,7,7) shifted by (1,1) gives region2, and region3
        /// (0,1,9,5) shifted gives region4.
        /// </summary>
        private static Region CreateRoundedSmallEtchedRegion(Rectangle rect)
        {
            Rectangle region1 = rect;
            region1.X++;
            region1.Width -= 3;
            region1.Height -= 1;

            Region region = new Region(region1);

            Rectangle region2 = rect;
            region2.X += 2;
            region2.Width -= 3;
            region2.Y += 1;
            region2.Height -= 1;

            region.Union(region2);

            Rectangle region3 = rect;
            region3.Width -= 1;
            region3.Y += 1;
            region3.Height -= 3;

            region.Union(region3);

            Rectangle region4 = rect;
            region4.X++;
            region4.Width--;
            region4.Y += 2;
            region4.Height -= 3;

            region.Union(region4);

            return region;
        }
        #endregion CreateBorderRegion

        #region DrawGlowGradient

        /// <summary>
        /// Draws a gradient with a circle half inside the rect
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="orientation">Bottom orientation draws a circle centered on the bottom center of the object</param>
        /// <param name="g"></param>
        /// <param name="innerColor"></param>
        /// <param name="outerColor"></param>
        /// <param name="circleTopPercentage">The percentage of the top of the circle relative to the height of the circle</param>
        /// <param name="innerGlowFalloffTabPercentage">Tab for the beginning of the falloff of the glow</param>
        /// <param name="outerGlowFalloffTabPercentage">Tab for the end of the falloff of the glow</param>
        public static void DrawGlowGradient(
            Rectangle rect,
            GlowOrientation orientation,
            Graphics g,
            Color innerColor,
            Color outerColor,
            int circleTopPercentage,
            int innerGlowFalloffTabPercentage,
            int outerGlowFalloffTabPercentage)
        {
            // verticalCenter holds the x coordinate of the rect's middle and horizontalCenter the
            // y coordinate; the point choices below use them accordingly.
            int verticalCenter = rect.Left + (int)(0.5 * rect.Width);
            int horizontalCenter = rect.Top + (int)(0.5 * rect.Height);

            Point point1;
            Point point2;
            Point point3;
            Point point4;

            // point1 and point2 are the ends of the edge the glow sits on, point3 lies inward
            // along the middle line at circleTopPercentage of the depth, and point4 is that edge's
            // midpoint. Unrecognised orientations are treated as Bottom.
            switch (orientation)
            {
                case GlowOrientation.Bottom:
                default:
                    {
                        point1 = new Point(rect.Left, rect.Bottom);
                        point2 = new Point(rect.Right, rect.Bottom);
                        // With rect (0,0,100,40) and 50%, point3 lands at y = 40 - 20 = 20. The
                        // decimal division keeps the fraction, so 50/100m is 0.5 rather than 0.
                        int circlePoint3Height = rect.Bottom - (int)(rect.Height * (circleTopPercentage / 100m));
                        //Protect from a divide by zero error
                        if (circlePoint3Height == point1.Y)
                            circlePoint3Height--;
                        point3 = new Point(verticalCenter, circlePoint3Height);
                        point4 = new Point(verticalCenter, rect.Bottom);
                        break;
                    }
                case GlowOrientation.Left:
                    {
                        point1 = new Point(rect.Left, rect.Top);
                        point2 = new Point(rect.Left, rect.Bottom);
                        int circlePoint3Width = rect.Left + (int)(rect.Width * (circleTopPercentage / 100m));
                        //Protect from a divide by zero error
                        if (circlePoint3Width == point1.X)
                            circlePoint3Width++;
                        point3 = new Point(circlePoint3Width, horizontalCenter);
                        point4 = new Point(rect.Left, horizontalCenter);
                        break;
                    }

                case GlowOrientation.Right:
                    {
                        point1 = new Point(rect.Right, rect.Top);
                        point2 = new Point(rect.Right, rect.Bottom);
                        int circlePoint3Width = rect.Right - (int)(rect.Width * (circleTopPercentage / 100m));
                        //Protect from a divide by zero error
                        if (circlePoint3Width == point1.X)
                            circlePoint3Width--;
                        point3 = new Point(circlePoint3Width, horizontalCenter);
                        point4 = new Point(rect.Right, horizontalCenter);
                        break;
                    }
                case GlowOrientation.Top:
                    {
                        point1 = new Point(rect.Left, rect.Top);
                        point2 = new Point(rect.Right, rect.Top);
                        int circlePoint3Height = rect.Top + (int)(rect.Height * (circleTopPercentage / 100m));
                        //Protect from a divide by zero error
                        if (circlePoint3Height == point1.Y)
                            circlePoint3Height++;
                        point3 = new Point(verticalCenter, circlePoint3Height);
                        point4 = new Point(verticalCenter, rect.Top);
                        break;
                    }
            }

            // Continuing the example, the circle through (0,40), (100,40) and (50,20) has its
            // centre at (50,92.5), which is truncated to (50,92).
            Point center = DrawUtility.GetCircleCenter(point1, point2, point3);

            // Squared offsets from the centre to point3; their root, which is the circle's radius,
            // is stored in circleDiameter. If either square is infinite the method returns without
            // drawing.
            double d1 = Math.Pow(point3.X - center.X, 2);
            double d2 = Math.Pow(point3.Y - center.Y, 2);
            if (double.IsInfinity(d1) || double.IsInfinity(d2))
                return;

            // In the example, the distance from (50,92) to (50,20) is 72, so circleDiameter
            // becomes 72.
            int circleDiameter = (int)Math.Sqrt(d1 + d2);
            // An outer tab above 100 enlarges the gradient circle proportionally, e.g. 120% turns
            // 72 into 86; otherwise the gradient circle equals the geometric one.
            int gradientDiameter = outerGlowFalloffTabPercentage > 100 ? (int)(circleDiameter * (outerGlowFalloffTabPercentage / 100m)) : circleDiameter;

            // A square centred on the circle centre with half-side gradientDiameter; the ellipse
            // added to the path below is inscribed in it.
            Rectangle gradientRect = new Rectangle(
                center.X - gradientDiameter,
                center.Y - gradientDiameter,
                gradientDiameter * 2,
                gradientDiameter * 2);

            d1 = Math.Pow(point4.X - center.X, 2);
            d2 = Math.Pow(point4.Y - center.Y, 2);
            if (double.IsInfinity(d1) || double.IsInfinity(d2))
                return;

            // This is the distance from the centre to the edge midpoint, 52 in the example, so
            // gradientDiffRadians = 72 - 52 = 20 is the depth of the circle's cap inside the rect.
            double innerPointDistance = Math.Sqrt(d1 + d2);
            
            double gradientDiffRadians = circleDiameter - innerPointDistance;

            // Each tab moves from point4 inward through the cap by its percentage, expressed as a
            // fraction of the radius. With inner 0 and outer 100: innerPercent = 52/72 ≈ 0.722 and
            // outerPercent = 72/72 = 1.0.
            float innerPercent = (float)(innerPointDistance + (innerGlowFalloffTabPercentage / 100f) * gradientDiffRadians) / circleDiameter;
            float outerPercent = (float)(innerPointDistance + (outerGlowFalloffTabPercentage / 100f) * gradientDiffRadians) / circleDiameter;

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(gradientRect);

                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    brush.CenterColor = innerColor;
                    brush.CenterPoint = center;
                    brush.SurroundColors = new Color[] { outerColor };

                    // For a PathGradientBrush, blend position 0 is the path boundary and 1 is the
                    // centre, hence the 1 - percent conversions. Factor 0 shows outerColor and
                    // factor 1 shows innerColor. In the example the positions are 0, 0, 0.278 and
                    // 1, so the colour fades from innerColor at the edge midpoint to outerColor at
                    // the circle boundary.
                    Blend blend = new Blend(4);
                    blend.Positions[0] = 0.0f;
                    blend.Positions[1] = 1.0f - outerPercent;
                    blend.Positions[2] = 1.0f - innerPercent;
                    blend.Positions[3] = 1.0f;
                    blend.Factors[0] = 0.0f;
                    blend.Factors[1] = 0.0f;
                    blend.Factors[2] = 1.0f;
                    blend.Factors[3] = 1.0f;
                    brush.Blend = blend;

                    // Only the overlap of the element and the gradient square is filled, so
                    // nothing outside rect is painted.
                    g.FillRectangle(brush, Rectangle.Intersect(rect, gradientRect));
                }
            }
        }

        /// <summary>
        /// Returns the circumcentre as the crossing of the perpendicular bisectors of chords p1-p2
        /// and p2-p3, using their slopes a1 and a2. The points are reordered first so that no chord
        /// used is vertical, since a vertical chord would divide by zero; reordering does not
        /// change the circle. The maths is done in decimal, and the result is truncated to int.
        /// </summary>
        private static Point GetCircleCenter(Point p1, Point p2, Point p3)
        {
            // When chord p1-p2 is vertical or horizontal, swapping p2 and p3 makes the first chord
            // p1-p3 instead; in the glow example this turns the horizontal chord between the edge
            // ends into a sloped one.
            if (p1.X == p2.X ||
                p1.Y == p2.Y)
            {
                Point temp = p2;
                p2 = p3;
                p3 = temp;
            }
            // When chord p2-p3 is vertical, swapping p1 and p2 replaces it with chord p1-p3.
            if (p2.X == p3.X)
            {
                Point temp = p2;
                p2 = p1;
                p1 = temp;
            }

            decimal x1 = p1.X;
            decimal y1 = p1.Y;
            decimal x2 = p2.X;
            decimal y2 = p2.Y;
            decimal x3 = p3.X;
            decimal y3 = p3.Y;

            // In the glow example after the swap, a1 = (20-40)/(50-0) = -0.4 and a2 =
            // (40-20)/(100-50) = 0.4.
            decimal a1 = (y2 - y1) / (x2 - x1);
            decimal a2 = (y3 - y2) / (x3 - x2);

            // This is the x coordinate where the two bisectors meet; in the example it is (0 +
            // 0.4*50 + 0.4*150) / 1.6 = 50.
            decimal x = (a1 * a2 * (y1 - y3) + a2 * (x1 + x2) - a1 * (x2 + x3)) / (2 * (a2 - a1));
            decimal y;
            // Make sure we are not dividing by 0.
            if (a1 != 0)
                y = (-1 * (x - (x1 + x2) / 2)) / a1 + (y1 + y2) / 2;
            else
                y = (-1 * (x - (x2 + x3) / 2)) / a2 + (y2 + y3) / 2;

            // The cast truncates toward zero, so 92.5 becomes 92.
            return new Point((int)x, (int)y);
        }

        #endregion DrawGlowGradient

        #region IsHotTrackingButtonStyle

        /// <summary>
        /// Returns true if the specified <see cref="UIElementButtonStyle"/> causes the underlying button to be able to be 'hot tracked'.
        /// </summary>
        /// <param name="buttonStyle">The <see cref="UIElementButtonStyle"/> to check</param>
        /// <seealso cref="UIElementButtonStyle"/>
        /// <returns>True if a button with the specified <see cref="UIElementButtonStyle"/> will highlight when the mouse pointer rolls over it.</returns>
        public static bool IsHotTrackingButtonStyle(UIElementButtonStyle buttonStyle)
        {
            // Default and any unlisted style fall through to false; only the explicitly listed
            // popup, toolbar, ribbon and themed styles return true.
            switch (buttonStyle)
            {
                case UIElementButtonStyle.Default:
                    break;

                case UIElementButtonStyle.Button:
                case UIElementButtonStyle.ButtonSoft:
                case UIElementButtonStyle.Flat:
                case UIElementButtonStyle.Borderless:
                case UIElementButtonStyle.Button3D:
                case UIElementButtonStyle.Button3DOldStyle:
                    return false;

                case UIElementButtonStyle.FlatBorderless:
                case UIElementButtonStyle.PopupSoft:
                case UIElementButtonStyle.PopupSoftBorderless:
                case UIElementButtonStyle.Popup:
                case UIElementButtonStyle.PopupBorderless:
                case UIElementButtonStyle.ButtonSoftExtended:
                case UIElementButtonStyle.OfficeXPToolbarButton:
                case UIElementButtonStyle.WindowsXPCommandButton:
                case UIElementButtonStyle.Office2003ToolbarButton:
                case UIElementButtonStyle.VisualStudio2005Button:
                case UIElementButtonStyle.Office2007RibbonButton:
                case UIElementButtonStyle.Office2007ScrollbarButton:
                case UIElementButtonStyle.WindowsVistaToolbarButton:
                case UIElementButtonStyle.WindowsVistaButton:
                case UIElementButtonStyle.ScenicRibbonButton:
                case UIElementButtonStyle.ScenicRibbonScrollbarButton:
                case UIElementButtonStyle.Office2010Button:
                case UIElementButtonStyle.Office2010ScrollbarButton:
                case UIElementButtonStyle.Office2013Button:
                case UIElementButtonStyle.Office2013ScrollbarButton:
                case UIElementButtonStyle.Windows8Button:
                    return true;
            }

            return false;
        }
        #endregion IsHotTrackingButtonStyle

		#region Office2007

		#region CombineRgbColors

		/// <summary>
		/// Combines rgb colors.
		/// </summary>
		/// <param name="color1">Color 1</param>
		/// <param name="percent1">Percentage/ratio of color 1 in the result color</param>
		/// <param name="color2">Color 2</param>
		/// <param name="percent2">Percentage/ratio of color 2 in the result color</param>
		/// <returns></returns>
		public static Color CombineRgbColors( Color color1, decimal percent1, Color color2, decimal percent2 )
		{
			// The third colour gets weight 0, so only the first two contribute.
			return DrawUtility.CombineRgbColors( color1, percent1, color2, percent2, Color.Empty, 0m );
		}

		/// <summary>
		/// Combines rgb colors.
		/// </summary>
		/// <param name="color1">Color 1</param>
		/// <param name="percent1">Percentage/ratio of color 1 in the result color</param>
		/// <param name="color2">Color 2</param>
		/// <param name="percent2">Percentage/ratio of color 2 in the result color</param>
		/// <param name="color3">Color 3</param>
		/// <param name="percent3">Percentage/ratio of color 3 in the result color</param>
		/// <returns></returns>
		public static Color CombineRgbColors( Color color1, decimal percent1, Color color2, decimal percent2, Color color3, decimal percent3 )
		{
			// Each weight is clamped to [0, 1] but the weights are not normalised, so weights that
			// add up to more than 1 brighten the colour and rely on the channel clamp below. For
			// example, white at 0.7 twice gives 357, which clamps to 255.
			if ( percent1 < 0 ) percent1 = 0;
			else if ( percent1 > 1 ) percent1 = 1;
			if ( percent2 < 0 ) percent2 = 0;
			else if ( percent2 > 1 ) percent2 = 1;
			if ( percent3 < 0 ) percent3 = 0;
			else if ( percent3 > 1 ) percent3 = 1;
			
			// Fractions are truncated: red (255,0,0) at 0.5 mixed with blue (0,0,255) at 0.5 gives
			// (127,0,127).
			int r = (int)( color1.R * percent1 + color2.R * percent2 + color3.R * percent3 );
			int g = (int)( color1.G * percent1 + color2.G * percent2 + color3.G * percent3 );
			int b = (int)( color1.B * percent1 + color2.B * percent2 + color3.B * percent3 );

			if ( r < 0 ) r = 0; else if ( r > 255 ) r = 255;
			if ( g < 0 ) g = 0; else if ( g > 255 ) g = 255;
			if ( b < 0 ) b = 0; else if ( b > 255 ) b = 255;

			// The alpha values of the inputs are ignored; the result is always fully opaque.
			return Color.FromArgb( r, g, b );
		}

		#endregion // CombineRgbColors

		#region Office2007RibbonButton

		#region DrawOffice2007RibbonButtonBorders

		/// <summary>
		/// Draws the Office 2007 ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="drawParams">Draw Params</param>
		/// <param name="buttonState">Button State</param>
		/// <param name="enabled">Indicates if the button is enabled.</param>
		public static void DrawOffice2007RibbonButtonBorders( ref UIElementDrawParams drawParams, UIElementButtonState buttonState, bool enabled )
		{
			// Rounds every corner by passing Corners.All.
			DrawOffice2007RibbonButtonBorders( ref drawParams, buttonState, enabled, Corners.All );
		}

		/// <summary>
		/// Draws the Office 2007 ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="drawParams">Draw Params</param>
		/// <param name="buttonState">Button State</param>
		/// <param name="enabled">Indicates if the button is enabled.</param>
		/// <param name="corners">Specify the corners to round.</param>
		public static void DrawOffice2007RibbonButtonBorders( ref UIElementDrawParams drawParams, UIElementButtonState buttonState, bool enabled, Corners corners )
		{
			// Precedence: MouseDown wins, then StateButtonDown (split by MouseOver), then
			// MouseOver alone. With none of these set, all three colours are transparent.
			bool isOn	   = 0 != ( buttonState & UIElementButtonState.StateButtonDown );
			bool isDown    = 0 != ( buttonState & UIElementButtonState.MouseDown );
			bool highlight = 0 != ( buttonState & UIElementButtonState.MouseOver );

			Color buttonBorderGradientDark = Color.Empty;
			Color buttonBorderGradientLight = Color.Empty;
			Color buttonBorderInner = Color.Empty;

			if ( isDown )
			{
				buttonBorderGradientDark = Office2007ColorTable.Colors.ButtonPressedBorderGradientDark;
				buttonBorderGradientLight = Office2007ColorTable.Colors.ButtonPressedBorderGradientLight;
				buttonBorderInner = Office2007ColorTable.Colors.ButtonPressedBorderInner;
			}
			else if ( isOn )
			{
				if ( highlight )
				{
					buttonBorderGradientDark = Office2007ColorTable.Colors.ButtonHighlightCheckedBorderGradientDark;
					buttonBorderGradientLight = Office2007ColorTable.Colors.ButtonHighlightCheckedBorderGradientLight;
					buttonBorderInner = Office2007ColorTable.Colors.ButtonHighlightCheckedBorderInner;
				}
				else
				{
					buttonBorderGradientDark = Office2007ColorTable.Colors.ButtonCheckedBorderGradientDark;
					buttonBorderGradientLight = Office2007ColorTable.Colors.ButtonCheckedBorderGradientDark;
					buttonBorderInner = Office2007ColorTable.Colors.ButtonCheckedBorderInner;
				}
			}
			else if ( highlight )
			{
				buttonBorderGradientDark = Office2007ColorTable.Colors.ButtonHighlightBorderGradientDark;
				buttonBorderGradientLight = Office2007ColorTable.Colors.ButtonHighlightBorderGradientLight;
				buttonBorderInner = Office2007ColorTable.Colors.ButtonHighlightBorderInner;
			}
			else
            {
                buttonBorderGradientDark = Color.Transparent;
                buttonBorderGradientLight = Color.Transparent;
                buttonBorderInner = Color.Transparent;
            }

			// Each non-empty appearance colour overrides its matching state colour on its own,
			// even in the idle state, so a button with BorderColor set shows that border when not
			// hovered.
			if ( ! drawParams.AppearanceData.BorderColor3DBase.IsEmpty )
				buttonBorderInner = drawParams.AppearanceData.BorderColor3DBase;
			if ( ! drawParams.AppearanceData.BorderColor.IsEmpty )
				buttonBorderGradientDark = drawParams.AppearanceData.BorderColor;
			if ( ! drawParams.AppearanceData.BorderColor2.IsEmpty )
				buttonBorderGradientLight = drawParams.AppearanceData.BorderColor2;

			DrawOffice2007RibbonButtonBorders( ref drawParams, corners, buttonBorderGradientDark, buttonBorderGradientLight, buttonBorderInner );
		}

		/// <summary>
		/// Draws the Office 2007 ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="drawParams">Draw Params</param>
		/// <param name="corners">Corners</param>
		/// <param name="borderColorDark">Border Color</param>
		/// <param name="borderColorLight">Border Color2</param>
		/// <param name="borderColorInner">Border Color3DBase</param>
		public static void DrawOffice2007RibbonButtonBorders( ref UIElementDrawParams drawParams, Corners corners, Color borderColorDark, Color borderColorLight, Color borderColorInner )
		{
			// A vertical LinearGradientBrush runs from borderColorDark at the top of the element
			// rect to borderColorLight at the bottom, and the outer pen strokes with it; the inner
			// pen comes from drawParams.GetPen.
			System.Drawing.Drawing2D.LinearGradientBrush lgb = null;
			Pen borderPen1 = null, borderPen2 = null;

			try
			{
				Rectangle rect = drawParams.ElementDrawingRect;

				lgb = new System.Drawing.Drawing2D.LinearGradientBrush( 
					   rect,
					   borderColorDark, borderColorLight,
					   System.Drawing.Drawing2D.LinearGradientMode.Vertical );

				borderPen1 = new Pen( lgb );
				borderPen2 = drawParams.GetPen( DrawCache.PenType.Solid, borderColorInner );

				DrawOffice2007RibbonButtonBorders( drawParams.Graphics, rect, drawParams.InvalidRect, corners, borderPen1, borderPen2 );
			}
			finally
			{
				// The pen is disposed before the brush it was built from, and both are released
				// even if drawing throws.
				if ( null != borderPen1 )
					borderPen1.Dispose();
				if ( null != lgb )
					lgb.Dispose();
			}
		}

		/// <summary>
		/// Draws the Office 2007 ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="rect">Rectangle</param>
		/// <param name="invalidRect">Invalid Rectangle</param>
		/// <param name="corners">Corners</param>
		/// <param name="borderColorDark">Border Color</param>
		/// <param name="borderColorLight">Border Color2</param>
		/// <param name="borderColorInner">Border Color3DBase</param>
		public static void DrawOffice2007RibbonButtonBorders( Graphics g, Rectangle rect, Rectangle invalidRect, Corners corners, Color borderColorDark, Color borderColorLight, Color borderColorInner )
		{
			// The comparison uses Color equality, which also compares the colour's name state, so
			// only the named Transparent value matches; a colour built from ARGB with zero alpha
			// still goes on to draw.
			if ( borderColorDark == Color.Transparent && borderColorLight == Color.Transparent && borderColorInner == Color.Transparent )
				return;

			System.Drawing.Drawing2D.LinearGradientBrush lgb = null;
			Pen borderPen1 = null, borderPen2 = null;

			try
			{
				lgb = new System.Drawing.Drawing2D.LinearGradientBrush( 
					   rect,
					   borderColorDark, borderColorLight,
					   System.Drawing.Drawing2D.LinearGradientMode.Vertical );

				borderPen1 = new Pen( lgb );
				// Here all three drawing objects are created locally, so the finally block
				// disposes every one of them.
				borderPen2 = new Pen( borderColorInner );

				DrawOffice2007RibbonButtonBorders( g, rect, invalidRect, corners, borderPen1, borderPen2 );
			}
			finally
			{
				if ( null != borderPen1 )
					borderPen1.Dispose();
				if ( null != lgb )
					lgb.Dispose();
				if ( null != borderPen2 )
					borderPen2.Dispose();
			}
		}

		/// <summary>
		/// Draws the Office 2007 ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="rect">Rectangle</param>
		/// <param name="invalidRect">Invalid Rectangle</param>
		/// <param name="roundedCorners">Specify the corners to round.</param>
		/// <param name="outerPen">Outer Pen</param>
		/// <param name="innerPen">Inner Pen</param>
		public static void DrawOffice2007RibbonButtonBorders( Graphics g, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Pen outerPen, Pen innerPen )
		{
			// The outer gradient border is delegated to DrawRounded1Border on all sides. The inner
			// pen then draws a plain rectangle one pixel in: for rect (0,0,20,10) it is
			// (1,1,17,7), which paints columns 1 to 18 and rows 1 to 8.
			DrawRounded1Border( g, Border3DSide.All, outerPen, rect, invalidRect, roundedCorners, true );

			Rectangle r = new Rectangle( rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3 );
			g.DrawRectangle( innerPen, r );
		}

		#endregion // DrawOffice2007RibbonButtonBorders

		#endregion // Office2007RibbonButton

		#region ScenicRibbonButton

		#region DrawScenicRibbonButtonBorders

		/// <summary>
		/// Draws the scenic ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="drawParams">Draw Params</param>
		/// <param name="buttonState">Button State</param>
		public static void DrawScenicRibbonButtonBorders( ref UIElementDrawParams drawParams, UIElementButtonState buttonState )
		{
			// Rounds every corner by passing Corners.All.
			DrawScenicRibbonButtonBorders( ref drawParams, buttonState, Corners.All );
		}

		/// <summary>
		/// Draws the scenic ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="drawParams">Draw Params</param>
		/// <param name="buttonState">Button State</param>
		/// <param name="corners">Specify the corners to round.</param>
		public static void DrawScenicRibbonButtonBorders( ref UIElementDrawParams drawParams, UIElementButtonState buttonState, Corners corners )
		{
			// Uses the same state precedence as the Office 2007 overload, but picks a single
			// border colour.
			bool isOn	   = 0 != ( buttonState & UIElementButtonState.StateButtonDown );
			bool isDown    = 0 != ( buttonState & UIElementButtonState.MouseDown );
			bool highlight = 0 != ( buttonState & UIElementButtonState.MouseOver );

			Color buttonBorderColor = Color.Empty;

			if ( isDown )
			{
				buttonBorderColor = ScenicRibbonColorTable.Colors.ButtonPressedBorderColor;
			}
			else if ( isOn )
			{
				if ( highlight )
				{
					buttonBorderColor = ScenicRibbonColorTable.Colors.ButtonHighlightCheckedBorderColor;
				}
				else
				{
					buttonBorderColor = ScenicRibbonColorTable.Colors.ButtonCheckedBorderColor;
				}
			}
			else if ( highlight )
			{
				buttonBorderColor = ScenicRibbonColorTable.Colors.ButtonHighlightBorderColor;
			}
			else
            {
                buttonBorderColor = Color.Transparent;
            }

			// A non-empty appearance BorderColor replaces the state colour, even in the idle
			// transparent state.
			if ( ! drawParams.AppearanceData.BorderColor.IsEmpty )
				buttonBorderColor = drawParams.AppearanceData.BorderColor;

			DrawScenicRibbonButtonBorders( ref drawParams, corners, buttonBorderColor );
		}

		/// <summary>
		/// Draws the scenic ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="drawParams">Draw Params</param>
		/// <param name="corners">Corners</param>
		/// <param name="borderColor">Border Color</param>
		public static void DrawScenicRibbonButtonBorders( ref UIElementDrawParams drawParams, Corners corners, Color borderColor )
		{
			// A solid pen is obtained from drawParams.GetPen for the chosen colour and passed down
			// with the element and invalid rectangles.
			Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, borderColor );
			DrawScenicRibbonButtonBorders( drawParams.Graphics, drawParams.ElementDrawingRect, drawParams.InvalidRect, corners, pen );
		}

		/// <summary>
		/// Draws the scenic ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="rect">Rectangle</param>
		/// <param name="invalidRect">Invalid Rectangle</param>
		/// <param name="corners">Corners</param>
		/// <param name="borderColor">Border Color</param>
		public static void DrawScenicRibbonButtonBorders( Graphics g, Rectangle rect, Rectangle invalidRect, Corners corners, Color borderColor )
		{
			// Only the named Transparent value skips drawing, because Color equality also compares
			// the name state.
			if ( borderColor == Color.Transparent )
				return;

			Pen borderPen = null;

			try
			{
				borderPen = new Pen( borderColor );

				DrawScenicRibbonButtonBorders( g, rect, invalidRect, corners, borderPen ); 
			}
			finally
			{
				// The locally created pen is released even if drawing throws.
				if ( null != borderPen )
					borderPen.Dispose();
			}
		}

		/// <summary>
		/// Draws the scenic ribbon button borders (excludes the drawing of the fill).
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="rect">Rectangle</param>
		/// <param name="invalidRect">Invalid Rectangle</param>
		/// <param name="roundedCorners">Specify the corners to round.</param>
		/// <param name="pen">Border Pen</param>
		public static void DrawScenicRibbonButtonBorders( Graphics g, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Pen pen )
		{
			// Draws only the single outer border through DrawRounded1Border; unlike the Office
			// 2007 variant, no inner rectangle follows.
			DrawRounded1Border( g, Border3DSide.All, pen, rect, invalidRect, roundedCorners, true );
		}

		#endregion // DrawScenicRibbonButtonBorders
	
		#endregion // ScenicRibbonButton

		#endregion // Office2007

        #region IconToBitmap

        /// <summary>
        /// Converts the specified icon to a bitmap.
        /// </summary>
        /// <param name="icon">The Icon to convert.</param>
        public static Bitmap IconToBitmap(System.Drawing.Icon icon)
        {
            // Returns the result of Icon.ToBitmap; a null icon makes this throw
            // NullReferenceException.
            return icon.ToBitmap();
        }

        /// <summary>
        /// Converts the specified icon to a bitmap.
        /// </summary>
        private static Bitmap IconToBitmapUnsafe(System.Drawing.Icon icon, bool throwExceptions)
        {
            return icon.ToBitmap();
        }

		#endregion // IconToBitmap

        #endregion // Public Methods

        #region Public Properties

        #region ScreenDpi

        /// <summary>
        /// Gets Screen DPI.
        /// </summary>
        public static System.Drawing.SizeF ScreenDpi
        {
            // Measured on first read and cached in screenDpi. SizeF.IsEmpty is true only when both
            // values are zero, so a zero measurement would be repeated on the next read.
            get
            {
				if ( screenDpi.IsEmpty )
				{
					IntPtr desktop = IntPtr.Zero, dc = IntPtr.Zero;
					try
					{
						// Queries two device capabilities of the desktop window's DC and stores
						// them as the width and height of the cached size.
						desktop = NativeWindowMethods.GetDesktopWindow( );
						dc = NativeWindowMethods.GetDC( desktop );
						int horzRes = NativeWindowMethods.GetDeviceCaps( dc, 88 );
						int vertRes = NativeWindowMethods.GetDeviceCaps( dc, 90 );
						screenDpi = new SizeF( horzRes, vertRes );
					}
					catch ( Exception e ) when ( e is System.Security.SecurityException || e is EntryPointNotFoundException || e is DllNotFoundException )
					{
						// If the native calls are not permitted, or the platform has none (Mono off
						// Windows), use the screen graphics.
						Bitmap bmp = new Bitmap( 1, 1 );
						Graphics g = Graphics.FromImage( bmp );
						screenDpi = new SizeF( g.DpiX, g.DpiY );
						bmp.Dispose( );
					}
					finally
					{
						// The DC is released only if GetDC returned one; this also runs when the
						// fallback path was taken. Exceptions other than the three caught types
						// still pass through this release step and then propagate.
						if ( IntPtr.Zero != dc )
							NativeWindowMethods.ReleaseDC( desktop, dc );
					}
				}

                return screenDpi;
            }
        }

        #endregion // ScreenDpi

        #endregion // Public Properties

    }
}
