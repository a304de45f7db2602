using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The look of the arrows on the tab scroll buttons.
	/// </summary>
	public enum ScrollArrowStyle
	{
		Default,
		Standard,
		VisualStudio,
		WindowsXP
	}
}
