using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The direction in which the next node or cell is looked for.
	/// </summary>
	public enum NavigationDirection
	{
		Next,
		First,
		Previous,
		Last,
		Below,
		Above
	}
}
