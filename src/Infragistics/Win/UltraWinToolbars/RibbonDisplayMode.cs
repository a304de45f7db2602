using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon display mode values.
	/// </summary>
	public enum RibbonDisplayMode
	{
		TabsOnly,
		TabsAndTools,
		AutoHide,
		Default,
		Normal,
		Full
	}
}
