/*
 * Stateless geometry and drawing helpers whose only shared value is a degree-to-radian constant.
 * They cover line maths, centring offsets, quarter and half turns and flips of integer pixel
 * points inside a reference rectangle, and trimming a uniform border off a bitmap. The array
 * overloads loop over the array and pass each element by ref to the single-point method, so they
 * change the caller's array in place. The pixel transforms treat Right and Bottom as exclusive,
 * which is why they subtract 1.
 */
using System;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// Geometry and drawing helpers for points, lines, rectangles and images
    /// </summary>
    internal static class ScaledDrawingUtils
    {
        /// <summary>
        /// Equals pi divided by 180.
        /// </summary>
        internal const double RADIANS_PER_DEGREE = 0.017453292519943295;

        internal static double CalculateDistanceBetweenTwoPoints(Point p1, Point p2)
        {
            // Euclidean distance; for (0,0) and (3,4) this gives 5.
            double distance = Math.Sqrt(Math.Pow(p1.X - p2.X, 2d) + Math.Pow(p1.Y - p2.Y, 2d));
            return distance;
        }

        /// <summary>
        /// Point-slope form; for the line through (0,0) and (2,4), the slope is 2, so x = 1 gives y
        /// = 2.
        /// </summary>
        internal static float CalculateLineYFromX(PointF point1, PointF point2, int x)
        {
            float slope = CalculateSlope(point1, point2);
            float y = (x - point1.X) * slope + point1.Y;
            return y;
        }

        /// <summary>
        /// Inverts the point-slope form; on the same line, y = 2 gives x = 1. A horizontal line has
        /// slope 0, so float division yields infinity rather than an exception.
        /// </summary>
        internal static float CalculateLineXFromY(PointF point1, PointF point2, int y)
        {
            float slope = CalculateSlope(point1, point2);
            float x = (y - point1.Y) / slope + point1.X;
            return x;
        }

        /// <summary>
        /// Linear interpolation: 0 returns point1, 1 returns point2 and 0.5 the midpoint; values
        /// outside 0 to 1 extend past the ends.
        /// </summary>
        internal static PointF CalculatePointOnLine(PointF point1, PointF point2, float percentage)
        {
            return new PointF(point1.X + (point2.X - point1.X) * percentage, point1.Y + (point2.Y - point1.Y) * percentage);
        }

        /// <summary>
        /// The angle is in radians, measured from the positive X axis. Because screen Y grows
        /// downwards, larger angles turn clockwise on screen.
        /// </summary>
        internal static PointF CalculatePointOnLine(PointF startingPoint, double angle, float length)
        {
            PointF point = new PointF(startingPoint.X + (float)Math.Cos(angle) * length, startingPoint.Y + (float)Math.Sin(angle) * length);
            return point;
        }

        internal static float CalculateSlope(PointF p1, PointF p2)
        {
            // Float division: points with equal X give an infinite or NaN slope instead of
            // throwing.
            float slope = (p2.Y - p1.Y) / (p2.X - p1.X);
            return slope;
        }

        /// <summary>
        /// Adds the gap between the half sizes to the point. For an available size of 100x50 and an
        /// image of 40x20, the point moves by (30,15); an image larger than the space gives a
        /// negative shift.
        /// </summary>
        internal static void CenterPoint(ref PointF point, float imageWidth, float imageHeight, SizeF availableSize)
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
        /// The array reference is never replaced; each element is changed in place through a ref to
        /// that element.
        /// </summary>
        internal static void CenterPoints(ref PointF[] points, float imageWidth, float imageHeight, SizeF availableSize)
        {
            for (int index = 0; index < points.Length; index++)
            {
                CenterPoint(ref points[index], imageWidth, imageHeight, availableSize);
            }
        }

        internal static void CenterRect(ref RectangleF rect, SizeF availableSize)
        {
            // Centres the rectangle using its own width and height as the image size.
            CenterRect(ref rect, rect.Width, rect.Height, availableSize);
        }

        /// <summary>
        /// Only the location moves; the rectangle keeps its width and height.
        /// </summary>
        internal static void CenterRect(ref RectangleF rect, float imageWidth, float imageHeight, SizeF availableSize)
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

        internal static void DrawDot(Graphics g, Brush brush, Point p)
        {
            // A 1x1 fill paints the single pixel at p under the current transform.
            Rectangle dot = new Rectangle(p.X, p.Y, 1, 1);
            g.FillRectangle(brush, dot);
        }

        internal static float GetFontSizeInPointsToFitHeightInPixels(int fontHeightInPixels)
        {
            float systemDpi = DpiUtilities.GetSystemDpi();
            // There are 72 points per inch, so points equal pixels times 72 divided by the DPI
            // value that DpiUtilities.GetSystemDpi returns; at 96 that turns 16 pixels into 12
            // points.
            float fontSize = fontHeightInPixels * (72f / systemDpi);
            return fontSize;
        }

        /// <summary>
        /// Returns where a ray from the rectangle's centre at the given angle meets the ellipse.
        /// The offsets keep the ratio offsetY/offsetX equal to tan(angle) and satisfy (x/rx)^2 +
        /// (y/ry)^2 = 1.
        /// </summary>
        internal static PointF GetPointOnEllipse(RectangleF rect, double angleInRadians)
        {
            // An empty rectangle returns its location at once, before the radii are used as
            // divisors.
            if (rect.IsEmpty)
            {
                return rect.Location;
            }
            float radiusX = rect.Width / 2f;
            float radiusY = rect.Height / 2f;
            double cos = Math.Cos(angleInRadians);
            double sin = Math.Sin(angleInRadians);
            // Near a quarter turn, cos is tiny but not exactly zero in floating point, so tan is
            // huge and factor near zero, leaving offsetX about 0 and offsetY about radiusY in
            // size. For a 4x2 rectangle at (0,0) and angle 0: tan 0, factor 1, offset (2,0),
            // result (4,1).
            double tan = sin / cos;
            double scaledTan = tan * radiusX / radiusY;
            double factor = 1d / Math.Sqrt(1d + scaledTan * scaledTan);
            PointF center = new PointF(rect.Left + radiusX, rect.Top + radiusY);
            // Tan alone cannot tell an angle from the opposite one half a turn away; multiplying
            // by the sign of cos puts the point on the correct side of the centre.
            double offsetX = radiusX * factor * Math.Sign(cos);
            double offsetY = radiusY * factor * scaledTan * Math.Sign(cos);
            return PointF.Add(center, new SizeF((float)offsetX, (float)offsetY));
        }

        internal static void OffsetPoints(Point[] points, ref Point offSet)
        {
            // A zero offset leaves every point as it is and skips the loop.
            if (offSet.IsEmpty)
            {
                return;
            }
            for (int index = 0; index < points.Length; index++)
            {
                // Offset runs on the array element itself, so the change sticks; calling it on a
                // copied local would be lost.
                points[index].Offset(offSet);
            }
        }

        internal static double RadiansFromDegrees(float degrees)
        {
            // For example, 180 degrees becomes pi.
            return degrees * RADIANS_PER_DEGREE;
        }

        /// <summary>
        /// Turns rect a quarter clockwise within referenceRect and swaps its width and height. With
        /// a reference of (0,0,10,10), the rectangle (2,1,3,4) becomes (5,2,4,3), matching where
        /// its corner pixels go under RotatePoint90DegreesRight.
        /// </summary>
        internal static void RotateRect90DegreesRight(Rectangle referenceRect, ref Rectangle rect)
        {
            int newLeftOffset = referenceRect.Bottom - rect.Bottom;
            int newTopOffset = rect.Left - referenceRect.Left;
            rect = new Rectangle(referenceRect.Left + newLeftOffset, referenceRect.Top + newTopOffset, rect.Height, rect.Width);
        }

        internal static void RotatePoints180Degrees(Rectangle referenceRect, ref Point[] points)
        {
            for (int index = 0; index < points.Length; index++)
            {
                RotatePoint180Degrees(referenceRect, ref points[index]);
            }
        }

        /// <summary>
        /// With a reference of (0,0,10,10), the point (2,3) maps to (7,6); the -1 keeps pixel 9
        /// mapping to 0 because Right and Bottom are exclusive.
        /// </summary>
        internal static void RotatePoint180Degrees(Rectangle referenceRect, ref Point point)
        {
            // A half turn mirrors the point about the centre of referenceRect on both axes.
            point = new Point(referenceRect.Left + referenceRect.Right - point.X - 1, referenceRect.Top + referenceRect.Bottom - point.Y - 1);
        }

        internal static void RotatePoints90DegreesRight(Rectangle referenceRect, ref Point[] points)
        {
            for (int index = 0; index < points.Length; index++)
            {
                RotatePoint90DegreesRight(referenceRect, ref points[index]);
            }
        }

        /// <summary>
        /// Clockwise on screen: with a reference of (0,0,10,10), the point (2,3) maps to (6,2).
        /// </summary>
        internal static void RotatePoint90DegreesRight(Rectangle referenceRect, ref Point point)
        {
            int newX = referenceRect.Bottom - point.Y - 1;
            int newY = point.X - referenceRect.Left;
            point = new Point(referenceRect.Left + newX, referenceRect.Top + newY);
        }

        internal static void RotatePoints90DegreesLeft(Rectangle referenceRect, ref Point[] points)
        {
            for (int index = 0; index < points.Length; index++)
            {
                RotatePoint90DegreesLeft(referenceRect, ref points[index]);
            }
        }

        internal static void RotatePoint90DegreesLeft(Rectangle referenceRect, ref Point point)
        {
            // Unlike the rightward turn, newY is measured back from referenceRect.Right, so it
            // does not subtract referenceRect.Left.
            int newY = referenceRect.Right - point.X - 1;
            // With a reference of (0,0,10,10), the point (6,2) maps back to (2,3), undoing the
            // rightward turn shown above.
            int newX = point.Y - referenceRect.Top;
            point = new Point(referenceRect.Left + newX, referenceRect.Top + newY);
        }

        internal static void FlipPointsHorizontally(Rectangle referenceRect, ref Point[] points)
        {
            for (int index = 0; index < points.Length; index++)
            {
                FlipPointHorizontally(referenceRect, ref points[index]);
            }
        }

        internal static void FlipPointHorizontally(Rectangle referenceRect, ref Point point)
        {
            // Mirrors X across the rectangle; with a reference of (0,0,10,10), x = 2 becomes 7,
            // and applying the flip twice restores the point.
            point = new Point(referenceRect.Left + referenceRect.Right - point.X - 1, point.Y);
        }

        internal static void FlipPointsVertically(Rectangle referenceRect, ref Point[] points)
        {
            for (int index = 0; index < points.Length; index++)
            {
                FlipPointVertically(referenceRect, ref points[index]);
            }
        }

        internal static void FlipPointVertically(Rectangle referenceRect, ref Point point)
        {
            // Mirrors Y the same way; with a reference of (0,0,10,10), y = 3 becomes 6.
            point = new Point(point.X, referenceRect.Top + referenceRect.Bottom - point.Y - 1);
        }

        /// <summary>
        /// Cuts away the border of an image that has the given background color
        /// </summary>
        /// <param name="originalImage">Image to trim</param>
        /// <param name="backColor">Background color to remove</param>
        /// <returns>The trimmed image, the original image when nothing is trimmed,
        /// or null when the image only holds the background color</returns>
        internal static Bitmap TrimImage(Bitmap originalImage, Color backColor)
        {
            // Finds the smallest box that holds every pixel differing from backColor, then copies
            // that box into a new bitmap.
            int width = originalImage.Width;
            int height = originalImage.Height;
            // The bounds start out inverted, so the first content pixel sets all four of them
            // through Min and Max.
            int left = width - 1;
            int right = 0;
            int top = height - 1;
            int bottom = 0;
            bool contentFound = false;

            // Calls GetPixel on every pixel, so the cost grows with width times height.
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    Color pixel = originalImage.GetPixel(x, y);
                    // A pixel counts as content only when ColorSelector.IsSameColor does not match
                    // it to backColor.
                    if (!Infragistics.Win.UltraImageEditor.ColorSelector.IsSameColor(backColor, pixel))
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                        top = Math.Min(top, y);
                        bottom = Math.Max(bottom, y);
                        contentFound = true;
                    }
                }
            }

            // Null means every pixel matched the background, so there was nothing to keep.
            if (!contentFound)
            {
                return null;
            }

            // The bounds are inclusive, hence the +1: content in columns 3 through 7 gives a width
            // of 5.
            int trimmedWidth = right - left + 1;
            int trimmedHeight = bottom - top + 1;
            Rectangle sourceRect = new Rectangle(left, top, trimmedWidth, trimmedHeight);
            Rectangle destinationRect = new Rectangle(0, 0, trimmedWidth, trimmedHeight);

            // Equal sizes mean no border was found, so the same Bitmap instance comes back;
            // callers should compare references before disposing either image.
            if (originalImage.Size != destinationRect.Size)
            {
                // The Bitmap(int, int) constructor creates a 32 bpp ARGB image.
                Bitmap trimmedImage = new Bitmap(trimmedWidth, trimmedHeight);
                using (Graphics graphics = Graphics.FromImage(trimmedImage))
                {
                    // Copies the content box from the source to the new image's origin, measured
                    // in pixels.
                    graphics.DrawImage(originalImage, destinationRect, sourceRect, GraphicsUnit.Pixel);
                }
                return trimmedImage;
            }
            return originalImage;
        }
    }
}
