using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The sort order of nodes or a column.
	/// </summary>
	public enum SortType
	{
		Default,
		None,
		Ascending,
		Descending
	}
}
