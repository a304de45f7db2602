using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The visual states of a navigation bar button.
	/// </summary>
	[Flags]
	public enum NavigationBarButtonUIState
	{
		Pressed = 0x1,
		HotTracked = 0x2,
		Normal = 0
	}
}
