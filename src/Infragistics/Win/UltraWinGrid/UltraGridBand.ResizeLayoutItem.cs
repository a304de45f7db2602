/*
 * Resizes the items of a band's row layout, either from a drag or by auto-sizing a column to its
 * contents, and resolves band settings that fall back from the band override to the layout
 * override to a fixed value. ResizeLayoutItem and AutoResizeLayoutItem both end in
 * ResizeLayoutItemHelper or share its steps. They read the grid-bag dimensions through
 * GetLayoutResizeItems, raise the BeforeRowLayoutItemResized and AfterRowLayoutItemResized events,
 * and change the preferred sizes of every item that ends on the same right or bottom edge as the
 * resized item. Both methods turn off designer change notifications and set
 * dontVerifyRowLayoutCache while they work, and restore both in finally blocks. The other members
 * build cached layout containers, accessibility objects and calc reference names on first use, and
 * resolve border styles, spacing and navigation settings.
 */
namespace Infragistics.Win.UltraWinGrid {
    using System;
    using System.Runtime.Serialization.Formatters.Soap;
    using System.ComponentModel.Design;
    using System.Runtime.Serialization;
    using System.Drawing;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
    using StreamingContext = System.Runtime.Serialization.StreamingContext;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinToolTip;
    using Infragistics.Win.CalcEngine;
    using Infragistics.Win.Layout;
    using System.Collections.Generic;
    using Infragistics.Shared;

	#region Class UltraGridBand

