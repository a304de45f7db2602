/*
 * Static helpers for 2-D geometry on GDI+ points, rectangles and bitmaps: distances, lines and
 * slopes, centring, points on an ellipse, unit conversions, quarter and half turns, mirror flips
 * and trimming a bitmap to its content. No method keeps state between calls. The array overloads
 * call the single-point versions and change the caller's array elements in place. Integer point
 * transforms treat Right and Bottom as exclusive edges, so a point inside referenceRect stays
 * inside the flipped or rotated area.
 */
namespace Infragistics.Win {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;
    using Infragistics.Shared;
    
    internal static class GeometryUtilities
    {
        /// <summary>
        /// Multiplying degrees by this gives radians, so 180 degrees becomes Math.PI.
        /// </summary>
        internal const double RADIANS_PER_DEGREE = Math.PI / 180;

        internal static double CalculateDistanceBetweenTwoPoints( Point p1, Point p2 )
        {
            double distance = Math.Sqrt( Math.Pow( p1.X - p2.X, 2 ) +
                                         Math.Pow( p1.Y - p2.Y, 2 ) );

            return distance;
        }

        /// <summary>
        /// Evaluates y = (x - x1) * slope + y1. For example, the points (0,0) and (10,20) with x =
        /// 5 give 10. A vertical line makes the slope infinite or NaN, so the result is not
        /// meaningful for one.
        /// </summary>
        internal static float CalculateLineYFromX( PointF point1, PointF point2, int x )
        {
            float slope = CalculateSlope( point1, point2 );
            float y = ( x - point1.X ) * slope + point1.Y;

            return y;
        }

        /// <summary>
        /// Inverts the same line equation to get x for a given y. With the points (0,0) and
        /// (10,20), y = 10 gives 5.
        /// </summary>
        internal static float CalculateLineXFromY( PointF point1, PointF point2, int y )
        {
            float slope = CalculateSlope( point1, point2 );
            float x = (y - point1.Y) / slope + point1.X;

            return x;
        }

        /// <summary>
        /// Interpolates linearly between the two points. A percentage of 0 gives point1, 1 gives
        /// point2 and 0.5 gives the midpoint; values outside 0 to 1 extrapolate along the same
        /// line.
        /// </summary>
        internal static PointF CalculatePointOnLine( PointF point1, PointF point2, float percentage )
        {
            return new PointF( point1.X + ( point2.X - point1.X ) * percentage, 
                               point1.Y + ( point2.Y - point1.Y ) * percentage );
        }

        /// <summary>
        /// The angle is in radians. The point lies length units from startingPoint, and a positive
        /// sine moves it toward increasing Y.
        /// </summary>
        internal static PointF CalculatePointOnLine( PointF startingPoint, double angle, float length )
        {
            PointF pointOnLine = new PointF( startingPoint.X + (float)Math.Cos( angle ) * length,
                                             startingPoint.Y + (float)Math.Sin( angle ) * length);

            return pointOnLine;
        }

        /// <summary>
        /// Returns rise over run. When the X values are equal, float division gives infinity or NaN
        /// rather than throwing.
        /// </summary>
        internal static float CalculateSlope( PointF p1, PointF p2 )
        {
            float angle = (p2.Y - p1.Y) / ( p2.X - p1.X );

            return angle;
        }

        /// <summary>
        /// Moves a point that is laid out relative to an image's top-left corner so the image is
        /// centred in availableSize. A 10x6 image in a 20x20 area shifts the point by (5,7). If the
        /// image is larger than the area, the shift is negative.
        /// </summary>
        internal static void CenterPoint( ref PointF point, float imageWidth, float imageHeight, SizeF availableSize )
        {
            float availableLeft = availableSize.Width / 2;
            float availableTop = availableSize.Height / 2;

            float imageLeft = imageWidth / 2;
            float imageTop = imageHeight / 2;

            float deltaLeft = availableLeft - imageLeft;
            float deltaTop = availableTop - imageTop;

            point.X += deltaLeft;
            point.Y += deltaTop;
        }

        internal static void CenterPoints(ref PointF[] points, float imageWidth, float imageHeight, SizeF availableSize)
        {
            for ( int i = 0; i < points.Length; i++ )
            {
                CenterPoint( ref points[i], imageWidth, imageHeight, availableSize);
            }
        }

        /// <summary>
        /// Centres the rectangle using its own width and height as the image size.
        /// </summary>
        internal static void CenterRect( ref RectangleF rect, SizeF availableSize )
        {
            CenterRect( ref rect, rect.Width, rect.Height, availableSize );
        }

