using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// What part of an item is highlighted while the mouse is over it.
	/// </summary>
	public enum ItemHotTrackStyle
	{
		Default,
		NoHighlight,
		HighlightEntireItem,
		HighlightText,
		HighlightImage
	}
}
