/*
 * Names control states as bit flags that are combined with bitwise OR into one 64-bit value and
 * tested by masking. Each member after None holds its own bit, from bit 0 to bit 39, so any mix of
 * states can be stored without clashing.
 */
using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The states of the control that key action mappings require or disallow.
	/// </summary>
	[Flags]
	public enum UltraExplorerBarStates : long
	{
		/// <summary>
		/// Zero carries no bit, so masking a state value with None always gives zero and never
		/// tests true.
		/// </summary>
		None = 0,
		ActiveGroupExists = 1L << 0,
		ActiveGroupExpanded = 1L << 1,
		ActiveGroupIsFirstGroup = 1L << 2,
		ActiveGroupIsLastGroup = 1L << 3,
		ActiveItemExists = 1L << 4,
		ActiveItemIsFirstItemInGroup = 1L << 5,
		ActiveItemIsLastItemInGroup = 1L << 6,
		ActiveItemIsInLastGroup = 1L << 7,
		ActiveItemIsInFirstGroup = 1L << 8,
		ActiveGroupOrItemExists = 1L << 9,
		ActiveGroupOrItemIsFirst = 1L << 10,
		ActiveGroupOrItemIsLast = 1L << 11,
		GroupPreceedingActiveGroupExpanded = 1L << 12,
		GroupPreceedingActiveItemGroupExpanded = 1L << 13,
		GroupPreceedingActiveGroupSelected = 1L << 14,
		GroupFollowingActiveGroupExpanded = 1L << 15,
		GroupFollowingActiveItemGroupExpanded = 1L << 16,
		ListbarMode = 1L << 17,
		ExplorerBarMode = 1L << 18,
		VisualStudio2005ToolboxMode = 1L << 19,
		InEditMode = 1L << 20,
		OutlookNavigationPaneMode = 1L << 21,
		ActiveGroupIsSelected = 1L << 22,
		VisibleGroupExists = 1L << 23,
		LastGroupIsSelected = 1L << 24,
		IsMultiColumn = 1L << 25,
		CanTabNextFromActiveGroupOrItem = 1L << 26,
		CanTabPreviousFromActiveGroupOrItem = 1L << 27,
		ActivateableGroupOrItemExists = 1L << 28,
		ActiveItemIsLastCurrentlyVisibleItemInGroup = 1L << 29,
		ActiveItemIsFirstCurrentlyVisibleItemInGroup = 1L << 30,
		ActiveGroupOrItemIsLastCurrentlyVisibleGroupOrItem = 1L << 31,
		/// <summary>
		/// From here the bits lie past 32, which is why the enum's base is long. The L suffix
		/// matters: an int shift 1 &lt;&lt; 32 would wrap to 1 and clash with ActiveGroupExists.
		/// </summary>
		ActiveGroupOrItemIsFirstCurrentlyVisibleGroupOrItem = 1L << 32,
		ActiveGroupOrItemIsEditable = 1L << 33,
		QuickCustomizeButtonActive = 1L << 34,
		ActiveGroupInOverflowArea = 1L << 35,
		ActiveGroupIsFirstActivateableOverflowGroup = 1L << 36,
		ActiveGroupIsLastActivateableGroup = 1L << 37,
		NavigationPaneFlyoutVisible = 1L << 38,
		ActiveItemIsStateButton = 1L << 39
	}
}
