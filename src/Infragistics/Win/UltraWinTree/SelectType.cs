using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// How many nodes may be selected and whether a selection can be dragged.
	/// </summary>
	public enum SelectType
	{
		Default,
		None,
		Extended,
		ExtendedAutoDrag,
		Single,
		SingleAutoDrag
	}
}
