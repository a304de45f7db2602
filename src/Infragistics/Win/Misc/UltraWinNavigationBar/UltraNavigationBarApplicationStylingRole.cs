/*
 * Names the styling roles of the navigation bar's parts; their values are implicit, counted from
 * zero in declaration order.
 */
using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// The application styling roles of the navigation bar.
	/// </summary>
	public enum UltraNavigationBarApplicationStylingRole
	{
		NavigationBarLocationsDropDownList,
		NavigationBarControlArea,
		NavigationBarTextButton,
		NavigationBarDropDownButton,
		NavigationBarListItem,
		/// <summary>
		/// Undefined is 5; the enum's default value, 0, is NavigationBarLocationsDropDownList.
		/// </summary>
		Undefined,
		NavigationBarActionButton,
		NavigationBarPreviousLocationsDropDownButton,
		NavigationBarPreviousLocationsDropDownList,
		NavigationBarLocationDropDownButton,
		NavigationBarSelectedLocationImageArea,
		NavigationBarLocationTextButton,
		NavigationBarButton,
		NavigationBarLocationButton,
		NavigationBarLocationListItem,
		NavigationBarEditModeClickArea
	}
}
