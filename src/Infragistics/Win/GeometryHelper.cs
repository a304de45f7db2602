/*
 * Static helpers that do GDI+ geometry: distances, slopes, points on lines and ellipses, and
 * centering offsets. They also rotate and flip integer points within a reference rectangle, and
 * crop a bitmap to its non-background content. Methods that take `ref` arguments change the
 * caller's point, rectangle or array elements in place. The batch rotate and flip methods apply
 * the single-point versions to each element. The 180° rotation is built from two 90° rotations.
 * Rotation and flip formulas treat coordinates as pixel indices, so the last row or column is at
 * Right-1 or Bottom-1.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Drawing;
using System;

namespace Infragistics.Win
{
	internal static class GeometryHelper
	{
		#region CONSTANTS

		/// <summary>
		/// Multiply a degree value by this to get radians, e.g. 180 * RADIANS_PER_DEGREE = π.
		/// </summary>
		internal const double RADIANS_PER_DEGREE = System.Math.PI / 180.0;

		#endregion // CONSTANTS

        /// <summary>
        /// Euclidean distance; for example, (0,0) and (3,4) give 5.
        /// </summary>
        internal static double CalculateDistanceBetweenTwoPoints(
            Point p1,
            Point p2)
        {
            // (c^2)=(a^2)+(b^2)
            double distance = Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
            return distance;
        }

        /// <summary>
        /// Evaluates the line through the two points at x. For (0,0)-(10,5), slope is 0.5, so x=4
        /// gives y=2. A vertical line gives an infinite or NaN slope.
        /// </summary>
        internal static float CalculateLineYFromX(
            PointF point1,
            PointF point2,
            int x)
        {
            float slope = CalculateSlope(point1, point2);
            float resultY = (x - point1.X) * slope + point1.Y;
            return resultY;
        }

        /// <summary>
        /// Inverse of `CalculateLineYFromX`. It divides by the slope, so a horizontal line (slope
        /// 0) yields an infinite result under float division.
        /// </summary>
        internal static float CalculateLineXFromY(
            PointF point1,
            PointF point2,
            int y)
        {
            float slope = CalculateSlope(point1, point2);
            float resultX = ((y - point1.Y) / slope) + point1.X;
            return resultX;
        }

        /// <summary>
        /// Linear interpolation: percentage 0 returns point1, 1 returns point2 and 0.5 the
        /// midpoint. Values outside 0–1 extrapolate along the line.
        /// </summary>
        internal static PointF CalculatePointOnLine(PointF point1, PointF point2, float percentage)
        {
            return new PointF(
                point1.X + ((point2.X - point1.X) * percentage),
                point1.Y + ((point2.Y - point1.Y) * percentage));
        }

        /// <summary>
        /// Moves length units from startingPoint in direction angle, given in radians. Because
        /// screen Y grows downward, positive angles turn clockwise.
        /// </summary>
        internal static PointF CalculatePointOnLine(PointF startingPoint, double angle, float length)
        {
            var pointOnLine = new PointF(
                startingPoint.X +  (float)Math.Cos(angle) * length,
                startingPoint.Y +  (float)Math.Sin(angle) * length);
            return pointOnLine;
        }

        /// <summary>
        /// No guard against equal X values; float division then gives ±Infinity, or NaN when both
        /// points are the same.
        /// </summary>
        internal static float CalculateSlope(PointF p1, PointF p2)
        {
            float slope = (p2.Y - p1.Y) / (p2.X - p1.X);
            return slope;
        }

        /// <summary>
        /// Shifts the point by half the difference between the available size and the image size.
        /// For example, available 100x50 with image 40x20 moves it by (30,15). A larger image gives
        /// a negative offset.
        /// </summary>
        internal static void CenterPoint(
            ref PointF point,
            float imageWidth,
            float imageHeight,
            SizeF availableSize)
        {
            float halfAvailableWidth = availableSize.Width / 2f;
            float halfAvailableHeight = availableSize.Height / 2f;
            float halfImageWidth = imageWidth / 2f;
            float halfImageHeight = imageHeight / 2f;

            float offsetX = halfAvailableWidth - halfImageWidth;
            float offsetY = halfAvailableHeight - halfImageHeight;

            point.X = point.X + offsetX;
            point.Y = point.Y + offsetY;
        }

        /// <summary>
        /// Each array element is adjusted in place, so the caller's array holds the centered points
        /// afterwards.
        /// </summary>
        internal static void CenterPoints(
            ref PointF[] points,
            float imageWidth,
            float imageHeight,
            SizeF availableSize)
        {
            for (int i = 0; i < points.Length; i++)
            {
                CenterPoint(ref points[i], imageWidth, imageHeight, availableSize);
            }
        }

        /// <summary>
        /// Centers the rectangle using its own width and height as the image size.
        /// </summary>
        internal static void CenterRect(ref RectangleF rect, SizeF availableSize)
        {
            CenterRect(ref rect, rect.Width, rect.Height, availableSize);
        }

        internal static void CenterRect(
            ref RectangleF rect,
            float imageWidth,
            float imageHeight,
            SizeF availableSize)
        {
            float halfAvailableWidth = availableSize.Width / 2f;
            float halfAvailableHeight = availableSize.Height / 2f;
            float halfImageWidth = imageWidth / 2f;
            float halfImageHeight = imageHeight / 2f;

            float offsetX = halfAvailableWidth - halfImageWidth;
            float offsetY = halfAvailableHeight - halfImageHeight;

            rect.X = rect.X + offsetX;
            rect.Y = rect.Y + offsetY;
        }


		/// <summary>
		/// Fills a single 1x1 pixel at p with the brush.
		/// </summary>
		internal static void DrawDot(
			Graphics g,
			Brush brush,
			Point p)
		{
			Rectangle rect = new Rectangle(p.X, p.Y, 1, 1);
			g.FillRectangle(brush, rect);
		}

		/// <summary>
		/// Converts pixels to points at 72 points per inch: at 96 DPI, 16 pixels become 12 points.
		/// </summary>
		internal static float GetFontSizeInPointsToFitHeightInPixels(int fontHeightInPixels)
		{
			float dpi = Infragistics.Win.DpiUtilities.GetSystemDpi( );
			float ptSize = fontHeightInPixels * (72 / dpi);
			return ptSize;
		}

		/// <param name="angleInRadians">0 degrees == right; positive value is clockwise</param>
        internal static PointF GetPointOnEllipse(RectangleF rect, double angleInRadians)
        {
            // `RectangleF.IsEmpty` is true when width or height is zero or less. Returning early
            // avoids dividing by a zero half-height below.
            if (rect.IsEmpty)
                return rect.Location;
            
            float halfWidth = rect.Width / 2.0f;
            float halfHeight = rect.Height / 2.0f;
            double cos = Math.Cos(angleInRadians);
            double sin = Math.Sin(angleInRadians);
            double tan = sin / cos;

            // Intersects a ray from the center with the ellipse. Substituting y = x·tan into x²/a²
            // + y²/b² = 1 gives x = a / sqrt(1 + (tan·a/b)²), and temp is tan·a/b.
            double temp = tan * halfWidth / halfHeight;
            double tempInverse = 1.0 / Math.Sqrt(1.0 + temp * temp);

            var ellipseCenter = new PointF(rect.Left + halfWidth, rect.Top + halfHeight);

            // `Sign(cos)` puts the point on the correct side, since tan alone cannot tell 0° from
            // 180°. For rect (0,0,100,50) at angle 0, x=50 and y=0, giving (100,25).
            double x = halfWidth * tempInverse * Math.Sign(cos);
            double y = halfHeight * tempInverse * temp * Math.Sign(cos);

            return PointF.Add(ellipseCenter, new SizeF((float)x, (float)y));
        }

        /// <summary>
        /// Returns without touching the array when the offset is (0,0). Otherwise each array
        /// element is offset in place.
        /// </summary>
        internal static void OffsetPoints(
            Point[] points,
            ref Point offSet)
        {
            if (offSet.IsEmpty)
                return;

            for (int i = 0; i < points.Length; i++)
            {
                points[i].Offset(offSet);
            }
        }

		/// <summary>
		/// Converts degrees to radians
		/// </summary>
		internal static double RadiansFromDegrees( float degrees )
		{
			return degrees * RADIANS_PER_DEGREE;
		}

		/// <summary>
		/// Rotates rect a quarter turn clockwise around the reference rectangle's top-left corner.
		/// The distance from the reference bottom becomes the new left, and width and height swap.
		/// Example: reference (0,0,10,20) and rect (2,3,4,5) give (12,2,5,4).
		/// </summary>
		internal static void RotateRect90DegreesRight(
			Rectangle referenceRect,
			ref Rectangle rect)
		{
			int fromBottom = referenceRect.Bottom - rect.Bottom;
			int fromLeft = rect.Left - referenceRect.Left; 
			rect = new Rectangle( referenceRect.Left + fromBottom, referenceRect.Top + fromLeft, rect.Height, rect.Width);
		}

        internal static void RotatePoints180Degrees(
            Rectangle referenceRect,
            ref Point[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                RotatePoint180Degrees(referenceRect, ref points[i]);
            }
        }
        /// <summary>
        /// A point turned 90° lies in a frame whose width and height are swapped. The second
        /// rotation therefore uses the transposed reference rectangle. In a 10x20 reference, (0,0)
        /// goes to (19,0) and then to (9,19).
        /// </summary>
        internal static void RotatePoint180Degrees(
            Rectangle referenceRect,
            ref Point point)
        {
            RotatePoint90DegreesRight(referenceRect, ref point);
            RotatePoint90DegreesRight(new Rectangle(referenceRect.Left, referenceRect.Top, referenceRect.Height, referenceRect.Width), ref point);
        }

        internal static void RotatePoints90DegreesRight(
			Rectangle referenceRect,
			ref Point[] points)
		{
			for (int i = 0; i < points.Length; i++)
			{
				RotatePoint90DegreesRight(referenceRect, ref points[i]);
			}
		}

		/// <summary>
		/// Pixel-index rotation: the -1 maps the last row (Bottom-1) to the left edge. In a
		/// reference of (0,0,10,20), (0,19) becomes (0,0) and (9,0) becomes (19,9). The result lies
		/// in a frame of size Height x Width.
		/// </summary>
		internal static void RotatePoint90DegreesRight(
			Rectangle referenceRect,
			ref Point point)
		{
			int fromYEdge = referenceRect.Bottom - point.Y -1;
			int fromXEdge = point.X - referenceRect.Left; 
			point = new Point(referenceRect.Left + fromYEdge, referenceRect.Top + fromXEdge);
		}

		internal static void RotatePoints90DegreesLeft(
			Rectangle referenceRect,
			ref Point[] points)
		{
			for (int i = 0; i < points.Length; i++)
			{
				RotatePoint90DegreesLeft(referenceRect, ref points[i]);
			}
		}

		/// <summary>
		/// Counter-clockwise counterpart: the distance from the right edge, with -1 for the last
		/// column, becomes the new Y. In a 10x20 reference, (0,0) becomes (0,9).
		/// </summary>
		internal static void RotatePoint90DegreesLeft(
			Rectangle referenceRect,
			ref Point point)
		{
			int fromXEdge =  referenceRect.Right - point.X - 1;
			int fromYEdge = point.Y - referenceRect.Top;

			point = new Point( referenceRect.Left + fromYEdge, referenceRect.Top + fromXEdge );
		}

		internal static void FlipPointsHorizontally(
			Rectangle referenceRect,
			ref Point[] points)
		{
			for (int i = 0; i < points.Length; i++)
			{
				FlipPointHorizontally(referenceRect, ref points[i]);
			}
		}

		/// <summary>
		/// Mirrors X across the reference: with Left=0 and Right=10, x=0 becomes 9 and x=9 becomes
		/// 0.
		/// </summary>
		internal static void FlipPointHorizontally(
			Rectangle referenceRect,
			ref Point point)
		{
			point = new Point( referenceRect.Left + referenceRect.Right - point.X  - 1 , point.Y );
		}

		internal static void FlipPointsVertically(
			Rectangle referenceRect,
			ref Point[] points)
		{
			for (int i = 0; i < points.Length; i++)
			{
				FlipPointVertically(referenceRect, ref points[i]);
			}
		}

		/// <summary>
		/// Mirrors Y the same way: with Top=0 and Bottom=20, y=0 becomes 19.
		/// </summary>
		internal static void FlipPointVertically(
			Rectangle referenceRect,
			ref Point point)
		{
			point = new Point( point.X , referenceRect.Top + referenceRect.Bottom - point.Y - 1 );
		}

		/// <summary>
		/// Finds the bounding box of all pixels that `IsSameColor` says differ from backColor,
		/// reading every pixel with `GetPixel`. It returns null when all pixels match. It returns
		/// the same instance when the box covers the whole image, and otherwise a new bitmap that
		/// the caller owns.
		/// </summary>
		internal static Bitmap TrimImage(Bitmap originalImage, Color backColor)
		{
			int width = originalImage.Width;
			int height = originalImage.Height;

			// The start values sit at the opposite extremes, so the first content pixel sets all
			// four bounds through Min/Max.
			int leftOffset = width - 1;
			int rightOffset = 0;
			int topOffset = height - 1;
			int bottomOffset = 0;

			bool foundContent = false;

			for ( int x = 0; x < width; x++ )
			{
				for ( int y = 0; y < height; y++ )
				{
					Color color = originalImage.GetPixel( x, y );

					if ( false == Infragistics.Win.UltraImageEditor.ColorSelector.IsSameColor( backColor, color ) )
					{
						leftOffset		= Math.Min( leftOffset,		x );
						rightOffset		= Math.Max( rightOffset,	x );
						topOffset		= Math.Min( topOffset,		y );
						bottomOffset	= Math.Max( bottomOffset,	y );

						foundContent	= true;
					}
				}
			}

			if ( ! foundContent )
				return null;

			// +1 because the bounds are inclusive pixel indices. Content from x=2..5 and y=3..7
			// gives a 4x5 result.
			int newWidth	= rightOffset - leftOffset + 1;
			int newHeight	= bottomOffset - topOffset + 1;

			Rectangle sourceRect = new Rectangle( leftOffset, topOffset, newWidth, newHeight );
			Rectangle destRect = new Rectangle( 0, 0, newWidth, newHeight );

			// Copies only when cropping actually shrinks the image; otherwise no new bitmap is
			// created.
			if ( originalImage.Size != destRect.Size )
			{
				Bitmap newBitmap = new Bitmap( newWidth, newHeight );
				Graphics graphics = Graphics.FromImage( newBitmap );

				try
				{
					graphics.DrawImage(
						originalImage,
						destRect,
						sourceRect,
						GraphicsUnit.Pixel );
				}
				finally
				{
					// Dispose Graphics object
					if ( null != graphics )
						graphics.Dispose( );
				}

				return newBitmap;
			}

			// The original bitmap itself is returned here, so callers must not treat the result as
			// a separate image to dispose.
			return originalImage;
		}
	}
}
