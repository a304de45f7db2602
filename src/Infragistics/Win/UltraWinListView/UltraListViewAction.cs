/*
 * Names the actions the list view's keys can perform. The first, last, next, previous, above,
 * below and page moves each come in three forms: plain, NoSelect and RangeSelect. After the moves
 * come the actions for edit mode, selection, check state and scrolling.
 */
using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The actions the keys of the list view perform.
	/// </summary>
	public enum UltraListViewAction
	{
		/// <summary>
		/// No member has an explicit value, so each takes its position counted from zero; inserting
		/// or reordering members changes the value of every later one.
		/// </summary>
		ActivateFirst,
		ActivateLast,
		ActivateFirstNoSelect,
		ActivateLastNoSelect,
		ActivateFirstRangeSelect,
		ActivateLastRangeSelect,
		ActivateNext,
		ActivatePrevious,
		ActivateNextNoSelect,
		ActivatePreviousNoSelect,
		ActivateNextRangeSelect,
		ActivatePreviousRangeSelect,
		ActivateAbove,
		ActivateBelow,
		ActivateAboveNoSelect,
		ActivateBelowNoSelect,
		ActivateAboveRangeSelect,
		ActivateBelowRangeSelect,
		PageUp,
		PageDown,
		PageUpNoSelect,
		PageDownNoSelect,
		PageUpRangeSelect,
		PageDownRangeSelect,
		/// <summary>
		/// These four moves within an icon row or column have no NoSelect or RangeSelect forms.
		/// </summary>
		ActivateFirstInIconRow,
		ActivateLastInIconRow,
		ActivateFirstInIconColumn,
		ActivateLastInIconColumn,
		EnterEditMode,
		ExitEditModeSaveChanges,
		ExitEditModeDiscardChanges,
		SelectItem,
		ToggleItemSelectedState,
		SelectAllItems,
		SetNextCheckStateForSelectedItems,
		ScrollVerticalByLargeIncrement,
		ScrollVerticalBySmallDecrement,
		ScrollVerticalBySmallIncrement,
		ScrollVerticalByLargeDecrement,
		ScrollHorizontalBySmallDecrement,
		ScrollHorizontalBySmallIncrement,
		ScrollHorizontalByLargeDecrement,
		ScrollHorizontalByLargeIncrement
	}
}
