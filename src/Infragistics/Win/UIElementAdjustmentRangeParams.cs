using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// How far an adjustable element (a splitter, a resizable edge) may be dragged from where the
	/// drag starts, in pixels each way, and the bars drawn while it is dragged: one across the
	/// element for left/right moves and one for up/down moves. An empty bar is not drawn.
	/// </summary>
	public struct UIElementAdjustmentRangeParams
	{
		/// <summary>How far the element may move to the left, as a delta of zero or less.</summary>
		public int maxDeltaLeft;

		/// <summary>How far the element may move to the right, as a delta of zero or more.</summary>
		public int maxDeltaRight;

		/// <summary>How far the element may move up, as a delta of zero or less.</summary>
		public int maxDeltaUp;

		/// <summary>How far the element may move down, as a delta of zero or more.</summary>
		public int maxDeltaDown;

		/// <summary>The bar drawn while the element is dragged left or right.</summary>
		public Rectangle leftRightAdjustmentBar;

		/// <summary>The bar drawn while the element is dragged up or down.</summary>
		public Rectangle upDownAdjustmentBar;
	}
}
