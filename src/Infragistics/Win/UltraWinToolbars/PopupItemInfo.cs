using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The popup item info values.
	/// </summary>
	[Flags]
	public enum PopupItemInfo
	{
		Normal = 0,
		Selected = 1,
		Active = 2,
		LabelHeader = 4,
		NavigationMenuItem = 8
	}
}
