using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The style a scroll bar is drawn in.
	/// </summary>
	public enum ScrollBarViewStyle
	{
		Default,
		Standard,
		Office2007,
		Office2010,
		Office2013,
		WindowsVista,
		ScenicRibbon,
		Outlook2007,
		Windows8,
		WindowsXP,
		Office2003,
		Office2007Blue,
		Office2007Black,
		Office2007Silver,
		VisualStudio,
		VisualStudio2005,
		VisualStudio2012,
		VisualStudio2013,
		TaskPane
	}
}
