/*
 * Names the navigation bar's events as ids that code passes to the bar's event manager to raise
 * them.
 */
using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the events of the navigation bar.
	/// </summary>
	public enum UltraNavigationBarEventIds
	{
		LocationExpanding,
		LocationExpanded,
		LocationCollapsed,
		ActionButtonClicked,
		EnteringEditMode,
		EnteredEditMode,
		ExitingEditMode,
		ExitedEditMode,
		InitializeLocations,
		ActiveLocationChanging,
		ActiveLocationChanged,
		SelectedLocationChanging,
		SelectedLocationChanged,
		NavigationPathParseError,
		LocationToolTipDisplaying,
		/// <summary>
		/// Action buttons raise this before a tool tip shows; handlers may cancel it or change its
		/// text and location.
		/// </summary>
		ActionButtonToolTipDisplaying,
		PreviousLocationsDropDownButtonToolTipDisplaying,
		MouseEnterElement,
		MouseLeaveElement
	}
}
