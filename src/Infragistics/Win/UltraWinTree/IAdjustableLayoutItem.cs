using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A node layout item (a column's cell or header) the user resizes with the mouse: where it can be resized, the
	/// range and cursor of a resize, and the resize itself.
	/// </summary>
	public interface IAdjustableLayoutItem
	{
		/// <summary>Applies the resize by the delta.</summary>
		void ApplyAdjustment( Point delta, UIElement dragElement );

		/// <summary>Whether a resize may start at the mouse press.</summary>
		bool CanStartAdjustment( MouseEventArgs e, bool allowSpanResize, Orientation resizeDirection, UIElement element );

		/// <summary>The cursor shown over the point.</summary>
		Cursor GetAdjustableCursor( Point point, bool allowSpanResize, LayoutItemResizeDirection resizeDirection );

		/// <summary>The range the resize may take.</summary>
		void GetAdjustmentRange( Point point, out UIElementAdjustmentRangeParams range, UIElement element, LayoutItemResizeDirection resizeDirection );

		/// <summary>The resize was cancelled.</summary>
		void OnElementAdjustmentAborted( );

		/// <summary>The horizontal delta of the resize changed.</summary>
		void OnNewDeltaX( int newDeltaX, UIElement element );

		/// <summary>The vertical delta of the resize changed.</summary>
		void OnNewDeltaY( int newDeltaY, UIElement element );

		/// <summary>Whether the item can be resized horizontally at the point.</summary>
		bool SupportsLeftRightAdjustmentsFromPoint( Point point, bool header );

		/// <summary>Whether the item can be resized vertically at the point.</summary>
		bool SupportsUpDownAdjustmentsFromPoint( Point point, bool header );
	}
}
