using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// What closed a tab.
	/// </summary>
	public enum TabCloseReason
	{
		CloseButton,
		MiddleMouseButton
	}
}
