using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The visual states of formatted text.
	/// </summary>
	[Flags]
	public enum FormattedTextUIState
	{
		Normal = 0,
		HotTracked = 0x1,
		HotTracking = 0x2
	}
}
