using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The direction in which a desktop alert window scrolls into view.
	/// </summary>
	public enum AnimationScrollDirection
	{
		Default,
		BottomToTop,
		TopToBottom,
		AutoSelect,
		LeftToRight,
		RightToLeft,
		LeftTopToRightBottom,
		RightTopToLeftBottom,
		LeftBottomToRightTop,
		RightBottomToLeftTop
	}
}
