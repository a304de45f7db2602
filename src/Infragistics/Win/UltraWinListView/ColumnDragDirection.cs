using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Where a dragged column header would be dropped relative to the header under it.
	/// </summary>
	public enum ColumnDragDirection
	{
		None,
		Before,
		After,
		Undetermined
	}
}