    /// <summary>
    /// Class that contains grid band-level settings.
    /// </summary>
	public partial class UltraGridBand 
		:
	Infragistics.Shared.KeyedSubObjectBase,
	ISelectionStrategyProvider,
	ISerializable,
    ILayoutGroup
	{
        /// <summary>
        /// Resizes resizeItem toward itemTargetSize, or toward its current size plus delta when
        /// that is empty, and changes only the dimensions whose modify flag is true. When
        /// raiseResizeNotification is true, handlers of the Before event can cancel the resize or
        /// change its size. The size is not set directly: the method changes the preferred sizes of
        /// items that share the resized item's right or bottom edge, then carries the net change in
        /// the layout's preferred size over to the card label width or the row height.
        /// </summary>
        internal void ResizeLayoutItemHelper(UIElement elem, ILayoutItem resizeItem,Size containerSize, Size itemTargetSize, Point delta, 
            bool raiseResizeNotification, bool modifyWidthDimension, bool modifyHeightDimension)
        {
            // Returns before any layout work or event, so a call with both flags false has no
            // effect at all.
            if (!modifyHeightDimension && !modifyWidthDimension)
            {
                //When both the height and width are false, we can return immediately
                return;
            }

            GridBagLayoutItemDimensionsCollection dimensions = null;
            GridBagLayoutItemDimensionsCollection resizedDimensions = null;
            GridBagLayoutManager manager = null;
            Size resizePreferredSize = Size.Empty;

            // resizeItem is passed by ref, so the item used from here on is the one this call
            // leaves in it. The manager, the preferred size and both dimension collections all
            // come from this call.
            this.GetLayoutResizeItems(elem, ref resizeItem, containerSize, out manager, out resizePreferredSize, out dimensions, out resizedDimensions, false);


            // With synchronized row sizing, the synchronized height goes into the preferred size
            // overrides first. The layout is then invalidated and measured again, so the bounds
            // used below reflect that height before ResizeRow runs.
            if (modifyHeightDimension && this.synchronizedRowHeight > 0
                &&  this.RowSizingResolved == RowSizing.Sychronized)
            {
                //If we are in synchronized mode we need to push the resized height onto the band and then 
                //reevaluate all of the dimension information
                this.SetAutoFitColumnsPreferredSizeOverrides(manager, resizedDimensions, null, false, true, false);
                manager.InvalidateLayout();
                this.GetLayoutResizeItems(elem, ref resizeItem, containerSize, out manager, out resizePreferredSize, out dimensions, out resizedDimensions, true);

                this.ResizeRow(null, 0, false);
            }

            // The dimensions are refreshed in this case only when the element sits inside a row
            // cell area that has a row. A null element, or an element outside any row, keeps the
            // first measurement.
            if (elem != null && modifyHeightDimension && RowSizing.Sychronized != this.RowSizingResolved)
            {
                //This band may be a child band whose items have already been given heights based on the
                //parent band's synchronized row height, so the dimension information needs to be reevaluated.
                RowCellAreaUIElementBase rowCellAreaElement = elem.GetAncestor(typeof(RowCellAreaUIElementBase)) as RowCellAreaUIElementBase;
                UltraGridRow row = rowCellAreaElement == null ? null : rowCellAreaElement.Row;
                if (row != null)
                {
                    this.SetAutoFitColumnsPreferredSizeOverrides(manager, resizedDimensions, null, false, true, false);
                    manager.InvalidateLayout();
                    this.GetLayoutResizeItems(elem, ref resizeItem, containerSize, out manager, out resizePreferredSize, out dimensions, out resizedDimensions, true);
                }
            }

            // Returns without raising any event if the layout could not be measured or if the item
            // has no entry in the resized dimensions.
            if (null == manager ||
                null == dimensions ||
                null == resizedDimensions ||
                null == resizeItem ||
                !resizedDimensions.Exists(resizeItem))
            {
                return;
            }

            // Origin and span are grid-bag cell coordinates. x + dx is the column where the item's
            // right edge lies and y + dy the row where its bottom edge lies; step 2 adjusts only
            // items that end on those same edges.
            GridBagLayoutItemDimensions resizeItemDimensions = resizedDimensions[resizeItem];
			int x = resizeItemDimensions.OriginX;
			int dx = resizeItemDimensions.SpanX;
			int y = resizeItemDimensions.OriginY;
			int dy = resizeItemDimensions.SpanY;

            Rectangle bounds = resizeItemDimensions.Bounds;
            Size resizeCurrentDimensions = bounds.Size;

            //If the target dimensions passed in were empty then we need to base them off the delta.
            if (itemTargetSize.IsEmpty)
            {
                // Size.IsEmpty is true only when both width and height are zero. Example: current
                // bounds 80x20 and a delta of (15, 0) give a target of 95x20.
                itemTargetSize.Width = resizeCurrentDimensions.Width + delta.X;
                itemTargetSize.Height = resizeCurrentDimensions.Height + delta.Y;
            }


            // Setting a disabled dimension back to its current size makes its delta zero below, so
            // step 2 leaves that dimension alone.
            if (!modifyWidthDimension)
            {
                //Reset the target size so no width change happens
                itemTargetSize.Width = resizeCurrentDimensions.Width;
            }

            if (!modifyHeightDimension)
            {
                //Reset the target size so no height change happens
                itemTargetSize.Height = resizeCurrentDimensions.Height;
            }

            UltraGridLayout layout = this.Layout;
            UltraGrid grid = layout.Grid as UltraGrid;

            //Ok, now ask the grid if the dimensions we are trying to move to are copacetic
            if (null != grid && raiseResizeNotification)
            {
                // Handlers may cancel the resize or replace NewSize. The replaced size becomes the
                // target for the rest of the method and for the After event.
                BeforeRowLayoutItemResizedEventArgs e = new BeforeRowLayoutItemResizedEventArgs(resizeItem,
                    resizeCurrentDimensions, itemTargetSize);

                grid.FireEvent(GridEventIds.BeforeRowLayoutItemResized, e);
                if (e.Cancel)
                {
                    //Don't continue
                    return;
                }

                itemTargetSize = e.NewSize;
            }

            //We need to disable notifications that will result in more grid activity while resizing
            UltraGridBase grobj = layout.Grid;
            // The previous value is saved and restored rather than forced to false. When
            // AutoResizeLayoutItem calls this method, notifications therefore stay off until the
            // outer method restores them.
            bool isOldDisabled = grobj != null ? grobj.DesignerChangeNotificationsDisabled : false;

            if (grobj != null)
            {
                grobj.DesignerChangeNotificationsDisabled = true;
            }



            // This flag stays true for the whole resize and goes back to false in the finally
            // block below.
            this.dontVerifyRowLayoutCache = true;

            try
            {
                // The resize is previewed in steps:
                // 1. refresh the layout dimensions after the previous iteration
                // 2. grow or shrink the preferred sizes of the items that end on the resize item's right or bottom edge
                // 3. push the resulting preferred size change onto the label width or the row height
                // Steps 1 and 2 repeat until the resize item reaches the target width or the iteration limit is hit.

                // pass these by value
                    Size outerTargetSize = itemTargetSize;
                    bool autoFitAllColumns = this.Layout.AutoFitAllColumns;
                    // A single pass is enough unless the width changes under AutoFitAllColumns.
                    // Auto-fit spreads widths again after each change, so up to 20 passes
                    // re-measure and adjust until the item reaches the target width.
                    int iterations = !modifyWidthDimension || !autoFitAllColumns ? 1 : 20;
                    // Example: a target width of 95 and a current width of 80 give xDelta 15. A
                    // dimension whose flag is false always gets a delta of 0.
                    int xDelta = modifyWidthDimension ? outerTargetSize.Width - resizeCurrentDimensions.Width : 0;
                    int yDelta = modifyHeightDimension ? outerTargetSize.Height - resizeCurrentDimensions.Height : 0;

                    for (int iteration = 0; iteration < iterations; ++iteration)
                    {
                        // Holds the dimensions as they were at the start of this pass, before step
                        // 1 measures again. Step 2 compares them against the refreshed dimensions
                        // collection.
                        GridBagLayoutItemDimensionsCollection outerIterationDimensions = resizedDimensions;

                        // step 1. refresh the dimensions after the previous iteration
                        if (iteration > 0)
                        {
                            //The column and row layout manager information is cached so we need to verify
                            //that the data is fresh.
                            manager.InvalidateLayout();
                            this.GetLayoutResizeItems(elem, ref resizeItem, containerSize, 
                                out manager, out resizePreferredSize, out dimensions, out resizedDimensions, true);

                            if (autoFitAllColumns)
                            {
                                // Under auto-fit, the preferred size overrides are applied and the
                                // layout is measured a second time, so the width checked below is
                                // the width after auto-fit.
                                this.SetAutoFitColumnsPreferredSizeOverrides(manager, resizedDimensions, null, true, false, true);
                                manager.InvalidateLayout();
                                this.GetLayoutResizeItems(elem, ref resizeItem, containerSize,
                                    out manager, out resizePreferredSize, out dimensions, out resizedDimensions, true);
                            }

                            resizeItemDimensions = resizedDimensions[resizeItem];

                            // On the last pass this always breaks before step 2. With several
                            // passes, the final pass only measures and does not adjust again.
                            if (itemTargetSize.Width == resizeItemDimensions.Bounds.Width || 
                                1 + iteration == iterations) 
                            {
                                // if the contentsize matches our target size, or we're at the
                                // last iteration, break out of the loop
                                break;
                            }
                            else
                            {
                                // If the gap that remains equals the previous delta, the last pass
                                // moved nothing, so the delta is doubled. Example: xDelta 15, but
                                // the width is still 80 against a target of 95, so the next pass
                                // uses 30.
                                int newxDelta = itemTargetSize.Width - resizeItemDimensions.Bounds.Width;
                                if (newxDelta == xDelta)
                                {
                                    newxDelta = xDelta * 2;
                                }

                                xDelta = modifyWidthDimension ? newxDelta : 0;
                                // The height delta is taken again from the remaining gap but is
                                // never doubled.
                                yDelta = modifyHeightDimension ? (itemTargetSize.Height - resizeItemDimensions.Bounds.Height) : 0;
                            }
                        }

                        // step 2.
                        for (int i = 0; i < manager.LayoutItems.Count; i++)
                        {
                            ILayoutItem layoutItem = manager.LayoutItems[i];

                            // Items with no entry in this pass's dimensions are skipped.
                            GridBagLayoutItemDimensions iterationItemDimensions = outerIterationDimensions.Exists(layoutItem) ?
                                outerIterationDimensions[layoutItem] : null;

                            if (null != iterationItemDimensions)
                            {
                                int originX = iterationItemDimensions.OriginX;
                                int spanX = iterationItemDimensions.SpanX;
                                int originY = iterationItemDimensions.OriginY;
                                int spanY = iterationItemDimensions.SpanY;

                                // Each weight is the ratio of the item's width (or height) in
                                // dimensions to its width (or height) in the pass's dimensions,
                                // and it scales the delta. Example: widths 100 and 50 give a
                                // weight of 2, so an xDelta of 15 adds 30.
                                float widthtorectweight = 1f;
                                float heighttorectweight = 1f;

                                bounds = dimensions[layoutItem].Bounds;
                                int oldwidth = bounds.Width;
                                int oldheight = bounds.Height;
                                bounds = iterationItemDimensions.Bounds;
                                int newwidth = bounds.Width;
                                int newheight = bounds.Height;

                                if (oldwidth != newwidth)
                                {
                                    widthtorectweight = oldwidth / (float)newwidth;
                                }

                                if (oldheight != newheight)
                                {
                                    heighttorectweight = oldheight / (float)newheight;
                                }

                                // An item changes width only when its right-edge column matches
                                // the resized item's. Example: the resized item has origin 2 and
                                // span 1, so it ends at 3; an item at origin 0 with span 3 also
                                // ends at 3 and is adjusted.
                                bool shouldModifyWidth = xDelta != 0 && originX + spanX == x + dx;
                                bool shouldModifyHeight = yDelta != 0 && originY + spanY == y + dy;

                                if (shouldModifyWidth || shouldModifyHeight)
                                {
                                    Size preferredSize = this.GetLayoutItemPreferredSize(layoutItem);
                                    Size minSize = layoutItem.MinimumSize;

                                    if (shouldModifyWidth)
                                    {
                                        // if thew new width targeted a rect greater than the current one, 
                                        // make sure we don't put the value below the current width
                                        if (xDelta < 0)
                                        {
                                            // When shrinking, Min ensures the preferred width
                                            // never grows. Example: preferred width 90, old width
                                            // 80, xDelta -30 and weight 1 give min(90, 50) = 50. A
                                            // minimum width of 60 would then raise it to 60.
                                            preferredSize.Width = Math.Min(preferredSize.Width, 
                                                (int)(oldwidth + xDelta * widthtorectweight));
                                        }
                                        else
                                        {
                                            // When growing, Max ensures the preferred width never
                                            // shrinks. Example: preferred width 90, old width 80,
                                            // xDelta 15 and weight 1 give max(90, 95) = 95.
                                            preferredSize.Width = Math.Max(preferredSize.Width, 
                                                (int)(oldwidth + xDelta * widthtorectweight));
                                        }

                                        // but we need to make sure we don't go below the minimum either.
                                        if (preferredSize.Width < minSize.Width)
                                        {
                                            preferredSize.Width = minSize.Width;
                                        }
                                    }

                                    if (shouldModifyHeight)
                                    {
                                        // if thew new height targeted a rect greater than the current one, 
                                        // make sure we don't put the value below the current height
                                        if (yDelta < 0)
                                        {
                                            // Height follows the same Min, Max and minimum-size
                                            // rules as width, using yDelta and the height weight.
                                            preferredSize.Height = Math.Min(preferredSize.Height, 
                                                (int)(oldheight + yDelta * heighttorectweight));
                                        }
                                        else
                                        {
                                            preferredSize.Height = Math.Max(preferredSize.Height, 
                                                (int)(oldheight + yDelta * heighttorectweight));
                                        }

                                        // but we need to make sure we don't go below the minimum either.
                                        if (preferredSize.Height < minSize.Height)
                                        {
                                            preferredSize.Height = minSize.Height;
                                        }
                                    }

                                    // The two flags limit the write to the dimensions that were
                                    // actually recalculated for this item.
                                    this.SetLayoutItemPreferredSize(layoutItem, preferredSize, shouldModifyWidth, shouldModifyHeight);
                                }
                            }
                        }
                    }

                    // step 3.
                    Size previewSizeBeforeResize = resizePreferredSize;
                    // The difference between these two sizes is the net growth the adjustments
                    // produced. Example: 300 wide before and 315 after add 15 to the card label
                    // width.
                    Size previewSizeAfterResize = manager.CalculatePreferredSize(this.GetCachedLayoutContainerCalcSize(), null);
                    if (this.CardView)
                    {
                        // apply the weighting delta to the label width if label width is > 0
                        if (this.CardSettings.LabelWidth > 0 && this.CardSettings.AllowLabelSizing)
                        {
                            this.CardSettings.LabelWidth += previewSizeAfterResize.Width - previewSizeBeforeResize.Width;
                        }                         
                    }
                    else
                    {
                        // in non-card view, the resize dimensions are also the row dimensions, so push
                        // the preferred size change onto the row
                        if (modifyHeightDimension && null != elem)
                        {
                            // A row whose height was not set manually is marked dirty so it can be
                            // measured again. A manually set height grows by the preferred height
                            // difference unless sizing is Fixed. Example: row height 20, preferred
                            // height 40 before and 52 after, so the row becomes 32.
                            RowCellAreaUIElementBase rowUIElement = 
                                (RowCellAreaUIElementBase)elem.GetAncestor(typeof(RowCellAreaUIElementBase));

                            UltraGridRow resizeRow = rowUIElement == null ? null : rowUIElement.Row;
                            if (null != resizeRow)
                            {
                                RowSizing resizeRowSizing = this.RowSizingResolved;

                                if (RowSizing.Sychronized != resizeRowSizing)
                                {
                                    if (!resizeRow.heightSetManually)
                                    {
                                        resizeRow.InternalDirtyRowHeight();
                                    }
                                    else
                                    {
                                        if (RowSizing.Fixed != resizeRowSizing)  //Don't adjust the height if the row is fixed height
                                            resizeRow.Height = resizeRow.Height + (previewSizeAfterResize.Height - previewSizeBeforeResize.Height);
                                    }
                                }
                            }
                        }
                    }
            }
            finally
            {
                // Runs even when a step throws, so the flag and the notification state never stay
                // in their resize values.
                this.dontVerifyRowLayoutCache = false;

                if (grobj != null)
                {
                    grobj.DesignerChangeNotificationsDisabled = isOldDisabled;
                }
            }

            if (null != grid && raiseResizeNotification)
            {
                // This event is reached only if nothing returned early and no handler cancelled.
                // It carries the final target size, including any NewSize a handler set.
                grid.FireEvent(GridEventIds.AfterRowLayoutItemResized, new AfterRowLayoutItemResizedEventArgs(
                    resizeItem, RowLayoutItemResizeType.SizeChange, itemTargetSize));
            }
        }

        /// <summary>
        /// Handles a drag resize: only the dimensions with a nonzero delta change, and events are
        /// raised. Example: a delta of (0, -5) changes only the height, which shrinks by 5.
        /// </summary>
        internal void ResizeLayoutItem(UIElement elem,ILayoutItem resizeItem,Size containerSize, Point delta)
        {
            ResizeLayoutItemHelper(elem, resizeItem, containerSize, Size.Empty, delta, true, delta.X != 0, delta.Y != 0);            
        }

        /// <summary>
        /// Sizes a column's layout item to fit its contents. The item must be visible and must be a
        /// column or a column header; anything else returns without change.
        /// </summary>
        internal void AutoResizeLayoutItem(ILayoutItem autoResizeItem, RowsCollection rowsContext, Size containerSize, UIElement elem)
        {
            if (null == autoResizeItem || !autoResizeItem.IsVisible)
                return;

            UltraGridColumn autoResizeColumn = null;
            if (autoResizeItem is UltraGridColumn)
                autoResizeColumn = (UltraGridColumn)autoResizeItem;
            else if (autoResizeItem is ColumnHeader)
                autoResizeColumn = ((ColumnHeader)autoResizeItem).Column;

            if (null == autoResizeColumn)
                return;

            // The cache is verified before dontVerifyRowLayoutCache is set, so the dimensions read
            // below are current.
            this.VerifyRowLayoutCache();

            bool resized = false;
            UltraGridBase gridBase = this.Layout.Grid;
            GridBagLayoutItemDimensionsCollection dimensions = null;
            GridBagLayoutItemDimensionsCollection resizedDimensions = null;
            GridBagLayoutManager manager = null;
            Size resizePreferredSize = Size.Empty;

            this.GetLayoutResizeItems(elem, ref autoResizeItem, containerSize, out manager, out resizePreferredSize, out dimensions, out resizedDimensions, false);

            GridBagLayoutItemDimensions autoResizeItemDimensions = resizedDimensions[autoResizeItem];
            Size currentSize = autoResizeItemDimensions.Bounds.Size;
            List<RowLayoutColumnInfoWidthHelper> widthHelpers = new List<RowLayoutColumnInfoWidthHelper>();
            // The width starts at -1. Only the non-auto-fit path replaces it with a measured width
            // before it raises its event.
            Size newSize = new Size(-1, currentSize.Height);
            bool autoFitAllColumns = this.Layout.AutoFitAllColumns;
            UltraGrid grid = gridBase as UltraGrid;

            // Under AutoFitAllColumns, the Before event fires once before any measuring and
            // carries the -1 width. Without auto-fit it fires after measuring instead.
            if (null != grid && autoFitAllColumns)
            {
                BeforeRowLayoutItemResizedEventArgs beforeArgs = new BeforeRowLayoutItemResizedEventArgs(autoResizeItem, currentSize, newSize);
                grid.FireEvent(GridEventIds.BeforeRowLayoutItemResized, beforeArgs);
                if (beforeArgs.Cancel)
                    return;
            }

            bool isOldDisabled = gridBase != null ? gridBase.DesignerChangeNotificationsDisabled : false;

            if (gridBase != null)
                gridBase.DesignerChangeNotificationsDisabled = true;

            this.dontVerifyRowLayoutCache = true;
            bool cancelled = false;

            try
            {
                // the first pass handles the cell area, the second one the header area
                for (int pass = 0; pass < 2; pass++)
                {
                    bool isHeaderArea = 1 == pass;
                    if (isHeaderArea && !this.AreColumnHeadersInSeparateLayoutArea)
                        continue;

                    LayoutManagerBase areaManager;
                    GridBagLayoutItemDimensionsCollection areaDimensions;
                    if (isHeaderArea)
                    {
                        areaManager = this.HeaderLayoutManager;
                        areaDimensions = this.LayoutItemDimensionsHeaderArea;
                    }
                    else
                    {
                        areaManager = this.RowLayoutManager;
                        areaDimensions = this.LayoutItemDimensionsCellArea;
                    }

                    if (null == areaDimensions)
                        continue;

                    ILayoutItem areaItem;
                    // With a separate header area, the cell pass locates the column and the header
                    // pass its header. Otherwise the item passed in is used for the single pass.
                    if (this.AreColumnHeadersInSeparateLayoutArea)
                        areaItem = isHeaderArea ? autoResizeColumn.Header : autoResizeColumn;
                    else
                        areaItem = autoResizeItem;

                    if (!areaDimensions.Exists(areaItem))
                        continue;

                    // Tracks the furthest right pixel edge among the measured items in this area;
                    // int.MinValue means nothing has been measured yet.
                    int maxRight = int.MinValue;
                    GridBagLayoutItemDimensions areaItemDimensions = areaDimensions[areaItem];

                    for (int i = 0; i < areaManager.LayoutItems.Count; i++)
                    {
                        ILayoutItem item = areaManager.LayoutItems[i];
                        if (null == item || !areaDimensions.Exists(item) || !item.IsVisible)
                            continue;

                        // only the items that end on the same right edge are sized
                        GridBagLayoutItemDimensions itemDimensions = areaDimensions[item];
                        if (areaItemDimensions.OriginX + areaItemDimensions.SpanX != itemDimensions.OriginX + itemDimensions.SpanX)
                            continue;

                        UltraGridColumn column = null;
                        if (item is UltraGridColumn)
                            column = (UltraGridColumn)item;
                        else if (item is ColumnHeader)
                            column = ((ColumnHeader)item).Column;

                        if (null == column)
                            continue;

                        // Skips columns whose cell or label element is not positioned by this
                        // layout.
                        if (item is UltraGridColumn && !column.RowLayoutColumnInfo.ShouldPositionCellElement)
                            continue;

                        if (item is HeaderBase && !column.RowLayoutColumnInfo.ShouldPositionLabelElement)
                            continue;

                        // A column item measures only its cells and a header item only its header.
                        bool includeCells = item is UltraGridColumn;
                        bool includeHeader = item is ColumnHeader;
                        int width = -1;
                        // The auto-size mode of the column being resized sets the scope for every
                        // measured item. SiblingRowsOnly measures rowsContext; if rowsContext is
                        // null it falls through to the last branch. None leaves the width at -1,
                        // so nothing is measured.
                        ColumnAutoSizeMode autoSizeMode = autoResizeColumn.AutoSizeModeResolved;

                        if (ColumnAutoSizeMode.SiblingRowsOnly == autoSizeMode && null != rowsContext)
                            width = column.PerformAutoResizeHelper(rowsContext, 0, false, includeHeader, includeCells);
                        else if (ColumnAutoSizeMode.AllRowsInBand == autoSizeMode)
                            width = column.PerformAutoResizeHelper(null, 0, false, includeHeader, includeCells);
                        else if (ColumnAutoSizeMode.None != autoSizeMode)
                            width = column.PerformAutoResizeHelper(null, -1, false, includeHeader, includeCells);

                        if (width > 0)
                        {
                            // Example: an item whose left edge is at 120, measured at 75, sets
                            // maxRight to at least 195.
                            maxRight = Math.Max(maxRight, itemDimensions.Bounds.Left + width);

                            // Under auto-fit the measured width goes into the preferred size at
                            // once. Otherwise it is stored in a helper and applied only if the
                            // later Before event is not cancelled.
                            if (autoFitAllColumns)
                            {
                                if (item is ColumnHeader)
                                {
                                    column.RowLayoutColumnInfo.PreferredLabelSize = new Size(width, column.RowLayoutColumnInfo.PreferredLabelSize.Height);
                                }
                                else if (item is UltraGridColumn)
                                {
                                    column.RowLayoutColumnInfo.PreferredCellSize = new Size(width, column.RowLayoutColumnInfo.PreferredCellSize.Height);
                                }
                            }
                            else if (item is ColumnHeader)
                            {
                                widthHelpers.Add(new RowLayoutColumnInfoWidthHelper(false, column.RowLayoutColumnInfo, width));
                            }
                            else if (item is UltraGridColumn)
                            {
                                widthHelpers.Add(new RowLayoutColumnInfoWidthHelper(true, column.RowLayoutColumnInfo, width));
                            }

                            resized = true;
                        }
                    }

                    // Example: the area item's left edge at 100 and maxRight at 195 give a width
                    // of 95. newSize only ever grows across the two passes.
                    int newWidth = maxRight - areaItemDimensions.Bounds.Left;
                    if (resized && newWidth > newSize.Width && !autoFitAllColumns)
                        newSize = new Size(newWidth, newSize.Height);

                    if (resized && maxRight > int.MinValue && autoFitAllColumns)
                    {
                        Size targetSize = new Size(maxRight - areaItemDimensions.Bounds.Left, areaItemDimensions.Bounds.Height);
                        // Only the width is driven toward the measured size. No events are raised
                        // here because this method raises its own Before and After events.
                        this.ResizeLayoutItemHelper(elem, autoResizeItem, containerSize, targetSize, Point.Empty, false, true, false);
                    }
                }

                // Without auto-fit, handlers see the measured size first; cancelling discards
                // every collected width, so no column changes.
                if (resized && null != grid && !autoFitAllColumns)
                {
                    BeforeRowLayoutItemResizedEventArgs beforeArgs = new BeforeRowLayoutItemResizedEventArgs(autoResizeItem, currentSize, newSize);
                    grid.FireEvent(GridEventIds.BeforeRowLayoutItemResized, beforeArgs);

                    if (beforeArgs.Cancel)
                    {
                        cancelled = true;
                    }
                    else
                    {
                        foreach (RowLayoutColumnInfoWidthHelper widthHelper in widthHelpers)
                            widthHelper.ApplyNewWidth();
                    }
                }
            }
            finally
            {
                this.dontVerifyRowLayoutCache = false;

                if (gridBase != null)
                    gridBase.DesignerChangeNotificationsDisabled = isOldDisabled;
            }

            // Nothing was applied and the After event is not raised. Without a resize, the After
            // event is skipped as well.
            if (cancelled)
                return;

            if (resized)
            {
                grid = gridBase as UltraGrid;
                if (null != grid)
                    grid.FireEvent(GridEventIds.AfterRowLayoutItemResized, new AfterRowLayoutItemResizedEventArgs(autoResizeItem));
            }
        }

        internal RowLayoutCellNavigation RowLayoutCellNavigationVerticalResolved
        {
            get
            {
                // Falls back from the band override to the layout override; if both are Default,
                // Snaking is used.
                RowLayoutCellNavigation result = (RowLayoutCellNavigation)(this.HasOverride ? (int)this.overrideObj.RowLayoutCellNavigationVertical : 0);

				if ( RowLayoutCellNavigation.Default == result )
				{
					if ( this.layout.HasOverride )
						result = this.layout.Override.RowLayoutCellNavigationVertical;

					if ( RowLayoutCellNavigation.Default == result )
						result = RowLayoutCellNavigation.Snaking;
				}

				return result;
            }
        }

        internal static GridBagLayoutManager CreateGridBagLayoutManager()
        {
            // Returns a new manager on each call that expands to fit both width and height and
            // lays items out left to right.
            GridBagLayoutManager manager = new GridBagLayoutManager();
            manager.ExpandToFitWidth = true;
            manager.ExpandToFitHeight = true;
            manager.LayoutMode = Infragistics.Win.Layout.GridBagLayoutManager.GridBagLayoutMode.LeftToRight;

            return manager;
        }

      

		/// <summary>
		/// This and the next getters create their container on first use and return that same
		/// instance on later calls, for as long as the field holds it.
		/// </summary>
		internal LayoutContainerCellArea GetCachedLayoutContainerCellArea()
		{
			if (this.layoutContainerCellArea == null)
				this.layoutContainerCellArea = LayoutContainerCellArea.CreateEmpty();

			return this.layoutContainerCellArea;
		}


		internal LayoutContainerHeaderArea GetCachedLayoutContainerHeaderArea()
		{
			if (this.layoutContainerHeaderArea == null)
				this.layoutContainerHeaderArea = LayoutContainerHeaderArea.CreateEmpty();

			return this.layoutContainerHeaderArea;
		}


		internal LayoutContainerCardCellArea GetCachedLayoutContainerCardCellArea()
		{
			if (this.layoutContainerCardCellArea == null)
				this.layoutContainerCardCellArea = LayoutContainerCardCellArea.CreateEmpty();

			return this.layoutContainerCardCellArea;
		}


		internal LayoutContainerCardLabelArea GetCachedLayoutContainerCardLabelArea()
		{
			if (this.layoutContainerCardLabelArea == null)
				this.layoutContainerCardLabelArea = LayoutContainerCardLabelArea.CreateEmpty();

			return this.layoutContainerCardLabelArea;
		}


		internal LayoutContainerCalcSize GetCachedLayoutContainerCalcSize()
		{
			// Unlike the area containers, this one is built with its constructor rather than
			// CreateEmpty.
			if (this.layoutContainerCalcSize == null)
				this.layoutContainerCalcSize = new LayoutContainerCalcSize() ;

			return this.layoutContainerCalcSize;
		}

	    internal UIElementBorderStyle BorderStyleTemplateAddRowResolved
        {
            get
            {
                // Made the border-style specific to add-row using a role aware cached property value.
                // 
                object cachedVal;
                // On a cache hit the stored value is returned unchanged. On a miss the style is
                // taken from the band override, then from the layout override, and cached under
                // the row role with the resolved row border style passed along.
                if ( !StyleUtils.GetCachedPropertyVal( this,
                    // Although there is no support in the StyleUtils class to store this per role,
                    // we are already using a single property of CachedProperty enum to store such
                    // border styles, we just need to make sure to pass in the specific role we are
                    // looking up the border style for.
                    // 
                    StyleUtils.CachedProperty.BorderStyleTemplateAddRow,
                    out cachedVal ) )
                {
                    UIElementBorderStyle borderStyle = (UIElementBorderStyle)( this.overrideObj == null ? 0 : (int)this.overrideObj.BorderStyleTemplateAddRow );

                    // If not set, then get the border style from the layout level
                    //
                    if ( UIElementBorderStyle.Default == borderStyle && this.layout.HasOverride )
                        borderStyle = this.layout.Override.BorderStyleTemplateAddRow;

					// Use our default resolution function as it checks if it exists in the role collection
					// or cell or header as well. Also it may need to cache the resolved value in the styles.
					// 					
                    cachedVal = StyleUtils.CacheBorderStylePropertyValue( this,
                        StyleUtils.CachedProperty.BorderStyleTemplateAddRow,
                        StyleUtils.Role.Row, borderStyle, this.BorderStyleRowResolved );
                }

                return (UIElementBorderStyle)cachedVal;
            }
        }

        internal int TemplateAddRowSpacingAfterDefault
        {
            get
            {
                // ShouldSerialize serves as an "is set" test, so a value counts only when set
                // explicitly. Order: band override, then layout override, then the band's row
                // spacing default.
                if ( this.HasOverride && this.overrideObj.ShouldSerializeTemplateAddRowSpacingAfter( ) )
                    return this.overrideObj.TemplateAddRowSpacingAfter;

                if ( this.layout.HasOverride && this.layout.Override.ShouldSerializeTemplateAddRowSpacingAfter( ) )
                    return this.layout.Override.TemplateAddRowSpacingAfter;

                return RowSpacingAfterDefault;
            }
        }
 
		internal int TemplateAddRowSpacingBeforeDefault
        {
            get
            {
                // Same fallback order as the spacing-after value, ending at the row spacing before
                // default.
                if ( this.HasOverride && this.overrideObj.ShouldSerializeTemplateAddRowSpacingBefore( ) )
                    return this.overrideObj.TemplateAddRowSpacingBefore;

                if ( this.layout.HasOverride && this.layout.Override.ShouldSerializeTemplateAddRowSpacingBefore( ) )
                    return this.layout.Override.TemplateAddRowSpacingBefore;

                return RowSpacingBeforeDefault;
            }
        }

        internal AccessibleObject ColHeadersAccessibilityObject
        {
            get
            {

                // Returns null for a hidden band, for a card view band other than the first band
                // in merged card style, or when column headers are hidden. Otherwise the object is
                // built once and reused.
                if (this.HiddenResolved)
                    return null;

                if (this.CardView)
                {
                    if (!(this.Index == 0 && this.CardSettings.StyleResolved == CardStyle.Merged))
                        return null;
                }
                else
                {
                    if (!this.ColHeadersVisible)
                        return null;
                }


                if (this.colHeadersAccessibilityObject == null)
                    this.colHeadersAccessibilityObject = this.Layout.Grid.CreateAccessibilityInstance(new HeadersCollection.HeadersAccessibleObject(this));

                return this.colHeadersAccessibilityObject;
            }
        }

        internal AccessibleObject CardScrollbarAccessibilityObject
        {
			// Determines whether to return an accessible object or not.
			// 
			get
            {
                if (this.HiddenResolved)
                    return null;

				// Only the first band in card view can have a card scrollbar object.
				if ( ! this.CardView || this.Index != 0 )
					return null;

				// Searches the intersection of the active row and column scroll regions for the
				// card area of this band. Returns null if that intersection or card area is
				// missing.
				RowColRegionIntersectionUIElement rowColRegionIntersectionElem = 
					this.Layout.UIElementInternal.GetDescendant( typeof( RowColRegionIntersectionUIElement ), 
					new object[] { this.Layout.ActiveRowScrollRegion, this.Layout.ActiveColScrollRegion } ) as RowColRegionIntersectionUIElement;
				if ( null != rowColRegionIntersectionElem )
				{
					foreach ( UIElement childElem in rowColRegionIntersectionElem.ChildElements )
					{
						CardAreaUIElement cardAreaElem = childElem as CardAreaUIElement;
						if ( null != cardAreaElem && cardAreaElem.Band == this )
						{
							return cardAreaElem.ScrollbarAccessibilityObject;
						}
					}
				}

				return null;
            }
        }

        internal BandReference CalcReference 
		{
			get
			{
				// Created only once the band has a layout. Until then it returns null, and
				// HasCalcReference stays false.
				if ( null == this.calcReference && null != this.Layout )
					this.calcReference = new BandReference( this );

				return this.calcReference;
			}
		}

        private void EnsureCalcReferenceNameInitialized( )
		{
			// Uses ReferenceEquals, so a new string instance with the same text still triggers a
			// recompute; the name is only rebuilt, never changed by that.
			if ( null != this.cachedCalcReferenceName && Object.ReferenceEquals( this.lastKey, this.Key ) )
				return;

			string reference = this.Key;

			// A null or empty key gets the first name in the sequence _Band_0, _Band_1 and so on
			// that SortedBands does not already contain. Example: if _Band_0 is taken, the name is
			// _Band_1.
			if ( null == reference || reference.Length <= 0 )
			{
				int suffix = 0;
				do
				{
					reference = string.Format( "_Band_{0}", suffix++ );
				}
				while ( null != this.Layout && this.Layout.SortedBands.Exists( reference ) );
			}

            this.cachedCalcReferenceName = CalcEngine.RefParser.EscapeString(reference, false);

			// The lowercase form uses the calc engine's culture, so name comparisons do not depend
			// on the thread culture.
			this.cachedNormalizedCalcReferenceName = this.cachedCalcReferenceName.ToLower( RefUtils.UltraCalcCulture );
			this.lastKey = this.Key;
		}

        internal string CalcReferenceName 
		{
			get 
			{ 
				// Both name getters go through the same initializer, so the escaped name and the
				// normalized name always come from the same key.
				this.EnsureCalcReferenceNameInitialized( );
				return this.cachedCalcReferenceName;
			}
		}

        internal string NormalizedCalcReferenceName
		{ 
			get 
			{ 
				this.EnsureCalcReferenceNameInitialized( ); 
				return this.cachedNormalizedCalcReferenceName;
			}
		}

        internal bool HasCalcReference { get { return null != this.calcReference; } }

		internal bool IsStillValid
		{
			get
			{
				// A band stops being valid once it or its layout is disposed, it loses its layout,
				// or its index drops below zero.
				return ! this.Disposed && null != this.Layout && this.Index >= 0 && ! this.Layout.Disposed;
			}
		}

        #region Virtual Mode - FormulaRowIndexSource
        /// <summary>
        /// Specifies how the Formula.RowIndex property is calculated when the grid is in virtual binding mode. 
        /// </summary>
        /// <remarks>
        /// <p class="body">This property only applies when the grid is in virtual binding mode. In regular
        /// binding mode the value of Formula.RowIndex is calculated based on an integer that
        /// represents the row number of the row in each band relative to its parent row and keeps
        /// track of index duplicates. In virtual binding mode the row number has to be calculated
        /// using a function of the associated data row or supporting setting the row index to
        /// compute running totals. That's what the FormulaRowIndexSource property allows
        /// you to specify.</p>
        /// </remarks>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ Browsable( false ) ]
        public FormulaRowIndexSource FormulaRowIndexSourceResolved
        {
            get
            {
                // If overrideObj is null then get it from the layout.
                //
                if ( null != this.overrideObj && this.overrideObj.ShouldSerializeFormulaRowIndexSource( ) )
                    return this.overrideObj.FormulaRowIndexSource;

				return layout.FormulaRowIndexSourceDefault;
            }
        }
        #endregion // Virtual Mode - FormulaRowIndexSource

        internal ColumnSizingArea ColumnSizingAreaResolvedDefault
        {
            get
            {
                // Unlike most resolvers here, the layout override's value is returned even when it
                // is Default, and only a missing layout override yields Default outright.
                if( this.HasOverride && this.Override.ShouldSerializeColumnSizingArea( ) )
                    return this.overrideObj.ColumnSizingArea;

                if ( ! this.Layout.HasOverride )
                    return ColumnSizingArea.Default;

                return this.Layout.Override.ColumnSizingArea;
            }
        }

        internal ColumnSizingArea ColumnSizingAreaResolved
        {
            get
            {
                ColumnSizingArea size = this.ColumnSizingAreaResolvedDefault;
                
                // When the band and the layout leave it unset, sizing happens in the headers only.
                if ( ColumnSizingArea.Default == size )
                    return ColumnSizingArea.HeadersOnly;

                return size;
            }
        }

    

        internal int MergedCellVersion { get { return this.mergedCellVersion; } }
		/// <summary>
		/// Raising the counter also bumps the layout's verify version and cell child element cache
		/// version, dirties the grid element and column scroll region metrics, so cached
		/// merged-cell drawing is rebuilt.
		/// </summary>
		internal void BumpMergedCellVersion( )
		{ 
			this.mergedCellVersion++;

			if ( null != this.layout )
			{
				this.layout.BumpGrandVerifyVersion( );
				this.layout.BumpCellChildElementsCacheVersion( );
				this.layout.DirtyGridElement( true );

				if ( null != this.layout.ColScrollRegions )
					this.layout.ColScrollRegions.DirtyMetrics( );
			}
		}


        #region SupportDataErrorInfo
        internal SupportDataErrorInfo SupportsDataErrorInfoResolved
        {
            get
            {
                // The band override wins if set, then the layout override; with neither, data
                // error info is off.
                if ( this.HasOverride && this.overrideObj.ShouldSerializeSupportDataErrorInfo( ) )
                    return this.overrideObj.SupportDataErrorInfo;

                if ( this.layout.HasOverride && this.layout.Override.ShouldSerializeSupportDataErrorInfo( ) )
                    return this.layout.Override.SupportDataErrorInfo;

                return SupportDataErrorInfo.None;
            }
        }

        internal bool SupportsDataErrorInfoOnRowsResolved
        {
            get
            {
                SupportDataErrorInfo ret = this.SupportsDataErrorInfoResolved;
                // True for RowsAndCells or RowsOnly.
                return SupportDataErrorInfo.RowsAndCells == ret || SupportDataErrorInfo.RowsOnly == ret;
            }
        }

        internal bool SupportsDataErrorInfoOnCellsResolved
        {
            get
            {
                SupportDataErrorInfo ret = this.SupportsDataErrorInfoResolved;
                // True for RowsAndCells or CellsOnly.
                return SupportDataErrorInfo.RowsAndCells == ret || SupportDataErrorInfo.CellsOnly == ret;
            }
        }
        #endregion // SupportDataErrorInfo


        #region ShouldSpecialRowPrompt

        /// <summary>
        /// Identifies the column whose cells of the summary rows get the special row prompt in this band. 
        /// This property is ignored if <see cref="Layout.SpecialRowSeparator"/> is set to <b>None.</b>
        /// </summary>
        /// <remarks>
        /// <p class="body">This property identifies the column whose cells of the summary rows get the special row prompt (<see cref="Layout.SpecialRowPrompt"/>) in this band. 
        /// This property is ignored if <see cref="Layout.SpecialRowSeparator"/> is set to <b>None.</b> By default, this property isn't set, which 
        /// means that none of the columns are marked as special rows cells, in which case the special row separator will show up above
        /// the band header even if Layout.SpecialRowSeparator calls for showing it above the summary rows.</p>
        /// <seealso cref="Layout.SpecialRowSeparator"/>
        /// <seealso cref="Layout.SpecialRowPrompt"/>
        /// </remarks>
        [ LocalizedDescription( "LD_UltraGridBand_P_SpecialRowPromptField" ) ]      
        public string SpecialRowPromptField
        {
            get 
            {
                return this.specialRowPromptField;
            }
            set
            {
                // Strings compare by value, so setting the same text again raises no property
                // change notification.
                if ( value != this.specialRowPromptField )
                {
                    this.specialRowPromptField = value;

                    this.NotifyPropChange( PropertyIds.SpecialRowPromptField );
                }
            }
        }

        /// <summary>
        /// Used by property browser to determine whether to persist <see cref="SpecialRowPromptField"/>
        /// property.
        /// </summary>
        /// <returns>True if the property is non-default; otherwise false.</returns>
        protected bool ShouldSerializeSpecialRowPromptField()
        {
            // Null and empty both count as unset and are not persisted.
            return null != this.specialRowPromptField && this.specialRowPromptField.Length > 0;
        }

        /// <summary>
        /// Resets SpecialRowPromptField property to its default (<b>null</b>)
        /// </summary>
        public void ResetSpecialRowPromptField()
        {
            this.SpecialRowPromptField = null;
        }

        internal UltraGridColumn SpecialRowPromptFieldResolved
        {
            get
            {
                string fieldName = this.SpecialRowPromptField;

                // Returns null when the field is unset or no column has that key, so callers never
                // get a missing column.
                if ( null == fieldName || fieldName.Length <= 0 || ! this.Columns.Exists( fieldName) )
                    return null;

                return this.Columns[fieldName];
            }
        }
        #endregion ShouldSpecialRowPrompt	
	
        internal UIElementBorderStyle BorderStyleFilterRowResolved
        {
            get
            {
                object cachedVal;
                // On a cache miss the style comes from the band override, then the layout
                // override, and is cached under the row role together with the resolved row border
                // style.
                if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleFilterRow, out cachedVal ) )
                {
                    UIElementBorderStyle borderStyle = (UIElementBorderStyle)( this.overrideObj == null ? 0 : (int)this.overrideObj.BorderStyleFilterRow );

                    if ( UIElementBorderStyle.Default == borderStyle && this.layout.HasOverride )
                        borderStyle = this.layout.Override.BorderStyleFilterRow;


                    cachedVal = StyleUtils.CacheBorderStylePropertyValue( this,
													StyleUtils.CachedProperty.BorderStyleFilterRow,
													StyleUtils.Role.Row,
													borderStyle, this.BorderStyleRowResolved );
                }

                return (UIElementBorderStyle)cachedVal;
            }
        }

        internal UIElementBorderStyle BorderStyleFilterCellResolved
        {
            get
            {
                object cachedVal;
                // Resolved like the filter row style, but cached under the cell role together with
                // the resolved cell border style.
                if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleFilterCell, out cachedVal ) )
                {
                    UIElementBorderStyle borderStyle = (UIElementBorderStyle)( this.overrideObj == null ? 0 : (int)this.overrideObj.BorderStyleFilterCell );

                    if ( UIElementBorderStyle.Default == borderStyle && this.layout.HasOverride )
                        borderStyle = this.layout.Override.BorderStyleFilterCell;


                    cachedVal = StyleUtils.CacheBorderStylePropertyValue( this,
													StyleUtils.CachedProperty.BorderStyleFilterCell,
													StyleUtils.Role.Cell,
													borderStyle, this.BorderStyleCellResolved );
                }

                return (UIElementBorderStyle)cachedVal;
            }
        }
    }

    #endregion UltraGridBand

}
