using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The appearances merged in turn when a group's item area appearance is resolved.
	/// </summary>
	public enum GroupItemAreaAppearanceResolutionPhase
	{
		Selected,
		Active,
		HotTrack,
		ItemArea,
		Group,
		Control,
		Final
	}
}
