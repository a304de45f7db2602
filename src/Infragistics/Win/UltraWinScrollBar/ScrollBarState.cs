using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The states of a scroll bar used by its key action mappings.
	/// </summary>
	[Flags]
	public enum ScrollBarState
	{
		None = 0,
		ThumbDrag = 1
	}
}
