using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Helpers of the row layout's areas: label positions, merged borders, overlapping spans and
	/// the active scroll regions.
	/// </summary>
	internal static class LayoutUtility
	{
		/// <summary>
		/// The size a header without a label takes: none in a separate header area, else the
		/// content's.
		/// </summary>
		internal static Size AccountForLabelPosition( UltraGridBand band, Size contentSize )
		{
			if ( null != band && RowLayoutLabelStyle.Separate == band.RowLayoutLabelStyle )
				return new Size( contentSize.Width, 0 );

			return contentSize;
		}

		/// <summary>
		/// Moves an item that does not start at the container's leading or top edge one pixel back
		/// over its neighbour, so their borders are drawn as one.
		/// </summary>
		internal static void ItemMergeBorderHelper( ref Rectangle rect, ILayoutItem item, Rectangle containerRect, bool rightToLeft )
		{
			if ( rightToLeft )
			{
				if ( rect.Right < containerRect.Right )
					rect.Width++;
			}
			else if ( rect.X > containerRect.X )
			{
				rect.X--;
				rect.Width++;
			}

			if ( rect.Y > containerRect.Y )
			{
				rect.Y--;
				rect.Height++;
			}
		}

		/// <summary>
		/// True when the spans [origin1, origin1 + span1) and [origin2, origin2 + span2) overlap.
		/// </summary>
		internal static bool Intersects( int origin1, int span1, int origin2, int span2 )
		{
			return origin1 < origin2 + span2 && origin2 < origin1 + span1;
		}

		/// <summary>
		/// True when the element is in the active row and column scroll regions.
		/// </summary>
		internal static bool IsElementInActiveScrollRegion( UIElement element )
		{
			RowColRegionIntersectionUIElement intersection = null == element ? null
				: element.GetAncestor( typeof( RowColRegionIntersectionUIElement ) ) as RowColRegionIntersectionUIElement;

			if ( null == intersection || null == intersection.RowScrollRegion || null == intersection.RowScrollRegion.Layout )
				return false;

			UltraGridLayout layout = intersection.RowScrollRegion.Layout;
			return intersection.RowScrollRegion == layout.ActiveRowScrollRegion
				&& intersection.ColScrollRegion == layout.ActiveColScrollRegion;
		}
	}
}
