using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties of the navigation bar and its objects.
	/// </summary>
	public enum NavigationBarPropertyIds
	{
		/// <summary>
		/// Members take implicit values in declaration order, with DisplayText as 0, so inserting
		/// or reordering one renumbers every member after it.
		/// </summary>
		DisplayText,
		IncludeTextInFullPath,
		Text,
		ToolTipText,
		Visible,
		Settings,
		Locations,
		ItemAdded,
		ItemRemoved,
		CollectionCleared,
		ActionButtons,
		DropDownButtonAppearance,
		DropDownButtonHotTrackAppearance,
		DropDownButtonPressedAppearance,
		DropDownButtonVisible,
		MaximumDropDownItems,
		MaximumItems,
		Appearance,
		DropDownListAppearance,
		DropDownButtonToolTipText,
		/// <summary>
		/// Undefined is 20, not 0, so a default-initialised value of this type is DisplayText.
		/// </summary>
		Undefined,
		PreviousLocations,
		HotTrackAppearance,
		PressedAppearance,
		ActiveAppearance,
		SelectedAppearance,
		LocationsDropDownListAppearance,
		MaximumTextButtonWidth,
		TextButtonDisplayStyle,
		AutoSize,
		EditModeAppearance,
		ActiveLocation,
		DrawsFocusRect,
		ExpandedLocation,
		ImageSize,
		PathSeparator,
		SelectedLocationImageVisible,
		SelectedLocation,
		LocationSettings,
		ActionButtonSettings,
		PreviousLocationsSettings,
		RootLocation
	}
}
