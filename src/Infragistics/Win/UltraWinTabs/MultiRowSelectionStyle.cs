using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// What happens to the rows when a tab in another row of a multi-row tab area is selected.
	/// </summary>
	public enum MultiRowSelectionStyle
	{
		Default,
		DefaultForStyle,
		SwapRow,
		ScrollRow,
		ScrollRowWrap,
		HighlightTab,
		TabFirst,
		TabFirstNoScroll,
		RowFirst,
		RowStable
	}
}
