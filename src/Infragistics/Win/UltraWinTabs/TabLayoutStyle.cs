using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// How the tabs are laid out in one row or several.
	/// </summary>
	public enum TabLayoutStyle
	{
		SingleRowAutoSize,
		SingleRowFixed,
		SingleRowCompressed,
		SingleRowSizeToFit,
		SingleRowJustified,
		SingleRowTabsPerRow,
		MultiRowAutoSize,
		MultiRowFixed,
		MultiRowCompressed,
		MultiRowSizeToFit,
		MultiRowTabsPerRow,
		MultiRowStandard
	}
}
