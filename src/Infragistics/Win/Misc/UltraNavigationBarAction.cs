using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The actions the navigation bar performs for keys.
	/// </summary>
	public enum UltraNavigationBarAction
	{
		ActivateFirstLocation,
		ActivateLastLocation,
		ActivateNextLocation,
		ActivatePreviousLocation,
		SelectActiveLocation,
		ExpandActiveLocation,
		CloseLocationsDropDownList,
		ClosePreviousLocationsDropDownList,
		OpenPreviousLocationsDropDownList,
		ExitEditModeCancel,
		ExitEditModeCommit,
		PageUp,
		PageDown,
		EnterEditMode
	}
}
