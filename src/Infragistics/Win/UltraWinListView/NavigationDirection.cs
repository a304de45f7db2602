using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The direction in which the next node or cell is looked for.
	/// </summary>
	public enum NavigationDirection
	{
		Left,
		Right,
		Above,
		Below
	}
}
