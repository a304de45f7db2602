using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Helpers of the tab manager and its elements: the right-to-left mirror of an orientation
	/// and the outline of a PropertyPage2003 tab, whose leading side (the side the tabs start
	/// from) runs as a 45 degree slope from the base of the tab up to a small rounded corner, so
	/// that each tab overlaps the slope of the next.
	/// </summary>
	internal static class TabUtilities
	{
		#region Constants

		// The size of the rounded corners at the top of a PropertyPage2003 tab.
		private const int CornerSize = 2;

		#endregion // Constants

		#region GetTabOrientationForRTL

		/// <summary>
		/// Returns the orientation mirrored left to right, as the tabs show in a right-to-left
		/// layout: the left and right sides and the left and right ends swap.
		/// </summary>
		internal static TabOrientation GetTabOrientationForRTL( TabOrientation orientation )
		{
			switch ( orientation )
			{
				case TabOrientation.TopLeft:		return TabOrientation.TopRight;
				case TabOrientation.TopRight:		return TabOrientation.TopLeft;
				case TabOrientation.BottomLeft:		return TabOrientation.BottomRight;
				case TabOrientation.BottomRight:	return TabOrientation.BottomLeft;
				case TabOrientation.LeftTop:		return TabOrientation.RightTop;
				case TabOrientation.RightTop:		return TabOrientation.LeftTop;
				case TabOrientation.LeftBottom:		return TabOrientation.RightBottom;
				case TabOrientation.RightBottom:	return TabOrientation.LeftBottom;
			}

			return orientation;
		}

		#endregion // GetTabOrientationForRTL

		#region PropertyPage2003

		/// <summary>
		/// The run of the sloped side of a PropertyPage2003 tab of the given height (its extent
		/// across the tab strip): the slope rises at 45 degrees up to the rounded corner.
		/// </summary>
		internal static float CalculatePropertyPage2003SlopeExtent( int height )
		{
			return Math.Max( 0, height - CornerSize );
		}

		/// <summary>
		/// The width the sloped side of a PropertyPage2003 tab of the given height takes: the
		/// slope and the rounded corner.
		/// </summary>
		internal static float CalculatePropertyPage2003TabWidth( int height )
		{
			return CalculatePropertyPage2003SlopeExtent( height ) + CornerSize;
		}

		/// <summary>
		/// The closed outline of a PropertyPage2003 tab in the given rectangle, its slope on the
		/// side the tabs of the orientation start from and its base on the side of the client area.
		/// </summary>
		internal static GraphicsPath GetPropertyPage2003Path( TabOrientation orientation, Rectangle rect, int slopeExtent )
		{
			GraphicsPath path = new GraphicsPath( );
			path.AddLines( GetPropertyPage2003Points( orientation, rect, slopeExtent ) );
			path.CloseFigure( );
			return path;
		}

		/// <summary>
		/// Draws the border of a PropertyPage2003 tab (its outline without the base) in the
		/// border colour of the draw params' appearance (the dark control colour when it has none).
		/// </summary>
		internal static void DrawPropertyPage2003TabBorder( ref UIElementDrawParams drawParams, TabOrientation orientation, Rectangle rect, int slopeExtent )
		{
			Color borderColor = drawParams.AppearanceData.BorderColor;

			if ( borderColor == Color.Empty )
				borderColor = SystemColors.ControlDark;

			Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, borderColor );
			drawParams.Graphics.DrawLines( pen, GetPropertyPage2003Points( orientation, rect, slopeExtent ) );
		}

		// The outline from one end of the base round to the other.
		private static Point[] GetPropertyPage2003Points( TabOrientation orientation, Rectangle rect, int slopeExtent )
		{
			int l = rect.Left;
			int t = rect.Top;
			int r = rect.Right - 1;
			int b = rect.Bottom - 1;
			int s = slopeExtent;
			int c = CornerSize;

			switch ( orientation )
			{
				case TabOrientation.TopRight:
					return new Point[] { new Point( r, b ), new Point( r - s, t + c ), new Point( r - s - c, t ), new Point( l + c, t ), new Point( l, t + c ), new Point( l, b ) };

				case TabOrientation.BottomLeft:
					return new Point[] { new Point( l, t ), new Point( l + s, b - c ), new Point( l + s + c, b ), new Point( r - c, b ), new Point( r, b - c ), new Point( r, t ) };

				case TabOrientation.BottomRight:
					return new Point[] { new Point( r, t ), new Point( r - s, b - c ), new Point( r - s - c, b ), new Point( l + c, b ), new Point( l, b - c ), new Point( l, t ) };

				case TabOrientation.LeftTop:
					return new Point[] { new Point( r, t ), new Point( l + c, t + s ), new Point( l, t + s + c ), new Point( l, b - c ), new Point( l + c, b ), new Point( r, b ) };

				case TabOrientation.LeftBottom:
					return new Point[] { new Point( r, b ), new Point( l + c, b - s ), new Point( l, b - s - c ), new Point( l, t + c ), new Point( l + c, t ), new Point( r, t ) };

				case TabOrientation.RightTop:
					return new Point[] { new Point( l, t ), new Point( r - c, t + s ), new Point( r, t + s + c ), new Point( r, b - c ), new Point( r - c, b ), new Point( l, b ) };

				case TabOrientation.RightBottom:
					return new Point[] { new Point( l, b ), new Point( r - c, b - s ), new Point( r, b - s - c ), new Point( r, t + c ), new Point( r - c, t ), new Point( l, t ) };

				default:
					return new Point[] { new Point( l, b ), new Point( l + s, t + c ), new Point( l + s + c, t ), new Point( r - c, t ), new Point( r, t + c ), new Point( r, b ) };
			}
		}

		#endregion // PropertyPage2003
	}
}
