/*
 * Turns row-layout item rectangles into grid UI elements for four areas: column headers, row
 * cells, fixed summary lines and card labels. Each container takes a band and an area rectangle in
 * Initialize and works out an inner container rectangle with
 * LayoutContainerHelper.GetContainerRectHelper. That rectangle is returned from GetBounds for the
 * layout manager to arrange items within. PositionItem then receives each item's rectangle and
 * adjusts it for merged borders, row selectors or cell spacing. It either caches the rectangle on
 * the item when there is no container element, or reuses or creates a UI element for it. Group
 * items are handled by building a fresh nested container over the group's rectangle and running
 * the group's own layout manager into it, so nesting recurses to any depth.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{

    /// <summary>
    /// Holds the state shared by the header, cell and card-label containers. Subclasses must fill
    /// the protected fields in their Initialize methods before the container is handed to a layout
    /// manager, because GetBounds and ShouldPositionElement read them directly.
    /// </summary>
    internal abstract class LayoutContainerBase : ILayoutContainer
    {
        #region Data Members

        /// <summary>
        /// The inner rectangle items are laid out within, already inset for row selectors and
        /// borders, and returned unchanged from GetBounds.
        /// </summary>
        protected System.Drawing.Rectangle containerRect;
        /// <summary>
        /// The container element's clip rectangle, or Rectangle.Empty when there is no element;
        /// PositionItem returns before clipping is consulted in that case, so the empty value is
        /// never tested.
        /// </summary>
        protected System.Drawing.Rectangle clipRect;
        protected UltraGridBand band;
        /// <summary>
        /// Elements left from the previous layout pass, which are offered for reuse before new ones
        /// are created.
        /// </summary>
        protected UIElementsCollection oldElements;
        /// <summary>
        /// True when the container element sits under a data area acting as the row-layout
        /// designer, in which case clipping is ignored so every item gets an element.
        /// </summary>
        protected bool isLayoutDesigner;

        #endregion // Data Members

        #region Constructor

        protected LayoutContainerBase()
        {
        }

        #endregion // Constructor

        #region ILayoutContainer Interface Implementation

        public abstract void PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext);

        #endregion // ILayoutContainer Interface Implementation

        #region ShouldPositionElement

        /// <summary>
        /// Returns false only when the rectangle lies fully outside the clip rectangle and this is
        /// not the designer. For example, a header at X 900 with a clip rectangle ending at X 800
        /// is skipped in a normal grid but still positioned in the designer.
        /// </summary>
        internal bool ShouldPositionElement(System.Drawing.Rectangle rect)
        {
            if (!this.clipRect.IntersectsWith(rect) && !this.isLayoutDesigner)
            {
                return false;
            }

            return true;
        }

        #endregion ShouldPositionElement

        #region ILayoutContainer.GetBounds

        /// <summary>
        /// Hands back the rectangle computed in Initialize; the context argument is not consulted.
        /// </summary>
        System.Drawing.Rectangle ILayoutContainer.GetBounds(object containerContext)
        {
            return containerRect;
        }

        #endregion ILayoutContainer.GetBounds
    }

    /// <summary>
    /// Positions column headers and nested group header content inside a band's header area. When
    /// constructed without an element it only records the computed rectangles on the headers'
    /// layout info.
    /// </summary>
    internal class LayoutContainerHeaderArea : LayoutContainerBase
    {
        #region Data Members

        /// <summary>
        /// Checked only on the element-less path; when false, header rectangles are not written
        /// back to the column layout info, though FirstItem and LastItem are still set.
        /// </summary>
        internal bool cacheHeaderRect = true;
        /// <summary>
        /// The full header area before row-selector and border insets. It is kept so edge headers
        /// can be stretched back out to it.
        /// </summary>
        private System.Drawing.Rectangle colHeaderAreaRect;
        private BandHeadersUIElement containerElem;
        private bool headerBordersMergeable;
        private RowSelectorHeaderStyle rowSelectorHeaderStyle;

        #endregion // Data Members

        #region Constructor

        /// <summary>
        /// Private so instances come only from CreateEmpty or from PositionItem building a nested
        /// container; either way Initialize must run before use.
        /// </summary>
        private LayoutContainerHeaderArea()
        {
        }

        #endregion // Constructor

        #region Initialize

        /// <summary>
        /// Overload with no element and no old elements, which puts PositionItem on the caching
        /// path instead of creating elements.
        /// </summary>
        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle colHeaderAreaRect)
        {
            this.Initialize(band, colHeaderAreaRect, null, null);
        }

        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle colHeaderAreaRect, BandHeadersUIElement containerElem, UIElementsCollection oldElements)
        {
            this.Initialize(band, colHeaderAreaRect, containerElem, oldElements, null);
        }

        /// <summary>
        /// Fills the container state in a fixed order. containerRect is derived from the indented
        /// area before the element is stored, and clipRect and isLayoutDesigner both depend on the
        /// element being non-null. A non-null group means this container renders a nested group's
        /// headers.
        /// </summary>
        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle colHeaderAreaRect, BandHeadersUIElement containerElem, UIElementsCollection oldElements, UltraGridGroup group)
        {
            this.band = band;
            UltraGridLayout layout = band.Layout;
            this.colHeaderAreaRect = colHeaderAreaRect;

            System.Drawing.Rectangle rt = colHeaderAreaRect;
            ViewStyleBase viewStyle = band.Layout.ViewStyleImpl;
            // In outlook group-by with fixed headers, or when headers appear once per grouped row
            // island, the area starts after the group-by connectors. For example, an area at X 0
            // width 500 with a 30 pixel connector extent becomes X 30 width 470.
            if ((viewStyle.IsOutlookGroupBy && viewStyle.BandHasFixedHeaders(band))
                || HeaderPlacement.OncePerGroupedRowIsland == band.HeaderPlacementResolved)
            {
                int connectorsIndent = layout.ViewStyleImpl.CalcGroupByConnectorsExtent(band);
                rt.X += connectorsIndent;
                rt.Width -= connectorsIndent;
            }

            bool adjustForRowSelectors = false;
            // Only a group's first item in the row sits beside the row selectors, so only that
            // nested container is shifted past them. The top-level container always is.
            if (group != null)
            {
                adjustForRowSelectors = group.GroupLayoutItemHeaderContent.FirstItem;
            }
            else
            {
                adjustForRowSelectors = true;
            }
            containerRect = LayoutContainerHelper.GetContainerRectHelper(this.band, rt, UIElementBorderStyle.None, this.band.BorderStyleHeaderResolved, adjustForRowSelectors);

            this.containerElem = containerElem;
            this.oldElements = oldElements;

            clipRect = this.containerElem != null ? this.containerElem.ClipRect : Rectangle.Empty;

            // Resolved once here so every PositionItem call in this pass uses the same border and
            // row-selector settings.
            this.headerBordersMergeable = layout.CanMergeAdjacentBorders(this.band.BorderStyleHeaderResolved);
            this.rowSelectorHeaderStyle = this.band.RowSelectorHeaderStyleResolved;

            this.isLayoutDesigner = this.containerElem != null ? LayoutContainerHelper.IsRowLayoutDesignerElement(this.containerElem) : false;
        }

        #endregion // Initialize

        #region CreateEmpty

        internal static LayoutContainerHeaderArea CreateEmpty()
        {
            return new LayoutContainerHeaderArea();
        }

        #endregion // CreateEmpty

        #region AdjustForMergedBorders

        /// <summary>
        /// Widens edge headers so the header row covers the whole header area. Without this the
        /// row-selector gap and any right-side inset would be left unpainted.
        /// </summary>
        private void AdjustForMergedBorders(ref System.Drawing.Rectangle rect, ILayoutItem item, bool rightToLeft)
        {
            if (this.headerBordersMergeable)
            {
                LayoutUtility.ItemMergeBorderHelper(ref rect, item, this.containerRect, rightToLeft);
            }

            // When the first header starts at the inset left edge and row selectors created a gap,
            // ExtendFirstColumn stretches it over the gap. With the area at X 0, the container at
            // X 19 and a header at X 19 width 100, the header becomes X 0 width 119.
            if (rect.Left == this.containerRect.Left && this.colHeaderAreaRect.Left < this.containerRect.Left)
            {
                if (RowSelectorHeaderStyle.ExtendFirstColumn == this.rowSelectorHeaderStyle)
                {
                    rect.X = this.colHeaderAreaRect.Left;
                    rect.Width += this.containerRect.Left - this.colHeaderAreaRect.Left;
                }
            }

            // The header touching the container's right edge is extended to the area's right edge,
            // absorbing any border inset there.
            if (rect.Right == this.containerRect.Right)
            {
                rect.Width = this.colHeaderAreaRect.Right - rect.X;
            }
        }

        #endregion

        #region PositionItem

        /// <summary>
        /// Border adjustment runs first, so both the cached rectangles and the created elements use
        /// the adjusted rectangle.
        /// </summary>
        public override void PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
        {
            this.AdjustForMergedBorders(ref rect, item, this.RightToLeftResolved);
            if (item is HeaderBase)
            {
                HeaderBase hb = (HeaderBase)item;

                // designtime headers don't have an element.
                if (this.containerElem == null)
                {
                    // Design-time path: the rectangle is stored on the column's layout info, and
                    // first/last flags are derived from position, not from an element.
                    if (this.cacheHeaderRect)
                    {
                        hb.RowLayoutColumnInfo.CachedItemRectHeader = rect;
                    }

                    // A header counts as first when its adjusted left edge equals the full header
                    // area's left edge, as happens after the ExtendFirstColumn widening.
                    hb.FirstItem = rect.X == this.colHeaderAreaRect.X;
                    hb.LastItem = false;

                    return;
                }

                if (false == this.ShouldPositionElement(rect))
                    return;

                if (false == hb.RowLayoutColumnInfo.ShouldPositionLabelElement)
                {
                    return;
                }
            
                // Reuses a matching element from oldElements if there is one; otherwise it creates
                // a HeaderUIElement for this header.
                this.containerElem.AddElementHelper(this.oldElements, typeof(HeaderUIElement), rect, hb, false, false);
                return;
            }
            else if (item is GroupLayoutItemHeaderContent)
            {
                GroupLayoutItemHeaderContent gridHeaderCollection = (GroupLayoutItemHeaderContent)item;

                // design time header collection don't have an element.
                if (this.containerElem == null)
                {
                    gridHeaderCollection.RowLayoutGroupInfo.CachedItemRectHeader = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect))
                    return;

                if (false == gridHeaderCollection.RowLayoutGroupInfo.ShouldPositionCellElement)
                {
                    return;
                }

                // A group is first only if it starts at this area's left edge and every ancestor
                // group is also first. The walk stops at the first ancestor that is not, so a
                // nested group in a non-first parent never counts as first.
                bool firstItem = rect.X == this.colHeaderAreaRect.X;
                UltraGridGroup pg = gridHeaderCollection.Group.RowLayoutGroupInfo.ParentGroup;

                while (firstItem && pg != null)
                {
                    if (false == pg.GroupLayoutItemHeaderContent.FirstItem)
                    {
                        firstItem = false;
                    }

                    pg = pg.RowLayoutGroupInfo.ParentGroup;
                }

                gridHeaderCollection.FirstItem = firstItem;

                // render the items in this header collection into the specified 
                // col header area rect. 
                //
                LayoutContainerHeaderArea container = new LayoutContainerHeaderArea();
                // FirstItem was set just above because Initialize reads it to decide whether the
                // nested container shifts past the row selectors; swapping these steps would use a
                // stale flag.
                container.Initialize(this.band, rect, this.containerElem, this.oldElements, gridHeaderCollection.Group);
                gridHeaderCollection.LayoutManager.LayoutContainer(container, null);
            }
        }

        #endregion PositionItem

        #region Properties

        /// <summary>
        /// False without an element, so design-time layouts always use left-to-right border
        /// merging.
        /// </summary>
        internal bool RightToLeftResolved
        {
            get
            {
                // headers don't have an element in design mode.
                if (this.containerElem == null)
                {
                    return false;
                }

                return this.containerElem.RightToLeftResolved;
            }
        }

        #endregion  Properties
    }

    /// <summary>
    /// Positions cells, in-row headers and nested group cell content inside a row's cell area. It
    /// reuses or creates cell elements when an element is supplied, and only caches rectangles
    /// otherwise.
    /// </summary>
    internal class LayoutContainerCellArea : LayoutContainerBase
    {
        #region Data Members

        private int cellSpacing;
        private RowCellAreaUIElementBase containerElem;
        private bool cellBordersMergable;
        /// <summary>
        /// Forwarded to AddElementHelper and to nested containers on every call; the default true
        /// applies only until Initialize overwrites it.
        /// </summary>
        private bool dirtyCellElems = true;
        private UltraGridRow row;
        /// <summary>
        /// Passed by reference to AddElementHelper, so a cell added in one call can change the
        /// value seen by later calls on this container. A nested container receives a copy, not a
        /// shared reference.
        /// </summary>
        private bool sameRow;

        #endregion // Data Members

        #region Constructor

        private LayoutContainerCellArea()
        {
        }

        #endregion // Constructor

        #region Initialize

        /// <summary>
        /// Element-less overload used when only cell rectangles are needed; sameRow and
        /// dirtyCellElems are false.
        /// </summary>
        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle rowCellAreaRect)
        {
            this.Initialize(band, rowCellAreaRect, null, null, false, false);
        }

        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle rowCellAreaRect, RowCellAreaUIElementBase containerElem, UIElementsCollection oldElements, bool sameRow, bool dirtyCellElems)
        {
            this.Initialize(band, rowCellAreaRect, containerElem, oldElements, sameRow, dirtyCellElems, null);
        }

        /// <summary>
        /// Unlike the header area, the container rectangle here accounts for the row border style
        /// as the container style and the cell border style as the item style. The row is taken
        /// from the element, so it is null on the design-time path.
        /// </summary>
        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle rowCellAreaRect, RowCellAreaUIElementBase containerElem, UIElementsCollection oldElements, bool sameRow, bool dirtyCellElems, UltraGridGroup group)
        {
            this.band = band;
            UIElementBorderStyle rowBorderStyle = this.band.BorderStyleRowResolved;

            UIElementBorderStyle cellBorderStyle = this.band.BorderStyleCellResolved;
            this.cellSpacing = this.band.CellSpacingResolved;
            this.cellBordersMergable = this.band.Layout.CanMergeAdjacentBorders(cellBorderStyle);

            bool adjustForRowSelectors = false;
            if (group != null)
            {
                adjustForRowSelectors = group.GroupLayoutItemCellContent.FirstItem;
            }
            else
            {
                adjustForRowSelectors = true;
            }
            this.containerRect = LayoutContainerHelper.GetContainerRectHelper(this.band, rowCellAreaRect, rowBorderStyle, cellBorderStyle, adjustForRowSelectors);

            this.containerElem = containerElem;
            this.oldElements = oldElements;
            this.sameRow = sameRow;
            this.dirtyCellElems = dirtyCellElems;

            this.clipRect = this.containerElem != null ? this.containerElem.ClipRect : Rectangle.Empty;
            this.row = this.containerElem != null ? this.containerElem.Row : null;
            this.isLayoutDesigner = this.containerElem != null ? LayoutContainerHelper.IsRowLayoutDesignerElement(this.containerElem) : false;
        }

        #endregion // Initialize

        #region CreateEmpty

        internal static LayoutContainerCellArea CreateEmpty()
        {
            return new LayoutContainerCellArea();
        }

        #endregion // CreateEmpty

        #region AdjustForMergedBorders

        private void AdjustForMergedBorders(ref System.Drawing.Rectangle rect, ILayoutItem item, bool rightToLeft)
        {
            // With cell spacing, each cell shrinks by the spacing on every side and merge and clip
            // adjustments are skipped. For example, spacing 2 turns a 100 by 20 rectangle at X 0
            // into 96 by 16 at X 2, Y 2. Without an element the spacing is left in, but the method
            // still returns early.
            if (this.cellSpacing > 0)
            {
                // the cell extent will already have a cellSpacing amount 
                // included (which is why it then gets subtracted when we then assign it
                // to the row's rect.
                if (null != this.containerElem)
                {
                    rect.Inflate(-this.cellSpacing, -this.cellSpacing);
                }

                return;
            }

            if (this.cellBordersMergable)
            {
                LayoutUtility.ItemMergeBorderHelper(ref rect, item, this.containerRect, rightToLeft);
            }

            // Needs both an element and a row, since the row adjusts the rectangle relative to the
            // element. Items that resolve to no column, such as group content, are left as they
            // are.
            if (null != this.containerElem && null != this.row)
            {
                UltraGridColumn column = GridUtils.GetColumnFromLayoutItem(item);

                // get the position and size of the cell based on any prior clipping
                if ( null != column )
                {
                    this.row.AdjustCellUIElementRect(this.containerElem, column, ref rect );
                }
            }
        }

        #endregion // AdjustForMergedBorders

        #region PositionItem

        /// <summary>
        /// Each branch either caches the rectangle on the design-time path or checks clipping,
        /// per-item visibility and hidden cells before adding an element. Group content recurses
        /// through a nested container.
        /// </summary>
        public override void PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
        {
            // we use temporary 'block' proxys to reference 'regular' columns, 
            // so extract the actual column.
            if (item is RowAutoSizeLayoutManagerHolder.CellLayoutItem)
            {
                // Unwraps the proxy before border adjustment, so merging and clipping see the real
                // column.
                item = ((RowAutoSizeLayoutManagerHolder.CellLayoutItem)item).Column;
            }

            bool rightToLeft = this.RightToLeftResolved;

            this.AdjustForMergedBorders(ref rect, item, rightToLeft);

            // Taken from the field once, so every branch checks hidden cells against the same row,
            // which is null on the design-time path.
            UltraGridRow localRow = this.row;

            if (item is UltraGridColumn)
            {
                UltraGridColumn col = (UltraGridColumn)item;
                if (rightToLeft)
                {
                    // cells actually overlap by one pixel in right to left mode. this one makes
                    // sure regions display and hit-test correctly
                    //
                    if (col.FirstItem)
                    {
                        rect.X += 1;
                    }
                }

                // designtime columns don't have an element.
                if (this.containerElem == null)
                {
                    col.RowLayoutColumnInfo.CachedItemRectCell = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect))
                    return;

                if (false == col.RowLayoutColumnInfo.ShouldPositionCellElement)
                {
                    return;
                }

                // Returns false when either the row or the column is null, so elements are still
                // created where there is no row to ask.
                if (LayoutContainerHelper.IsCellHidden(localRow, col))
                    return;

                // Reuses or creates a CellUIElementBase for this row and column, clipped to the
                // container's clip rectangle.
                this.containerElem.AddElementHelper(this.oldElements, typeof(CellUIElementBase), rect, this.clipRect, localRow, col, ref this.sameRow, this.dirtyCellElems, true);
                return;
            }
            else if (item is HeaderBase)
            {
                HeaderBase headerBase = (HeaderBase)item;
                IProvideRowLayoutColumnInfo providerRowLayoutColumnInfo = headerBase.RowLayoutColumnInfoProvider;

                // designtime headers don't have an element.
                if (this.containerElem == null)
                {
                    providerRowLayoutColumnInfo.RowLayoutColumnInfo.CachedItemRectHeader = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect))
                    return;

                if (false == providerRowLayoutColumnInfo.RowLayoutColumnInfo.ShouldPositionLabelElement)
                {
                    return;
                }

                // Group headers have no cell to hide, so only column headers are checked; the cast
                // yields null for any other provider, which IsCellHidden treats as visible.
                if (false == (headerBase is GroupHeader))
                {
                    if (LayoutContainerHelper.IsCellHidden(localRow, providerRowLayoutColumnInfo as UltraGridColumn))
                        return;
                }

                // Takes the first HeaderUIElement of that exact type out of the old elements, so
                // each element is reused at most once per pass.
                HeaderUIElement headerElem = (HeaderUIElement)LayoutContainerHelper.ExtractUIElement(this.oldElements, typeof(HeaderUIElement));

                if (null == headerElem)
                    headerElem = new HeaderUIElement(this.containerElem);

                headerElem.InitializeHeader(headerBase);

                headerElem.Rect = rect;
                this.containerElem.ChildElements.Add(headerElem);
                return;
            }
            else if (item is GroupLayoutItemCellContent)
            {
                GroupLayoutItemCellContent gridRowItemCollection = (GroupLayoutItemCellContent)item;

                // design time header collections don't have an element.
                if (this.containerElem == null)
                {
                    gridRowItemCollection.RowLayoutGroupInfo.CachedItemRectCell = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect))
                    return;

                if (false == gridRowItemCollection.RowLayoutGroupInfo.ShouldPositionCellElement)
                {
                    return;
                }

                // render the items in this cell collection into the specified 
                // cell area rect. 
                //
                LayoutContainerCellArea container = new LayoutContainerCellArea();

                // The nested container shares the old elements and flags, and the group decides
                // whether it shifts past the row selectors.
                container.Initialize(this.band, rect, this.containerElem, this.oldElements, this.sameRow, this.dirtyCellElems, gridRowItemCollection.Group);
                gridRowItemCollection.LayoutManager.LayoutContainer(container, null);
            }
        }

        #endregion PositionItem

        #region Properties

        internal bool RightToLeftResolved
        {
            get
            {
                // columns don't have an element in design mode.
                if (this.containerElem == null)
                {
                    return false;
                }

                return this.containerElem.RightToLeftResolved;
            }
        }

        #endregion  Properties
    }

    /// <summary>
    /// Layout item standing in for a column in the summary footer. It carries the fixed summaries
    /// shown under that column and the pixel height each needs, both computed once in the
    /// constructor.
    /// </summary>
    internal class SummaryLayoutItem : ILayoutItem
    {
        #region Data Members

        private UltraGridColumn column;
        private SummarySettings[] summaries;
        private int[] summaryHeights;
        private SummaryDisplayAreaContext summaryDisplayAreaContext;

        #endregion Data Members

        #region Constructor

        internal SummaryLayoutItem(UltraGridColumn column) : this(column, SummaryDisplayAreaContext.AllExceptGroupbySummaries)
        {

        }

        /// <summary>
        /// A null column throws immediately, and the display context is checked by
        /// GridUtils.ValidateNull before use.
        /// </summary>
        internal SummaryLayoutItem(UltraGridColumn column, SummaryDisplayAreaContext summaryDisplayAreaContext)
        {
            if (null == column)
                throw new ArgumentNullException("column");

            this.column = column;

            GridUtils.ValidateNull(summaryDisplayAreaContext);

            this.summaryDisplayAreaContext = summaryDisplayAreaContext;

            this.summaries = this.column.Band.Summaries.GetFixedSummariesForDisplayColumn(summaryDisplayAreaContext, column);

            // Swaps a null lookup for an empty array so later code can read Length and index
            // without null checks.
            if (null == this.summaries)
            {
                this.summaries = new SummarySettings[0];
            }

            this.CalcSummaryHeights();
        }

        #endregion Constructor

        #region Internal Read-Only Properties

        internal UltraGridColumn Column
        {
            get { return this.column; }
        }

        #endregion Internal Read-Only Properties

        #region CalcSummaryHeight

        /// <summary>
        /// Each height is font height times the line count, plus top and bottom borders and cell
        /// padding. With font height 13, 2 lines, border thickness 1 and padding 2 this gives 26 +
        /// 2 + 4 = 32.
        /// </summary>
        private void CalcSummaryHeights()
        {
            Infragistics.Win.AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
            SummaryValuesCollection.ResolveSummaryValueAppearanceHelper(column.Band, ref appData, ref requestedProps, this.summaryDisplayAreaContext);

            int fontHeight = column.Band.Layout.CalculateFontHeight(ref appData);

            this.summaryHeights = new int[this.summaries.Length];
            for (int i = 0; i < this.summaries.Length; i++)
            {
                // A line count below 1 is treated as 1, so every summary gets at least one line of
                // height.
                int oneSummaryHeight = fontHeight * Math.Max(1, this.summaries[i].Lines);

                oneSummaryHeight += 2 * column.Band.Layout.GetBorderThickness(column.Band.BorderStyleSummaryValueResolved);
                oneSummaryHeight += 2 * column.Band.CellPaddingResolved;

                this.summaryHeights[i] = oneSummaryHeight;
            }
        }

        #endregion CalcSummaryHeight

        #region Internal Read-Only Properties

        internal SummarySettings[] Summaries
        {
            get { return this.summaries; }
        }

        internal int[] SummaryHeights
        {
            get { return this.summaryHeights; }
        }

        #endregion Internal Read-Only Properties

        #region ILayoutItem Implementation

        System.Drawing.Size ILayoutItem.PreferredSize
        {
            get
            {
                // Holds the sum of all summary heights, the total the summaries need when stacked
                // vertically; an empty summary array sums to 0.
                int maxHeight = UltraGridBand.ArrSum(this.summaryHeights);
                System.Drawing.Size itemSize = ((ILayoutItem)this.column).PreferredSize;

                // The column's preferred height is kept unless the summaries need more. Group-by
                // row summaries always take exactly the summed height, even when it is smaller.
                if (itemSize.Height < maxHeight || (null != this.summaryDisplayAreaContext && this.summaryDisplayAreaContext.IsGroupByRowSummaries))
                    itemSize.Height = maxHeight;

                return itemSize;
            }
        }

        System.Drawing.Size ILayoutItem.MinimumSize
        {
            get
            {
                System.Drawing.Size itemSize = ((ILayoutItem)this.column).MinimumSize;

                // Group-by row summaries may shrink to zero height; otherwise the column's own
                // minimum applies.
                if (null != this.summaryDisplayAreaContext && this.summaryDisplayAreaContext.IsGroupByRowSummaries)
                    itemSize.Height = 0;

                return itemSize;
            }
        }

        /// <summary>
        /// Reports visible regardless of the column, so summary items always take part in the
        /// layout.
        /// </summary>
        bool ILayoutItem.IsVisible
        {
            get
            {
                return true;
            }
        }

        #endregion ILayoutItem Implementation
    }

    /// <summary>
    /// Positions summary values, headers and nested group summary content in a fixed summary line.
    /// It clips elements at a left boundary and adds a fixed-cell separator where an element
    /// crosses it.
    /// </summary>
    internal class LayoutContainerSummaryArea : ILayoutContainer
    {
        #region Data Members

        private Rectangle summaryAreaRect;
        private Rectangle containerRect;
        private Rectangle clipRect;
        private UltraGridBand band;
        private RowsCollection rows;
        private FixedSummaryLineUIElement containerElem;
        /// <summary>
        /// X position left of which content is hidden, normally the edge of the fixed area;
        /// int.MinValue until Initialize sets it.
        /// </summary>
        private int clipLeft = int.MinValue;
        private UIElementsCollection oldElements;
        private bool summaryBordersMergeable;

        #endregion Data Members

        #region Constructor and Initialize

        private LayoutContainerSummaryArea()
        {
        }

	    /// <summary>
	    /// Top-level constructor: the rectangle is the element's own rectangle and there is no
	    /// group, so the container shifts past the row selectors.
	    /// </summary>
	    internal LayoutContainerSummaryArea(FixedSummaryLineUIElement containerElem, UIElementsCollection oldElements, int clipLeft) : this()
	    {
            this.Initialize(containerElem, oldElements, clipLeft, containerElem.Rect, null);
        }

        /// <summary>
        /// The rows collection is read from the element's context and must resolve, because its
        /// band drives every later step. Nested containers call this directly with the group's
        /// rectangle and the group content.
        /// </summary>
        internal void Initialize(FixedSummaryLineUIElement containerElem, UIElementsCollection oldElements, int clipLeft, Rectangle rect, GroupLayoutItemSummaryContent groupLayoutItemSummaryContent)
        {
            this.containerElem = containerElem;
            this.rows = (RowsCollection)containerElem.GetContext(typeof(RowsCollection));
            this.band = this.rows.Band;

            this.summaryAreaRect = rect;
            SummaryDisplayAreaContext displayAreaContext = containerElem.SummaryDisplayAreaContext;

            this.clipLeft = clipLeft;

            // If we are using fixed headers adjust the summary area rect to
            // extend to the full width of the header area.
            //
            if (this.band.UseFixedHeaders)
            {

                // The shift equals the band's fixed-header origin delta. A delta of 40 on an area
                // at X 100 width 300 gives X 60 width 340.
                ColScrollRegion colScrollRegion = (ColScrollRegion)this.containerElem.GetContext(typeof(ColScrollRegion), true);

                if (null != colScrollRegion)
                {
                    int delta = this.band.GetFixedHeaders_OriginDelta(colScrollRegion);

                    this.summaryAreaRect.X -= delta;
                    this.summaryAreaRect.Width += delta;
                }
            }

            Rectangle tempRect = this.summaryAreaRect;

            // Left-aligned group-by footers are indented past the group-by indent. Both tempRect
            // and summaryAreaRect take the indent, so edge stretching later stops at the indented
            // edge.
            if (null != displayAreaContext &&
                UltraGridSummaryRow.ShouldLeftAlignGroupByRowsFooter(displayAreaContext, this.rows) )
            {
                int indent = this.band.CalcGroupBySummariesIndent(this.rows);

                tempRect.X += indent;
                tempRect.Width -= indent;

                this.summaryAreaRect = tempRect;
            }

            // Same row-selector rule as the other containers: nested groups shift only when they
            // are the first item.
            bool adjustForRowSelectors = false;
            if (groupLayoutItemSummaryContent != null)
            {
                adjustForRowSelectors = groupLayoutItemSummaryContent.FirstItem;
            }
            else
            {
                adjustForRowSelectors = true;
            }
            this.containerRect = LayoutContainerHelper.GetContainerRectHelper(this.band, tempRect, this.containerElem.BorderStyle, this.band.BorderStyleSummaryValueResolved, adjustForRowSelectors);

            // When the enclosing footer's borders cannot merge, the container widens by the footer
            // border thickness on both sides, so edge summaries overlap the footer border.
            SummaryFooterUIElement summaryFooterElement = (SummaryFooterUIElement)this.containerElem.GetAncestor(typeof(SummaryFooterUIElement));
            if (null != summaryFooterElement)
            {
                if (!this.band.Layout.CanMergeAdjacentBorders(summaryFooterElement.BorderStyle))
                {
                    int borderThickness = this.band.Layout.GetBorderThickness(summaryFooterElement.BorderStyle);
                    this.containerRect.Inflate(borderThickness, 0);
                }
            }

            this.oldElements = oldElements;
	        this.clipRect = this.containerElem != null ? this.containerElem.ClipRect : Rectangle.Empty;
        
            // Clips the visible area at clipLeft. A clip rectangle at X 0 width 500 with clipLeft
            // 120 becomes X 120 width 380.
            if (this.clipRect.X < this.clipLeft)
            {
                this.clipRect.Width -= (this.clipLeft - this.clipRect.X);
                this.clipRect.X = this.clipLeft;
            }

            this.summaryBordersMergeable = this.band.Layout.CanMergeAdjacentBorders(this.band.BorderStyleSummaryValueResolved);
        }
        #endregion Constructor and Initialize

        #region AdjustForMergedBorders

        /// <summary>
        /// With mergeable borders, every item not at the container's left or top edge moves up and
        /// left by one pixel and grows by one, so neighbouring borders share a single line.
        /// </summary>
        private void AdjustForMergedBorders(ref System.Drawing.Rectangle rect, ILayoutItem item)
        {
            if (this.summaryBordersMergeable)
            {
                if (rect.X > this.containerRect.X)
                {
                    rect.X--;
                    rect.Width++;
                }

                if (rect.Y > this.containerRect.Y)
                {
                    rect.Y--;
                    rect.Height++;
                }
            }

            // Items on the container edges are then stretched out to the full summary area,
            // covering the row-selector and border insets.
            if (rect.Left == this.containerRect.Left)
            {
                rect.X = this.summaryAreaRect.Left;
                rect.Width += (this.containerRect.Left - this.summaryAreaRect.Left);
            }

            if (rect.Right == this.containerRect.Right)
            {
                rect.Width = this.summaryAreaRect.Right - rect.X;
            }
        }

        #endregion // AdjustForMergedBorders

        #region ILayoutContainer Implementation

        /// <summary>
        /// The clip test uses the adjusted rectangle. Unlike the other containers there is no
        /// design-time caching path or designer override here, so anything outside clipRect is
        /// always skipped.
        /// </summary>
        void ILayoutContainer.PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
        {
            this.AdjustForMergedBorders(ref rect, item);

            // Only elements that were added are remembered in elem. This matters below, because
            // only an added element can receive the fixed-cell separator and clipping.
            if (false == this.clipRect.IntersectsWith(rect))
                return;

            UIElement elem = null;

            if (item is SummaryLayoutItem)
            {
                SummaryLayoutItem col = (SummaryLayoutItem)item;

                // Skips columns with no summaries or zero total height, which also keeps the
                // division below away from zero.
                if (null != col.Summaries && col.Summaries.Length > 0 && UltraGridBand.ArrSum(col.SummaryHeights) > 0)
                {
                    int top = rect.Y;

                    // The item's height is shared out in proportion to each summary's needed
                    // height, and pixel fractions carry over. With height 50 and needs 20, 20, 20
                    // the ratio is 50/60. The first gets 16 with 0.67 left over, the second gets
                    // 16 plus the now-exceeded carry, so 17, and the last takes what remains, 17.
                    // 16 + 17 + 17 = 50.
                    float delta = rect.Height / (float)UltraGridBand.ArrSum(col.SummaryHeights);
                    float fracPixels = 0;

                    for (int i = 0; i < col.Summaries.Length; i++)
                    {
                        SummaryValue summaryValue = this.rows.SummaryValues.GetSummaryValueFor(col.Summaries[i]);

                        if (null != summaryValue)
                        {
                            SummaryValueUIElement summaryValueElem = this.containerElem.InternalGetSummaryValueUIElement(this.oldElements, summaryValue);

                            // make this one a little taller if needed to take up any fraction pixels
                            //
                            bool lastItem = ( i == col.Summaries.Length-1 );
                            {
                                //
                                // if this previous calc took up a fraction of a pixel 
                                // use the accumulated fractions for the last item in the list
                                int elemHeight;
                                // The last summary ends exactly at the item's bottom, so rounding
                                // never leaves a gap or overshoots.
                                if ( lastItem )
                                {
                                    elemHeight = rect.Bottom - top;
                                }
                                else
                                {
                                    elemHeight = (int)((float)delta * col.SummaryHeights[i]);

                                    float newFracPixels = (float)((float)delta * col.SummaryHeights[i] - elemHeight);
                                        
                                    fracPixels += newFracPixels;

                                    if (fracPixels > 1.0f)
                                    {
                                        fracPixels -= (float)1.0;
                                        elemHeight += 1;
                                    }
                                }

                                // With mergeable borders every summary but the last is one pixel
                                // taller, so its bottom border overlaps the next one's top border.
                                // top advances by the unpadded height.
                                summaryValueElem.Rect =
                                    new Rectangle(
                                        rect.X,
                                        top,
                                        rect.Width,
                                        elemHeight + ((this.summaryBordersMergeable && !lastItem) ? 1 : 0)
                                    )
                                    ;

                            
                                this.containerElem.ChildElements.Add(summaryValueElem);
								elem = summaryValueElem;
                                top += elemHeight;
                            }
                        }
                    }
                }
            }
            else if (item is HeaderBase)
            {
                HeaderBase headerBase = (HeaderBase)item;
                HeaderUIElement headerElem = (HeaderUIElement)LayoutContainerHelper.ExtractUIElement(this.oldElements, typeof(HeaderUIElement));

                if (null == headerElem)
                    headerElem = new HeaderUIElement(this.containerElem);

                headerElem.InitializeHeader(headerBase);

                headerElem.Rect = rect;
                this.containerElem.ChildElements.Add(headerElem);
                elem = headerElem;
            }
            else if (item is GroupLayoutItemSummaryContent)
            {
                GroupLayoutItemSummaryContent col = (GroupLayoutItemSummaryContent)item;

                // First-item status comes from the left edge of the full summary area and from
                // every ancestor group's first flag, mirroring the header container.
                bool firstItem = rect.X == this.summaryAreaRect.X;
                UltraGridGroup pg = col.Group.RowLayoutGroupInfo.ParentGroup;

                while (firstItem && pg != null)
                {
                    if (false == pg.GroupLayoutItemSummaryContent.FirstItem)
                    {
                        firstItem = false;
                    }

                    pg = pg.RowLayoutGroupInfo.ParentGroup;
                }

                col.FirstItem = firstItem;

                LayoutContainerSummaryArea container = new LayoutContainerSummaryArea();
                // The nested container reuses this element and clip boundary; FirstItem was set
                // first because Initialize reads it.
                container.Initialize(this.containerElem, this.oldElements, this.clipLeft, rect, col);
                col.LayoutManager.LayoutContainer(container, null);
            }

            // If the item is itersecting with the left side of the fixed area and if it's
            // already been added by the above code, then add a fixed cell separator element
            // and clip that element.
            //
            if (rect.X < this.clipLeft && rect.Right > this.clipLeft && null != elem)
            {
                // Adds the separator element at clipLeft, then clips the added element to the part
                // right of clipLeft. An element at X 100 width 50 with clipLeft 120 is clipped to
                // X 120 width 30.
                RowCellAreaUIElementBase.AddFixedCellSeparatorUIElement(
                    this.containerElem, this.band, this.oldElements, this.clipLeft);
            
                // Starts from the element's final rectangle, not the item rectangle, since a
                // summary column may have stacked several values and elem holds the last one
                // added.
                rect = elem.Rect;
                rect.Width -= ( this.clipLeft - rect.X );
                rect.X = this.clipLeft;
                
                if ( elem is SummaryValueUIElement )
                {
                    ((SummaryValueUIElement)elem).InternalSetClipSelfRegion( rect );
                }
                else if ( elem is HeaderUIElement )
                {
                    ((HeaderUIElement)elem).InternalSetClipSelfRegion( rect );
                }
            }
        }

        /// <summary>
        /// Returns the rectangle computed in Initialize, including the footer border widening.
        /// </summary>
        System.Drawing.Rectangle ILayoutContainer.GetBounds(object containerContext)
        {
            return this.containerRect;
        }

        #endregion ILayoutContainer Implementation

        #region Properties

        internal bool RightToLeftResolved
        {
            get
            {
                // they don't have an element in design mode.
                if (this.containerElem == null)
                {
                    return false;
                }

                return this.containerElem.RightToLeftResolved;
            }
        }

        #endregion // Properties
    }

    /// <summary>
    /// Positions card labels and nested group label content in a card's label area. No row-selector
    /// or border insets apply, so items fill the given area directly.
    /// </summary>
    internal class LayoutContainerCardLabelArea : LayoutContainerBase
    {
        #region Data Members

        private bool headerBordersMergeable;
        private CardLabelAreaUIElement containerElem;

        #endregion // Data Members

        #region Constructor

        private LayoutContainerCardLabelArea()
        {
        }

        #endregion // Constructor

        #region Initialize

        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle cardLabelAreaRect)
        {
            this.Initialize(band, cardLabelAreaRect, null, null);
        }

        /// <summary>
        /// The area rectangle is used as is for containerRect, with no call to
        /// GetContainerRectHelper.
        /// </summary>
        internal void Initialize(UltraGridBand band, System.Drawing.Rectangle cardLabelAreaRect, CardLabelAreaUIElement containerElem, UIElementsCollection oldElements)
        {
            this.band = band;
            this.containerRect = cardLabelAreaRect;

            this.containerElem = containerElem;
            this.oldElements = oldElements;

            this.clipRect = this.containerElem != null ? this.containerElem.ClipRect : Rectangle.Empty;
            this.headerBordersMergeable = band.Layout.CanMergeAdjacentBorders(band.BorderStyleHeaderResolved);
            this.isLayoutDesigner = this.containerElem != null ? LayoutContainerHelper.IsRowLayoutDesignerElement(this.containerElem) : false;
        }

        #endregion // Initialize

        #region CreateEmpty

        internal static LayoutContainerCardLabelArea CreateEmpty()
        {
            return new LayoutContainerCardLabelArea();
        }

        #endregion // CreateEmpty

        #region AdjustForMergedBorders

        private void AdjustForMergedBorders(ref System.Drawing.Rectangle rect, ILayoutItem item, bool rightToLeft)
        {
            if (this.headerBordersMergeable)
            {
                LayoutUtility.ItemMergeBorderHelper(ref rect, item, this.containerRect, rightToLeft);
            }
        }

        #endregion

        #region PositionItem

        /// <summary>
        /// Follows the same caching and clipping rules as the header container but never extends
        /// edge items, and card labels are created through AddLabelElementHelper.
        /// </summary>
        public override void PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
        {
            this.AdjustForMergedBorders(ref rect, item, this.RightToLeftResolved);
            if (item is HeaderBase)
            {
                HeaderBase hb = (HeaderBase)item;

                // designtime headers don't have an element.
                if (this.containerElem == null)
                {
                    hb.RowLayoutColumnInfo.CachedItemRectHeader = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect))
                    return;

                if (false == hb.RowLayoutColumnInfo.ShouldPositionLabelElement)
                {
                    return;
                }

                // The boolean arguments are passed straight to the card element's label helper, so
                // their meaning is defined by that helper.
                this.containerElem.AddLabelElementHelper(this.oldElements, rect, hb, false, false, false, true);
                return;
            }
            else if (item is GroupLayoutItemHeaderContent)
            {
                GroupLayoutItemHeaderContent gridHeaderCollection = (GroupLayoutItemHeaderContent)item;

                // design time header collection don't have an element.
                if (this.containerElem == null)
                {
                    gridHeaderCollection.RowLayoutGroupInfo.CachedItemRectHeader = rect;
                    return;
                }

                if (false == this.ShouldPositionElement(rect))
                    return;

                if (false == gridHeaderCollection.RowLayoutGroupInfo.ShouldPositionCellElement)
                {
                    return;
                }

                // render the items in this header collection into the specified parent card
                //
                LayoutContainerCardLabelArea container = new LayoutContainerCardLabelArea();
                // Nested groups get the same label element and old elements, with no group passed
                // to Initialize.
                container.Initialize(this.band, rect, this.containerElem, this.oldElements);
                gridHeaderCollection.LayoutManager.LayoutContainer(container, null);
            }
        }

        #endregion PositionItem

        #region Properties

        internal bool RightToLeftResolved
        {
            get
            {
                // they don't have an element in design mode.
                if (this.containerElem == null)
                {
                    return false;
                }

                return this.containerElem.RightToLeftResolved;
            }
        }

        #endregion  Properties
    }

    /// <summary>
    /// Static helpers shared by the containers; the private constructor prevents instances.
    /// </summary>
    internal sealed class LayoutContainerHelper
    {
        #region Constructor

        private LayoutContainerHelper()
        {
        }

        #endregion // Constructor

        #region ExtractUIElement

        /// <summary>
        /// Scans in order and returns the first element whose runtime type exactly equals the
        /// requested type, so subclasses do not match. A null collection, or no match, returns
        /// null.
        /// </summary>
        internal static UIElement ExtractUIElement(UIElementsCollection oldElements, Type elementType)
        {
            if (null != oldElements)
            {
                int count = oldElements.Count;
                for (int i = 0; i < count; i++)
                {
                    UIElement elem = oldElements[i];

                    if (null != elem && elem.GetType() == elementType)
                    {
                        // Clears the slot so the same element cannot be handed out twice in one
                        // pass; the collection keeps its count.
                        oldElements[i] = null;
                        return elem;
                    }
                }
            }

            return null;
        }

        #endregion // ExtractUIElement

        #region GetContainerRectHelper
        /// <summary>
        /// Shorthand that always shifts past the row selectors.
        /// </summary>
        internal static System.Drawing.Rectangle GetContainerRectHelper(UltraGridBand band, System.Drawing.Rectangle rect, UIElementBorderStyle containerBorderStyle, UIElementBorderStyle itemBorderStyle)
        {
            return LayoutContainerHelper.GetContainerRectHelper( band, rect,containerBorderStyle, itemBorderStyle, true );
        }

        /// <summary>
        /// Insets an area rectangle in three steps: past the row selectors, then horizontally by
        /// the row border, then vertically by the container border. For an area at X 0 width 300
        /// with a 20 pixel selector and mergeable row borders, X becomes 19 and width 281.
        /// </summary>
        internal static System.Drawing.Rectangle GetContainerRectHelper(UltraGridBand band, System.Drawing.Rectangle rect, UIElementBorderStyle containerBorderStyle, UIElementBorderStyle itemBorderStyle, bool adjustForRowSelectors)
        {
            System.Drawing.Rectangle rt = rect;

            bool rowBordersMergable = band.Layout.CanMergeAdjacentBorders(band.BorderStyleRowResolved);
            bool cellBordersMergable = band.Layout.CanMergeAdjacentBorders(band.BorderStyleCellResolved);
            int cellSpacing = band.CellSpacingResolved;

            // Offset the rectangle to account for the row selectors within the UIElement
            //
            if (adjustForRowSelectors)
            {
                int rowSelectorExtent = band.RowSelectorExtent;
                if (rowSelectorExtent > 0)
                {
                    // Mergeable row borders let the selector's right border overlap the first
                    // item's left border, so one pixel less is skipped.
                    if (rowBordersMergable)
                        rowSelectorExtent--;

                    rt.X += rowSelectorExtent;
                    rt.Width -= rowSelectorExtent;
                }
            }

            // if we are not merging cell borders, or the cell spacing is set
            // the header needs to be inset by the row border thickness on the left
            //
            if (!cellBordersMergable || !rowBordersMergable || cellSpacing > 0)
            {
                // Applies when any of the cell or row borders cannot merge or spacing is set. A
                // thickness of 1 moves X from 19 to 20 and shrinks the width by 2.
                int bt = band.Layout.GetBorderThickness(band.BorderStyleRowResolved);
                rt.Inflate(-bt, 0);
            }

            // If cell spacing is set or the borders won't merge grow the headers container
            // rect inward to avoid overlaying the bottom border of the rows.
            //
            if (cellSpacing > 0 || !band.Layout.CanMergeAdjacentBorders(containerBorderStyle, itemBorderStyle))
            {
                // Top and bottom both lose the container border thickness, so items sit inside the
                // container's own border rather than on it.
                int verticalBorderThickness = band.Layout.GetBorderThickness(containerBorderStyle);
                rt.Inflate(0, -verticalBorderThickness);
            }

            return rt;
        }
        #endregion // GetContainerRectHelper

        #region IsCellHidden

        /// <summary>
        /// Treats a missing row or column as not hidden, so callers need no null checks of their
        /// own.
        /// </summary>
        internal static bool IsCellHidden(UltraGridRow row, UltraGridColumn column)
        {
            if (row != null && column != null)
                return row.IsCellHidden(column);

            return false;
        }

        #endregion // IsCellHidden

        #region IsRowLayoutDesignerElement

        /// <summary>
        /// Finds the nearest DataAreaUIElement ancestor and reports its designer flag; with no such
        /// ancestor the element is not part of a designer.
        /// </summary>
        internal static bool IsRowLayoutDesignerElement(UIElement elem)
        {
            DataAreaUIElement dataArea = elem.GetAncestor(typeof(DataAreaUIElement)) as DataAreaUIElement;
            if (null != dataArea)
                return dataArea.RowLayoutDesignerElement;

            return false;
        }

        #endregion // IsRowLayoutDesignerElement
    }
}
