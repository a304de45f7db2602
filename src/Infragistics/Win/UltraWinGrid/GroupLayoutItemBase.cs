using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A group as an item of a row layout area (its cells, its headers or its summaries): the item is laid out by
	/// the group's own layout manager of that area, and is as large as that manager lays its items out.
	/// </summary>
	internal abstract class GroupLayoutItemBase : ILayoutItem
	{
		private UltraGridGroup group;
		private bool firstItem;

		protected GroupLayoutItemBase( UltraGridGroup group )
		{
			this.group = group;
		}

		/// <summary>
		/// The group laid out.
		/// </summary>
		internal UltraGridGroup Group
		{
			get { return this.group; }
		}

		/// <summary>
		/// The row layout settings of the group.
		/// </summary>
		internal RowLayoutColumnInfo RowLayoutGroupInfo
		{
			get { return this.group.RowLayoutGroupInfo; }
		}

		/// <summary>
		/// Whether the item is the first of its area from the left, set as the area is positioned; the group's own
		/// items are then offset for the row selectors.
		/// </summary>
		internal bool FirstItem
		{
			get { return this.firstItem; }
			set { this.firstItem = value; }
		}

		/// <summary>
		/// The group's layout manager of the area, which lays out the group's items.
		/// </summary>
		internal abstract LayoutManagerBase LayoutManager { get; }

		private LayoutContainerCalcSize CalcSizeContainer
		{
			get { return this.group.GetCachedLayoutContainerCalcSize( ); }
		}

		Size ILayoutItem.MinimumSize
		{
			get
			{
				LayoutContainerCalcSize container = this.CalcSizeContainer;
				container.Initialize( );
				return this.LayoutManager.CalculateMinimumSize( container, null );
			}
		}

		Size ILayoutItem.PreferredSize
		{
			get
			{
				LayoutContainerCalcSize container = this.CalcSizeContainer;
				container.Initialize( );
				return this.LayoutManager.CalculatePreferredSize( container, null );
			}
		}

		bool ILayoutItem.IsVisible
		{
			get { return this.group.IsVisibleInLayout; }
		}
	}
}
