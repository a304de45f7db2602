using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The orientation of the text of the tabs.
	/// </summary>
	public enum TextOrientation
	{
		Default,
		Horizontal,
		HorizontalPlus90,
		HorizontalPlus180,
		HorizontalPlus270,
		DefaultPlus90,
		DefaultPlus180,
		DefaultPlus270,
		Vertical,
		Vertical270,
		Horizontal180
	}
}
