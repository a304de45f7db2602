using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// How the control scrolls when a group is expanded or the active control changes.
	/// </summary>
	public enum AutoScrollStyle
	{
		None,
		BringActiveControlIntoView,
		OnlyExpanded
	}
}
