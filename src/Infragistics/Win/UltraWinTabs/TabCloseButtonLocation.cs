using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Where the close button of the tabs is shown.
	/// </summary>
	public enum TabCloseButtonLocation
	{
		Default,
		None,
		Tab,
		HeaderArea
	}
}
