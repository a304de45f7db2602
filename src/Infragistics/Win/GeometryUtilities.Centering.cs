/*
 * Moves a point, each point of an array, or a rectangle's X and Y by half the available size minus
 * half the image size, so that an item of that size placed there is centered in availableSize. The
 * offset is added to the existing coordinates, so positions are taken relative to the area's
 * origin. For a 100x50 area and a 20x10 image the offset is (40, 20), and a point at (0, 0)
 * becomes (40, 20).
 */
using System.Drawing;

namespace Infragistics.Win
{
	internal static partial class GeometryUtilities
	{
		internal static void CenterPoint( ref PointF point, float imageWidth, float imageHeight, SizeF availableSize )
		{
			float realWidth = availableSize.Width / 2;
			float realHeight = availableSize.Height / 2;

			float imageHalfWidth = imageWidth / 2;
			float imageHalfHeight = imageHeight / 2;

			// If the image is larger than the area, the difference is negative and the point moves
			// up or left.
			float centerPointDifferenceX = realWidth - imageHalfWidth;
			float centerPointDifferenceY = realHeight - imageHalfHeight;
			point.X = point.X + centerPointDifferenceX;
			point.Y = point.Y + centerPointDifferenceY;
		}

		internal static void CenterPoints( ref PointF[] points, float imageWidth, float imageHeight, SizeF availableSize )
		{
			for ( int i = 0; i < points.Length; i++ )
			{
				CenterPoint( ref points[ i ], imageWidth, imageHeight, availableSize );
			}
		}

		/// <summary>
		/// Uses the rectangle's own size as the image size; only X and Y change, never Width or
		/// Height.
		/// </summary>
		internal static void CenterRect( ref RectangleF rect, SizeF availableSize )
		{
			CenterRect( ref rect, rect.Width, rect.Height, availableSize );
		}

		internal static void CenterRect( ref RectangleF rect, float imageWidth, float imageHeight, SizeF availableSize )
		{
			float realWidth = availableSize.Width / 2;
			float realHeight = availableSize.Height / 2;

			float imageHalfWidth = imageWidth / 2;
			float imageHalfHeight = imageHeight / 2;

			float centerPointDifferenceX = realWidth - imageHalfWidth;
			float centerPointDifferenceY = realHeight - imageHalfHeight;
			rect.X = rect.X + centerPointDifferenceX;
			rect.Y = rect.Y + centerPointDifferenceY;
		}

	}
}
