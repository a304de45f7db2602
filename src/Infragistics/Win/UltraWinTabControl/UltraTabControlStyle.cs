/*
 * Lists the tab control's styles as a plain enum whose values are their implicit positions.
 */
using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The styles of the tab control.
	/// </summary>
	public enum UltraTabControlStyle
	{
		/// <summary>
		/// Default is 0, so a field that was never set reads as Default; Invisible ends the list at
		/// 24.
		/// </summary>
		Default,
		Office2007Ribbon,
		NotePage,
		VisualStudio2005,
		VisualStudio2003,
		Wizard,
		PropertyPage,
		PropertyPageSelected,
		NotePageFlat,
		StateButtons,
		Standard,
		ButtonFace,
		OfficeXP55Style,
		Panel,
		InboxTab,
		Flat,
		PropertyPage2003,
		ThemeAware,
		PropertyPageFlat,
		VisualStudio,
		WizardOnion,
		WizardOnionFlat,
		Excel,
		Button,
		Invisible
	}
}
