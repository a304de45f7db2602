using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The ids of the properties of TabSettings and TabInfo whose changes they report in their PropChangeInfo.
	/// </summary>
	public enum TabPropertyIds
	{
		Appearances,
		AutoSelect,
		AutoSelectDelay,
		ButtonStyle,
		CaptionOrientation,
		HotTrackTabAppearance,
		HotTracking,
		HotkeyPrefix,
		ImageList,
		ImageSize,
		InterTabSpacing,
		MaxTabWidth,
		Padding,
		ScaleImages,
		ScrollArrowStyle,
		ScrollButtons,
		SelectedTabAppearance,
		Settings,
		ShowButtonSeparators,
		ShowCloseButton,
		ShowToolTips,
		TabAppearance,
		TabAreaAppearance,
		TabButtonStyle,
		TabHeight,
		TabItem,
		TabLocation,
		TabSizing,
		TabStyle,
		TabWidth,
		Tabs,
		TabsPerRow
	}
}
