/*
 * Lists the looks a tab area can take; Default comes first, so it is the zero value that an unset
 * field of this type holds.
 */
using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The look of the tabs.
	/// </summary>
	public enum TabStyle
	{
		Default,
		Standard,
		Flat,
		PropertyPage,
		PropertyPageSelected,
		PropertyPageFlat,
		/// <summary>
		/// Tabs of this look have the sloped leading side whose outline and width TabUtilities
		/// computes.
		/// </summary>
		PropertyPage2003,
		Wizard,
		StateButtons,
		VisualStudio,
		VisualStudio2005,
		VisualStudio2005Rounded,
		VisualStudio2008,
		VisualStudio2010,
		Office2003,
		Office2003Banner,
		Office2007,
		Office2007Ribbon,
		Office2010Ribbon,
		Excel,
		ExcelDefault,
		ListBar,
		WindowsForm,
		InternetExplorer,
		ButtonsInternetExplorer,
		IDE,
		FlatThin,
		Cuboid,
		Chrome
	}
}
