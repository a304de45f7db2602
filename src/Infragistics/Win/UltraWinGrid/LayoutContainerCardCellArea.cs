using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The layout container of a card's cell area in a row layout: it places a cell element for
	/// each column item and lays a group's items out in the group's rectangle.
	/// </summary>
	internal class LayoutContainerCardCellArea : LayoutContainerBase
	{
		private RowCellAreaUIElementBase containerElem;
		private UltraGridRow row;
		private bool sameRow;
		private bool cellBordersMergeable;

		private LayoutContainerCardCellArea()
		{
		}

		internal static LayoutContainerCardCellArea CreateEmpty()
		{
			return new LayoutContainerCardCellArea();
		}

		/// <summary>
		/// Ties the container to the card's cell area element and the elements it can reuse.
		/// </summary>
		internal void Initialize( UltraGridBand band, Rectangle cellAreaRect, RowCellAreaUIElementBase containerElem, UIElementsCollection oldElements )
		{
			this.band = band;
			this.containerRect = cellAreaRect;
			this.containerElem = containerElem;
			this.oldElements = oldElements;
			this.sameRow = false;
			this.cellBordersMergeable = band.Layout.CanMergeAdjacentBorders( band.BorderStyleCellResolved );
			this.clipRect = null == containerElem ? Rectangle.Empty : containerElem.ClipRect;
			this.row = null == containerElem ? null : containerElem.Row;
			this.isLayoutDesigner = null != containerElem && LayoutContainerHelper.IsRowLayoutDesignerElement( containerElem );
		}

		/// <summary>
		/// Places the cell element of a column item, or lays a group's items out in its rectangle.
		/// </summary>
		public override void PositionItem( ILayoutItem item, Rectangle rect, object containerContext )
		{
			if ( this.cellBordersMergeable )
				LayoutUtility.ItemMergeBorderHelper( ref rect, item, this.containerRect, false );

			UltraGridColumn column = item as UltraGridColumn;

			if ( null != column )
			{
				if ( null == this.containerElem )
				{
					column.RowLayoutColumnInfo.CachedItemRectCell = rect;
					return;
				}

				if ( !this.ShouldPositionElement( rect ) || !column.RowLayoutColumnInfo.ShouldPositionCellElement
					|| LayoutContainerHelper.IsCellHidden( this.row, column ) )
					return;

				this.containerElem.AddElementHelper( this.oldElements, typeof( CellUIElementBase ), rect, this.clipRect, this.row, column, ref this.sameRow, true, true );
				return;
			}

			GroupLayoutItemCellContent groupItem = item as GroupLayoutItemCellContent;

			if ( null != groupItem && null != this.containerElem && this.ShouldPositionElement( rect )
				&& groupItem.RowLayoutGroupInfo.ShouldPositionCellElement )
			{
				LayoutContainerCardCellArea container = new LayoutContainerCardCellArea();
				container.Initialize( this.band, rect, this.containerElem, this.oldElements );
				groupItem.LayoutManager.LayoutContainer( container, null );
			}
		}
	}
}
