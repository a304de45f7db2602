using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Where a scroll bar shows its arrow buttons.
	/// </summary>
	public enum ScrollBarArrowStyle
	{
		Default,
		None,
		OneAtEachEnd,
		BothAtEachEnd,
		BothAtLeftTop,
		BothAtRightBottom
	}
}
