using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Which side of a tab's content its close button is on.
	/// </summary>
	public enum TabCloseButtonAlignment
	{
		Default,
		AfterContent,
		BeforeContent
	}
}
