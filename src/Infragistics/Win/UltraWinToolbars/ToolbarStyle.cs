/*
 * Lists toolbar style values numbered from zero in declaration order with no explicit numbers, so
 * each member's number is its position.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The toolbar style values.
	/// </summary>
	public enum ToolbarStyle
	{
		Office2000,
		WindowsVista,
		Office2007,
		ScenicRibbon,
		Office2010,
		Office2013,
		OfficeXP,
		/// <summary>
		/// Default is 7, not zero; an unset field of this type holds Office2000.
		/// </summary>
		Default,
		VisualStudio2005,
		VisualStudio2010,
		VisualStudio2013,
		Office12,
		Standard,
		Office2003,
		Office2007Silver,
		Office2007Black,
		Office2007Blue,
		Office2007Aqua,
		Office2007Generic,
		Office2003Plus,
		Binder2010,
		Office365,
		OutlookLight,
		OutlookDark,
		OutlookLightGray,
		ScenicRibbonStyle,
		Office2003_OutlookPane,
		WindowsXP,
		Windows7,
		Windows8,
		WindowsXPToolbar,
		WindowsXPMenus,
		Professional,
		Custom,
		VS2005,
		Office2007ScenicRibbon,
		VisualStudio2008,
		Office2000Plus,
		IE4,
		/// <summary>
		/// IE7 is 39, the highest value.
		/// </summary>
		IE7
	}
}
