using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The appearances merged in turn when an item's appearance is resolved.
	/// </summary>
	public enum ItemAppearanceResolutionPhase
	{
		Edit,
		Checked,
		Selected,
		Active,
		HotTrack,
		Item,
		Group,
		Control,
		Final
	}
}
