/*
 * Maps integer pixel positions inside a reference rectangle through quarter turns, a half turn and
 * mirror flips, writing the result back through ref. The point methods subtract 1 because a point
 * names a pixel and the last pixel sits at Right - 1 or Bottom - 1. The rectangle method works on
 * exclusive edges, so it needs no such correction. After a right or left turn, the result lies in
 * a rectangle with the same Left and Top but with width and height swapped. Each array method
 * applies its single-point method to every element.
 */
using System.Drawing;

namespace Infragistics.Win
{
	internal static partial class GeometryUtilities
	{
        /// <summary>
        /// Number of radians in one degree.
        /// </summary>
        internal const double RADIANS_PER_DEGREE = 0.017453292519943295;

		#region RotateRect90DegreesRight
		internal static void RotateRect90DegreesRight( System.Drawing.Rectangle referenceRect, ref System.Drawing.Rectangle rect )
		{
			// The rectangle's distance from the reference bottom becomes its new left offset, and
			// its distance from the reference left becomes its new top offset. Reference (0,0,4,3)
			// with rect (1,0,2,1) gives (2,1,1,2).
			int rectStartOffSet = referenceRect.Bottom - rect.Bottom;
			int referenceStartOffSet = rect.Left - referenceRect.Left;
			rect = new Rectangle( referenceRect.Left + rectStartOffSet, referenceRect.Top + referenceStartOffSet, rect.Height, rect.Width );
		}
		#endregion RotateRect90DegreesRight

		#region RotatePoint90DegreesRight
		internal static void RotatePoint90DegreesRight( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point point )
		{
			// Clockwise turn: the top row becomes the right column. In reference (0,0,4,3), point
			// (1,0) becomes (2,1) inside the swapped 3x4 area.
			int pointStartOffSet = referenceRect.Bottom - point.Y - 1;
			int referenceStartOffSet = point.X - referenceRect.Left;
			point = new Point( referenceRect.Left + pointStartOffSet, referenceRect.Top + referenceStartOffSet );

		}
		#endregion RotatePoint90DegreesRight

		#region RotatePoints90DegreesRight
		internal static void RotatePoints90DegreesRight( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point[] points )
		{
			for ( int i = 0; i < points.Length; i++ )
				RotatePoint90DegreesRight( referenceRect, ref points[ i ] );
		}
		#endregion RotatePoints90DegreesRight

		#region RotatePoint90DegreesLeft
		internal static void RotatePoint90DegreesLeft( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point point )
		{
			// Counter-clockwise turn: the top row becomes the left column. In reference (0,0,4,3),
			// point (0,0) becomes (0,3), the bottom-left pixel of the swapped 3x4 area.
			int pointStartOffSet = referenceRect.Right - point.X - 1;
			int referenceStartOffSet = point.Y - referenceRect.Top;
			point = new Point( referenceRect.Left + referenceStartOffSet, referenceRect.Top + pointStartOffSet );

		}

		#endregion RotatePoint90DegreesLeft

		#region RotatePoints90DegreesLeft

		internal static void RotatePoints90DegreesLeft( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point[] points )
		{
			for ( int i = 0; i < points.Length; i++ )
				RotatePoint90DegreesLeft( referenceRect, ref points[ i ] );
		}

		#endregion RotatePoints90DegreesLeft

		#region RotatePoints180Degrees

		internal static void RotatePoints180Degrees( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point[] points )
		{
			for ( int i = 0; i < points.Length; i++ )
				RotatePoint180Degrees( referenceRect, ref points[ i ] );
		}


		#endregion RotatePoints180Degrees

		#region RotatePoint180Degrees

		/// <summary>
		/// The second quarter turn uses referenceRect with width and height swapped.
		/// </summary>
		internal static void RotatePoint180Degrees( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point point )
		{
			RotatePoint90DegreesRight( referenceRect, ref point );
			// In reference (0,0,4,3), point (0,0) first becomes (2,0); then, in (0,0,3,4), it
			// becomes (3,2), the opposite corner of the original rectangle.
			RotatePoint90DegreesRight( new Rectangle( referenceRect.Left, referenceRect.Top, referenceRect.Height, referenceRect.Width ), ref point );

		}


		#endregion RotatePoint180Degrees

		#region FlipPointsVertically
		internal static void FlipPointsVertically( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point[] points )
		{
			for ( int i = 0; i < points.Length; i++ )
				FlipPointVertically( referenceRect, ref points[ i ] );
		}
		#endregion FlipPointsVertically

		#region FlipPointVertically
		internal static void FlipPointVertically( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point point )
		{
			// Mirrors the row within the rectangle: with Top 0 and Height 3, row 0 maps to 2 and
			// row 1 stays 1.
			point = new Point( point.X, referenceRect.Top + referenceRect.Bottom - point.Y - 1 );
		}	
		#endregion FlipPointVertically

		#region FlipPointsHorizontally
		internal static void FlipPointsHorizontally( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point[] points )
		{
			for ( int i = 0; i < points.Length; i++ )
				FlipPointHorizontally( referenceRect, ref points[ i ] );
		}
		#endregion FlipPointsHorizontally

		#region FlipPointHorizontally
		internal static void FlipPointHorizontally( System.Drawing.Rectangle referenceRect, ref System.Drawing.Point point )
		{
			// Mirrors the column the same way: with Left 0 and Width 4, column 0 maps to 3.
			point = new Point( referenceRect.Left + referenceRect.Right - point.X - 1, point.Y );
		}
		#endregion FlipPointHorizontally
	}
}
