using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// How the tab control moves from one tab to the next.
	/// </summary>
	public enum NavigationStyle
	{
		Default,
		AutoSelect,
		Activate
	}
}
