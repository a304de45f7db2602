using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The part of the navigation pane that was clicked.
	/// </summary>
	public enum NavigationPaneClickArea
	{
		GroupHeader,
		GroupItemArea,
		NavigationButtons,
		OverflowButton
	}
}
