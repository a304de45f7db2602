using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The order in which tabs are sorted.
	/// </summary>
	public enum SortDirection
	{
		Ascending,
		Descending
	}
}
