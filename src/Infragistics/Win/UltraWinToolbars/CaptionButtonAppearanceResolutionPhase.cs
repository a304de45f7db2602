using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The caption button appearance resolution phase values.
	/// </summary>
	public enum CaptionButtonAppearanceResolutionPhase
	{
		Hottrack,
		Pressed,
		Normal,
		Initial,
		HotTrack,
		Tool,
		ToolOwner,
		Final
	}
}
