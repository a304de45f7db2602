using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// When a tab shows its close button.
	/// </summary>
	public enum TabCloseButtonVisibility
	{
		Default,
		Always,
		Never,
		WhenSelected,
		WhenSelectedOrHotTracked
	}
}
