using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Where a moved tab goes relative to another tab.
	/// </summary>
	public enum RelativePosition
	{
		Before,
		After
	}
}
