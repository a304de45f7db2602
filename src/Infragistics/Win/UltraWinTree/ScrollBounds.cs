using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// How far the tree scrolls at its end.
	/// </summary>
	public enum ScrollBounds
	{
		Default,
		ScrollToLastItem,
		ScrollToFill
	}
}
