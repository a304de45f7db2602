using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// How the navigation pane can be expanded and collapsed.
	/// </summary>
	[Flags]
	public enum NavigationPaneExpansionMode
	{
		None = 0,
		OnButtonClick = 1,
		OnSizeChanged = 2,
		AlwaysExpanded = 4,
		Disabled = 8,
		DisplayOnCollapse = 16
	}
}
