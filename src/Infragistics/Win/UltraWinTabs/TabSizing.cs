using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// How the tabs are sized.
	/// </summary>
	public enum TabSizing
	{
		Default,
		AutoSize,
		Fixed,
		Compressed,
		SizeToFit,
		JustifyFill,
		TabsPerRow
	}
}
