using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The states of the navigation bar that key action mappings test.
	/// </summary>
	[Flags]
	public enum UltraNavigationBarStates
	{
		None = 0,
		InEditMode = 0x1,
		LocationActive = 0x2,
		LocationExpanded = 0x4,
		FirstLocationButtonActive = 0x8,
		LastLocationButtonActive = 0x10,
		FirstLocationListItemActive = 0x20,
		LastLocationListItemActive = 0x40,
		ActiveLocationHasDropDownButton = 0x80,
		PreviousLocationsDropDownVisible = 0x100,
		EditorHasText = 0x200,
		PreviousLocationsDropDownHasSelectedItem = 0x400,
		HotTracking = 0x800
	}
}
