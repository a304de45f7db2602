/*
 * Declares the selection manager a control hands its selectable items to: it activates items,
 * selects or unselects one item or a range from a pivot, picks each item's selection strategy,
 * checks selection limits, and follows a drag selection from start through moves, scrolling and
 * mouse up to its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Manages the selection of the selectable items of a control.
	/// </summary>
	public interface ISelectionManager
	{
		bool ActivateItem(ISelectableItem item);
		void ClearInitialSelection();
		void DoDragScrollHorizontal(int timerInterval);
		/// <summary>
		/// Both scroll tests take the timer interval by ref, so a test can change the caller's
		/// interval.
		/// </summary>
		bool DoesDragNeedScrollHorizontal(Point mouseLoc, ref int timerInterval);
		bool DoesDragNeedScrollVertical(Point mouseLoc, ref int timerInterval);
		void DoDragScrollVertical(int timerInterval);
		void EnterSnakingMode(ISelectableItem item);
		Control GetControl();
		ISelectableItem GetPivotItem(ISelectableItem item);
		ISelectionStrategy GetSelectionStrategy(ISelectableItem item);
		bool IsItemSelectableWithCurrentSelection(ISelectableItem item);
		bool IsMaxSelectedItemsExceeded(ISelectableItem item);
		ISelectableItem ItemNearestPoint(Point point, ISelectableItem lastItem);
		void OnDragEnd(bool cancelled);
		void OnDragMove(ref MouseMessageInfo msginfo);
		bool OnDragStart(ISelectableItem item, Point mousePosition);
		void OnMouseUp(ref MouseMessageInfo msginfo);
		bool SelectItem(ISelectableItem item, bool clearExistingSelection);
		bool SelectRange(ISelectableItem item, bool clearExistingSelection);
		void SetInitialSelection(ISelectableItem item);
		void SetPivotItem(ISelectableItem item, bool IsRangeSelect);
		/// <summary>
		/// The item is passed by ref, so the manager can replace it with another item.
		/// </summary>
		void TranslateItem(ref ISelectableItem item);
		bool UnselectItem(ISelectableItem item, bool clearExistingSelection);
		bool UnselectRange(ISelectableItem item, bool clearExistingSelection);
	}
}
