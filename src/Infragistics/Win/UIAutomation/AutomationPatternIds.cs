/*
 * Gives names to numeric UI automation pattern ids, so a raw int pattern id can be cast to this
 * enum, as the proxy's GetPatternProvider does before asking its stub for a pattern provider.
 */
using System;

namespace Infragistics.Win.UIAutomation
{
	/// <summary>
	/// UI automation control patterns; the values are the UI Automation pattern ids of Windows, and the names ending in Id stand for the same ids.
	/// </summary>
	public enum AutomationPatternIds
	{
		InvokePattern = 10000,
		/// <summary>
		/// Each Id alias shares its pattern's value, so ToString on such a value may return either
		/// name; compare values, not names.
		/// </summary>
		InvokePatternId = InvokePattern,
		SelectionPattern = 10001,
		SelectionPatternId = SelectionPattern,
		ValuePattern = 10002,
		ValuePatternId = ValuePattern,
		RangeValuePattern = 10003,
		RangeValuePatternId = RangeValuePattern,
		ScrollPattern = 10004,
		ScrollPatternId = ScrollPattern,
		ExpandCollapsePattern = 10005,
		ExpandCollapsePatternId = ExpandCollapsePattern,
		GridPattern = 10006,
		GridPatternId = GridPattern,
		GridItemPattern = 10007,
		GridItemPatternId = GridItemPattern,
		MultipleViewPattern = 10008,
		MultipleViewPatternId = MultipleViewPattern,
		WindowPattern = 10009,
		WindowPatternId = WindowPattern,
		SelectionItemPattern = 10010,
		SelectionItemPatternId = SelectionItemPattern,
		DockPattern = 10011,
		DockPatternId = DockPattern,
		TablePattern = 10012,
		TablePatternId = TablePattern,
		TableItemPattern = 10013,
		TableItemPatternId = TableItemPattern,
		TextPattern = 10014,
		TextPatternId = TextPattern,
		TogglePattern = 10015,
		TogglePatternId = TogglePattern,
		TransformPattern = 10016,
		TransformPatternId = TransformPattern,
		ScrollItemPattern = 10017,
		ScrollItemPatternId = ScrollItemPattern,
		/// <summary>
		/// No member has the value 10018, so casting that id gives an unnamed enum value whose
		/// ToString is just the number.
		/// </summary>
		ItemContainerPattern = 10019,
		ItemContainerPatternId = ItemContainerPattern,
		VirtualizedItemPattern = 10020,
		VirtualizedItemPatternId = VirtualizedItemPattern,
		SynchronizedInputPattern = 10021,
		SynchronizedInputPatternId = SynchronizedInputPattern
	}
}
