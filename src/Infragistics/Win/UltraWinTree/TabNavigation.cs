using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Where the Tab key moves the focus.
	/// </summary>
	public enum TabNavigation
	{
		Default,
		NextControl,
		NextCell
	}
}
