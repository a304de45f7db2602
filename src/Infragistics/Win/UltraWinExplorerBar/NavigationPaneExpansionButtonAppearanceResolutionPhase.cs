using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The appearances merged in turn when the navigation pane expansion button's appearance is resolved.
	/// </summary>
	public enum NavigationPaneExpansionButtonAppearanceResolutionPhase
	{
		HotTrack,
		Normal,
		Final
	}
}
