using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Whether a scrolled control follows the thumb while it is dragged or only when it is released.
	/// </summary>
	public enum ScrollMode
	{
		Default,
		Immediate,
		Deferred
	}
}
