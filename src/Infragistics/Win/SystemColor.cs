/*
 * Names the system colours by their index, so a member can be passed as a GetSysColor index
 * without a lookup.
 */
using System;

namespace Infragistics.Win
{
	/// <summary>
	/// A system color; the values are the GetSysColor indexes.
	/// </summary>
	public enum SystemColor
	{
		ScrollBar = 0,
		Desktop = 1,
		ActiveCaption = 2,
		InactiveCaption = 3,
		Menu = 4,
		Window = 5,
		WindowFrame = 6,
		MenuText = 7,
		WindowText = 8,
		ActiveCaptionText = 9,
		ActiveBorder = 10,
		InactiveBorder = 11,
		AppWorkspace = 12,
		Highlight = 13,
		HighlightText = 14,
		Control = 15,
		ControlDark = 16,
		GrayText = 17,
		ControlText = 18,
		InactiveCaptionText = 19,
		ControlLightLight = 20,
		ControlDarkDark = 21,
		ControlLight = 22,
		InfoText = 23,
		Info = 24,
		/// <summary>
		/// Index 25 has no member here, so HotTrack follows Info with a gap in the numbering.
		/// </summary>
		HotTrack = 26
	}
}
