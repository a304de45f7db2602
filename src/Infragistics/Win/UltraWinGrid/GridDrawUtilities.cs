using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Draws the grid's built-in glyphs (sort indicator, filter icon, swap drop down arrow, fixed
	/// header pin, row summary sign) in an element that has no image of its own.
	/// </summary>
	internal static class GridDrawUtilities
	{
		/// <summary>
		/// The square the glyph is drawn in: centred in the element's area inside its borders
		/// (insideBorders) or in its whole rectangle, two pixels in from the shorter side.
		/// </summary>
		internal static Rectangle GetImageRectForElement( ref UIElementDrawParams drawParams, UltraGridLayout layout, bool insideBorders )
		{
			UIElement element = drawParams.Element;
			Rectangle area = insideBorders ? element.RectInsideBorders : element.Rect;

			int side = Math.Max( 3, Math.Min( area.Width, area.Height ) - 4 );
			Rectangle rect = new Rectangle( 0, 0, side, side );
			DrawUtility.AdjustHAlign( HAlign.Center, ref rect, area );
			DrawUtility.AdjustVAlign( VAlign.Middle, ref rect, area );
			return rect;
		}

		/// <summary>
		/// The ascending or descending sort arrow.
		/// </summary>
		internal static void DrawSortIndicator( ref UIElementDrawParams drawParams, bool ascending, Rectangle imageRect, Color color )
		{
			IndicatorRenderer.DrawSortIndicator( ref drawParams, ascending, imageRect, color );
		}

		/// <summary>
		/// The down arrow of the swap drop down.
		/// </summary>
		internal static void DrawSwapDropdown( ref UIElementDrawParams drawParams, Rectangle rect, Color color )
		{
			int width = rect.Width - ( rect.Width + 1 ) % 2;
			int top = rect.Top + ( rect.Height - width / 2 ) / 2;

			using ( Brush brush = new SolidBrush( color ) )
			{
				drawParams.Graphics.FillPolygon( brush, new Point[] {
					new Point( rect.Left, top ),
					new Point( rect.Left + width, top ),
					new Point( rect.Left + width / 2, top + width / 2 ) } );
			}
		}

		/// <summary>
		/// The funnel of the filter drop down button, filled while a filter is active.
		/// </summary>
		internal static void DrawFilterIcon( ref UIElementDrawParams drawParams, bool active, Rectangle rect, Color color )
		{
			int stemWidth = Math.Max( 1, rect.Width / 5 );
			int middle = rect.Left + rect.Width / 2;
			int neck = rect.Top + rect.Height / 2;

			Point[] funnel = new Point[] {
				new Point( rect.Left, rect.Top ),
				new Point( rect.Right, rect.Top ),
				new Point( middle + stemWidth, neck ),
				new Point( middle + stemWidth, rect.Bottom ),
				new Point( middle - stemWidth, rect.Bottom - stemWidth ),
				new Point( middle - stemWidth, neck ) };

			if ( active )
			{
				using ( Brush brush = new SolidBrush( color ) )
					drawParams.Graphics.FillPolygon( brush, funnel );
			}
			else
			{
				using ( Pen pen = new Pen( color ) )
					drawParams.Graphics.DrawPolygon( pen, funnel );
			}
		}

		/// <summary>
		/// The pin of a header that can be fixed: upright while fixed, tilted while not.
		/// </summary>
		internal static void DrawFixedHeaderIndicator( ref UIElementDrawParams drawParams, bool isFixed, Rectangle rect, Color color )
		{
			int middle = rect.Left + rect.Width / 2;
			int headHeight = Math.Max( 2, rect.Height / 2 );

			using ( Pen pen = new Pen( color ) )
			using ( Brush brush = new SolidBrush( color ) )
			{
				Graphics g = drawParams.Graphics;

				if ( isFixed )
				{
					g.FillRectangle( brush, rect.Left + rect.Width / 4, rect.Top, rect.Width / 2, headHeight );
					g.DrawLine( pen, rect.Left, rect.Top + headHeight, rect.Right - 1, rect.Top + headHeight );
					g.DrawLine( pen, middle, rect.Top + headHeight, middle, rect.Bottom - 1 );
				}
				else
				{
					g.DrawRectangle( pen, rect.Left + rect.Width / 4, rect.Top, rect.Width / 2, headHeight );
					g.DrawLine( pen, rect.Left, rect.Bottom - 1, middle, rect.Top + headHeight );
				}
			}
		}

		/// <summary>
		/// The summation sign of the row summary button.
		/// </summary>
		internal static void DrawRowSummaryIcon( ref UIElementDrawParams drawParams, Rectangle rect, Color color )
		{
			using ( Pen pen = new Pen( color ) )
			{
				drawParams.Graphics.DrawLines( pen, new Point[] {
					new Point( rect.Right - 1, rect.Top ),
					new Point( rect.Left, rect.Top ),
					new Point( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2 ),
					new Point( rect.Left, rect.Bottom - 1 ),
					new Point( rect.Right - 1, rect.Bottom - 1 ) } );
			}
		}
	}
}