        internal static void CenterRect( ref RectangleF rect, float imageWidth, float imageHeight, SizeF availableSize )
        {
            float availableLeft = availableSize.Width / 2;
            float availableTop = availableSize.Height / 2;

            float imageLeft = imageWidth / 2;
            float imageTop = imageHeight / 2;

            float deltaLeft = availableLeft - imageLeft;
            float deltaTop = availableTop - imageTop;

            rect.X += deltaLeft;
            rect.Y += deltaTop;
        }

        /// <summary>
        /// A 1x1 rectangle fills exactly one pixel at p.
        /// </summary>
        internal static void DrawDot( Graphics g, Brush brush, Point p )
        {
            Rectangle r = new Rectangle( p.X, p.Y, 1, 1 );

            g.FillRectangle( brush, r );
        }

        /// <summary>
        /// Converts a font height in pixels to a point size.
        /// </summary>
        /// <param name="fontHeightInPixels">Font height in pixels</param>
        /// /// <returns>Font size in points</returns>
        internal static float GetFontSizeInPointsToFitHeightInPixels( int fontHeightInPixels )
        {
            // Points are 1/72 inch, so pixels * 72 / dpi gives points. At 96 dpi, 16 pixels gives
            // 12 points.
            float dpi = DpiUtilities.GetSystemDpi();

            float pointSize = fontHeightInPixels * ( 72f / dpi );

            return pointSize;
        }

        internal static PointF GetPointOnEllipse( RectangleF rect, double angleInRadians )
        {
            // Returning early also avoids dividing by a zero radius below.
            if ( rect.IsEmpty )
                return rect.Location;

            float radiusX = rect.Width / 2;
            float radiusY = rect.Height / 2;

            double cosTheta = Math.Cos( angleInRadians );
            double sinTheta = Math.Sin( angleInRadians );

            // This is the tangent of the angle, the slope of the ray from the centre. Substituting
            // y = x * tan into the ellipse equation gives x = radiusX / sqrt(1 + (tan * radiusX /
            // radiusY)^2), and the lines below compute this.
            double slopeOverCos = sinTheta / cosTheta;

            double XToY = slopeOverCos * radiusX / radiusY;

            double sqrtResult = 1 / Math.Sqrt( 1 + XToY*XToY );

            PointF center = new PointF( rect.Left + radiusX, rect.Top + radiusY );

            // Multiplying by the sign of the cosine puts the point on the correct side of the
            // centre for angles between 90 and 270 degrees. deltaY works out to deltaX times the
            // tangent. For example, a 100x100 rectangle at angle 0 gives the offset (50,0) from
            // the centre.
            double deltaX = radiusX * sqrtResult * Math.Sign( cosTheta );
            double deltaY = radiusY * sqrtResult * XToY * Math.Sign( cosTheta );

            PointF pointOnCircle = PointF.Add( center, new SizeF( (float)deltaX, (float)deltaY ) );

            return pointOnCircle;
        }

        /// <summary>
        /// Array elements are variables, so Offset changes each point in place. An empty offset
        /// returns at once because it would change nothing.
        /// </summary>
        internal static void OffsetPoints( Point[] points, ref Point offSet )
        {
            if ( offSet.IsEmpty )
                return;

            for( int i = 0; i < points.Length; i++ )
            {
                points[i].Offset( offSet );
            }
        }

        internal static double RadiansFromDegrees( float degrees )
        {
            return degrees * RADIANS_PER_DEGREE;
        }

        internal static void RotateRect90DegreesRight( Rectangle referenceRect, ref Rectangle rect )
        {
            // Bottom is an exclusive edge, so the gap needs no -1 here. For example, referenceRect
            // (0,0,10,5) and rect (2,1,3,2) give the rotated rect (2,2,2,3), with width and height
            // swapped.
            int spaceAboveOriginalRect = referenceRect.Bottom - rect.Bottom;
            int spaceLeftOfOriginalRect = rect.Left - referenceRect.Left;

            rect = new Rectangle( referenceRect.Left + spaceAboveOriginalRect, referenceRect.Top + spaceLeftOfOriginalRect, rect.Height, rect.Width );
        }

        internal static void RotatePoints180Degrees( Rectangle referenceRect, ref Point[] points )
        {
            for ( int i = 0; i < points.Length; i++ )
            {
                RotatePoint180Degrees( referenceRect, ref points[i] );
            }
        }

        /// <summary>
        /// Rotates the specified point around the referenceRect provided. The resulting Point is returned to the caller.
        /// </summary>
        /// <param name="referenceRect">The rectangle that the point is contained within.</param>
        /// <param name="point">The point to rotate.</param>
        internal static void RotatePoint180Degrees( Rectangle referenceRect, ref Point point )
        {            
            // A half turn is a horizontal flip followed by a vertical flip, which works for any
            // referenceRect, square or not.
            FlipPointHorizontally( referenceRect, ref point );
            // The result is only meaningful when the point lies inside referenceRect.
            FlipPointVertically( referenceRect, ref point );
            	
        }

