using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The side of the tab area the tabs are on and the end of that side they start from; the plain sides and the flipped forms are the orientations the tab manager lays its rows out by.
	/// </summary>
	public enum TabOrientation
	{
		Default,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		LeftTop,
		LeftBottom,
		RightTop,
		RightBottom,
		Bottom,
		Right,
		LeftUp,
		LeftJustified,
		RightJustified,
		HorizontalTop,
		HorizontalBottom,
		VerticalLeft,
		VerticalRight,
		HorizontalTopFlippedLogically,
		HorizontalBottomFlippedLogically,
		VerticalLeftFlippedLogically,
		VerticalRightFlippedLogically
	}
}
