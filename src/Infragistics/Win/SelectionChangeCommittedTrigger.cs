using System;

namespace Infragistics.Win
{
	/// <summary>
	/// What committed a selection change in a list.
	/// </summary>
	public enum SelectionChangeCommittedTrigger
	{
		MouseClick,
		EnterKey,
		AutoSuggest,
		ToggleDropDown
	}
}
