using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Which nodes ExpandAll expands.
	/// </summary>
	public enum ExpandAllType
	{
		Always,
		OnlyNodesWithChildren
	}
}
