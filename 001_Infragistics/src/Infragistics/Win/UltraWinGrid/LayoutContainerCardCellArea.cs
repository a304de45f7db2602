using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// The container a card's cells are positioned into by the band's row layout: the cells (and
    /// the labels laid out with them) of the card row, a group's cells in a container of their own.
    /// </summary>
    internal class LayoutContainerCardCellArea : LayoutContainerBase
    {
        #region Data Members

        private RowCellAreaUIElementBase containerElem;
        private bool cellBordersMergeable;
        private UltraGridRow row;
        private bool sameRow;

        #endregion // Data Members

        #region Constructor

        private LayoutContainerCardCellArea()
        {
        }

        #endregion // Constructor

        #region Initialize

        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle cardCellAreaRect, RowCellAreaUIElementBase containerElem, UIElementsCollection oldElements)
        {
            this.band = band;
            this.containerRect = cardCellAreaRect;

            this.containerElem = containerElem;
            this.oldElements = oldElements;
            this.sameRow = false;

            this.clipRect = this.containerElem != null ? this.containerElem.ClipRect : Rectangle.Empty;
            this.row = this.containerElem != null ? this.containerElem.Row : null;
            this.cellBordersMergeable = band.Layout.CanMergeAdjacentBorders(band.BorderStyleCellResolved);
            this.isLayoutDesigner = this.containerElem != null ? LayoutContainerHelper.IsRowLayoutDesignerElement(this.containerElem) : false;
        }

        #endregion // Initialize

        #region CreateEmpty

        internal static LayoutContainerCardCellArea CreateEmpty()
        {
            return new LayoutContainerCardCellArea();
        }

        #endregion // CreateEmpty

        #region PositionItem

        public override void PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
        {
            if (this.cellBordersMergeable)
                LayoutUtility.ItemMergeBorderHelper(ref rect, item, this.containerRect, this.RightToLeftResolved);

            if (item is UltraGridColumn)
            {
                UltraGridColumn col = (UltraGridColumn)item;

                // designtime columns don't have an element.
                if (this.containerElem == null)
                {
                    col.RowLayoutColumnInfo.CachedItemRectCell = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect) || false == col.RowLayoutColumnInfo.ShouldPositionCellElement)
                    return;

                if (LayoutContainerHelper.IsCellHidden(this.row, col))
                    return;

                this.containerElem.AddElementHelper(this.oldElements, typeof(CellUIElementBase), rect, this.clipRect, this.row, col, ref this.sameRow, true, true);
            }
            else if (item is HeaderBase)
            {
                HeaderBase headerBase = (HeaderBase)item;

                // designtime headers don't have an element.
                if (this.containerElem == null)
                {
                    headerBase.RowLayoutColumnInfo.CachedItemRectHeader = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect) || false == headerBase.RowLayoutColumnInfo.ShouldPositionLabelElement)
                    return;

                HeaderUIElement headerElem = (HeaderUIElement)LayoutContainerHelper.ExtractUIElement(this.oldElements, typeof(HeaderUIElement));
                if (null == headerElem)
                    headerElem = new HeaderUIElement(this.containerElem);

                headerElem.InitializeHeader(headerBase);
                headerElem.Rect = rect;
                this.containerElem.ChildElements.Add(headerElem);
            }
            else if (item is GroupLayoutItemCellContent)
            {
                GroupLayoutItemCellContent cellContent = (GroupLayoutItemCellContent)item;

                // design time cell collections don't have an element.
                if (this.containerElem == null)
                {
                    cellContent.RowLayoutGroupInfo.CachedItemRectCell = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect) || false == cellContent.RowLayoutGroupInfo.ShouldPositionCellElement)
                    return;

                // render the group's cells into the group's rect of the card.
                LayoutContainerCardCellArea container = new LayoutContainerCardCellArea();
                container.Initialize(this.band, rect, this.containerElem, this.oldElements);
                cellContent.LayoutManager.LayoutContainer(container, null);
            }
        }

        #endregion PositionItem

        #region Properties

        internal bool RightToLeftResolved
        {
            get
            {
                // cards don't have an element in design mode.
                if (this.containerElem == null)
                    return false;

                return this.containerElem.RightToLeftResolved;
            }
        }

        #endregion  Properties
    }
}
