/*
 * Names the list view's events for the event manager; most changing or entering events sit right
 * before their matching changed or entered events.
 */
using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Identifies the list view's events for the event manager.
	/// </summary>
	public enum UltraListViewEventIds
	{
		/// <summary>
		/// Values run from zero in declaration order, so moving a member renumbers every member
		/// after it.
		/// </summary>
		ItemEnteringEditMode,
		ItemEnteredEditMode,
		ItemExitingEditMode,
		EditError,
		ItemExitedEditMode,
		ItemActivating,
		ItemActivated,
		ViewChanged,
		ItemDoubleClick,
		MouseEnterElement,
		MouseLeaveElement,
		GestureQueryStatus,
		GestureStarting,
		PanGesture,
		GestureCompleted,
		ZoomGesture,
		RotateGesture,
		PressAndTapGesture,
		TwoFingerTapGesture,
		PressAndHoldGesture,
		ColumnSorting,
		ColumnSorted,
		ColumnResized,
		ToolTipDisplaying,
		ColumnResizing,
		ColumnMoving,
		ColumnMoved,
		ItemCheckStateChanging,
		ItemCheckStateChanged,
		ItemSelectionChanging,
		ItemSelectionChanged
	}
}
