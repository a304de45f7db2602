using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The state of a tab item; a tab can be in several at once.
	/// </summary>
	[Flags]
	public enum TabState
	{
		Normal = 0,
		Selected = 1,
		Hot = 2,
		Active = 4,
		Focused = 8
	}
}
