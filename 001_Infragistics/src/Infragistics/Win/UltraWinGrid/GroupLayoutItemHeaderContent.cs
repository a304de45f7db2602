using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A group as an item of the header area of the row layout: its headers, laid out by the group's header layout
	/// manager.
	/// </summary>
	internal class GroupLayoutItemHeaderContent : GroupLayoutItemBase
	{
		internal GroupLayoutItemHeaderContent( UltraGridGroup group )
			: base( group )
		{
		}

		internal override LayoutManagerBase LayoutManager
		{
			get { return this.Group.HeaderLayoutManager; }
		}
	}
}
