using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A strategy for selecting items with the mouse and keyboard.
	/// </summary>
	public interface ISelectionStrategy
	{
		bool OnMouseMessage(Infragistics.Shared.ISelectableItem item, ref MouseMessageInfo msginfo);
		void OnCancelMode();

		/// <summary>
		/// True when the strategy lets several items be selected.
		/// </summary>
		bool IsMultiSelect { get; }

		/// <summary>
		/// True when the strategy lets one item at most be selected.
		/// </summary>
		bool IsSingleSelect { get; }

		/// <summary>
		/// Selects the item the keyboard moved to, as Shift and Ctrl ask.
		/// </summary>
		bool ProcessKeyBoardItem(Infragistics.Shared.ISelectableItem item, bool shift, bool control);

		/// <summary>
		/// Selects the item the keyboard moved to, as Shift and Ctrl ask; with toggle, Ctrl toggles the item's selection.
		/// </summary>
		bool ProcessKeyBoardItem(Infragistics.Shared.ISelectableItem item, bool shift, bool control, bool toggle);

		/// <summary>
		/// True when the keyboard may move to the item with the given Shift and Ctrl state.
		/// </summary>
		bool CanItemBeNavigatedTo(Infragistics.Shared.ISelectableItem item, bool shift, bool control);
	}
}
