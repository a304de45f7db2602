using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The tool sorting precedence values.
	/// </summary>
	public enum ToolSortingPrecedence
	{
		UsageDataBeforePriority,
		PriorityBeforeUsageData,
		PriorityOnly,
		None
	}
}
