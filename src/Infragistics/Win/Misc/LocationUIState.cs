using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The visual states of a navigation bar location.
	/// </summary>
	[Flags]
	public enum LocationUIState
	{
		TextButtonHotTracked = 0x1,
		DropDownButtonHotTracked = 0x2,
		Selected = 0x4,
		ListItemHotTracked = 0x8,
		ButtonActive = 0x10,
		ListItemActive = 0x20,
		Expanded = 0x40,
		Pressed = 0x80,
		Normal = 0
	}
}
