using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The links of a desktop alert window.
	/// </summary>
	public enum DesktopAlertLinkType
	{
		None,
		Caption,
		Text,
		Footer,
		FooterText
	}
}
