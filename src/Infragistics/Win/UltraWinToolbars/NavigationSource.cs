using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// What started a navigation of the navigation toolbar: its back or forward button, its recent history
	/// menu, or the program's code.
	/// </summary>
	public enum NavigationSource
	{
		Back,
		Forward,
		RecentHistory,
		Code
	}
}
