using System;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The look of a form manager's caption, borders and caption buttons.
	/// </summary>
	public enum UltraFormStyle
	{
		/// <summary>The default: resolved from the application's style.</summary>
		Default,
		/// <summary>The standard look.</summary>
		Standard,
		/// <summary>Office 2000.</summary>
		Office2000,
		/// <summary>Office XP.</summary>
		OfficeXP,
		/// <summary>The earlier Office XP look.</summary>
		OfficeXPOld,
		/// <summary>Office 2003.</summary>
		Office2003,
		/// <summary>Visual Studio 2005.</summary>
		VisualStudio2005,
		/// <summary>Windows XP.</summary>
		WindowsXP,
		/// <summary>Windows Vista.</summary>
		WindowsVista,
		/// <summary>Office 2007.</summary>
		Office2007,
		/// <summary>Office 2010.</summary>
		Office2010,
		/// <summary>Office 2013.</summary>
		Office2013,
		/// <summary>The scenic ribbon.</summary>
		ScenicRibbon,
		/// <summary>Alpha blended elements.</summary>
		AlphaBlending,
		/// <summary>Casablanca.</summary>
		Casablanca
	}
}
