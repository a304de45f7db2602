/*
 * Names each reported scroll bar setting with an implicit int value counted from zero in
 * declaration order, so Appearance is 0 and Visible is 41.
 */
using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The ids of the properties whose changes ScrollBar reports in its PropChangeInfo.
	/// </summary>
	public enum ScrollBarPropertyIds
	{
		/// <summary>
		/// Inserting or reordering members renumbers every later id, which changes any id stored or
		/// compared as a number.
		/// </summary>
		Appearance,
		AppearanceHorizontal,
		AppearanceVertical,
		AutoDisable,
		AutoRepeatDelay,
		ButtonAppearance,
		ButtonAppearanceHorizontal,
		ButtonAppearanceVertical,
		ButtonStyle,
		CancelScroll,
		Enabled,
		HorizontalScrollBarArrowWidth,
		HorizontalScrollBarHeight,
		LargeChange,
		Maximum,
		MinMaxButtonsVisible,
		Minimum,
		MinimumThumbHeight,
		MinimumThumbWidth,
		Orientation,
		PriorityScrolling,
		RightToLeft,
		ScrollBarArrowStyle,
		ScrollBarLook,
		ScrollButtonSize,
		ScrollTipEnabled,
		ShowMinMaxButtons,
		ShowsFocus,
		SmallChange,
		ThumbAppearance,
		ThumbAppearanceHorizontal,
		ThumbAppearanceVertical,
		ThumbRect,
		ThumbReposition,
		TrackAppearance,
		TrackAppearanceHorizontal,
		TrackAppearanceVertical,
		Value,
		VerticalScrollBarArrowHeight,
		VerticalScrollBarWidth,
		ViewStyle,
		Visible
	}
}
