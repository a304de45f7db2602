using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Whether the navigation pane is expanded or collapsed.
	/// </summary>
	public enum NavigationPaneExpandedState
	{
		Expanded,
		Collapsed
	}
}
