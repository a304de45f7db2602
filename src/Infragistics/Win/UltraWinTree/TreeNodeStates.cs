using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The states of a node whose appearances the application style defines for the tree.
	/// </summary>
	[Flags]
	public enum TreeNodeStates
	{
		None = 0,
		HotTracking = 0x1,
		Active = 0x2,
		Selected = 0x4,
		Expanded = 0x8
	}
}
