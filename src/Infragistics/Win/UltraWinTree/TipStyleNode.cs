using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Whether the tool tip of a node is shown.
	/// </summary>
	public enum TipStyleNode
	{
		Default,
		Show,
		Hide
	}
}
