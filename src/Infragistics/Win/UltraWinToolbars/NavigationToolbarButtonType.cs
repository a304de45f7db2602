using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The navigation toolbar button type values.
	/// </summary>
	public enum NavigationToolbarButtonType
	{
		Back,
		Forward,
		RecentHistory
	}
}