        internal static void RotatePoints90DegreesRight( Rectangle referenceRect, ref Point[] points )
        {
            for( int i = 0; i < points.Length; i++ )
            {
                RotatePoint90DegreesRight( referenceRect, ref points[i] );
            }
        }

        internal static void RotatePoint90DegreesRight( Rectangle referenceRect, ref Point point )
        {
            // Bottom and Right are exclusive, so the -1 maps the last row or column to an offset
            // of 0. In a 10x5 reference, the point (0,0) becomes (4,0).
            int spaceAbovePoint = referenceRect.Bottom - point.Y - 1;
            int spaceLeftOfPoint = point.X - referenceRect.Left;

            point = new Point( referenceRect.Left + spaceAbovePoint, referenceRect.Top + spaceLeftOfPoint );
        }

        internal static void RotatePoints90DegreesLeft( Rectangle referenceRect, ref Point[] points )
        {
            for ( int i = 0; i < points.Length; i++ )
            {
                RotatePoint90DegreesLeft( referenceRect, ref points[i] );
            }
        }

        internal static void RotatePoint90DegreesLeft( Rectangle referenceRect, ref Point point )
        {
            // In a 10x5 reference, the point (0,0) becomes (0,9): the top-left corner moves to the
            // bottom-left of the rotated area.
            int spaceRightOfPoint = referenceRect.Right - point.X - 1;
            int spaceBelowPoint = point.Y - referenceRect.Top;

            point = new Point( referenceRect.Left + spaceBelowPoint, referenceRect.Top + spaceRightOfPoint );
        }

        internal static void FlipPointsHorizontally( Rectangle referenceRect, ref Point[] points )
        {
            for ( int i = 0; i < points.Length; i++ )
            {
                FlipPointHorizontally( referenceRect, ref points[i] );
            }
        }

        internal static void FlipPointHorizontally( Rectangle referenceRect, ref Point point )
        {
            // Left + Right - x - 1 mirrors across the vertical centre line. With Left 0 and width
            // 10, x = 0 becomes 9 and x = 9 becomes 0.
            point = new Point( referenceRect.Left + referenceRect.Right - point.X - 1, point.Y );
        }

        internal static void FlipPointsVertically( Rectangle referenceRect, ref Point[] points )
        {
            for ( int i = 0; i < points.Length; i++ )
            {
                FlipPointVertically( referenceRect, ref points[i] );
            }
        }

        internal static void FlipPointVertically( Rectangle referenceRect, ref Point point )
        {
            // Mirrors across the horizontal centre line in the same way as the horizontal flip.
            point = new Point( point.X, referenceRect.Top + referenceRect.Bottom - point.Y - 1 );
        }

        internal static Bitmap TrimImage( Bitmap originalImage, Color backColor )
        {
            int imageWidth = originalImage.Width;
            int imageHeight = originalImage.Height;

            // The bounds start inverted (left at the far right, right at 0) so the first content
            // pixel found sets all four through Min and Max.
            int left = imageWidth - 1;
            int right = 0;

            int top = imageHeight - 1;
            int bottom = 0;

            bool foundNonEmpty = false;

            for ( int i = 0; i < imageWidth; i++ )
            {
                for ( int j = 0; j < imageHeight; j++ )
                {
                    // GetPixel reads every pixel one by one, so the cost grows with width times
                    // height.
                    Color color = originalImage.GetPixel( i, j );

                    if ( false == Infragistics.Win.UltraImageEditor.ColorSelector.IsSameColor( backColor, color ) )
                    {
                        left = Math.Min( left, i );
                        right = Math.Max( right, i );

                        top = Math.Min( top, j );
                        bottom = Math.Max( bottom, j );

                        foundNonEmpty = true;
                    }
                }
            }

            if ( false == foundNonEmpty )
            {
                // An image made entirely of backColor has no content to keep, so the result is
                // null.
                return null;
            }

            int trimmedWidth = right - left + 1;
            int trimmedHeight = bottom - top + 1;

            Rectangle r1 = new Rectangle( left, top, trimmedWidth, trimmedHeight );
            Rectangle r2 = new Rectangle( 0,    0,   trimmedWidth, trimmedHeight );

            // If the content fills the whole image, the same Bitmap instance is returned, not a
            // copy. Callers must not dispose the original while they still use the result.
            // Otherwise a 10x10 image whose only content pixel is at (3,4) becomes a new 1x1
            // bitmap.
            if ( originalImage.Size != r2.Size )
            {
                Bitmap trimmedImage = new Bitmap( trimmedWidth, trimmedHeight );

                using ( Graphics g = Graphics.FromImage( trimmedImage ) )
                {
                    g.DrawImage( originalImage, r2, r1, GraphicsUnit.Pixel );
                }

                return trimmedImage;
            }
            else
            {
                return originalImage;
            }
        }
    }
}
