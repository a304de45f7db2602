using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Whether a tip shows the position while the scroll thumb is dragged.
	/// </summary>
	public enum ScrollTipStyle
	{
		Default,
		Show,
		Hide
	}
}
