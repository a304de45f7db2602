/*
 * Point and line helpers: a one-pixel dot, an in-place shift of a point array, slope-based
 * interpolation along the line through two points, distance between two points, and a point found
 * either by a fraction along a segment or by angle and length. Both interpolation methods get
 * their slope from CalculateSlope.
 */
using System;
using System.Drawing;

namespace Infragistics.Win
{
	internal static partial class GeometryUtilities
	{
		#region DrawDot

		internal static void DrawDot( Graphics g, Brush brush, Point p )
		{
			Rectangle dotRect = new Rectangle( p.X, p.Y, 1, 1 );
			g.FillRectangle( brush, dotRect );
		}
		#endregion DrawDot


		#region OffsetPoints
		internal static void OffsetPoints( Point[] points, ref Point offSet )
		{
			if ( offSet.IsEmpty )
				return;

			for ( int i = 0; i < points.Length; i++ )
				points[ i ].Offset( offSet );
		}
		#endregion OffsetPoints

		#region CalculateSlope

		internal static float CalculateSlope( PointF p1, PointF p2 )
		{
			// Float division does not throw; equal X values give infinity, or NaN when the points
			// coincide.
			float slope = ( p2.Y - p1.Y ) / ( p2.X - p1.X );
			return slope;
		}

		#endregion CalculateSlope

		#region CalculateLineYFromX

		internal static float CalculateLineYFromX( PointF point1, PointF point2, int x )
		{
			float slope = CalculateSlope( point1, point2 );
			// For (0,0) and (10,5) the slope is 0.5, so x = 4 gives y = 2.
			float y = ( x - point1.X ) * slope + point1.Y;
			return y;
		}

		#endregion CalculateLineYFromX

		#region CalculateLineXFromY

		internal static float CalculateLineXFromY( PointF point1, PointF point2, int y )
		{
			float slope = CalculateSlope( point1, point2 );
			// Divides by the slope, so a horizontal line (slope 0) gives infinity; for (0,0) and
			// (10,5), y = 2 gives x = 4.
			float x = ( y - point1.Y ) / slope + point1.X;
			return x;
		}
		#endregion CalculateLineXFromY

		#region CalculateDistanceBetweenTwoPoints

		internal static double CalculateDistanceBetweenTwoPoints( Point p1, Point p2 )
		{
			// take the square of the x difference, add the square of the y difference and take the square root.

			double distance = Math.Sqrt( Math.Pow( p1.X - p2.X, 2 ) + Math.Pow( p1.Y - p2.Y, 2 ) );
			return distance;
		}

		#endregion CalculateDistanceBetweenTwoPoints

		#region CalculatePointOnLine

		internal static PointF CalculatePointOnLine( PointF point1, PointF point2, float percentage )
		{
			// A percentage of 0 gives point1 and 1 gives point2; values outside 0..1 extrapolate.
			// 0.25 between (0,0) and (8,4) gives (2,1).
			return new PointF( point1.X + ( ( point2.X - point1.X ) * percentage ),// x value
				point1.Y + ( ( point2.Y - point1.Y ) * percentage ) );	// y value
		}

		#endregion CalculatePointOnLine

		#region CalculatePointOnLine
		internal static PointF CalculatePointOnLine( PointF startingPoint, double angle, float length )
		{
			// The angle is in radians. With Y growing downward, angle 0 and length 5 from (1,1)
			// give (6,1), and positive angles turn clockwise on screen.
			PointF pointOnLine = new PointF( startingPoint.X + (float)Math.Cos( angle ) * length,
				startingPoint.Y + (float)Math.Sin( angle ) * length	);

			return pointOnLine;
		}

		#endregion CalculatePointOnLine

	}
}
