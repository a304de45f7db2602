using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The visual states of a button element.
	/// </summary>
	[Flags]
	public enum ButtonUIState
	{
		HotTracked = 0x1,
		Normal = 0,
		Pressed = 0x2
	}
}
