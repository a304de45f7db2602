using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The kind of control the explorer bar behaves as.
	/// </summary>
	public enum UltraExplorerBarStyle
	{
		Default,
		ExplorerBar,
		Listbar,
		OutlookNavigationPane,
		Toolbox,
		VisualStudio2005Toolbox
	}
}
