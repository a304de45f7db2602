using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The appearances merged in turn when a navigation pane overflow button's appearance is resolved.
	/// </summary>
	public enum NavigationOverflowButtonAppearanceResolutionPhase
	{
		Selected,
		Active,
		HotTrack,
		Button,
		Control,
		Final
	}
}
