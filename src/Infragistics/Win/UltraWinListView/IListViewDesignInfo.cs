using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// What the list view's designers read of it: its columns in a view's visible order and their resolved widths.
	/// </summary>
	public interface IListViewDesignInfo
	{
		/// <summary>
		/// The main column and the sub-item columns, in their visible order in the view.
		/// </summary>
		UltraListViewColumnBase[] GetColumns( UltraListViewStyle viewStyle );

		/// <summary>
		/// The width the column is shown with.
		/// </summary>
		int GetColumnWidthResolved( UltraListViewColumnBase listColumn );
	}
}
