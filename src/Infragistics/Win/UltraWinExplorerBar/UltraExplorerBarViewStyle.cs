using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The look the control is drawn with.
	/// </summary>
	public enum UltraExplorerBarViewStyle
	{
		Default,
		Standard,
		XP,
		XPExplorerBar,
		Office2000,
		Office2003,
		Office2007,
		VisualStudio2005,
		VisualStudio2005ToolboxStyle,
		NavigationPane,
		OutlookNavigationPane,
		OutlookNavigationPaneStyle
	}
}
