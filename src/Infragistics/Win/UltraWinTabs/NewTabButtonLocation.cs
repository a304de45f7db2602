using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Where the button that adds a new tab is shown.
	/// </summary>
	public enum NewTabButtonLocation
	{
		Default,
		None,
		Never,
		Start,
		End,
		AfterTabs,
		RightAfterLastTab
	}
}
