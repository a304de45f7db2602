using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A group as an item of the summary area of the row layout: its summaries, laid out by the group's summary layout
	/// manager or by a copy of it made for one summary area.
	/// </summary>
	internal class GroupLayoutItemSummaryContent : GroupLayoutItemBase
	{
		private LayoutManagerBase layoutManager;

		// Set when the summaries are positioned: whether the group's summaries start at the left of the summary area.
		private bool firstItem;

		internal GroupLayoutItemSummaryContent( UltraGridGroup group )
			: base( group )
		{
		}

		internal GroupLayoutItemSummaryContent( UltraGridGroup group, LayoutManagerBase layoutManager )
			: base( group )
		{
			this.layoutManager = layoutManager;
		}

		internal override LayoutManagerBase LayoutManager
		{
			get { return null != this.layoutManager ? this.layoutManager : this.Group.SummaryLayoutManager; }
		}

		/// <summary>
		/// Whether the group's summaries start at the left of the summary area.
		/// </summary>
		internal bool FirstItem
		{
			get { return this.firstItem; }
			set { this.firstItem = value; }
		}
	}
}
