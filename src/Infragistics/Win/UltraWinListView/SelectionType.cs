using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// How many items may be selected.
	/// </summary>
	public enum SelectionType
	{
		None,
		Extended,
		Single
	}
}
