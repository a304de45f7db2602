using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// When the tab area shows its scroll buttons.
	/// </summary>
	public enum TabScrollButtons
	{
		Automatic,
		None,
		Always
	}
}
