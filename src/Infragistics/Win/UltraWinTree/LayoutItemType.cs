using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The kind of node layout item: a cell or a header.
	/// </summary>
	public enum LayoutItemType
	{
		Cell,
		Header
	}
}
