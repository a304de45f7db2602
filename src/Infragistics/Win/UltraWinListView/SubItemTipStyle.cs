using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// When the tool tip of a sub-item is shown.
	/// </summary>
	public enum SubItemTipStyle
	{
		Default,
		ShowIfNeeded,
		Hide,
		ShowAlways
	}
}
