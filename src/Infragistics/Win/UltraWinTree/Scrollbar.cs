using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// When the tree shows its scroll bars.
	/// </summary>
	public enum Scrollbar
	{
		Default,
		None,
		Always,
		FlatAsNeeded,
		Automatic,
		Never,
		ShowWhenNeeded,
		HorizontalOnly,
		Show,
		ShowHorizontalIfNeeded,
		ShowVerticalIfNeeded,
		ShowIfNeeded,
		Vertical,
		Horizontal,
		Both
	}
}
