using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The appearances merged in turn when a scroll button's appearance is resolved.
	/// </summary>
	public enum ScrollButtonAppearanceResolutionPhase
	{
		HotTrack,
		ScrollButton,
		Header,
		Control,
		Final
	}
}
