using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The sort order of a column.
	/// </summary>
	public enum Sorting
	{
		None,
		Descending,
		Ascending
	}
}
