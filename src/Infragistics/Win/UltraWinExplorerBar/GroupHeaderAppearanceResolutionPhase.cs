using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The appearances merged in turn when a group header's appearance is resolved.
	/// </summary>
	public enum GroupHeaderAppearanceResolutionPhase
	{
		Edit,
		Selected,
		Active,
		HotTrack,
		Header,
		Control,
		Final
	}
}
