using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The visual states of a control.
	/// </summary>
	[Flags]
	public enum ControlUIState
	{
		EditMode = 0x1,
		HotTracked = 0x2,
		Normal = 0
	}
}
