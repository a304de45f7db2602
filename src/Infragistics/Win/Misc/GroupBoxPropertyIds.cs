using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties of the group boxes in their property change notifications.
	/// </summary>
	public enum GroupBoxPropertyIds
	{
		BorderStyle,
		CaptionAlignment,
		ContentAreaAppearance,
		HeaderAppearance,
		HeaderBorderStyle,
		HeaderPosition,
		VerticalTextOrientation,
		ViewStyle,
		Expanded,
		ExpansionIndicator,
		ExpansionIndicatorCollapsed,
		ExpansionIndicatorExpanded,
		HeaderClickAction,
		HeaderCollapsedAppearance,
		HeaderExpandedAppearance,
		HeaderHotTrackingAppearance,
		HotTracking,
		ShowFocus,
		UseHotTracking
	}
}
