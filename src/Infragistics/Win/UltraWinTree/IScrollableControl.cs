using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// What the tree's scroll bar control asks of the control it scrolls: its ranges, whether each scroll bar is
	/// shown, and the scroll itself.
	/// </summary>
	public interface IScrollableControl
	{
		/// <summary>The control scrolled.</summary>
		Control Control { get; }

		/// <summary>The client area inside the control's borders.</summary>
		Rectangle RectInsideBorders { get; }

		/// <summary>Whether the scroll bar is shown.</summary>
		bool IsScrollShown( ScrollBarType scrollBarType );

		/// <summary>The distance a page scrolls.</summary>
		int LargeChange( ScrollBarType scrollBarType );

		/// <summary>The largest scroll position.</summary>
		int MaxSize( ScrollBarType scrollBarType );

		/// <summary>The smallest scroll position.</summary>
		int MinSize( ScrollBarType scrollBarType );

		/// <summary>Marks the control's layout dirty after a change of its scroll state.</summary>
		void DirtyControl( );

		/// <summary>Scrolls the control; the new position may be changed by the control.</summary>
		void OnScroll( ScrollBarType scrollBarType, ScrollEventArgs arg, ref int newPosition );
	}
}
