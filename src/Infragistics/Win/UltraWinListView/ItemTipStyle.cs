using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// When the tool tip of an item is shown.
	/// </summary>
	public enum ItemTipStyle
	{
		Automatic,
		Hide,
		ShowAlways,
		ShowIfNeeded,
		ShowAllColumns
	}
}
