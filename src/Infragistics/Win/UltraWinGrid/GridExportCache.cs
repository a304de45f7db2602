/*
 * Builds and caches the cell grid that an exporter uses to place a grid's column headers, row
 * values and summaries. BuildReportInfoCache walks the layout's bands and skips hidden ones. Each
 * band is handled as a row-layout band, a band with groups and levels, or a plain column band, and
 * each yields DocumentBandInfo lists of DocumentHeaderInfo cells with grid origins, spans and
 * pixel edges, stored per band and placeholder type. Row-layout grids come from copies of the
 * grid's GridBagLayoutManagers with cloned constraints and zero-size rows and columns removed,
 * sometimes in step with a second manager. ClearGridBagLayoutManagerCache resets all of this
 * state; BuildReportInfoCache calls it first and Dispose calls it at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Infragistics.Win;
using System.Drawing;
using Infragistics.Win.Printing;
using Infragistics.Shared;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid.Design;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Holds the per-export state. Call BuildReportInfoCache before any GetDocumentBandInfo or
    /// GetRowDimsForHeader call on a non-row-layout band, because the dictionary lookups find
    /// nothing until then. The cacheType given at construction changes only how summary layout
    /// items are copied (Excel mode).
    /// </summary>
    internal class GridExportCache : IDisposable
    {
        #region Private Variables
        /// <summary>
        /// Lazily created; keyed by band. Holds compressed managers for the header area. It is set
        /// back to null, not cleared, on reset, so the property getter builds a fresh table.
        /// </summary>
        private Hashtable columnHeaderGridBagLayoutManagersTable;
        /// <summary>
        /// Lazily created; keyed by band. Holds compressed managers for the cell (values) area.
        /// </summary>
        private Hashtable valuesGridBagLayoutManagersTable;
        /// <summary>
        /// Lazily created. Keyed by band for summary-area managers, and also by UltraGridSummaryRow
        /// through the summary-row overload of GetCachedGridBagLayoutManager, so the one table
        /// holds keys of both kinds.
        /// </summary>
        private Hashtable summariesGridBagLayoutManagersTable;
        /// <summary>
        /// Excel mode makes the copy methods swap summary layout items for their column or header
        /// before adding them to the copied manager.
        /// </summary>
        private CacheType cacheType;

        /// <summary>
        /// Set by BuildReportInfoCache and nulled by ClearGridBagLayoutManagerCache, so the
        /// setter's value lasts only until the next reset.
        /// </summary>
        private UltraGridLayout				exportLayout; 
 
        // RowIslandsWithHeaders -
        //
        // - to determine if an RowsCollection has a header so that we know
        //   whether or not to print the column headers.  
        //
        private Dictionary<RowsCollection, bool> rowIslandsWithHeaders;

        // Dictionary to keep track of all the bands.
        //
        private Dictionary<UltraGridBand, DocumentBandInfo> documentBandInfoTable = new Dictionary<UltraGridBand, DocumentBandInfo>();
        /// <summary>
        /// Header-area cell grids per band. A row-layout band gets an entry only when
        /// CanHaveVisibleGroupsOrColumnHeadersOnTop is true for it.
        /// </summary>
        private Dictionary<UltraGridBand, DocumentBandInfo> documentBandHeaderInfoTable = new Dictionary<UltraGridBand, DocumentBandInfo>();
        /// <summary>
        /// Summary cell grids per band. Only the grouped-level and plain-column builders fill it.
        /// Row-layout summary rows use documentSummaryRowInfoTable instead.
        /// </summary>
        private Dictionary<UltraGridBand, DocumentBandInfo> documentSummaryInfoTable = new Dictionary<UltraGridBand, DocumentBandInfo>();
        /// <summary>
        /// Lazily filled by GetDocumentBandInfo(UltraGridSummaryRow), keyed by band plus summary
        /// display area. Summary rows that differ only in their group-by row share one entry.
        /// </summary>
        private Dictionary<SummaryRowContext, DocumentBandInfo> documentSummaryRowInfoTable = new Dictionary<SummaryRowContext, DocumentBandInfo>();

        /// <summary>
        /// Created on first SetHeaderExportedForGroupIsland and nulled on reset.
        /// IsHeaderExportedForGroupIsland treats a null table as "not exported".
        /// </summary>
        private Dictionary<RowsCollection, bool> headersExportedForGroupIsland;

        /// <summary>
        /// Plain flag that callers set and read. Reset to false by ClearGridBagLayoutManagerCache.
        /// </summary>
        private bool placedHeadersOnTop;
        #endregion

        #region Constructor
        /// <summary>
        /// Dictionaries for band info are created with the field initializers, so a new cache is
        /// usable at once. The Hashtables and island tables are made on demand.
        /// </summary>
        internal GridExportCache(CacheType cacheType)
        {
            this.cacheType = cacheType;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Lazy getter. After a reset nulls the field, the next read creates an empty table, so
        /// callers never see null.
        /// </summary>
        internal Hashtable ColumnHeaderGridBagLayoutManagersTable
        {
            get
            {
                if (this.columnHeaderGridBagLayoutManagersTable == null)
                {
                    this.columnHeaderGridBagLayoutManagersTable = new Hashtable();
                }

                return this.columnHeaderGridBagLayoutManagersTable;
            }
        }

        public UltraGridLayout Layout
        {
            get
            {
                return this.exportLayout;
            }
            set
            {
                this.exportLayout = value;
            }
        }

        internal Hashtable SummariesGridBagLayoutManagersTable
        {
            get
            {
                if (this.summariesGridBagLayoutManagersTable == null)
                {
                    this.summariesGridBagLayoutManagersTable = new Hashtable();
                }

                return this.summariesGridBagLayoutManagersTable;
            }
        }

        internal Hashtable ValuesGridBagLayoutManagersTable
        {
            get
            {
                if (this.valuesGridBagLayoutManagersTable == null)
                {
                    this.valuesGridBagLayoutManagersTable = new Hashtable();
                }

                return this.valuesGridBagLayoutManagersTable;
            }
        }
        #endregion

        #region BuildReportInfoCache Definition
        /// <summary>
        /// The reset must come before the layout is stored, because ClearGridBagLayoutManagerCache
        /// also nulls exportLayout. Every band's entries are then rebuilt from scratch. Hidden
        /// bands get no entries, so a later GetDocumentBandInfo for one of them throws
        /// KeyNotFoundException from the dictionary indexer.
        /// </summary>
        internal void BuildReportInfoCache(UltraGridLayout layout)
        {
            // Reset the layout managers
            //
            this.ClearGridBagLayoutManagerCache();

            this.exportLayout = layout;

            // Go through bands and build up info
            foreach (UltraGridBand band in layout.Bands)
                this.BuildReportInfoCache(band);
        }

        /// <summary>
        /// Picks one builder per band. A band with UseRowLayout set uses the row-layout builder
        /// even if it also has groups. Groups come next, and the plain column builder is the
        /// fallback.
        /// </summary>
        private void BuildReportInfoCache(UltraGridBand band)
        {
            if (band.Hidden)
            {
                return;
            }

            if (band.UseRowLayout)
            {
                this.BuildReportInfoCacheForRowLayoutRow(band);
                return;
            }

            if ((band.Groups.Count) > 0)
            {
                this.BuildReportInfoCacheForGroupsAndLevelsRow(band);
                return;
            }

            this.BuildReportInfoCacheForNormalRow(band);
        }

        /// <summary>
        /// Builds a grid for a band with groups and levels. Each level lists its columns' right
        /// edges; the union of all edges becomes the shared column edges, and each column spans the
        /// edges between its left and right. Example: level 0 edges 30 and 100, level 1 edges 50
        /// and 100 give sorted edges [0,30,50,100]. Level 0 then holds cells at x 0 span 1 and x 1
        /// span 2. Level 1 holds x 0 span 2 and x 2 span 1.
        /// </summary>
        private void BuildReportInfoCacheForGroupsAndLevelsRow(UltraGridBand band)
        {
            // With no visible column the method returns before building anything.
            // GroupLevelColumnList also reads the first visible column's Group without a null
            // check, so this guard must stay ahead of it.
            UltraGridColumn firstCol = band.GetFirstVisibleCol(null, true);
            if (firstCol == null)
            {
                return;
            }

            // Edge 0 is seeded so that index k of the sorted list is the left edge of grid column
            // k. An item's span is then the count of edges it crosses.
            List<int> columnRightEdges = new List<int>(band.Columns.Count);
            columnRightEdges.Add(0);

            int levelCount = band.LevelCount;

            firstCol = firstCol.GetRelatedVisibleColumn(VisibleRelation.First);

            // One list per level; each list is sorted by right edge. The span loop below depends
            // on that order.
            GroupLevelColumnList[] groupedLevelColumnLists = new GroupLevelColumnList[levelCount];
			int i;
			for ( i = 0; i < levelCount; i++ )
            {
                GroupLevelColumnList groupLevelColumnList = new GroupLevelColumnList(band, i);

                groupedLevelColumnLists[i] = groupLevelColumnList;

                int j;
				for ( j = 0; j < groupLevelColumnList.Count; j++ )
                {
                    GroupLevelColumnInfo groupLevelColumnInfo = groupLevelColumnList[j];

                    // Duplicate edges are skipped because columns on different levels that end at
                    // the same pixel must share one grid boundary. Otherwise spans would count
                    // phantom zero-width columns.
                    if ( !columnRightEdges.Contains(groupLevelColumnInfo.RightEdge) )
                    {
                        columnRightEdges.Add(groupLevelColumnInfo.RightEdge);
                    }
                }
            }

            // We need to sort the columnRightEdges list because we want it
            // to represent the actual X coordinate of the right edges in ascending order
            columnRightEdges.Sort();
            
            // Construct a DocumentBandInfo for the band and then go through the columns to build
            // up the DocumentHeaderInfo at the proper X, Y coordinate.
            //
            DocumentBandInfo documentBandInfo = new DocumentBandInfo(band, PlaceholderType.Values);
            DocumentBandInfo documentHeaderInfo = new DocumentBandInfo(band, PlaceholderType.ColumnHeaders);
            DocumentBandInfo documentSummaryInfo = new DocumentBandInfo(band, PlaceholderType.Summaries);

            // The level index is used directly as the grid row and every cell spans one row.
            // Levels are never merged vertically here.
            for (int level = 0; level < groupedLevelColumnLists.Length; level++)
            {
                int x = 0;
                int y = level;
                int spanY = 1;
                GroupLevelColumnList groupedColumnLevelList = groupedLevelColumnLists[level];

				int j;
				for ( j = 0; j < groupedColumnLevelList.Count; j++ )
                {
                    GroupLevelColumnInfo groupLevelColumnInfo = groupedColumnLevelList[j];
                    // Starting one past the current left index, this scans forward to the index
                    // whose edge equals this cell's right edge. It relies on the edge being
                    // present, which holds because every level's edges were added above. A missing
                    // edge would run past the end of the list and throw
                    // ArgumentOutOfRangeException.
                    int nextX = x + 1;
                    int nextX2 = nextX;
                    while (columnRightEdges[nextX2] != groupLevelColumnInfo.RightEdge)
                        nextX2++;
                    // Equals nextX2 - x, the number of grid columns crossed. The next cell's left
                    // index is this cell's right index, so cells in a level tile without gaps.
                    int spanX = (nextX2 - nextX) + 1;

                    // The three parallel entries share position and span and differ only in type.
                    // A slot whose GroupLevelColumnInfo has no column (a group with nothing
                    // visible at this level) becomes Blank in all three.
                    DocumentHeaderInfo documentValueInfo = new DocumentHeaderInfo(
                        groupLevelColumnInfo.Column != null ? groupLevelColumnInfo.Column.Header : null,
                        x, y, spanX, spanY,
                        (groupLevelColumnInfo.Column != null ? DocumentHeaderInfoType.Cell : DocumentHeaderInfoType.Blank),
                        null);

                    DocumentHeaderInfo documentColumnInfo = new DocumentHeaderInfo(
                        groupLevelColumnInfo.Column != null ? groupLevelColumnInfo.Column.Header : null,
                        x, y, spanX, spanY,
                        (groupLevelColumnInfo.Column != null ? DocumentHeaderInfoType.Header : DocumentHeaderInfoType.Blank),
                        null);

                    DocumentHeaderInfo documentSummaryColumnInfo = new DocumentHeaderInfo(
                        groupLevelColumnInfo.Column != null ? groupLevelColumnInfo.Column.Header : null,
                        x, y, spanX, spanY,
                        (groupLevelColumnInfo.Column != null ? DocumentHeaderInfoType.Summary : DocumentHeaderInfoType.Blank),
                        null);

                    documentBandInfo.Add(documentValueInfo);
                    documentHeaderInfo.Add(documentColumnInfo);
                    documentSummaryInfo.Add(documentSummaryColumnInfo);

                    x = nextX2;
                }
            }

            // Values and summaries get column edges only. Their row heights come from each
            // exported row (see GetRowDimsForRow). Only the header grid receives row edges.
            int[] allColumnRightEdges = columnRightEdges.ToArray();
            documentBandInfo.InitializeDims(allColumnRightEdges, null);
            documentSummaryInfo.InitializeDims(allColumnRightEdges, null);

            // Construct the row edges array with using the header height
            List<int> rowEdges = new List<int>(band.LevelCount);
            // The header height is split evenly across levels with integer division, so any
            // remainder is dropped. Example: height 61 and 3 levels give 20 per level and edges
            // [0,20,40,60].
            int headerHeightPerLevel = band.GetColumnHeaderHeight() / band.LevelCount;
            int cummulativeHeaderHeight = 0;

            rowEdges.Add(cummulativeHeaderHeight);
            for (i = 0; i < band.LevelCount; i++)
            {
                cummulativeHeaderHeight += headerHeightPerLevel;
                rowEdges.Add(cummulativeHeaderHeight);
            }

            documentHeaderInfo.InitializeDims(allColumnRightEdges, rowEdges.ToArray());

            // Add to the tables
            //
            this.documentBandInfoTable[band] = documentBandInfo;
            this.documentBandHeaderInfoTable[band] = documentHeaderInfo;
            this.documentSummaryInfoTable[band] = documentSummaryInfo;
        }

        /// <summary>
        /// Builds row-layout grids from the cached, compressed managers. Each layout item becomes a
        /// cell at its constraint's origin and span. The constraint must be looked up on the same
        /// cached manager that produced the dimensions, since those constraints carry the
        /// compressed indices. Uncovered slots are filled with blanks. A header grid is built only
        /// when headers can show on top. Summaries are left to the per-summary-row path.
        /// </summary>
        private void BuildReportInfoCacheForRowLayoutRow(UltraGridBand band)
        {
            // Get values for row layout
            GridBagLayoutManager gridBagLayoutManager = this.GetCachedGridBagLayoutManager(band, PlaceholderType.Values);
            GridBagLayoutItemDimensionsCollection layoutItemDimensionsCollection = this.GetLayoutItemDimensions(band, PlaceholderType.Values);

            DocumentBandInfo documentBandInfo = new DocumentBandInfo(band, PlaceholderType.Values);
            // Columns become Cell and headers become Header. Any other item type also becomes
            // Cell, except the skipped placeholder type, which would otherwise add a cell with no
            // visual content.
            foreach (ILayoutItem layoutItem in layoutItemDimensionsCollection)
            {
                DocumentHeaderInfoType documentHeaderInfoType;

                if (layoutItem is UltraGridColumn)
                    documentHeaderInfoType = DocumentHeaderInfoType.Cell;
                else if (layoutItem is HeaderBase)
                    documentHeaderInfoType = DocumentHeaderInfoType.Header;
                else
                {
                    // Don't include GroupLayoutItemCellContent items since
                    // they are a placeholder for core layout management and
                    // have no visual presence
                    //
                    if (layoutItem.GetType().Name == "GroupLayoutItemCellContent")
                        continue;

                    documentHeaderInfoType = DocumentHeaderInfoType.Cell;
                }

                // Check for label positioning
                RowLayoutColumnInfo rowLayoutColumnInfo = RowLayoutColumnInfo.GetRowLayoutColumnInfo(layoutItem);
                // Label position may blank out an item. With no label, a header item becomes
                // Blank; with label only, a cell item becomes Blank. The slot stays occupied
                // either way, so FillInBlanks will not add a second blank over it.
                if (rowLayoutColumnInfo != null)
                {
                    LabelPosition labelPosition = rowLayoutColumnInfo.LabelPositionResolved;

                    switch ( labelPosition )
                    {
                        case LabelPosition.None:
                            if (documentHeaderInfoType == DocumentHeaderInfoType.Header)
                                documentHeaderInfoType = DocumentHeaderInfoType.Blank;
                            break;
                        case LabelPosition.LabelOnly:
                            if (documentHeaderInfoType == DocumentHeaderInfoType.Cell)
                                documentHeaderInfoType = DocumentHeaderInfoType.Blank;
                            break;
                    }
                }

                HeaderBase header = RowLayoutColumnInfo.GetHeaderFromLayoutItem(layoutItem);
                GridBagConstraint gridBagConstraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as GridBagConstraint;

                DocumentHeaderInfo documentHeaderInfo = new DocumentHeaderInfo(header,
                    gridBagConstraint.OriginX, gridBagConstraint.OriginY, gridBagConstraint.SpanX, gridBagConstraint.SpanY,
                    documentHeaderInfoType,
                    layoutItem);
                
                documentBandInfo.Add(documentHeaderInfo);
            }

            // RowDims and ColumnDims are edge arrays, so the number of grid rows or columns is
            // their length minus one. Example: ColumnDims [0,80,160,240] gives 3 grid columns.
            int maxYForValues = layoutItemDimensionsCollection.RowDims.Length - 1;
            int maxXForValues = layoutItemDimensionsCollection.ColumnDims.Length - 1;

            this.FillInBlanks(documentBandInfo, maxXForValues, maxYForValues);
            // Row dims are null for values because each data row gets its own heights later from
            // GetRowDimsForRow.
            documentBandInfo.InitializeDims(layoutItemDimensionsCollection.ColumnDims, null);

            // Add to the table
            this.documentBandInfoTable[band] = documentBandInfo;

            // Build header layout for use
            //
            if (this.CanHaveVisibleGroupsOrColumnHeadersOnTop(band))
            {
                // Reuses the locals for the header-area manager. When the condition is false no
                // header entry is stored, so callers must check
                // CanHaveVisibleGroupsOrColumnHeadersOnTop or HasVisibleGroupsOrColumnHeadersOnTop
                // before asking for ColumnHeaders on this band.
                gridBagLayoutManager = this.GetCachedGridBagLayoutManager(band, PlaceholderType.ColumnHeaders);
                layoutItemDimensionsCollection = this.GetLayoutItemDimensions(band, PlaceholderType.ColumnHeaders);

                documentBandInfo = new DocumentBandInfo(band, PlaceholderType.ColumnHeaders);
                foreach (ILayoutItem layoutItem in layoutItemDimensionsCollection)
                {
                    // In the header grid every item defaults to Header, whatever its type. Only a
                    // resolved label position of None turns it Blank.
                    DocumentHeaderInfoType documentHeaderInfoType = DocumentHeaderInfoType.Header;

                    RowLayoutColumnInfo rowLayoutColumnInfo = RowLayoutColumnInfo.GetRowLayoutColumnInfo(layoutItem);
                    if (rowLayoutColumnInfo != null)
                    {
                        if (rowLayoutColumnInfo.LabelPositionResolved == LabelPosition.None)
                            documentHeaderInfoType = DocumentHeaderInfoType.Blank;
                    }

                    HeaderBase header = RowLayoutColumnInfo.GetHeaderFromLayoutItem(layoutItem);
                    GridBagConstraint gridBagConstraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as GridBagConstraint;


                    DocumentHeaderInfo documentHeaderInfo = new DocumentHeaderInfo(header, gridBagConstraint.OriginX, gridBagConstraint.OriginY, gridBagConstraint.SpanX, gridBagConstraint.SpanY, documentHeaderInfoType, layoutItem);
                    documentBandInfo.Add(documentHeaderInfo);
                }

                maxYForValues = layoutItemDimensionsCollection.RowDims.Length - 1;
                maxXForValues = layoutItemDimensionsCollection.ColumnDims.Length - 1;

                this.FillInBlanks(documentBandInfo, maxXForValues, maxYForValues);
                // Unlike the values grid, the header grid keeps its row edges, because
                // GetRowDimsForHeader and the header row heights come from here.
                documentBandInfo.InitializeDims(layoutItemDimensionsCollection.ColumnDims, layoutItemDimensionsCollection.RowDims);

                // Add to the table
                this.documentBandHeaderInfoTable[band] = documentBandInfo;
            }

            // No summaries for row layout.
        }

        /// <summary>
        /// One grid row holds one cell per visible column in visible order. Right edges accumulate
        /// cell widths. Example: widths 80 and 120 give edges [0,80,200]. The same positions are
        /// used for the values, header and summary grids.
        /// </summary>
        private void BuildReportInfoCacheForNormalRow(UltraGridBand band)
        {
            UltraGridColumn firstCol = band.GetFirstVisibleCol(null, true);
            List<int> columnRightEdges = new List<int>(band.Columns.Count);
            columnRightEdges.Add(0);

            int originX = 0;

            DocumentBandInfo documentBandInfo = new DocumentBandInfo(band, PlaceholderType.Values);
            DocumentBandInfo documentColumnHeaderBandInfo = new DocumentBandInfo(band, PlaceholderType.ColumnHeaders);
            DocumentBandInfo documentSummaryBandInfo = new DocumentBandInfo(band, PlaceholderType.Summaries);

            // Stays null when the band has no visible column. Then the values and summary grids
            // skip InitializeDims: their list stays unsorted, their group list stays null, and
            // HasGroups reports false.
            int[] columnEdges = null;

            // If there are no visible columns then don't try to build the
            // arrays for columnheaders and summaries
            if (firstCol != null)
            {

                // Get visible column clone
                firstCol = firstCol.GetRelatedVisibleColumn(VisibleRelation.First);

                int column = 0;
                // Walks visible columns through GetRelatedVisibleColumn(Next) until null. The
                // column counter gives consecutive grid positions 0, 1, 2, and so on.
                while (firstCol != null)
                {
                    DocumentHeaderInfo documentHeaderInfo = new DocumentHeaderInfo(firstCol.Header,
                        column, 0, 1, 1, DocumentHeaderInfoType.Cell, null);
                    DocumentHeaderInfo documentColumnInfo = new DocumentHeaderInfo(firstCol.Header,
                        column, 0, 1, 1, DocumentHeaderInfoType.Header, null);
                    DocumentHeaderInfo documentSummaryInfo = new DocumentHeaderInfo(firstCol.Header,
                        column, 0, 1, 1, DocumentHeaderInfoType.Summary, null);

                    // Calculate the x edge
                    originX += firstCol.CellSizeResolved.Width;
                    columnRightEdges.Add(originX);

                    documentBandInfo.Add(documentHeaderInfo);
                    documentColumnHeaderBandInfo.Add(documentColumnInfo);
                    documentSummaryBandInfo.Add(documentSummaryInfo);

                    firstCol = firstCol.GetRelatedVisibleColumn(VisibleRelation.Next);
                    column++;
                }

                columnEdges = columnRightEdges.ToArray();
                documentBandInfo.InitializeDims(columnEdges, null);
                documentSummaryBandInfo.InitializeDims(columnEdges, null);
            }

            // The header grid always gets one row the full header height, even with no visible
            // columns. Its column edges may then be null.
            int[] rowEdges = new int[] { 0, band.GetColumnHeaderHeight() };
            
            documentColumnHeaderBandInfo.InitializeDims(columnEdges, rowEdges);

            // Add to the tables
            this.documentBandInfoTable[band] = documentBandInfo;
            this.documentBandHeaderInfoTable[band] = documentColumnHeaderBandInfo;
            this.documentSummaryInfoTable[band] = documentSummaryBandInfo;
        }

        /// <summary>
        /// Builds the summary grid for a single row-layout summary row. It compresses that row's
        /// own layout manager without synchronizing it with the header area, then lays it out at
        /// the band's cell-area width. Header items stay Header; every other item is typed Summary.
        /// The result is not stored here; the caller caches it.
        /// </summary>
        private DocumentBandInfo BuildReportInfoCacheForRowLayoutSummaryRow(UltraGridSummaryRow summaryRow)
        {
            UltraGridBand band = summaryRow.Band;

            IGridDesignInfo design = band.Layout.Grid;

            // Get the row layout manager and compress it
            //
            GridBagLayoutManager originalGridBagLayoutManager = design.GetSummaryRowLayoutManager(summaryRow);
            GridBagLayoutManager gridBagLayoutManager = this.GetCompressedGridBagLayoutManager(originalGridBagLayoutManager, PlaceholderType.Summaries);


            // The width is the band's cell-area extent and the height is the sum of the manager's
            // row heights, computed in the overload below.
            int cellAreaExtent = band.GetExtent(BandOrigin.RowCellArea);
            
            GridBagLayoutItemDimensionsCollection layoutItemDimensionsCollection = this.GetLayoutItemDimensions(gridBagLayoutManager, cellAreaExtent);

            DocumentBandInfo documentBandInfo = new DocumentBandInfo(band, PlaceholderType.Summaries);
            foreach (ILayoutItem layoutItem in layoutItemDimensionsCollection)
            {
                DocumentHeaderInfoType documentHeaderInfoType;

                if (layoutItem is HeaderBase)
                    documentHeaderInfoType = DocumentHeaderInfoType.Header;
                else
                    documentHeaderInfoType = DocumentHeaderInfoType.Summary;


                HeaderBase header = RowLayoutColumnInfo.GetHeaderFromLayoutItem(layoutItem);
                GridBagConstraint gridBagConstraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as GridBagConstraint;

                DocumentHeaderInfo documentHeaderInfo = new DocumentHeaderInfo(header,
                    gridBagConstraint.OriginX, gridBagConstraint.OriginY, gridBagConstraint.SpanX, gridBagConstraint.SpanY,
                    documentHeaderInfoType,
                    layoutItem);
                
                documentBandInfo.Add(documentHeaderInfo);
            }

            int maxYForValues = layoutItemDimensionsCollection.RowDims.Length - 1;
            int maxXForValues = layoutItemDimensionsCollection.ColumnDims.Length - 1;

            this.FillInBlanks(documentBandInfo, maxXForValues, maxYForValues);
            documentBandInfo.InitializeDims(layoutItemDimensionsCollection.ColumnDims, null);
            return documentBandInfo;
        }

        /// <summary>
        /// Occupancy is tracked in a colCount × rowCount boolean grid. A 1×1 Blank entry is then
        /// added for every slot no item covers. Example: 3 columns by 2 rows, with one item at
        /// (0,0) span 2 and one at (0,1) span 3, leaves only (2,0) free, so one blank is added
        /// there. Items must lie inside the grid or the array index throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void FillInBlanks(DocumentBandInfo documentBandInfo, int colCount, int rowCount)
        {
            bool[,] blankTracker = new bool[colCount, rowCount];

            // Marking finishes before any blank is added, so the list is not changed while it is
            // being enumerated.
            using (List<DocumentHeaderInfo>.Enumerator enumerator = documentBandInfo.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    DocumentHeaderInfo documentHeaderInfo = enumerator.Current;

                    int startX = documentHeaderInfo.OriginX;
                    int maxX = documentHeaderInfo.OriginX + documentHeaderInfo.SpanX;
                    int startY = documentHeaderInfo.OriginY;
                    int maxY = documentHeaderInfo.OriginY + documentHeaderInfo.SpanY;

                    for (int x = startX; x < maxX; x++)
                    {
                        for (int y = startY; y < maxY; y++)
                        {
                            blankTracker[x, y] = true;
                        }
                    }
                }
            }

            // Go through rows and columns and find if there is no header at the row/column
            // then create a new one and put a blank span within the cache.
            for (int x = 0; x < colCount; x++)
            {
                // Blanks are appended after the real items. The sort in InitializeDims later puts
                // them into row and column order.
                for (int y = 0; y < rowCount; y++)
                {
                    if (!blankTracker[x, y])
                    {
                        // Create a blank header info
                        DocumentHeaderInfo documentHeaderInfo = new DocumentHeaderInfo(null, x, y, 1, 1, DocumentHeaderInfoType.Blank, null);
                        documentBandInfo.Add(documentHeaderInfo);
                    }
                }
            }
        }

        #endregion

        #region GetDocumentBandInfo Definition

        /// <summary>
        /// ColumnHeaders, Values and Summaries each map to their own table. The dictionary indexer
        /// throws KeyNotFoundException when the band has no entry for that type.
        /// </summary>
        public DocumentBandInfo GetDocumentBandInfo(UltraGridBand band, PlaceholderType placeHolderType)
        {
            switch (placeHolderType)
            {
                case PlaceholderType.ColumnHeaders:
                    return this.documentBandHeaderInfoTable[band];
                case PlaceholderType.Values:
                    return this.documentBandInfoTable[band];
                case PlaceholderType.Summaries:
                    return this.documentSummaryInfoTable[band];
            }

            // Reached only for a value outside the three named members; such a value falls back to
            // the values grid.
            return this.documentBandInfoTable[band];
        }

        /// <summary>
        /// Bands whose RowLayoutStyle is None share one band-wide summary grid. Otherwise each
        /// summary display area gets its own grid, built on first request and reused for every
        /// summary row with an equal SummaryRowContext.
        /// </summary>
        public DocumentBandInfo GetDocumentBandInfo(UltraGridSummaryRow summaryRow)
        {
            UltraGridBand band = summaryRow.Band;

            // Check for a configured layout row
            // The summaries are configured individually rather than by the band.
            if (band.RowLayoutStyle == RowLayoutStyle.None)
                return this.GetDocumentBandInfo(band, PlaceholderType.Summaries);

            // Attempt to retrieve a DocumentBandInfo from the table
            //
            SummaryRowContext summaryRowContext = new SummaryRowContext(summaryRow.SummaryDisplayAreaContext, summaryRow.Band);
            // Looks up by value, since SummaryRowContext overrides Equals and GetHashCode. A fresh
            // key object still finds an existing entry.
            DocumentBandInfo documentBandInfo;
            bool retVal = this.documentSummaryRowInfoTable.TryGetValue(summaryRowContext, out documentBandInfo);

            if (retVal)
                return documentBandInfo;

            // Need to build it and then add it to the cache.
            //
            documentBandInfo = this.BuildReportInfoCacheForRowLayoutSummaryRow(summaryRow);
            this.documentSummaryRowInfoTable[summaryRowContext] = documentBandInfo;

            return documentBandInfo;
        }

        /// <summary>
        /// Uses the cached manager, so repeated calls for the same band and type measure the same
        /// compressed layout.
        /// </summary>
        private GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions(UltraGridBand band, PlaceholderType placeholderType)
        {
            GridBagLayoutManager gridBagLayoutManager = this.GetCachedGridBagLayoutManager(band, placeholderType);

            int cellAreaExtent = band.GetExtent(BandOrigin.RowCellArea);

            return GetLayoutItemDimensions(gridBagLayoutManager, cellAreaExtent);
        }

        /// <summary>
        /// The container height is the sum of the manager's row heights. Example: row heights 20, 0
        /// and 18 give a 38-pixel container of the given width.
        /// </summary>
        private GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions(GridBagLayoutManager gridBagLayoutManager, int bandWidth)
        {
            // Calculate the height of the grid bag layout for the grid
            int gridHeight = 0;

			int[] rowDims = gridBagLayoutManager.RowHeights;
			int i;
			for ( i = 0; i < rowDims.Length; i++ )
            {
                int rowDim = rowDims[i];
                gridHeight += rowDim;
            }

            Size layoutContainerSize = new Size(bandWidth, gridHeight);

            return GetLayoutItemDimensions(gridBagLayoutManager, layoutContainerSize);
        }

        /// <summary>
        /// Measures one data row at its actual height. It goes through the uncached
        /// GetGridBagLayoutManager(row), so every call builds and compresses a fresh manager copy.
        /// </summary>
        private GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions(UltraGridRow row)
        {
            // Get the band
            UltraGridBand band = row.Band;

            // Get the width of the layout
            int cellAreaExtent = band.GetExtent(BandOrigin.RowCellArea);

            // Row height
            int cellAreaHeight = row.Height;

            Size layoutContainerSize = new Size(cellAreaExtent, cellAreaHeight);

            GridBagLayoutManager gridBagLayoutManager = this.GetGridBagLayoutManager(row);
            return GetLayoutItemDimensions(gridBagLayoutManager, layoutContainerSize);
        }

        /// <summary>
        /// Runs the layout against a measuring-only container; the returned collection supplies
        /// RowDims and ColumnDims edge arrays and the items in the layout.
        /// </summary>
        private GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions(GridBagLayoutManager gridBagLayoutManager, Size rowSize)
        {
            GridBagLayoutItemDimensionsCollection layoutItemDimensionsCollection = gridBagLayoutManager.GetLayoutItemDimensions(new LayoutContainerCalcSize(rowSize), null);

            return layoutItemDimensionsCollection;
        }

        /// <summary>
        /// A measuring container. It reports a fixed rectangle at the origin as its bounds and does
        /// nothing when asked to position an item, so layout runs only to compute dimensions.
        /// </summary>
        internal class LayoutContainerCalcSize : ILayoutContainer
        {
            private Rectangle containerRect = Rectangle.Empty;

            internal LayoutContainerCalcSize(Size size)
            {
                this.Initialize(size);
            }

            internal void Initialize(Size size)
            {
                this.Initialize(new Rectangle(new Point(0, 0), size));
            }

            internal void Initialize(Rectangle rect)
            {
                this.containerRect = rect;
            }

            /// <summary>
            /// Left empty on purpose: measuring needs only the bounds, not any change to the items.
            /// </summary>
            void ILayoutContainer.PositionItem(ILayoutItem item, Rectangle rect, object containerContext)
            {
            }

            Rectangle ILayoutContainer.GetBounds(object containerContext)
            {
                return this.containerRect;
            }
        }

        // Methods to return row heights
        internal int[] GetRowDimsForRow( UltraGridRow row )
        {
			// The order of checks sets the result. Row layout wins. Next, bands with groups split
			// the row height evenly per level. A summary row uses the fixed footer height.
			// Anything else is one row of its own height. A summary row in a band with groups
			// therefore gets the per-level split.
			UltraGridBand band = row.Band;

			if ( band.UseRowLayout )
				return this.GetLayoutItemDimensions(row).RowDims;

			if ( band.Groups.Count > 0 )
			{
				List<int> groupedRows = new List<int>( band.LevelCount );
				// Integer division as in the header grid. Example: a 50-pixel row with 3 levels
				// gives edges [0,16,32,48].
				int headerHeightPerLevel = row.Height / band.LevelCount;
				int cummulativeRowHeight = 0;

				groupedRows.Add(cummulativeRowHeight);
				int i;
				for ( i = 0; i < band.LevelCount; i++ )
				{
					cummulativeRowHeight += headerHeightPerLevel;
					groupedRows.Add(cummulativeRowHeight);
				}

				return groupedRows.ToArray();
			}

			if ( row.IsSummaryRow )
			{
				UltraGridSummaryRow summaryRow = (UltraGridSummaryRow)row;
				SummaryValuesCollection summariesCollection = summaryRow.ParentCollection.SummaryValues;
				int fixedFooterHeight = summariesCollection.GetFixedFooterAreaHeight(summaryRow);
				
				// Two edges, so the summary is one grid row, sized by the footer area height
				// rather than row.Height.
				return new int[] { 0, fixedFooterHeight };
			}

            return new int[] { 0, row.Height };
        }

        /// <summary>
        /// Row-layout bands measure the cached header manager again on each call. Other bands
        /// return the row edges stored when the header grid was built, so BuildReportInfoCache must
        /// have run first.
        /// </summary>
        internal int[] GetRowDimsForHeader( UltraGridBand band )
        {
			if ( band.UseRowLayout )
			{
				GridBagLayoutItemDimensionsCollection layoutItemDimensionsCollection = 
					this.GetLayoutItemDimensions(band, PlaceholderType.ColumnHeaders);

				return layoutItemDimensionsCollection.RowDims;
			}

			DocumentBandInfo docInfo = this.GetDocumentBandInfo(band, PlaceholderType.ColumnHeaders);
			return docInfo.HeaderRowDims;
        }
        #endregion

        #region GridBagLayoutManager methods
        /// <summary>
        /// Clears every cache and flag, including the export layout and the per-island header
        /// state. Both the start of a build and Dispose use it, so entries never carry over from
        /// one layout to the next.
        /// </summary>
        internal void ClearGridBagLayoutManagerCache()
        {
            this.columnHeaderGridBagLayoutManagersTable = null;
            this.valuesGridBagLayoutManagersTable = null;
            this.summariesGridBagLayoutManagersTable = null;
            this.documentBandInfoTable.Clear();
            this.documentBandHeaderInfoTable.Clear();
            this.documentSummaryInfoTable.Clear();
            this.documentSummaryRowInfoTable.Clear();

            if (this.rowIslandsWithHeaders != null)
                this.rowIslandsWithHeaders.Clear();

            this.exportLayout = null;
            this.headersExportedForGroupIsland = null;
            this.placedHeadersOnTop = false;
        }

        // Methods to get a compressed layout manager of the correct kind
        // for the context passed in
        internal GridBagLayoutManager GetCachedGridBagLayoutManager(UltraGridBand band, PlaceholderType placeholderType)
        {
            // The placeholder type selects one of the three lazily created tables. An unknown
            // value throws before any table is read.
            Hashtable hashtable = null;
            switch (placeholderType)
            {
                case PlaceholderType.ColumnHeaders:
                    hashtable = this.ColumnHeaderGridBagLayoutManagersTable;

                    break;
                case PlaceholderType.Values:
                    hashtable = this.ValuesGridBagLayoutManagersTable;

                    break;
                case PlaceholderType.Summaries:
                    hashtable = this.SummariesGridBagLayoutManagersTable;

                    break;
                default:

                    throw new Exception("Internal: Unknown GridExportCache.PlaceholderType");
            }

            // The Hashtable indexer yields null for a missing key. A miss builds and compresses a
            // manager once and stores it, so later lookups for this band and type return the same
            // object.
            GridBagLayoutManager gridBagLayoutManager = hashtable[band] as GridBagLayoutManager;

            if (gridBagLayoutManager == null)
            {
                gridBagLayoutManager = this.GetGridBagLayoutManager(band, placeholderType);
                hashtable[band] = gridBagLayoutManager;
            }

            return gridBagLayoutManager;
        }

        /// <summary>
        /// Caches per summary-row object in the summaries table. Two summary rows never share a
        /// manager here, even when their display areas match.
        /// </summary>
        internal GridBagLayoutManager GetCachedGridBagLayoutManager(UltraGridSummaryRow summaryRow)
        {
            Hashtable hashtable = this.SummariesGridBagLayoutManagersTable;

            GridBagLayoutManager gridBagLayoutManager = hashtable[summaryRow] as GridBagLayoutManager;

            if (gridBagLayoutManager == null)
            {
                gridBagLayoutManager = this.GetGridBagLayoutManager(summaryRow);
                hashtable[summaryRow] = gridBagLayoutManager;
            }

            return gridBagLayoutManager;
        }

        /// <summary>
        /// Picks a primary manager for the wanted area and, when labels sit apart from cells, the
        /// opposite area as a secondary, so both compress with matching indices. Summaries always
        /// pair with the header area. With no secondary the primary compresses alone. A null
        /// primary makes the compress methods return null.
        /// </summary>
        internal GridBagLayoutManager GetGridBagLayoutManager(UltraGridBand band, PlaceholderType placeholderType)
        {
            IGridDesignInfo design = band.Layout.Grid;

            // Get row layout for use with either the header or the cell.
            //
            GridBagLayoutManager primaryGridBagLayoutManager = null;
            GridBagLayoutManager secondaryGridBagLayoutManager = null;
            // The initial value here is only a default; each branch that sets a secondary manager
            // also sets its type.
            PlaceholderType secondaryPlaceholderType = PlaceholderType.ColumnHeaders;

            switch (placeholderType)
            {
                case PlaceholderType.ColumnHeaders:
                {
                    // Only Separate and WithCellData are handled. Any other label style throws for
                    // header and values requests.
                    switch (band.RowLayoutLabelStyle)
                    {
                        case RowLayoutLabelStyle.Separate:
                            primaryGridBagLayoutManager = design.GetHeaderAreaGridBagLayoutManager(band);
                            secondaryGridBagLayoutManager = design.GetCellAreaGridBagLayoutManager(band);
                            secondaryPlaceholderType = PlaceholderType.Values;
                            break;
                        case RowLayoutLabelStyle.WithCellData:
                            primaryGridBagLayoutManager = design.GetCellAreaGridBagLayoutManager(band);
                            break;
                        default:
                            throw new Exception("Internal: RowLayoutLabelStyle");
                    }
                    break;
                }
                case PlaceholderType.Values:
                {
                    primaryGridBagLayoutManager = design.GetCellAreaGridBagLayoutManager(band);

                    switch (band.RowLayoutLabelStyle)
                    {
                        case RowLayoutLabelStyle.Separate:
                            secondaryGridBagLayoutManager = design.GetHeaderAreaGridBagLayoutManager(band);
                            secondaryPlaceholderType = PlaceholderType.ColumnHeaders;
                            break;
                        case RowLayoutLabelStyle.WithCellData:
                            break;
                        default:
                            throw new Exception("Internal: RowLayoutLabelStyle");
                    }
                    break;
                }
                case PlaceholderType.Summaries:
                {
                    primaryGridBagLayoutManager = design.GetSummaryAreaGridBagLayoutManager(band);
                    secondaryGridBagLayoutManager = design.GetHeaderAreaGridBagLayoutManager(band);
                    secondaryPlaceholderType = PlaceholderType.ColumnHeaders;
                    break;
                }
                default:
                    throw new Exception("Internal: unknown GridExportCache.PlaceholderType");
            }

            // The synchronized axis is columns unless the band is in card view; in card view rows
            // are kept in step instead.
            if (secondaryGridBagLayoutManager == null)
            {
                primaryGridBagLayoutManager = this.GetCompressedGridBagLayoutManager(primaryGridBagLayoutManager, placeholderType);
            }
            else
            {
                primaryGridBagLayoutManager = this.GetCompressedGridBagLayoutManager(primaryGridBagLayoutManager, placeholderType, secondaryGridBagLayoutManager, secondaryPlaceholderType, band.CardView == false);
            }
            return primaryGridBagLayoutManager;
        }

        /// <summary>
        /// Builds a fresh compressed values manager for one row without caching it.
        /// </summary>
        internal GridBagLayoutManager GetGridBagLayoutManager(UltraGridRow row)
        {
            UltraGridBand band = row.Band;

            IGridDesignInfo design = band.Layout.Grid;

            GridBagLayoutManager gridBagLayoutManager = null;

            gridBagLayoutManager = design.GetCellAreaGridBagLayoutManager(row);

            gridBagLayoutManager = GetCompressedGridBagLayoutManager(gridBagLayoutManager, PlaceholderType.Values);

            return gridBagLayoutManager;
        }

        /// <summary>
        /// Builds a fresh compressed summary manager for one summary row.
        /// GetCachedGridBagLayoutManager(summaryRow) is the cached entry point.
        /// </summary>
        internal GridBagLayoutManager GetGridBagLayoutManager(UltraGridSummaryRow summaryRow)
        {
            UltraGridBand band = summaryRow.Band;

            IGridDesignInfo design = band.Layout.Grid;

            GridBagLayoutManager gridBagLayoutManager = null;

            gridBagLayoutManager = design.GetSummaryRowLayoutManager(summaryRow);

            gridBagLayoutManager = GetCompressedGridBagLayoutManager(gridBagLayoutManager, PlaceholderType.Summaries);

            return gridBagLayoutManager;
        }
        #endregion

        #region GetCompressedGridBagLayoutManager Definition

        /// <summary>
        /// Copies the manager with cloned constraints, so the removals below change only the copy
        /// and never the grid's own layout. Zero-height rows are removed first, then zero-width
        /// columns. After a removal the same index is checked again, because later rows or columns
        /// shift down into it. The index advances only when nothing changed.
        /// </summary>
        private GridBagLayoutManager GetCompressedGridBagLayoutManager(GridBagLayoutManager gridBagLayoutManager, PlaceholderType placeholderType)
        {
            if ( gridBagLayoutManager == null )
                return null;

            // The clone stage keys each constraint by its item. Items are then added to the new
            // manager in Hashtable key order, which is unspecified.
            Hashtable hashtable = new Hashtable(gridBagLayoutManager.LayoutItems.Count);
            foreach (ILayoutItem layoutItem in gridBagLayoutManager.LayoutItems)
            {
                IGridBagConstraint gridBagContraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as IGridBagConstraint;

                GridBagConstraint gridBagContraintClone = new GridBagConstraint(gridBagContraint.OriginX, gridBagContraint.OriginY, gridBagContraint.SpanX, gridBagContraint.SpanY, gridBagContraint.WeightX, gridBagContraint.WeightY, gridBagContraint.Anchor, gridBagContraint.Fill, gridBagContraint.Insets);

                hashtable[layoutItem] = gridBagContraintClone;
            }

            GridBagLayoutManager newGridBagLayoutManager = new GridBagLayoutManager();

            foreach (ILayoutItem layoutItem in hashtable.Keys)
            {
                ILayoutItem newLayoutItem = layoutItem;
                object gridBagContraintClone = hashtable[layoutItem] as GridBagConstraint;

                // In Excel mode, a summary item that is not a header is replaced by its column, or
                // by its header when it has no column. A header item is replaced by its resolved
                // header.
                if (this.cacheType == CacheType.Excel && placeholderType == PlaceholderType.Summaries)
                {
                    ILayoutItem summaryColumn = layoutItem;
                    bool layoutItemIsNotAHeader = !(summaryColumn is HeaderBase);

                    if (layoutItemIsNotAHeader)
                        newLayoutItem = RowLayoutColumnInfo.GetColumnFromLayoutItem(summaryColumn);
                    
                    if ((newLayoutItem == null) || (layoutItemIsNotAHeader == false))
                        newLayoutItem = RowLayoutColumnInfo.GetHeaderFromLayoutItem(summaryColumn);
                }

                newGridBagLayoutManager.LayoutItems.Add(newLayoutItem, gridBagContraintClone);
            }

            int i = 0;

            // Invalidating makes RowHeights reflect the new items before the loop reads it.
            newGridBagLayoutManager.InvalidateLayout();

            // The row loop stops once a single row is left, so a layout always keeps at least one
            // row. The column loop below has no such floor.
            while (i < newGridBagLayoutManager.RowHeights.Length && newGridBagLayoutManager.RowHeights.Length > 1)
            {
                if (newGridBagLayoutManager.RowHeights[i] == 0)
                {
                    // Example: heights [20,0,15]. At index 1 the zero row is removed, items that
                    // span it shrink and items below move up, giving [20,15] after invalidation.
                    // Index 1 is checked again and now holds 15, so the loop moves on.
                    bool layoutChanged = RemoveGridBagLayoutRow(newGridBagLayoutManager, i);

                    if (layoutChanged)
                    {
                        newGridBagLayoutManager.InvalidateLayout();
                    }
                    else
                    {
                        // A false result means no item covered or followed the index. Advancing
                        // here keeps the loop from repeating the same index forever.
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }

            int j = 0;

            newGridBagLayoutManager.InvalidateLayout();

            while (j < newGridBagLayoutManager.ColumnWidths.Length)
            {
                if (newGridBagLayoutManager.ColumnWidths[j] == 0)
                {

                    bool layoutChanged = RemoveGridBagLayoutColumn(newGridBagLayoutManager, j);

                    if (layoutChanged)
                    {
                        newGridBagLayoutManager.InvalidateLayout();
                    }
                    else
                    {
                        j++;
                    }
                }
                else
                {
                    j++;
                }
            }

            return newGridBagLayoutManager;
        }

        /// <summary>
        /// Compresses a primary manager together with a secondary one so the two keep aligned
        /// indices on one axis: an index is dropped only when it is zero in both. Both inputs are
        /// copied, and only the primary copy is returned; the secondary copy exists only to keep
        /// indices in step. Whenever the axis counts differ, before or after a pass, it returns the
        /// plain single-manager compression of the original primary.
        /// </summary>
        private GridBagLayoutManager GetCompressedGridBagLayoutManager(GridBagLayoutManager gridBagLayoutManager, PlaceholderType placeholderType, GridBagLayoutManager synchronizedGridBagLayoutManager, PlaceholderType synchronizedPlaceholderType, bool synchronizeColumns)
        {
            if (gridBagLayoutManager == null)
                return null;

            if (synchronizedGridBagLayoutManager == null)
                return null;

            // Equals !synchronizeColumns, so exactly one axis is synchronized. Example: card view
            // passes false, so rows are synchronized.
            bool synchronizeRows = true ^ synchronizeColumns;

            GridBagLayoutManager newGridBagLayoutManager = CopyLayoutManager(gridBagLayoutManager, placeholderType);
            GridBagLayoutManager newSynchronizedGridBagLayoutManager = CopyLayoutManager(synchronizedGridBagLayoutManager, synchronizedPlaceholderType);

            // Bail if the row counts don't match
            if (synchronizeRows)
                if (newGridBagLayoutManager.RowHeights.Length != newSynchronizedGridBagLayoutManager.RowHeights.Length)
                    return this.GetCompressedGridBagLayoutManager(gridBagLayoutManager, placeholderType);

            // Bail if the column counts don't match
            if (synchronizeColumns && newGridBagLayoutManager.ColumnWidths.Length != newSynchronizedGridBagLayoutManager.ColumnWidths.Length)
                return this.GetCompressedGridBagLayoutManager(gridBagLayoutManager, placeholderType);

            // The synchronized axis is compressed jointly first. The other axis is then compressed
            // on the primary alone, with no partner.
            if (synchronizeColumns)
            {
                CompressGridBagLayoutManagerColumns(newGridBagLayoutManager, newSynchronizedGridBagLayoutManager);

                if (synchronizeColumns && newGridBagLayoutManager.ColumnWidths.Length != newSynchronizedGridBagLayoutManager.ColumnWidths.Length)
                    return this.GetCompressedGridBagLayoutManager(gridBagLayoutManager, placeholderType);

                CompressGridBagLayoutManagerRows(newGridBagLayoutManager, null);

                if (synchronizeRows && newGridBagLayoutManager.RowHeights.Length != newSynchronizedGridBagLayoutManager.RowHeights.Length)
                    return this.GetCompressedGridBagLayoutManager(gridBagLayoutManager, placeholderType);
            }
            else
            {
                CompressGridBagLayoutManagerRows(newGridBagLayoutManager, newSynchronizedGridBagLayoutManager);

                if (synchronizeRows && newGridBagLayoutManager.RowHeights.Length != newSynchronizedGridBagLayoutManager.RowHeights.Length)
                    return this.GetCompressedGridBagLayoutManager(gridBagLayoutManager, placeholderType);

                CompressGridBagLayoutManagerColumns(newGridBagLayoutManager, null);

                if (synchronizeColumns && newGridBagLayoutManager.ColumnWidths.Length != newSynchronizedGridBagLayoutManager.ColumnWidths.Length)
                    return this.GetCompressedGridBagLayoutManager(gridBagLayoutManager, placeholderType);
            }

            // The synchronized copy is dropped here; the cached secondary-area manager is built
            // separately by its own request.
            return newGridBagLayoutManager;
        }

        /// <summary>
        /// Removes zero-width columns from the export manager. With a partner manager, a column
        /// goes only if it is zero-width in both, and it is removed from both so index i names the
        /// same column in each.
        /// </summary>
        private static void CompressGridBagLayoutManagerColumns(GridBagLayoutManager exportGridBagLayoutManager, GridBagLayoutManager synchronizedExportGridBagLayoutManager)
        {
            bool useSynchronizedGridBabLayoutManager = synchronizedExportGridBagLayoutManager != null;

            int i = 0;

            while (i < exportGridBagLayoutManager.ColumnWidths.Length)
            {
                bool readyToRemoveColumn = exportGridBagLayoutManager.ColumnWidths[i] == 0;

                if (readyToRemoveColumn && useSynchronizedGridBabLayoutManager)
                {
                    // A column is kept when the partner still gives it width, so columns in the
                    // two managers stay aligned.
                    if (synchronizedExportGridBagLayoutManager.ColumnWidths[i] != 0)
                        readyToRemoveColumn = false;
                }

                if (readyToRemoveColumn)
                {
                    bool layoutChanged = RemoveGridBagLayoutColumn(exportGridBagLayoutManager, i);

                    if (useSynchronizedGridBabLayoutManager)
                        RemoveGridBagLayoutColumn(synchronizedExportGridBagLayoutManager, i);

                    // Only the export manager's change result decides whether index i is checked
                    // again; both managers are invalidated together so their widths stay current.
                    if (layoutChanged)
                    {
                        exportGridBagLayoutManager.InvalidateLayout();

                        if (useSynchronizedGridBabLayoutManager)
                            synchronizedExportGridBagLayoutManager.InvalidateLayout();
                    }
                    else
                        i++;
                }
                else
                    i++;
            }

            // The final invalidation leaves both managers with current dimensions for callers.
            exportGridBagLayoutManager.InvalidateLayout();

            if (useSynchronizedGridBabLayoutManager)
                synchronizedExportGridBagLayoutManager.InvalidateLayout();
        }

        /// <summary>
        /// Row counterpart of CompressGridBagLayoutManagerColumns. It adds the rule that the export
        /// manager always keeps at least one row.
        /// </summary>
        private static void CompressGridBagLayoutManagerRows(GridBagLayoutManager exportGridBagLayoutManager, GridBagLayoutManager synchronizedExportGridBagLayoutManager)
        {
            bool useSynchronizedGridBabLayoutManager = synchronizedExportGridBagLayoutManager != null;

            int i = 0;

            while (i < exportGridBagLayoutManager.RowHeights.Length && exportGridBagLayoutManager.RowHeights.Length > 1)
            {
                bool readyToRemoveRow = exportGridBagLayoutManager.RowHeights[i] == 0;

                if (readyToRemoveRow && useSynchronizedGridBabLayoutManager)
                {
                    if (synchronizedExportGridBagLayoutManager.RowHeights[i] != 0)
                        readyToRemoveRow = false;
                }

                if (readyToRemoveRow)
                {
                    bool layoutChanged = RemoveGridBagLayoutRow(exportGridBagLayoutManager, i);

                    if (useSynchronizedGridBabLayoutManager)
                        RemoveGridBagLayoutRow(synchronizedExportGridBagLayoutManager, i);

                    if (layoutChanged)
                    {
                        exportGridBagLayoutManager.InvalidateLayout();

                        if (useSynchronizedGridBabLayoutManager)
                            synchronizedExportGridBagLayoutManager.InvalidateLayout();
                    }
                    else
                        i++;
                }
                else
                    i++;
            }

            exportGridBagLayoutManager.InvalidateLayout();

            if (useSynchronizedGridBabLayoutManager)
                synchronizedExportGridBagLayoutManager.InvalidateLayout();
        }

        /// <summary>
        /// Removes one grid column from the constraints. Items covering it lose one unit of span,
        /// items left with zero span are dropped, and items starting past it shift left. Example:
        /// removing column 2 turns origin 1 span 3 into span 2, drops origin 2 span 1, and moves
        /// origin 4 to origin 3. Returns whether any constraint changed.
        /// </summary>
        private static bool RemoveGridBagLayoutColumn(GridBagLayoutManager gridBagLayoutManager, int columnIndex)
        {
            bool layoutChanged = false;

            ArrayList removeLayoutItems = new ArrayList();

            foreach (ILayoutItem layoutItem in gridBagLayoutManager.LayoutItems)
            {
                GridBagConstraint gridBagLayoutManagerConstraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as GridBagConstraint;

                if (gridBagLayoutManagerConstraint.OriginX <= columnIndex &&
                    columnIndex < gridBagLayoutManagerConstraint.OriginX + gridBagLayoutManagerConstraint.SpanX)
                {
                    gridBagLayoutManagerConstraint.SpanX--;
                    layoutChanged = true;

                    if (gridBagLayoutManagerConstraint.SpanX == 0)
                    {
                        if (!removeLayoutItems.Contains(layoutItem))
                            removeLayoutItems.Add(layoutItem);
                    }
                }
            }

            // Removals are deferred until the scan ends, so the collection being scanned is not
            // changed inside its own loop.
            foreach (ILayoutItem removeLayoutItem in removeLayoutItems)
                gridBagLayoutManager.LayoutItems.Remove(removeLayoutItem);

            // The shift runs after removal, so only surviving items are moved. Items that covered
            // the column keep their origin, since their OriginX is not past it.
            foreach (ILayoutItem layoutItem in gridBagLayoutManager.LayoutItems)
            {
                GridBagConstraint gridBagLayoutManagerConstraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as GridBagConstraint;

                if (gridBagLayoutManagerConstraint.OriginX > columnIndex)
                {
                    gridBagLayoutManagerConstraint.OriginX--;
                    layoutChanged = true;
                }
            }

            return layoutChanged;
        }

        /// <summary>
        /// Row counterpart of RemoveGridBagLayoutColumn. Here the shift pass runs before zero-span
        /// items are removed. Those items are not shifted, because their OriginY is at or before
        /// the removed row.
        /// </summary>
        private static bool RemoveGridBagLayoutRow(GridBagLayoutManager gridBagLayoutManager, int rowIndex)
        {
            bool layoutChanged = false;

            ArrayList removeLayoutItems = null;

            foreach (ILayoutItem layoutItem in gridBagLayoutManager.LayoutItems)
            {
                GridBagConstraint gridBagLayoutManagerConstraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as GridBagConstraint;

                if (gridBagLayoutManagerConstraint.OriginY <= rowIndex &&
                    rowIndex < gridBagLayoutManagerConstraint.OriginY + gridBagLayoutManagerConstraint.SpanY)
                {
                    gridBagLayoutManagerConstraint.SpanY -= 1;
                    layoutChanged = true;

                    if (gridBagLayoutManagerConstraint.SpanY == 0)
                    {
                        if (removeLayoutItems == null)
                            removeLayoutItems = new ArrayList();

                        removeLayoutItems.Add(layoutItem);
                    }
                }
            }

            foreach (ILayoutItem layoutItem in gridBagLayoutManager.LayoutItems)
            {
                GridBagConstraint gridBagLayoutManagerConstraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as GridBagConstraint;

                if (gridBagLayoutManagerConstraint.OriginY > rowIndex)
                {
                    gridBagLayoutManagerConstraint.OriginY -= 1;
                    layoutChanged = true;
                }
            }

            if (removeLayoutItems != null)
            {
                while (removeLayoutItems.Count > 0)
                {
                    gridBagLayoutManager.LayoutItems.Remove(removeLayoutItems[0] as ILayoutItem);
                    removeLayoutItems.Remove(removeLayoutItems[0]);
                }

                removeLayoutItems = null;
            }

            return layoutChanged;
        }

        /// <summary>
        /// Copies a manager as GetCompressedGridBagLayoutManager does, including the Excel summary
        /// item swap, but removes nothing. The synchronized compressor uses it so both managers
        /// start from cloned constraints it can change freely.
        /// </summary>
        private GridBagLayoutManager CopyLayoutManager(GridBagLayoutManager gridBagLayoutManager, PlaceholderType placeholderType)
        {
            Hashtable hashtable = new Hashtable(gridBagLayoutManager.LayoutItems.Count);
            foreach (ILayoutItem layoutItem in gridBagLayoutManager.LayoutItems)
            {
                IGridBagConstraint gridBagContraint = gridBagLayoutManager.LayoutItems.GetConstraint(layoutItem) as IGridBagConstraint;

                GridBagConstraint gridBagContraintClone = new GridBagConstraint(gridBagContraint.OriginX, gridBagContraint.OriginY, gridBagContraint.SpanX, gridBagContraint.SpanY, gridBagContraint.WeightX, gridBagContraint.WeightY, gridBagContraint.Anchor, gridBagContraint.Fill, gridBagContraint.Insets);

                hashtable[layoutItem] = gridBagContraintClone;
            }

            GridBagLayoutManager newGridBagLayoutManager = new GridBagLayoutManager();

            foreach (ILayoutItem layoutItem in hashtable.Keys)
            {
                ILayoutItem newLayoutItem = layoutItem;
                object gridBagContraintClone = hashtable[layoutItem] as GridBagConstraint;

                if (this.cacheType == CacheType.Excel && placeholderType == PlaceholderType.Summaries)
                {
                    ILayoutItem summaryColumn = layoutItem;
                    bool layoutItemIsNotAHeader = !(summaryColumn is HeaderBase);

                    if (layoutItemIsNotAHeader)
                        newLayoutItem = RowLayoutColumnInfo.GetColumnFromLayoutItem(summaryColumn);

                    if ((newLayoutItem == null) || (layoutItemIsNotAHeader == false))
                        newLayoutItem = RowLayoutColumnInfo.GetHeaderFromLayoutItem(summaryColumn);
                }

                newGridBagLayoutManager.LayoutItems.Add(newLayoutItem, gridBagContraintClone);
            }

            // Invalidating here makes RowHeights and ColumnWidths valid for the count comparisons
            // the caller makes at once.
            newGridBagLayoutManager.InvalidateLayout();
            return newGridBagLayoutManager;
        }
        
        #endregion

        #region UI Element Image Renderer Methods

        /// <summary>
        /// Returns null unless the cell's resolved editor is an image renderer. Otherwise the
        /// renderer turns the export value into an image, using the cell's editor owner and the row
        /// as owner context. The stream and core-image outputs are not used.
        /// </summary>
        internal static Image GetImageRendererImage(UltraGridRow gridRow, UltraGridColumn gridColumn, object exportValue)
        {
            EmbeddableImageRenderer imageRenderer = gridRow.GetEditorResolved(gridColumn) as EmbeddableImageRenderer;

            if (imageRenderer == null)
                return null;

            EmbeddableEditorOwnerBase editorOwner;
            object ownerContext;

            GetOwnerInfo(gridRow, gridColumn, out editorOwner, out ownerContext);

            Stream imageStream;
            bool isCoreImage;

            return imageRenderer.GetImage(exportValue,
                editorOwner,
                ownerContext,
                out imageStream,
                out isCoreImage);
        }

        /// <summary>
        /// Header version of the image renderer lookup. It uses the header's resolved editor, and
        /// the header itself is the owner context.
        /// </summary>
        internal static Image GetImageRendererImage(HeaderBase header, object exportValue)
        {
            EmbeddableImageRenderer imageRenderer = header.EditorResolved as EmbeddableImageRenderer;

            if (imageRenderer == null)
                return null;

            EmbeddableEditorOwnerBase editorOwner;
            object ownerContext;

            GetOwnerInfo(header, out editorOwner, out ownerContext);

            Stream imageStream;
            bool isCoreImage;

            return imageRenderer.GetImage(exportValue,
                editorOwner,
                ownerContext,
                out imageStream,
                out isCoreImage);
        }

        /// <summary>
        /// Returns null unless the cell's editor is a ControlContainerEditor. Otherwise it asks
        /// that editor to render an image of the given size.
        /// </summary>
        internal static Image GetControlContainerEditorImage(Size imageSize, UltraGridRow gridRow, UltraGridColumn gridColumn, object exportValue)
        {
            ControlContainerEditor containerContainerEditor = gridRow.GetEditorResolved(gridColumn) as ControlContainerEditor;
            if (containerContainerEditor == null)
                return null;

            EmbeddableEditorOwnerBase editorOwner;
            object ownerContext;

            GetOwnerInfo(gridRow, gridColumn, out editorOwner, out ownerContext);

            return containerContainerEditor.GetRendererImage(imageSize, editorOwner,ownerContext, null);
        }

        internal static Image GetControlContainerEditorImage(Size imageSize, HeaderBase header, object exportValue)
        {
            ControlContainerEditor containerContainerEditor = header.EditorResolved as ControlContainerEditor;

            if (containerContainerEditor == null)
                return null;

            EmbeddableEditorOwnerBase editorOwner;
            object ownerContext;

            GetOwnerInfo(header, out editorOwner, out ownerContext);

            return containerContainerEditor.GetRendererImage(imageSize,editorOwner, ownerContext, null);
        }

        #endregion

        #region GetOwnerInfo
        /// <summary>
        /// The owner comes from the grid's design interface for this row and column. The row itself
        /// serves as owner context, and the editor methods above receive both.
        /// </summary>
        internal static void GetOwnerInfo(UltraGridRow gridRow, UltraGridColumn gridColumn, out EmbeddableEditorOwnerBase editorOwner, out object ownerContext)
        {
            IGridDesignInfo design = gridRow.Band.Layout.Grid;
            editorOwner = design.GetEditorOwner(gridRow, gridColumn);
            ownerContext = gridRow;
        }

        /// <summary>
        /// The owner comes from the design interface for this header. The header itself serves as
        /// owner context.
        /// </summary>
        internal static void GetOwnerInfo(HeaderBase header, out EmbeddableEditorOwnerBase editorOwner, out object ownerContext)
        {
            IGridDesignInfo design = header.Band.Layout.Grid;
            editorOwner = design.GetEditorOwner(header);
            ownerContext = header;
        }
        #endregion

        #region Input

        /// <summary>
        /// The cells of one band area with pixel column edges, optional header row edges, the band
        /// width and the band's visible groups. Items are added first, then InitializeDims sorts
        /// them once and builds the group list. Adds made after that call are left unsorted and
        /// never reach any cached logical row.
        /// </summary>
        internal class DocumentBandInfo : List<DocumentHeaderInfo>
        {
            /// <summary>
            /// Pixel edges. Grid column k spans colDims[k] to colDims[k+1]. Null when the band had
            /// no visible columns.
            /// </summary>
            private int[] colDims;
            /// <summary>
            /// Pixel row edges for header grids only. Null for values and summary grids.
            /// </summary>
            private int[] headerRowDims;
            private UltraGridBand band;
            /// <summary>
            /// Cell-area extent, plus the group-by connector extent for header grids. Set by
            /// InitializeDims.
            /// </summary>
            private int bandWidth;
            private List<UltraGridGroup> groupList;
            private GroupSortComparer groupSortComparer;
            /// <summary>
            /// Null until first read, then cached, so the band is queried at most once.
            /// </summary>
            private int? groupByConnectorsExtent;
            /// <summary>
            /// -1 marks the count as not yet computed. It is filled on first read and never reset.
            /// </summary>
            private int groupByColumnCount = -1;
            private PlaceholderType placeholderType;            
            /// <summary>
            /// Lazy cache of items per logical row, filled by GetItemsInLogicalRow and never
            /// cleared.
            /// </summary>
            Dictionary<int, List<DocumentHeaderInfo>> logicalRows;
            /// <summary>
            /// Group to grid-column span, filled by CalculateGroupSpan. Groups with no entry read
            /// as span 1 through GetGroupSpanX.
            /// </summary>
            private Dictionary<UltraGridGroup, int> groupSpans;

            public DocumentBandInfo(UltraGridBand band, PlaceholderType placeholderType)
            {
                this.band = band;
                this.placeholderType = placeholderType;
            }

            /// <summary>
            /// The pixel width is the edge difference across the item's span. Example: colDims
            /// [0,80,200] with origin 1 and span 1 give 200 - 80 = 120. A null item gives 0, and
            /// colDims must have been set by InitializeDims.
            /// </summary>
            public int GetColumnWidth(DocumentHeaderInfo documentColumnInfo)
            {
                if (documentColumnInfo == null)
                    return 0;

                int left = this.colDims[documentColumnInfo.OriginX];
                int right = this.colDims[documentColumnInfo.OriginX + documentColumnInfo.SpanX];
                return (right - left);
            }

            /// <summary>
            /// Returns every item whose vertical span covers the row, sorted by OriginX. An item at
            /// origin 0 with span 2 appears in rows 0 and 1. The result is built once per row and
            /// cached, so the list should be complete before the first call.
            /// </summary>
            public List<DocumentHeaderInfo> GetItemsInLogicalRow(int logicalRow)
            {
                if (this.logicalRows == null)
                {
                    this.logicalRows = new Dictionary<int, List<DocumentHeaderInfo>>();
                }

                List<DocumentHeaderInfo> retVal;

                bool exists = this.logicalRows.TryGetValue(logicalRow, out retVal);

                if (exists)
                    return retVal;

                retVal = new List<DocumentHeaderInfo>();

				using ( List<DocumentHeaderInfo>.Enumerator enumerator = this.GetEnumerator() )
				{
					while ( enumerator.MoveNext() )
					{
						DocumentHeaderInfo documentColumn = enumerator.Current;

						int maxY = documentColumn.OriginY + documentColumn.SpanY;

						// An item belongs to row r when OriginY <= r < OriginY + SpanY.
						if ( documentColumn.OriginY <= logicalRow && maxY > logicalRow )
						{
							retVal.Add(documentColumn);
						}
					}
				}

                // Stable ordering is not guaranteed by List.Sort, so items sharing an OriginX may
                // come back in any order.
                retVal.Sort(this.CompareOriginX);
                this.logicalRows[logicalRow] = retVal;

                return retVal;
            }

            private int CompareOriginX(DocumentHeaderInfo documentHeaderInfoX, DocumentHeaderInfo documentHeaderInfoY)
            {
                return documentHeaderInfoX.OriginX.CompareTo(documentHeaderInfoY.OriginX);
            }

            /// <summary>
            /// Finalizes the list. The band width reads the connector extent, the sort uses
            /// DocumentHeaderInfo.CompareTo (by Y, then X, then header visible position), and the
            /// group list gets its spans.
            /// </summary>
            public void InitializeDims(int[] colDims, int[] headerRowDims)
            {
                this.colDims = colDims;
                this.headerRowDims = headerRowDims;

                this.CalculateBandWidth();

                Sort();

                BuildGroupList();
            }

            /// <summary>
            /// A missing entry gives 1, which is what ColumnLayout bands and unlisted groups get. A
            /// group with no visible columns in a RowLayoutStyle.None band is stored as 0 and reads
            /// back as 0.
            /// </summary>
            internal int GetGroupSpanX(UltraGridGroup group)
            {
                int spanX;
                bool retVal = this.GroupSpans.TryGetValue(group, out spanX);

                if (retVal)
                    return spanX;

                return 1;

            }
            /// <summary>
            /// Keeps only groups whose Hidden is false, records each one's span, then orders them
            /// by header visible position through the lazily made comparer.
            /// </summary>
            private void BuildGroupList()
            {
                this.groupList = new List<UltraGridGroup>(this.band.Groups.Count);

				using ( GroupEnumerator enumerator = this.band.Groups.GetEnumerator() )
				{
					while ( enumerator.MoveNext() )
					{
						UltraGridGroup group = enumerator.Current;
						if ( !group.Hidden )
						{
							this.groupList.Add(group);
							this.CalculateGroupSpan(group);
						}
					}
				}

                this.groupList.Sort(this.MyGroupSortComparer);
            }

            /// <summary>
            /// Connector extent is zero except for header grids whose headers are not repeated once
            /// per grouped row island.
            /// </summary>
            private void CalculateBandWidth()
            {
                this.bandWidth = this.band.GetExtent(BandOrigin.RowCellArea);
                this.bandWidth += this.GroupByConnectorsExtent;
            }

            /// <summary>
            /// The span depends on the row layout style. With no row layout it is the largest
            /// number of visible columns on any one level of the group. GroupLayout uses the
            /// group's resolved row-layout span. ColumnLayout and other styles store nothing.
            /// </summary>
            private void CalculateGroupSpan(UltraGridGroup group)
            {
                switch (this.band.RowLayoutStyle)
                {
                    case RowLayoutStyle.None:
                    {
                        // get a dictionary of column count by group level
                        Dictionary<int, int> countDictionary = new Dictionary<int, int>();
						using ( GroupColumnEnumerator columnEnumerator = group.Columns.GetEnumerator() )
						{
							while ( columnEnumerator.MoveNext() )
							{
								UltraGridColumn column = columnEnumerator.Current;
								if ( !column.HiddenResolved )
								{
									int level = column.Level;
									int count;
									bool retVal = countDictionary.TryGetValue(level, out count);

									if ( !retVal )
										count = 0;

									count++;

									countDictionary[level] = count;
								}
							}
						}

                        // Go through all the levels of the group columns and then return the biggest level width within
                        // a level.
                        int maxSpanX = 0;
                        // Example: a group with 3 visible columns on level 0 and 2 on level 1 gets
                        // span 3.
                        foreach (int levelKey in countDictionary.Keys)
                        {
                            maxSpanX = Math.Max(maxSpanX, countDictionary[levelKey]);
                        }

                        this.GroupSpans[group] = maxSpanX;
                        break;
                    }
                    case RowLayoutStyle.ColumnLayout:
                        break;
                    case RowLayoutStyle.GroupLayout:
                        this.GroupSpans[group] = group.RowLayoutGroupInfo.SpanXResolved;
                        break;
                    default:
                        break;
                }
            }

            public int[] ColDims
            {
                get
                {
                    return this.colDims;
                }
            }

            public int[] HeaderRowDims
            {
                get
                {
                    return this.headerRowDims;
                }
            }

            public UltraGridBand Band
            {
                get
                {
                    return this.band;
                }
            }

            public int BandWidth
            {
                get
                {
                    return this.bandWidth;
                }
            }

            /// <summary>
            /// Counts the band's sorted columns marked as group-by columns on first read. The value
            /// is cached for the life of this object.
            /// </summary>
            public int GroupByColumnCount
            {
                get
                {
                    if (this.groupByColumnCount == -1)
                    {
                        this.groupByColumnCount = 0;

						IEnumerator enumerator = this.band.SortedColumns.GetEnumerator();
						{
							while ( enumerator.MoveNext() )
							{
								UltraGridColumn column = (UltraGridColumn)enumerator.Current;
								if ( column.IsGroupByColumn )
								{
									this.groupByColumnCount++;
								}
							}
						}
                    }

                    return this.groupByColumnCount;
                }
            }

            /// <summary>
            /// False until BuildGroupList has run, which is the case for grids that never reached
            /// InitializeDims.
            /// </summary>
            public bool HasGroups
            {
                get
                {
                    if (this.groupList != null)
                        return this.groupList.Count > 0;

                    return false;
                }
            }

            /// <summary>
            /// Computed once per object; the cached value ignores later changes to the band.
            /// </summary>
            public int GroupByConnectorsExtent
            {
                get
                {
                    // We only have to account for the group by connectors if this object
                    // is being used for the header area and the headers are not repeated
                    // once per grouped row island.
                    //
                    if (!this.groupByConnectorsExtent.HasValue)
                    {
                        if (this.placeholderType == PlaceholderType.ColumnHeaders &&
                            this.band.HeaderPlacementResolved != HeaderPlacement.OncePerGroupedRowIsland)
                        {
                            this.groupByConnectorsExtent = this.band.CalcGroupByConnectorsExtent();
                        }
                        else
                        {
                            this.groupByConnectorsExtent = 0;
                        }
                    }

                    return this.groupByConnectorsExtent.Value;
                }
            }

            public List<UltraGridGroup> GroupList
            {
                get
                {
                    return this.groupList;
                }
                set
                {
                    this.groupList = value;
                }
            }

            /// <summary>
            /// Created on first sort and reused.
            /// </summary>
            private GroupSortComparer MyGroupSortComparer
            {
                get
                {
                    if (this.groupSortComparer == null)
                    {
                        this.groupSortComparer = new GroupSortComparer();
                    }

                    return this.groupSortComparer;
                }
            }

            public Dictionary<UltraGridGroup, int> GroupSpans
            {
                get
                {
                    if (this.groupSpans == null)
                    {
                        this.groupSpans = new Dictionary<UltraGridGroup, int>();
                    }

                    return this.groupSpans;
                }
            }

            /// <summary>
            /// Orders groups by their header's VisiblePosition, ascending.
            /// </summary>
            private class GroupSortComparer : IComparer<UltraGridGroup>
            {
                #region IComparer<UltraGridGroup> Members

                int IComparer<UltraGridGroup>.Compare(UltraGridGroup x, UltraGridGroup y)
                {
                    int xPos = x.Header.VisiblePosition;
                    return xPos.CompareTo(y.Header.VisiblePosition);
                }

                #endregion
            }
        }

        /// <summary>
        /// For one level of a band with groups, lists the visible columns on that level with their
        /// cumulative right edges across all visible groups in order. A group with nothing on this
        /// level adds one column-less entry spanning its full width, so every level reaches the
        /// same total width. The list ends sorted by right edge.
        /// </summary>
        private class GroupLevelColumnList : List<GroupLevelColumnInfo>
        {
            private UltraGridBand band;
            private int level;

            internal GroupLevelColumnList(UltraGridBand band, int level)
            {
                this.band = band;
                this.level = level;
                this.BuildList();
            }

            private void BuildList()
            {
                int rightEdge = 0;

                UltraGridColumn firstCol = this.band.GetFirstVisibleCol(null, true);
                // The first group comes from the band's first visible column; the caller has
                // already checked that a visible column exists.
                UltraGridGroup firstCellGroup = firstCol.Group;

                firstCellGroup = firstCellGroup.GetRelatedVisibleGroup(VisibleRelation.First);

                while (firstCellGroup != null)
                {
                    bool valuesVisibleInGroup = false;

                    // Get a list of the visible columns in the group
                    //
                    firstCol = band.GetFirstVisibleCol(null, true);

                    // Tracks the group's remaining width. Each column with a same-group,
                    // same-level neighbour to its right uses its own cell width; the last one on
                    // the level takes whatever is left. Example: group width 100 with level
                    // columns of 30 and 40 gives right edges 30 and 100.
                    int groupWidth = firstCellGroup.Width;

                    while (firstCol != null)
                    {
                        UltraGridColumn nextColumn = firstCol.GetRelatedVisibleColumn(VisibleRelation.Next);

                        // Scans every visible column of the band for each group and keeps those in
                        // this group on this level.
                        if (firstCol.Group == firstCellGroup && firstCol.Level == this.level)
                        {
                            int colWidth = firstCol.CellSizeResolved.Width;
                            if (nextColumn != null &&
                                nextColumn.Group == firstCellGroup &&
                                nextColumn.Level == firstCol.Level)
                            {
                                groupWidth -= colWidth;
                                rightEdge += colWidth;
                            }
                            else
                            {
                                rightEdge += groupWidth;
                            }
                            valuesVisibleInGroup = true;
                            this.Add(new GroupLevelColumnInfo(firstCol, rightEdge));
                        }

                        firstCol = nextColumn;
                    }

                    // The placeholder keeps the edge sequence aligned with the group boundaries in
                    // the other levels.
                    if (!valuesVisibleInGroup)
                    {
                        rightEdge += groupWidth;
                        this.Add(new GroupLevelColumnInfo(null, rightEdge));
                    }

                    firstCellGroup = firstCellGroup.GetRelatedVisibleGroup(VisibleRelation.Next);
                    // Skips groups whose HiddenResolved is true even when the visible-relation
                    // walk returns them.
                    while (firstCellGroup != null && firstCellGroup.HiddenResolved)
                        firstCellGroup = firstCellGroup.GetRelatedVisibleGroup(VisibleRelation.Next);
                }

                // Sorted by RightEdge through CompareTo. The span computation in
                // BuildReportInfoCacheForGroupsAndLevelsRow relies on this order.
                this.Sort();
            }
        }

        /// <summary>
        /// A column, or null for an empty group slot, paired with its cumulative right edge in
        /// pixels. Ordered by that edge.
        /// </summary>
        private class GroupLevelColumnInfo : IComparable<GroupLevelColumnInfo>
        {
            public GroupLevelColumnInfo(UltraGridColumn column, int rightEdge)
            {
                this.column = column;
                this.rightEdge = rightEdge;
            }

            public UltraGridColumn Column
            {
                get
                {
                    return this.column;
                }
            }

            public int RightEdge
            {
                get
                {
                    return this.rightEdge;
                }
            }

            #region IComparable
            public int CompareTo(GroupLevelColumnInfo other)
            {
                return this.RightEdge.CompareTo(other.RightEdge);
            }
            #endregion

            private UltraGridColumn column;
            private int rightEdge;
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Dispose only clears the caches; nothing unmanaged is held here.
        /// </summary>
        public void Dispose()
        {
            this.ClearGridBagLayoutManagerCache();
        }

        #endregion

        #region DoesIslandHaveHeader
        /// <summary>
        /// Reports whether this rows collection was already seen, and marks it as seen. The first
        /// call for a collection returns false, and every later call returns true until the cache
        /// is reset.
        /// </summary>
        internal bool DoesIslandHaveHeader(RowsCollection rows)
        {
            // The first call creates the table and skips the lookup, since the table is empty.
            if (this.rowIslandsWithHeaders == null)
            {
                this.rowIslandsWithHeaders = new Dictionary<RowsCollection, bool>();
            }
            else
            {
                bool hasHeader;
                bool retVal = this.rowIslandsWithHeaders.TryGetValue(rows, out hasHeader);

                if (retVal && hasHeader == true)
                    return true;
            }
            this.rowIslandsWithHeaders[rows] = true;
            return false;
        }
        #endregion

        #region HasVisibleGroupsOrColumnHeadersOnTop

        /// <summary>
        /// True when headers can be on top and the band's header grid has either visible column
        /// headers with at least one item, or visible group headers outside ColumnLayout. The
        /// CanHave check comes first because row-layout bands without that ability have no header
        /// entry to look up.
        /// </summary>
        public bool HasVisibleGroupsOrColumnHeadersOnTop(UltraGridBand band)
        {
            if (!this.CanHaveVisibleGroupsOrColumnHeadersOnTop(band)) return false;

            DocumentBandInfo documentBandInfo = GetDocumentBandInfo(band, PlaceholderType.ColumnHeaders);

            bool hasColumnHeaders = band.ColHeadersVisible && documentBandInfo.Count > 0;
            bool hasVisibleGroups = documentBandInfo.HasGroups && band.GroupHeadersVisible == true && band.RowLayoutStyle != RowLayoutStyle.ColumnLayout;

            return (hasVisibleGroups || hasColumnHeaders);
        }

        /// <summary>
        /// Returns false when no header row can exist. With no row layout or with GroupLayout, that
        /// happens when both group and column headers are hidden. With ColumnLayout it happens when
        /// column headers are hidden. With ColumnLayout or GroupLayout it also happens when labels
        /// are placed with the cell data. Any other style returns true.
        /// </summary>
        private bool CanHaveVisibleGroupsOrColumnHeadersOnTop(UltraGridBand band)
        {
            switch (band.RowLayoutStyle)
            {
                case RowLayoutStyle.None:
                    if (!band.GroupHeadersVisible && !band.ColHeadersVisible) return false;
                    break;
                case RowLayoutStyle.ColumnLayout:
                    if (band.RowLayoutLabelStyle == RowLayoutLabelStyle.WithCellData) return false;
                    if (!band.ColHeadersVisible)  return false;
                    break;
                case RowLayoutStyle.GroupLayout:
                    if (!band.GroupHeadersVisible && !band.ColHeadersVisible) return false;
                    if (band.RowLayoutLabelStyle == RowLayoutLabelStyle.WithCellData) return false;
                    break;
            }
            return true;
        }
        #endregion

        #region HeadersExportedForGroupIsland

        /// <summary>
        /// Lazy accessor used only by the setter, so queries on an empty cache don't allocate the
        /// table.
        /// </summary>
        private Dictionary<RowsCollection, bool> HeadersExportedForGroupIsland
        {
            get
            {
                if (this.headersExportedForGroupIsland == null)
                {
                    this.headersExportedForGroupIsland = new Dictionary<RowsCollection, bool>();
                }
                return this.headersExportedForGroupIsland;
            }
        }

        // Indicates that we placed headers on top
        //
        internal bool PlacedHeadersOnTop
        {
            get
            {
                return this.placedHeadersOnTop;
            }
            set
            {
                this.placedHeadersOnTop = value;
            }
        }

        /// <summary>
        /// Reads the field directly: a null table or a missing key both mean false.
        /// </summary>
        internal bool IsHeaderExportedForGroupIsland(RowsCollection rows)
        {
            if (this.headersExportedForGroupIsland == null) return false;

            bool retVal;
            bool exists = this.headersExportedForGroupIsland.TryGetValue(rows, out retVal);

            if (exists)
                return retVal;

            return false;
        }

        /// <summary>
        /// Marks the island through the lazy property, creating the table on first use.
        /// </summary>
        internal void SetHeaderExportedForGroupIsland(RowsCollection rows)
        {
            this.HeadersExportedForGroupIsland[rows] = true;
        }
        #endregion

        #region Private Classes

        /// <summary>
        /// A class encapsulating everything that distingushes a summary row.
        /// </summary>
        internal class SummaryRowContext
        {
            private SummaryDisplayAreaContext summaryDisplayAreaContext;
            private UltraGridBand band;
            /// <summary>
            /// Each instance creates its own comparer that compares display areas while ignoring
            /// the group-by row, so summary rows in different group-by islands of the same area
            /// count as equal.
            /// </summary>
            private IEqualityComparer<SummaryDisplayAreaContext> equalityComparerWithoutGroupByRowContext = new SummaryDisplayAreaContext.EqualityComparerWithoutGroupByRowContext();

            internal SummaryRowContext(SummaryDisplayAreaContext summaryDisplayAreaContext, UltraGridBand band)
            {
                this.summaryDisplayAreaContext = summaryDisplayAreaContext;
                this.band = band;
            }

            /// <summary>
            /// Equal only to another SummaryRowContext with the same band reference and an equal
            /// display area under the comparer.
            /// </summary>
            public override bool Equals(object obj)
            {
                SummaryRowContext other = obj as SummaryRowContext;
                if (other == null)
                    return false;

                if (other.band != this.band)
                    return false;

                return this.equalityComparerWithoutGroupByRowContext.Equals(other.summaryDisplayAreaContext, this.summaryDisplayAreaContext);
            }

            /// <summary>
            /// Combines the comparer's hash with the band's hash by XOR. Contexts that are equal
            /// under Equals therefore hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                return this.equalityComparerWithoutGroupByRowContext.GetHashCode(this.summaryDisplayAreaContext) ^ this.band.GetHashCode();
            }
        }

        /// <summary>
        /// Excel turns on the summary item swap in the two manager-copy methods; Document leaves
        /// items unchanged.
        /// </summary>
        internal enum CacheType
        {
            Excel,
            Document,
        }

        /// <summary>
        /// Selects which band area a grid or manager describes: column headers, row values or
        /// summaries.
        /// </summary>
        internal enum PlaceholderType
        {
            ColumnHeaders,
            Values,
            Summaries,
        }


        /// <summary>
        /// How an exporter should treat a grid slot. Blank marks a slot that is covered but not
        /// drawn, or a filler added by FillInBlanks.
        /// </summary>
        internal enum DocumentHeaderInfoType
        {
            Cell,
            Header,
            Blank,
            Summary,
        }
        /// <summary>
        /// One slot in a band's cell grid: origin and span in grid units, its type, its header
        /// (which may be null), and the row-layout item when one exists.
        /// </summary>
        internal class DocumentHeaderInfo : IComparable<DocumentHeaderInfo>
        {
            private int originX;
            private int originY;
            private int spanX;
            private int spanY;
            private DocumentHeaderInfoType documentColumnInfoType;
            private ILayoutItem layoutItem;
            private HeaderBase header;
            private System.Drawing.Rectangle relativeRect;
            
            public DocumentHeaderInfo(HeaderBase header, int originX, int originY, int spanX, int spanY, DocumentHeaderInfoType documentColumnInfoType, ILayoutItem layoutItem)
            {
                this.originX = originX;
                this.originY = originY;
                this.spanX = spanX;
                this.spanY = spanY;
                this.documentColumnInfoType = documentColumnInfoType;
                this.layoutItem = layoutItem;
                this.header = header;

                // Grid units, not pixels. Pixel sizes come from the owning DocumentBandInfo's edge
                // arrays.
                this.relativeRect = new Rectangle(this.originX, this.originY, this.spanX, this.spanY);
            }
            
            public int OriginX
            {
                get
                {
                    return this.originX;
                }
            }

            public int OriginY
            {
                get
                {
                    return this.originY;
                }
            }

            public int SpanX
            {
                get
                {
                    return this.spanX;
                }
            }

            public int SpanY
            {
                get
                {
                    return this.spanY;
                }
            }

            public Rectangle RelativeRect
            {
                get
                {
                    return this.relativeRect;
                }
            }

            public UltraGridColumn Column
            {
                get
                {
                    if (this.header == null)
                        return null;

                    return this.header.Column;
                }
            }

            public DocumentHeaderInfoType DocumentHeaderInfoType
            {
                get
                {
                    return this.documentColumnInfoType;
                }
            }

            public ILayoutItem LayoutItem
            {
                get
                {
                    return this.layoutItem;
                }
            }

            public HeaderBase Header
            {
                get
                {
                    return this.header;
                }
            }

            /// <summary>
            /// Orders by OriginY, then OriginX, then the header's visible position. Two items at
            /// the same slot compare equal when either has no header, as blanks do.
            /// </summary>
            public int CompareTo(DocumentHeaderInfo other)
            {
                if (this.OriginY != other.OriginY)
                    return this.OriginY.CompareTo(other.OriginY);

                if (this.OriginX != other.originX)
                    return this.OriginX.CompareTo(other.originX);

                if (this.header == null || other.header == null)
                    return 0;

                return this.Header.VisiblePosition.CompareTo(other.Header.VisiblePosition);
            }
        }
        #endregion


    }
}
