using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The user action that resizes a column.
	/// </summary>
	public enum ColumnResizingUIAction
	{
		None,
		DoubleClick,
		AdjustableAreaDrag,
		AdjustableAreaDoubleClick
	}
}
