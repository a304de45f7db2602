using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Where a node is placed relative to another node.
	/// </summary>
	public enum NodePosition
	{
		Next,
		Previous,
		First,
		Last
	}
}
