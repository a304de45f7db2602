using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// What the width of a column is fitted to when it is sized automatically.
	/// </summary>
	public enum ColumnAutoSizeMode
	{
		Default,
		None,
		VisibleNodes,
		AllNodesWithDescendants
	}
}
