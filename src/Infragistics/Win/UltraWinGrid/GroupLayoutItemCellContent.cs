using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A group as an item of the cell area of the row layout: its cells, laid out by the group's row layout manager.
	/// </summary>
	internal class GroupLayoutItemCellContent : GroupLayoutItemBase
	{
		internal GroupLayoutItemCellContent( UltraGridGroup group )
			: base( group )
		{
		}

		internal override LayoutManagerBase LayoutManager
		{
			get { return this.Group.RowLayoutManager; }
		}
	}
}
