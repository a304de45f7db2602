using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// The images of the navigation bar; each names its embedded resource.
	/// </summary>
	public enum ImageName
	{
		Undefined,
		Folder,
		HomeButton,
		ChevronLeft,
		DropDownButton,
		DropDownButtonPressed,
		DropDownButtonDown,
		DropDownButtonRight,
		PreviousLocationsDropDown,
		PreviousLocationsDropDownEditMode,
		PreviousLocationsDropDownButton,
		PreviousLocationsDropDownButtonPressed
	}
}
