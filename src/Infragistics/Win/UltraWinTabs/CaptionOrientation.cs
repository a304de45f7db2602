using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The orientation of a tab's caption; the values are those of TextOrientation, which a caption orientation is cast to.
	/// </summary>
	public enum CaptionOrientation
	{
		Default,
		Horizontal,
		HorizontalPlus90,
		HorizontalPlus180,
		HorizontalPlus270,
		DefaultPlus90,
		DefaultPlus180,
		DefaultPlus270
	}
}
