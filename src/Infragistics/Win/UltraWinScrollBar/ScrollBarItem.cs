using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A part of a scroll bar.
	/// </summary>
	public enum ScrollBarItem
	{
		ScrollBar,
		Thumb,
		Track,
		ArrowUp,
		ArrowDown,
		ArrowLeft,
		ArrowRight,
		MinMaxUp,
		MinMaxDown,
		MinMaxLeft,
		MinMaxRight,
		ScrollBarButton,
		SubTrackUp,
		SubTrackDown,
		SubTrackLeft,
		SubTrackRight
	}
}
