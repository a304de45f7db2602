/*
 * Builds the explorer bar expansion indicator as a bitmap and outlines a sort indicator triangle.
 * DrawExplorerBarExpandionIndicator scales the arrow and image sizes for the control and forces an
 * odd arrow width. It then takes the same six-point chevron outline twice, shifts the second copy
 * down by one arrow height, centers both in the image and paints them in black on a gray
 * background. DrawSortIndicator draws a three-point outline through the pen that drawParams
 * supplies.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win
{
	internal static partial class IndicatorRenderer
	{
        static readonly private Size DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE = new Size(5, 4);
        static readonly private Size DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_IMAGESIZE = new Size(7, 10); 

		#region DrawExplorerBarExpandionIndicator

		public static Image DrawExplorerBarExpandionIndicator( System.Windows.Forms.Control control )
		{
			Size sizeOfArrow = DpiUtilities.ConvertToScaledDpi(control, DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE);

			// Make sure we always have an odd width
			while ( sizeOfArrow.Width % 2 == 0 )
				sizeOfArrow.Width--;

			// Two separate arrays are requested because OffsetPoints changes its array in place;
			// the second is moved below the first.
			Point[] arrowPoints = GetExplorerBarExpansionIndicatorArrowPoints( sizeOfArrow );
			Point[] arrowBottomPoints = GetExplorerBarExpansionIndicatorArrowPoints( sizeOfArrow );
			Point bottomPointOffSet = new Point( 0, sizeOfArrow.Height );
			GeometryUtilities.OffsetPoints( arrowBottomPoints, ref bottomPointOffSet );

			Size sizeOfImage = DpiUtilities.ConvertToScaledDpi(control, DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_IMAGESIZE);
			int totalArrowWidth = sizeOfArrow.Width;
			int totalArrowHeight = sizeOfArrow.Height * 2;
			// The two arrows together are one arrow wide and two arrows high. For a 5x4 arrow in a
			// 7x10 image the shift is (1, 1).
			Point centerImagePoint = new Point( ( sizeOfImage.Width - totalArrowWidth ) / 2, ( sizeOfImage.Height - totalArrowHeight ) / 2 );
			GeometryUtilities.OffsetPoints( arrowPoints, ref centerImagePoint );
			GeometryUtilities.OffsetPoints( arrowBottomPoints, ref centerImagePoint );
			Bitmap bitmapImage = new Bitmap( sizeOfImage.Width, sizeOfImage.Height );
			using ( Graphics graphics = Graphics.FromImage( bitmapImage ) )
			using ( Pen outlinePen = new Pen( Color.Black ) )
			using ( Brush fillBrush = new SolidBrush( Color.Black ) )
			{
                graphics.Clear(Color.FromArgb(192, 192, 192));
				// The outline is drawn as well as the fill, so the boundary pixels of the polygon
				// are painted too.
				graphics.DrawPolygon( outlinePen, arrowPoints );
				graphics.FillPolygon( fillBrush, arrowPoints );
				graphics.DrawPolygon( outlinePen, arrowBottomPoints );
				graphics.FillPolygon( fillBrush, arrowBottomPoints );
			}

			return bitmapImage;
		}


		private static Point[] GetExplorerBarExpansionIndicatorArrowPoints( Size arrowSize )
		{
			int x1 = 0;
			int y1 = 0;
			int x2 = arrowSize.Width;
			int y2 = arrowSize.Height;
			int lastXIndex = x2 - 1;
			int lastYIndex = y2 - 1;
			int halfWidth = arrowSize.Width / 2;

			#region Cleaned-up code

			float ACTUAL_ZERO_DPI_FACTOR = 1.0f; // As it is, the 0 size corresponded to scaling factor of 1;
			Size GetZeroDpiSize = IndicatorRenderer.DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE;
			// The thickness of the chevron is a quarter of the arrow height, rounded, with at
			// least 1. For the 5x4 arrow that is 1, and for a 9x8 arrow it is 2.
			float factor =ACTUAL_ZERO_DPI_FACTOR / GetZeroDpiSize.Height;
			int resultantHeight = (int)Math.Round(arrowSize.Height * factor);
			resultantHeight = Math.Max(resultantHeight, 1);
			
			Point p1 = new Point( x1, y1 );												// topLeft

			// The odd width makes halfWidth the exact middle column: width 5 gives 2, with the
			// last column at 4.
			Point p2 = new Point( halfWidth, lastYIndex-resultantHeight );					// middleBottom
			Point p4 = new Point( lastXIndex, y1 );											// topRight

			Point pBottomOffset0 = p1;
			Point pBottomOffset = p2;
			Point pBottomOffsetSecondPoint = p4;
			Point point1 = new Point( 0, resultantHeight );
			pBottomOffset0.Offset( point1  );
			pBottomOffset.Offset( point1 );
			pBottomOffsetSecondPoint.Offset( point1  );
			// The upper edge runs from top-left through p2 to top-right, and its copy lies lower
			// by the thickness. For 5x4 the points are (0,0), (0,1), (2,3), (4,1), (4,0), (2,2), a
			// downward chevron one pixel thick.
			Point[] retValue =
			{
				p1, pBottomOffset0, pBottomOffset, // first half,
				pBottomOffsetSecondPoint, p4, p2 // second half
			};

			return retValue;
			#endregion // Cleaned-up code
		}

		#endregion DrawExplorerBarExpandionIndicator

		#region DrawSortIndicator

		public static void DrawSortIndicator( ref UIElementDrawParams drawParams, bool ascending, Rectangle imageRect, Color color )
		{
			// Right and bottom are the last pixel inside imageRect, not its exclusive edge.
			int left = imageRect.Left;
			int right = imageRect.Right - 1;
			int top = imageRect.Top;
			int bottom = imageRect.Bottom - 1;
			int width = imageRect.Width;

			// If an even width was specified, then the arrow is going to appear off by 1 pixel, hence increment
			// the left and decrement the width to account for that.
			//
			if ( width % 2 == 0 )
			{
				// Width 6 at left 0 becomes width 5 at left 1, so middle = 3 lies exactly between
				// 1 and the unchanged right of 5.
				width = width - 1;
				left = left + 1;
			}

			int middle = left + width / 2;

			Point[] pts;

			// Ascending puts the apex at the top, centered; descending puts the flat edge on top
			// and the apex at the bottom.
			if ( ascending )
				pts = new Point[] { new Point( middle, top ), new Point( right, bottom ), new Point( left, bottom ) };
			else
				pts = new Point[] { new Point( left, top ), new Point( right, top ), new Point( middle, bottom ) };

			// The triangle is only outlined, not filled.
			drawParams.Graphics.DrawPolygon( drawParams.GetPen( DrawCache.PenType.Solid, color ), pts );
		}

		#endregion DrawSortIndicator
	}
}
