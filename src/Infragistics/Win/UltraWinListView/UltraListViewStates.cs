using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The states of the list view the key action mappings depend on.
	/// </summary>
	[Flags]
	public enum UltraListViewStates
	{
		None = 0,
		ItemActive = 0x1,
		ItemInEditMode = 0x2,
		HasCheckboxes = 0x4,
		SupportsSelection = 0x8,
		SupportsExtendedSelection = 0x10,
		NeedsHorizontalScrollbar = 0x20,
		NeedsVerticalScrollbar = 0x40,
		SupportsHorizontalItemNavigation = 0x80,
		LassoSelectionInProgress = 0x100
	}
}
