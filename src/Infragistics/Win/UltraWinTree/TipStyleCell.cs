using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Whether the tool tip of a cell is shown.
	/// </summary>
	public enum TipStyleCell
	{
		Default,
		Hide,
		Show
	}
}
