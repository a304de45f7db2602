using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Which tab SelectTab selects.
	/// </summary>
	public enum SelectTabDirection
	{
		FirstVisibleTab,
		NextVisibleTab,
		PreviousVisibleTab,
		LastVisibleTab
	}
}
