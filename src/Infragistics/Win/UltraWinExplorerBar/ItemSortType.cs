using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// How the items of a group are sorted.
	/// </summary>
	public enum ItemSortType
	{
		Default,
		None,
		Ascending,
		Descending,
		SortedComparer
	}
}
