using System;

namespace Infragistics.Win
{
	/// <summary>
	/// An action of a value list drop-down.
	/// </summary>
	public enum ValueListDropDownAction
	{
		SelectNextItem,
		SelectPreviousItem,
		SelectFirstItem,
		SelectLastItem,
		PageDown,
		PageUp,
		CommitSelection,
		CloseDropDown
	}
}
