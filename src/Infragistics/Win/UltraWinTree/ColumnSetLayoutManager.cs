/*
 * Computes and caches grid-bag layouts for a tree column set: how header and cell items sit inside
 * a node, how headers sit in a separate header area, and where each column's layout info falls in
 * the grid. Cached sizes and position info are recomputed only when the tree control's
 * MetricsVersion differs from the version stored with them. Each Verify method first rebuilds its
 * manager's item list from the visible columns. ResizeColumn and PerformAutoResize write new
 * preferred label and cell sizes into column layout info, firing before and after resize events
 * around the change. The nested LayoutPositionCalculator runs the node layout against a single
 * node to collect per-column cell and label rectangles.
 */
using System;
using System.Collections;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinTree
{
	#region ColumnSetLayoutManager Class

	internal class ColumnSetLayoutManager
	{
		#region Private Members

		/// <summary>
		/// Owning column set; its Control, VisibleColumns and SettingsResolved are read throughout,
		/// and a null Control makes most members return early or return Size.Empty.
		/// </summary>
		private UltraTreeColumnSet columnSet;

		/// <summary>
		/// MetricsVersion value at which cachedPreferredNodeSize was last computed; it starts at
		/// zero.
		/// </summary>
		private int preferredNodeSizeVersion;
        private System.Drawing.Size nodeContainerSize = System.Drawing.Size.Empty;

		/// <summary>
		/// MetricsVersion value at which cachedHeaderAreaSize was last computed.
		/// </summary>
		private int headerAreaSizeVersion;

		/// <summary>
		/// Holds header and cell items for every visible column as they are arranged inside one
		/// node.
		/// </summary>
		private GridBagLayoutManager nodeLayoutManager		= new GridBagLayoutManager();
		/// <summary>
		/// Holds each visible column's LayoutInfo, so its computed dimensions give grid origin and
		/// span per column rather than pixel sizes.
		/// </summary>
		private GridBagLayoutManager nodePositionManager	= new GridBagLayoutManager();
		/// <summary>
		/// Holds only the header items, used when headers are drawn in their own area above the
		/// nodes.
		/// </summary>
		private GridBagLayoutManager headerAreaLayoutManager= new GridBagLayoutManager();

		private Size cachedPreferredNodeSize		= Size.Empty;
		private Size cachedHeaderAreaSize			= Size.Empty;

		/// <summary>
		/// MetricsVersion at which VerifyNodeLayoutPositionInfo last copied grid positions into the
		/// columns.
		/// </summary>
		private int resolvedLayoutPositionInfoVersion;

		/// <summary>
		/// Reentrancy guards: a Verify method that is already running returns at once instead of
		/// clearing the list it is building.
		/// </summary>
		private bool isVerifyingNodeLayoutItemPositions;
		private bool isVerifyingNodeLayoutItems;
		private bool isVerifyingHeaderAreaLayoutItems;

		/// <summary>
		/// True when the last computed preferred node height was odd and was raised by one;
		/// AdjustRectForEvenHeight reads it.
		/// </summary>
		private bool preferredNodeSizeAdjusted;

		/// <summary>
		/// Set only while ResizeColumn writes new sizes. While it is set, every Verify method
		/// returns without touching item lists.
		/// </summary>
		private bool dontVerifyLayoutCache;
		
		private UltraTreeNodeColumn lastResizedColumn;

		#endregion Private Members

		#region Constructor

        internal ColumnSetLayoutManager(UltraTreeColumnSet columnSet)
		{
			this.columnSet = columnSet;
		}
		#endregion Constructor

		#region Internal Properties

		internal GridBagLayoutManager NodePositionManager
		{
			get { return this.nodePositionManager; }
		}

		internal GridBagLayoutManager NodeLayoutManager
		{
			get { return this.nodeLayoutManager; }
		}

		internal GridBagLayoutManager HeaderAreaLayoutManager
		{
			get { return this.headerAreaLayoutManager; }
		}


		/// <summary>
		/// Recomputes only when MetricsVersion has changed. The version is stored before the work,
		/// so a reentrant read during the computation returns the old cache instead of recursing.
		/// The node item list is rebuilt first so the size reflects the current visible columns and
		/// label settings.
		/// </summary>
		internal System.Drawing.Size PreferredNodeSize
		{
			get 
			{
				UltraTree treeControl = this.columnSet.Control;
				if (treeControl == null)
					return Size.Empty;

				int currentMetricsVersion = treeControl.MetricsVersion;

				if (this.preferredNodeSizeVersion != currentMetricsVersion)
				{
					this.preferredNodeSizeVersion = currentMetricsVersion;
					
					this.VerifyNodeLayoutItems();

					NodeLayoutContainer container = new NodeLayoutContainer();
					this.cachedPreferredNodeSize =
						this.nodeLayoutManager.CalculatePreferredSize(container, null);

					// With auto-fit, only the width is replaced. The height still comes from the
					// layout.
					if (treeControl.ColumnSettings.SettingsResolved.AutoFitColumns)
					{
						// When auto fit columns is true, make the size of the node element equal
						// to the viewable width of the area within the control.
						// 
						this.cachedPreferredNodeSize.Width = treeControl.ViewableArea.Width;
					}

					#region Make Even
					// Keep the node height even and remember whether it was adjusted.
					if (this.cachedPreferredNodeSize.Height % 2 > 0)
					{
						this.cachedPreferredNodeSize.Height++;
						preferredNodeSizeAdjusted = true;
					}
					else
						preferredNodeSizeAdjusted = false ;
					#endregion //Make Even
				}

				return this.cachedPreferredNodeSize; 
			}
		}

		/// <summary>
		/// Same version-cached scheme as PreferredNodeSize, but over the header-only manager and
		/// without the even-height adjustment.
		/// </summary>
		internal System.Drawing.Size HeaderAreaSize
		{
			get 
			{
				UltraTree treeControl = this.columnSet.Control;
				if (treeControl == null)
					return Size.Empty;

				int currentMetricsVersion = treeControl.MetricsVersion;

				if (this.headerAreaSizeVersion != currentMetricsVersion)
				{
					this.headerAreaSizeVersion = currentMetricsVersion;

					this.VerifyHeaderAreaLayoutItems();

					HeaderAreaLayoutContainer container = new HeaderAreaLayoutContainer();
					this.cachedHeaderAreaSize =
						this.headerAreaLayoutManager.CalculatePreferredSize(container, null);

                    if (treeControl.ColumnSettings.SettingsResolved.AutoFitColumns)
					{
						// When auto fit columns is true, make the size of the header area equal
						// to the viewable width of the area within the control.
						// 
						this.cachedHeaderAreaSize.Width = treeControl.ViewableArea.Width;
					}
				}

				return this.cachedHeaderAreaSize; 
			}
		}

        internal bool PreferredNodeSizeAdjusted
        {
        	get{ return preferredNodeSizeAdjusted; }
        }

		/// <summary>
		/// The getter drops the remembered column once it is no longer in VisibleColumns, so
		/// callers see null for a column that was hidden or removed.
		/// </summary>
		internal UltraTreeNodeColumn LastResizedColumn
		{
			get
			{
				if (this.lastResizedColumn != null)
				{
					VisibleColumnsCollection columns = this.columnSet.VisibleColumns;

					if (!columns.Contains(this.lastResizedColumn))
						this.lastResizedColumn = null;
				}

				return this.lastResizedColumn;
			}
			set
			{
				this.lastResizedColumn = value;
			}
		}

		#endregion Internal Properties

		#region Methods

		/// <summary>
		/// Rebuilds the position manager's list with one LayoutInfo per visible column, in visible
		/// order. Each LayoutInfo is passed as both arguments of Add. There is no version check
		/// here; callers decide when to rebuild.
		/// </summary>
		internal void VerifyNodeLayoutItemPositions()
		{
			if (this.dontVerifyLayoutCache)
				return;

			if (this.isVerifyingNodeLayoutItemPositions)
				return;

			try
			{
				isVerifyingNodeLayoutItemPositions = true;

				LayoutItemsCollection items =
					this.NodePositionManager.LayoutItems;

				items.Clear();

				VisibleColumnsCollection columns = this.columnSet.VisibleColumns;

				
				for(int i = 0; i < columns.Count; i++)
				{
					UltraTreeNodeColumn column		  = columns[i];
					UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

					items.Add(layoutInfo, layoutInfo);
				}
			}
			finally
			{
				this.isVerifyingNodeLayoutItemPositions = false;
			}
		}

		/// <summary>
		/// Rebuilds the node manager's list. The headers are added only when labels are shown with
		/// the cell data, and their order relative to the cell follows the label position. Example,
		/// with labels shown with the cell data and two columns at Left and Bottom: the list
		/// becomes H1, C1, C2, H2.
		/// </summary>
		internal void VerifyNodeLayoutItems()
		{
			if (this.dontVerifyLayoutCache)
				return;

			if (this.isVerifyingNodeLayoutItems)
				return;

			try
			{
				this.isVerifyingNodeLayoutItems = true;

				LayoutItemsCollection items =
					this.NodeLayoutManager.LayoutItems;

				items.Clear();

				VisibleColumnsCollection columns = this.columnSet.VisibleColumns;
				
				for(int i = 0; i < columns.Count; i++)
				{
					UltraTreeNodeColumn column		= columns[i];
					HeaderLayoutItem headerItem		= column.HeaderLayoutItem;
					CellLayoutItem	 cellItem		= column.CellLayoutItem;
					NodeLayoutLabelPosition position= column.SettingsResolved.LabelPosition;
					// True when LabelStyle is WithCellData, which means the headers are placed
					// inside each node alongside the cells.
					bool	 separateHeaders		= this.columnSet.SettingsResolved.LabelStyle
														== NodeLayoutLabelStyle.WithCellData;

					if (separateHeaders)
					{
						switch (position)
						{
							case NodeLayoutLabelPosition.Left:
							case NodeLayoutLabelPosition.Top:
							case NodeLayoutLabelPosition.LabelOnly:
								items.Add(headerItem, headerItem);
								break;
						}
					}
					// A label-only column with in-node headers adds no cell item. In every other
					// case, including when headers live elsewhere, the cell is added.
					if (!(separateHeaders && position == NodeLayoutLabelPosition.LabelOnly))
					{
						items.Add(cellItem, cellItem);
					}
					if (separateHeaders)
					{
						if (position == NodeLayoutLabelPosition.Right
							|| position == NodeLayoutLabelPosition.Bottom)
						{
							items.Add(headerItem, headerItem);
						}
					}

					// These flags are set from the label position alone, whatever the label style
					// is.
					column.LayoutInfo.ShouldPositionLabelElement
						= position != NodeLayoutLabelPosition.None;

					column.LayoutInfo.ShouldPositionCellElement
						= position != NodeLayoutLabelPosition.LabelOnly;
				}
			}
			finally
			{
				this.isVerifyingNodeLayoutItems = false;
			}
		}

		/// <summary>
		/// Adds every visible column's header item, whatever its label position, in visible-column
		/// order.
		/// </summary>
		internal void VerifyHeaderAreaLayoutItems()
		{
			if (this.dontVerifyLayoutCache)
				return;

			if (this.isVerifyingHeaderAreaLayoutItems)
				return;

			try
			{
				this.isVerifyingHeaderAreaLayoutItems = true;

				LayoutItemsCollection items =
					this.HeaderAreaLayoutManager.LayoutItems;

				items.Clear();

				VisibleColumnsCollection columns = this.columnSet.VisibleColumns;
				
				for(int i = 0; i < columns.Count; i++)
				{
					UltraTreeNodeColumn column			= columns[i];
					HeaderLayoutItem	headerItem		= column.HeaderLayoutItem;

					items.Add(headerItem, headerItem);
				}
			}
			finally
			{
				this.isVerifyingHeaderAreaLayoutItems = false;
			}
		}


		/// <summary>
		/// Runs at most once per MetricsVersion. It rebuilds both node lists, lays out the position
		/// manager, and copies each visible column's grid origin and span into its LayoutInfo. The
		/// version is recorded before the work, so a reentrant call returns at once.
		/// </summary>
		internal void VerifyNodeLayoutPositionInfo()
		{
			if (this.dontVerifyLayoutCache)
				return;

			if (this.columnSet.Control == null)
				return;

			int metricsVersion = this.columnSet.Control.MetricsVersion;
			if ( this.resolvedLayoutPositionInfoVersion == metricsVersion )
				return;

			this.resolvedLayoutPositionInfoVersion = metricsVersion;

			this.VerifyNodeLayoutItems();

			this.VerifyNodeLayoutItemPositions();

			NodeLayoutContainer container = new NodeLayoutContainer();

			GridBagLayoutItemDimensionsCollection dimensions =
				this.NodePositionManager.GetLayoutItemDimensions(container, null);

			VisibleColumnsCollection columns = this.columnSet.VisibleColumns;

			for(int i = 0; i < columns.Count; i++)
			{
				UltraTreeNodeColumn column = columns[i];
				UltraTreeNodeLayoutInfo columnInfo = column.LayoutInfo;
				

				// A column with no computed dimensions keeps whatever position info it already
				// had.
				if(dimensions.Exists(columnInfo) == false)
					continue;

				GridBagLayoutItemDimensions containerizedDimensions =
					dimensions[columnInfo];

				columnInfo.SetLayoutPositionInfo(
					containerizedDimensions.OriginX, 
					containerizedDimensions.OriginY, 
					containerizedDimensions.SpanX, 
					containerizedDimensions.SpanY);
			}

			// If a column is not visible, give it default span dimensions.
			//
			foreach (UltraTreeNodeColumn column in this.columnSet.Columns)
			{
				// Hidden columns keep any span they already have; only a negative span is replaced
				// with 2.
				if (!column.VisibleResolved)
				{
					if (column.LayoutInfo.LayoutPositionInfo.SpanX < 0)
						column.LayoutInfo.LayoutPositionInfo.SpanX = 2;

					if (column.LayoutInfo.LayoutPositionInfo.SpanY < 0)
						column.LayoutInfo.LayoutPositionInfo.SpanY = 2;
				}
			}
		}
 
		/// <summary>
		/// Applies a drag of a header or cell edge. The proposed new size goes through the before
		/// event, and then the item and every item whose grid edge lines up with it get new
		/// preferred sizes. The method returns false when the element is neither kind, the delta is
		/// zero, the control is missing, the item has no dimensions, or the before event is
		/// cancelled.
		/// </summary>
		internal bool ResizeColumn(UIElement element, Point delta)
		{
			if ((element is UltraTreeNodeColumnHeaderUIElement) == false
				&& (element is UltraTreeNodeCellUIElement) == false )
				return false;

			if (delta.X == 0 && delta.Y == 0)
				return false;

			UltraTreeNodeColumn column = (element is UltraTreeNodeCellUIElement) 
				? ((UltraTreeNodeCellUIElement)element).Column
				: ((UltraTreeNodeColumnHeaderUIElement)element).Column;

            UltraTreeNode node = (element is UltraTreeNodeCellUIElement)
                ? ((UltraTreeNodeCellUIElement)element).Node
                : null;

			// A cell element supplies a node and a header element does not, so the presence of a
			// node decides which item is resized.
			LayoutItemType	itemType			= node == null 
				? LayoutItemType.Header 
				: LayoutItemType.Cell;

            bool resizeY = delta.Y != 0;
			bool resizeX = delta.X != 0;
			
			bool useSeparateHeaderArea = this.columnSet.SettingsResolved.LabelStyle
				== NodeLayoutLabelStyle.Separate;

			UltraTree treeControl = this.columnSet.Control;

			if (treeControl == null)
				return false;

			ILayoutItem	resizeItem = null;

			if (itemType == LayoutItemType.Cell)
				resizeItem = column.CellLayoutItem;
			else
				resizeItem = column.HeaderLayoutItem;

			// Only a header item under the Separate label style is measured against the header
			// area. Cells, and headers drawn inside nodes, use the node size.
			Size containerSize =
				itemType != LayoutItemType.Header
				|| useSeparateHeaderArea == false
				? this.PreferredNodeSize
				: this.HeaderAreaSize;

			int deltaX = delta.X;
			int deltaY = delta.Y;

			GridBagLayoutItemDimensionsCollection preferredItemDims = null;
			GridBagLayoutItemDimensionsCollection actualItemDims	= null;
			GridBagLayoutManager layoutManager						= null;
			System.Drawing.Size preferredLayoutSize					= Size.Empty;

			// Both dimension collections returned here are the same object, computed within
			// containerSize.
			GetLayoutResizeItems(resizeItem, containerSize,
				out layoutManager, out preferredLayoutSize,
				out preferredItemDims, out actualItemDims);

			if (layoutManager == null || preferredItemDims == null
				|| actualItemDims == null || !actualItemDims.Exists(resizeItem))
				return false;

			GridBagLayoutItemDimensions resizeItemDims = actualItemDims[resizeItem];
			// The origin plus the span gives the grid column (or row) just past the resized item.
			// Other items are compared against that edge.
			int resizeItemOriginX	= resizeItemDims.OriginX;
			int resizeItemSpanX		= resizeItemDims.SpanX;
			int resizeItemOriginY	= resizeItemDims.OriginY;
			int resizeItemSpanY		= resizeItemDims.SpanY;

			#region Compute Sizes

			Size actualLayoutSizeTest	= Size.Empty;
			Size containerRectSizeTest  = Size.Empty;
	
			switch (itemType)
			{
				case LayoutItemType.Header:
					actualLayoutSizeTest = column.SettingsResolved.PreferredLabelSize;
					containerRectSizeTest = column.SettingsResolved.MinimumLabelSize;
					break;
				case LayoutItemType.Cell:
					actualLayoutSizeTest = column.SettingsResolved.PreferredCellSize;
					containerRectSizeTest = column.SettingsResolved.MinimumCellSize;
					break;
			}
			// The new size starts from the column's resolved preferred label or cell size and adds
			// the delta on the axes that moved. Example: preferred width 80 and delta.X of -60
			// give 20.
			Size containerRect = resizeX && resizeY
				? new Size(actualLayoutSizeTest.Width + delta.X,
				actualLayoutSizeTest.Height + delta.Y)
				: (resizeX)
				? new Size(actualLayoutSizeTest.Width + delta.X,
				actualLayoutSizeTest.Height)
				: new Size(actualLayoutSizeTest.Width,
				actualLayoutSizeTest.Height + delta.Y);

			// The width is raised to the minimum when it falls below it. Only when the width was
			// not raised is the height checked against its minimum. In the example above, a
			// minimum width of 30 lifts 20 to 30.
			if (resizeX && containerRect.Width < containerRectSizeTest.Width)
				containerRect.Width = containerRectSizeTest.Width;
			else if (resizeY && containerRect.Height < containerRectSizeTest.Height)
				containerRect.Height = containerRectSizeTest.Height;
			#endregion

            // The handler sees the old and proposed sizes. It may cancel, or replace NewSize, and
            // the deltas are recomputed from whatever size it leaves.
            BeforeNodeLayoutItemResizeEventArgs e = new BeforeNodeLayoutItemResizeEventArgs(node, column, actualLayoutSizeTest, containerRect);
            treeControl.FireEvent(TreeEventIds.BeforeNodeLayoutItemResize, e);

            if (e.Cancel)
                return false;

            containerRect = e.NewSize;
            deltaX = containerRect.Width - actualLayoutSizeTest.Width;
            deltaY = containerRect.Height - actualLayoutSizeTest.Height;

			try
			{
				// If any Verify call happened while sizes are written, it would clear the
				// LayoutItems collection this loop iterates. The flag makes such calls return
				// instead.
				this.dontVerifyLayoutCache = true;

				for (int i = 0; i < layoutManager.LayoutItems.Count; i++)
				{
					ILayoutItem layoutItem = layoutManager.LayoutItems[i];

					GridBagLayoutItemDimensions dims = preferredItemDims.Exists(layoutItem)
						? preferredItemDims[layoutItem] : null;
					if (dims != null)
					{
						int originX	= dims.OriginX;
						int spanX	= dims.SpanX;
						int originY	= dims.OriginY;
						int spanY	= dims.SpanY;

						#region Compute Moveable Item Resize Temp Sizes
						// Scales relate actual bounds to preferred bounds. Because both
						// collections are the same object here, the bounds match and both scales
						// stay 1.0.
						float xScale = 1.0f;
						float yScale = 1.0f;
						Rectangle actualResizeItemBounds = actualItemDims[layoutItem].Bounds;
						int actualResizeItemBoundsWidth	= actualResizeItemBounds.Width;
						int actualResizeItemBoundsHeight = actualResizeItemBounds.Height;
						Rectangle preferredResizeItemBounds = dims.Bounds;
						int preferredResizeItemBoundsWidth = preferredResizeItemBounds.Width;
						int preferredResizeItembounds = preferredResizeItemBounds.Height;

						if (actualResizeItemBoundsWidth != preferredResizeItemBoundsWidth)
							xScale = actualResizeItemBoundsWidth 
								/ (float)preferredResizeItemBoundsWidth;
						if (actualResizeItemBoundsHeight != preferredResizeItembounds)
							yScale = actualResizeItemBoundsHeight 
								/ (float)preferredResizeItembounds;
						#endregion Compute Moveable Item Resize Temp Sizes

						// Items whose right (or bottom) grid edge equals the resized item's edge
						// are resized with it, so a shared edge stays aligned. Example: the
						// resized item at origin 2, span 1 ends at 3, and an item at origin 0,
						// span 3 also ends at 3, so it changes too.
						if ((deltaX != 0 && originX + spanX == resizeItemOriginX + resizeItemSpanX)
							||
							(deltaY != 0 && originY + spanY == resizeItemOriginY + resizeItemSpanY))
						{
							Size layoutItemSize = layoutItem.PreferredSize;
							Size minLayoutItemSize = layoutItem.MinimumSize;

							bool modifyPreferredLabelWidth	= false;
							bool modifyPreferredLabelHeight = false;

							if (deltaX != 0 && originX + spanX == resizeItemOriginX + resizeItemSpanX)
							{
								// Shrinking takes the smaller of the current preferred size and
								// the target, so an already narrower item is not widened. Growing
								// takes the larger. Example: bounds width 100 and deltaX -20 give
								// a target of 80; a preferred 90 becomes 80, while a preferred 70
								// stays 70.
								if (deltaX < 0)
									layoutItemSize.Width = Math.Min(
										layoutItemSize.Width, 
										(int)(actualResizeItemBoundsWidth + deltaX * xScale));
								else
									layoutItemSize.Width = Math.Max(
										layoutItemSize.Width, 
										(int)(actualResizeItemBoundsWidth + deltaX * xScale));

								if (layoutItemSize.Width < minLayoutItemSize.Width)
									layoutItemSize.Width = minLayoutItemSize.Width;

								modifyPreferredLabelWidth = true;
							}

							if (deltaY != 0 && originY + spanY == resizeItemOriginY + resizeItemSpanY)
							{
								if (deltaY < 0)
									layoutItemSize.Height = Math.Min(
										layoutItemSize.Height,
										(int)(actualResizeItemBoundsHeight + deltaY * yScale));
								else
									layoutItemSize.Height = Math.Max(
										layoutItemSize.Height,
										(int)(actualResizeItemBoundsHeight + deltaY * yScale));

								if (layoutItemSize.Height < minLayoutItemSize.Height)
									layoutItemSize.Height = minLayoutItemSize.Height;

								modifyPreferredLabelHeight = true;
							}

							this.SetLayoutItemPreferredSize(layoutItem, layoutItemSize, 
								modifyPreferredLabelWidth, modifyPreferredLabelHeight);

							// With the Separate label style, widening or narrowing a cell also
							// carries the same width to that column's header item.
							if ( modifyPreferredLabelWidth && useSeparateHeaderArea && layoutItem is CellLayoutItem )
							{
								CellLayoutItem  cellLayoutItem  = layoutItem as CellLayoutItem;
								ILayoutItem		labelLayoutItem = cellLayoutItem.OwningColumn.HeaderLayoutItem;

								this.SetLayoutItemPreferredSize(labelLayoutItem, layoutItemSize,
									modifyPreferredLabelWidth, false);
							}
						}
					}
				}
			}
			finally
			{
				this.dontVerifyLayoutCache = false;
			}
 
			// Notify that the resize has completed
			//
			AfterNodeLayoutItemResizeEventArgs ancrEvent = new AfterNodeLayoutItemResizeEventArgs(node, column);
			treeControl.FireEvent(TreeEventIds.AfterNodeLayoutItemResize, ancrEvent);

			return true;
		}


		/// <summary>
		/// Writes a size into the owning column's LayoutInfo. Axes not being modified fall back to
		/// the resolved default size, or stay 0 when the stored value on that axis is 0. With
		/// HeadersInSeparateArea, the paired header or cell size is kept in step with the new
		/// width.
		/// </summary>
		internal void SetLayoutItemPreferredSize(
			ILayoutItem item,
			System.Drawing.Size size,  
			bool modifyWidth, 
			bool modifyHeight)
		{
			LayoutItemBase layoutItem = item as LayoutItemBase;
			UltraTreeNodeColumn column = layoutItem.OwningColumn;
			UltraTreeNodeLayoutInfo columnInfo = column.LayoutInfo;

			bool useSeparateHeaderArea =
				this.columnSet.SettingsResolved.HeadersInSeparateArea;

			Size defaultLabelSize =
				column.SettingsResolved.PreferredLabelSize;

			Size defaultCellSize =
				column.SettingsResolved.PreferredCellSize;

			if (item is HeaderLayoutItem)
			{
				if (modifyWidth == false)
					size.Width = defaultLabelSize.Width;

				if (modifyHeight == false)
					size.Height = defaultLabelSize.Height;

				Size labelSize = columnInfo.PreferredLabelSize;

				// A zero stored dimension is kept at zero rather than replaced by the default.
				// This applies only on an axis that is not being modified.
				if (modifyHeight == false && labelSize.Height == 0)
					size.Height = 0;

				if (modifyWidth == false && labelSize.Width == 0)
					size.Width = 0;

				columnInfo.PreferredLabelSize = size;

				// When headers live in their own area, a header width change is mirrored into the
				// cell size, whose height comes from the default.
				if (useSeparateHeaderArea)
				{
					Size cellSize = defaultCellSize;

					if (modifyWidth)
						cellSize.Width = size.Width;

					columnInfo.PreferredCellSize = cellSize;
				}
			}
			else
			{
				if (modifyWidth == false)
					size.Width = defaultCellSize.Width;

				if (modifyHeight == false)
					size.Height = defaultCellSize.Height;

				System.Drawing.Size cellSize = columnInfo.PreferredCellSize;
				if (modifyHeight == false && cellSize.Height == 0)
					size.Height = 0;

				if (modifyWidth == false && cellSize.Width == 0)
					size.Width = 0;

				columnInfo.PreferredCellSize = size;

				if (useSeparateHeaderArea)
				{
					Size labelSize = defaultLabelSize;

					// The label width is capped at the new cell width. Example: a cell set to 60
					// with a default label width of 80 gives a label of 60, and a label of 50
					// stays 50.
					if (modifyWidth && labelSize.Width > size.Width)
						labelSize.Width = size.Width;

					columnInfo.PreferredLabelSize = labelSize;
				}
			}
		}

		/// <summary>
		/// Picks the header-area manager for a header item when headers are in a separate area, and
		/// the node manager otherwise. It lays that manager out in a container of containerSize and
		/// returns the same dimension collection for both preferred and actual. preferredLayoutSize
		/// is read through the cached size properties, which may rebuild item lists unless a resize
		/// is in progress.
		/// </summary>
		internal void GetLayoutResizeItems(
			ILayoutItem resizeItem,
			Size containerSize,
			out GridBagLayoutManager gridBagLM,
			out Size preferredLayoutSize,
			out GridBagLayoutItemDimensionsCollection preferredItemDims,
			out GridBagLayoutItemDimensionsCollection actualItemDims)
		{
			preferredLayoutSize = Size.Empty;
			gridBagLM			= null;
			preferredItemDims	= null;
			actualItemDims		= null;

			bool separateHeaderArea = this.columnSet.SettingsResolved.HeadersInSeparateArea;

			if (resizeItem is HeaderLayoutItem && separateHeaderArea)
			{
				gridBagLM = this.HeaderAreaLayoutManager;

				HeaderAreaLayoutContainer container = new HeaderAreaLayoutContainer(containerSize);

				GridBagLayoutItemDimensionsCollection tmpDimensions =
					this.HeaderAreaLayoutManager.
					GetLayoutItemDimensions(container, null);

				preferredItemDims = actualItemDims = tmpDimensions;
				preferredLayoutSize = this.HeaderAreaSize;
			}
			else
			{
				gridBagLM = this.NodeLayoutManager;

				NodeLayoutContainer container = new NodeLayoutContainer(containerSize);

				GridBagLayoutItemDimensionsCollection tmpDimensions =
					this.NodeLayoutManager.GetLayoutItemDimensions(container, null);

				preferredItemDims = actualItemDims = tmpDimensions;

				preferredLayoutSize = this.PreferredNodeSize;
			}

			if (containerSize.Width == 0)
				containerSize.Width = preferredLayoutSize.Width;

			if (containerSize.Height == 0)
				containerSize.Height = preferredLayoutSize.Height;
		}

		/// <summary>
		/// Computes how small the item can be made before an item that shares its right or bottom
		/// grid edge, or ends inside its span, would go below its own minimum. The incoming values
		/// of minWidth and minHeight are overwritten. On early return they hold the item's own
		/// MinimumSize.
		/// </summary>
		internal void GetLayoutItemResizeRange(ILayoutItem resizeItem, Size containerSize, 
			ref int minWidth, ref int minHeight)
		{
			minWidth = resizeItem.MinimumSize.Width;
			minHeight = resizeItem.MinimumSize.Height;

			GridBagLayoutItemDimensionsCollection preferredItemDims = null;
			GridBagLayoutItemDimensionsCollection actualItemDims	= null;
			GridBagLayoutManager layoutManager						= null;
			System.Drawing.Size preferredLayoutSize					= Size.Empty;

			GetLayoutResizeItems(resizeItem, containerSize,
				out layoutManager, out preferredLayoutSize,
				out preferredItemDims, out actualItemDims);

			if (layoutManager == null || preferredItemDims == null
				|| actualItemDims == null || !actualItemDims.Exists(resizeItem))
				return;

			GridBagLayoutItemDimensions dims = actualItemDims[resizeItem];
			int resizeItemOriginX	= dims.OriginX;
			int resizeItemSpanX		= dims.SpanX;
			int resizeItemOriginY	= dims.OriginY;
			int resizeItemSpanY		= dims.SpanY;

			int resizeMinX = resizeItem.MinimumSize.Width;
			int resizeMinY = resizeItem.MinimumSize.Height;

			// figure out the initial minimums based on the location
			// of the modifiable item
			resizeMinX += dims.Bounds.Left;
			resizeMinY += dims.Bounds.Top;

			for (int i = 0; i < layoutManager.LayoutItems.Count; i++)
			{
				ILayoutItem layoutItem = layoutManager.LayoutItems[i];

				GridBagLayoutItemDimensions layoutDims =
					actualItemDims.Exists(layoutItem)
					? actualItemDims[layoutItem] : null;

				if (layoutDims != null)
				{
					int originX	= layoutDims.OriginX;
					int spanX	= layoutDims.SpanX;
					int originY	= layoutDims.OriginY;
					int spanY	= layoutDims.SpanY;

					Insets layoutItemInsets = UltraTreeNodeLayoutInfo.GetResolvedInsets(layoutItem);
					System.Drawing.Size layoutItemMinSize = UltraTreeNodeLayoutInfo.GetResolvedMinimumSize(layoutItem);

					// An item ending on the same grid edge needs its left edge plus its minimum
					// width plus its right inset. An item ending strictly inside the resized
					// item's span needs its whole right edge plus its inset.
					if (originX + spanX == resizeItemOriginX + resizeItemSpanX)
					{
						resizeMinX = Math.Max(resizeMinX,
							layoutDims.Bounds.Left + layoutItemMinSize.Width + layoutItemInsets.Right);
					}
					else if ((originX + spanX) < (resizeItemOriginX + resizeItemSpanX)
						&& (originX + spanX) > resizeItemOriginX)
					{
						resizeMinX = Math.Max(resizeMinX,
							layoutDims.Bounds.Right + layoutItemInsets.Right);
					}

					if (originY + spanY == resizeItemOriginY + resizeItemSpanY)
					{
						resizeMinY = Math.Max(resizeMinY,
							layoutDims.Bounds.Top + layoutItemMinSize.Height + layoutItemInsets.Bottom);
					}
					else if ((originY + spanY) < (resizeItemOriginY + resizeItemSpanY)
						&& (originY + spanY) > resizeItemOriginY)
					{
						resizeMinY = Math.Max(resizeMinY,
							layoutDims.Bounds.Bottom + layoutItemInsets.Bottom	);
					}
				}
			}

			// make sure to add back in the insets of the 
			// resizeable item
			Insets resizeItemInsets = UltraTreeNodeLayoutInfo.GetResolvedInsets(resizeItem);
			// Example: the item's left is 10 and its own minimum is 20, giving 30. A neighbour
			// sharing the edge, with left 10, minimum 40 and right inset 2, lifts this to 52. With
			// a zero inset on the resized item, minWidth becomes 52 - 10 = 42. Results never go
			// below 0.
			minWidth = Math.Max(0, resizeMinX - dims.Bounds.Left
				- resizeItemInsets.Right); 
			minHeight = Math.Max(0, resizeMinY - dims.Bounds.Top
				- resizeItemInsets.Bottom);
		}

		#endregion Methods

		#region GetColumnAutoFitWidth & PerformAutoResize Methods

		/// <summary>
		/// Returns the label or cell width the column gets when columns are auto-fitted to the
		/// viewable width. Each column's width is estimated from its label position, with zero
		/// widths replaced by the default header width or 100. A lone visible column takes the
		/// whole width.
		/// </summary>
		internal int GetColumnAutoFitWidth( UltraTreeNodeColumn column, bool label )
		{
			UltraTree tree = this.columnSet.Control;
			if (tree == null)
				return 0;

			int availableWidth = tree.ViewableArea.Width;
			VisibleColumnsCollection columns = this.columnSet.VisibleColumns;
			int totalWidth = 0;
			UltraTreeNodeColumn resizedColumn = this.LastResizedColumn;
			int resizedColumnWidth = 0;
			int count = columns.Count;

			if (count == 1)
				return availableWidth;

			for (int i = 0; i < count; i++)
			{
				UltraTreeNodeColumn current = columns[i];

				int labelWidth = current.LayoutInfo.PreferredLabelSize.Width;
				if (labelWidth == 0)
					labelWidth = current.Metrics.HeaderMetrics.DefaultHeaderSize.Width;

				int cellWidth = current.LayoutInfo.PreferredCellSize.Width;
				if (cellWidth == 0)
					cellWidth = 100;

				// When the label determines the width, the cell width is taken from the label
				// width before the column width is totalled.
				if (current.SettingsResolved.LabelDeterminesWidth)
					cellWidth = labelWidth;

				int columnWidth = 0;
				switch (current.SettingsResolved.LabelPosition)
				{
					case NodeLayoutLabelPosition.None:
						columnWidth = cellWidth;
						break;
					case NodeLayoutLabelPosition.Left:
					case NodeLayoutLabelPosition.Right:
						columnWidth = labelWidth + cellWidth;
						break;
					case NodeLayoutLabelPosition.Top:
					case NodeLayoutLabelPosition.Bottom:
					case NodeLayoutLabelPosition.LabelOnly:
						columnWidth = labelWidth;
						break;
				}

				if (current == resizedColumn)
					resizedColumnWidth = columnWidth;

				totalWidth += columnWidth;
			}

			// the column the user resized last keeps its width where possible
			if (resizedColumnWidth > 0)
			{
				UltraTree control = this.columnSet.Control;
				// Example: an available width of 500, three columns and a minimum of 30 reserve 60
				// for the others. If the resized column measures 480, then 540 exceeds 500, so it
				// gets 440 and the others get 30 each.
				int minimumOtherWidths = (count - 1) * HeaderMetrics.GetMinimumColumnWidth(control);

				if (resizedColumnWidth + minimumOtherWidths > availableWidth)
				{
					if (column != resizedColumn)
						return HeaderMetrics.GetMinimumColumnWidth(control);

					return availableWidth - minimumOtherWidths;
				}

				if (column == resizedColumn)
					return resizedColumnWidth;

				// Once the resized column keeps its width, it is taken out of both totals, so the
				// remaining space is shared only among the other columns.
				totalWidth -= resizedColumnWidth;
				availableWidth -= resizedColumnWidth;
			}

			// The scale is the ratio of the remaining space to the summed column widths. It is
			// applied to this column's own label or cell width.
			double scale = availableWidth / (double)totalWidth;

			int width = label
				? column.LayoutInfo.PreferredLabelSize.Width
				: column.LayoutInfo.PreferredCellSize.Width;

			if (width == 0)
				width = label ? column.Metrics.HeaderMetrics.DefaultHeaderSize.Width : 100;

			int fittedWidth = (int)(width * scale);

			// the last column other than the resized one takes up the remaining space
			UltraTreeNodeColumn lastColumn = null;
			// The last visible column that was not resized later receives the leftover, which
			// absorbs the rounding from the integer casts.
			for (int i = count - 1; i >= 0; i--)
			{
				UltraTreeNodeColumn current = columns[i];
				if (current != resizedColumn)
				{
					lastColumn = current;
					break;
				}
			}

			// The widths given to every column except the last one are summed. Example, with
			// labels at None and no resized column: widths 100 and 150 in 500 give a scale of 2,
			// so the first gets 200 and the last gets 500 - 200 = 300.
			int usedWidth = resizedColumnWidth;
			int viewableWidth = tree.ViewableArea.Width;

			for (int i = 0; i < count; i++)
			{
				UltraTreeNodeColumn current = columns[i];
				if (current == resizedColumn)
					continue;

				int currentWidth = label
					? current.LayoutInfo.PreferredLabelSize.Width
					: current.LayoutInfo.PreferredCellSize.Width;

				if (currentWidth == 0)
					currentWidth = label ? current.Metrics.HeaderMetrics.DefaultHeaderSize.Width : 100;

				if (current != lastColumn)
					usedWidth += (int)(currentWidth * scale);
			}

			return column == lastColumn
				? viewableWidth - usedWidth
				: fittedWidth;
		}
        
		/// <summary>
		/// Measures the widest cell content among the nodes selected by autoSizeMode, then writes
		/// it as the column's preferred cell width. The label width is also widened when headers
		/// are in a separate area. The method does nothing for None, a null column, a missing
		/// control or design mode.
		/// </summary>
		internal void PerformAutoResize(UltraTreeNodeColumn column
			, UIElement element
			, ColumnAutoSizeMode autoSizeMode
		)
		{			
			if (column == null || autoSizeMode == ColumnAutoSizeMode.None)
				return;

			UltraTree treeControl = this.columnSet.Control;
			if (treeControl == null)
				return;

			if (treeControl.IsDesignMode)
				return;

			bool visibleNodesOnly = ColumnAutoSizeMode.VisibleNodes == autoSizeMode;
			bool withDescendants = ColumnAutoSizeMode.AllNodesWithDescendants == autoSizeMode;

			int maxWidth = 0;
			// use the viewable area to determine the maximum height
			Rectangle viewableArea = treeControl.ViewableArea;
			int maxHeight = viewableArea.Height;

			//
			// determine if the headers exist in a separate area
			bool separateHeadersArea = this.columnSet.SettingsResolved.HeadersInSeparateArea;
			Size headerAreaSize = this.columnSet.LayoutManager.HeaderAreaSize;

			int headerAreaHeight = headerAreaSize.Height;
			bool isOutlookExpress = treeControl.IsViewStyleOutlookExpress;
			bool hasExpansionIndicator = isOutlookExpress && column.IsExpansionIndicatorColumn;

			// In OutlookExpress view with a separate header area, the header band takes part of
			// the viewable height, so less height is left for nodes.
			if (separateHeadersArea && isOutlookExpress)
				maxHeight -= headerAreaHeight;

			if (visibleNodesOnly)
            {
				ArrayList visibleNodes =
					treeControl.VisibleNodesArray;

				// Scanning starts at the top visible node, so only rows currently on screen, and a
				// little beyond, are measured.
				int startNodeIndex = treeControl.TopNode != null 
					? treeControl.TopNode.VisibleIndex : 0;

				// Start with the top node and stop once the viewable
				// height has been filled.
				//
				int verticalCount = 0;
				for (int i = startNodeIndex ; i < visibleNodes.Count ; i++ )
				{
					UltraTreeNode node = visibleNodes[i] as UltraTreeNode;

					// determine the width using the maximum width out
					// of all nodes
					int cellWidth = GetCellWidth(treeControl, node,
						column, hasExpansionIndicator);

					maxWidth = Math.Max(maxWidth, cellWidth);
					//
					// move the vertical count down the ysize of each of
					// the visible nodes
					verticalCount += node.ItemHeightResolvedWithSpacing;
					// Nodes that show their own header area also use up the header height.
					if (node.DisplaysHeaderArea)
						verticalCount += headerAreaHeight;

					// break out if we're done
					if (verticalCount > maxHeight)
						break;
				}
			}
			else
			{
				// initalize a minimum capacity array list since we don't
				// know how many nodes we're going to get
				int capacity = withDescendants ? 100 : 10;
				ArrayList nodeCollections = new ArrayList(capacity);

				// In OutlookExpress view, when this column set is the one resolved for the root
				// nodes, every node collection is measured. Otherwise, only collections associated
				// with this column set are measured.
				if ( isOutlookExpress && this.columnSet == treeControl.Nodes.ColumnSetResolved )
				{
					// get all nodes
					nodeCollections = treeControl.GetAllNodesCollections
						(withDescendants);
				}
				else
				{
					// get all associated nodes
					treeControl.GetAssociatedNodesCollections
						(ref nodeCollections, null, this.columnSet, withDescendants);
				}
			
				if (nodeCollections != null)
				{
					for (int i = 0; i < nodeCollections.Count; i++) 
					{
						TreeNodesCollection nodes = nodeCollections[i]
							as TreeNodesCollection;

						for (int n = 0; n < nodes.Count; n++)
						{
							UltraTreeNode node = nodes[n];

							// determine the width using the maximum width out
							// of all nodes
							int cellWidth = GetCellWidth(treeControl, node,
								column,
								hasExpansionIndicator);

							maxWidth = Math.Max(maxWidth, cellWidth);
						}
					}
				}

				// get all nodes that are ownerless and determine the max width
				//
				capacity = treeControl.TreeNodeKeys.Count; 
				ArrayList associatedNodes = new ArrayList( capacity );
				
				// Nodes found directly through the association lookup are measured as well as the
				// collections above.
				treeControl.GetAssociatedNodes(ref associatedNodes, null,
					this.columnSet);

				// determine the width for each
				if (associatedNodes != null)
				{
					for (int i = 0; i < associatedNodes.Count; i++) 
					{
						UltraTreeNode node = associatedNodes[i] 
							as UltraTreeNode;

						// determine the width using the maximum width out
						// of all nodes
						int cellWidth = GetCellWidth(treeControl, node,
							column, hasExpansionIndicator);

						maxWidth = Math.Max(maxWidth, cellWidth);
					}
				}
			}

			// determine whether the headers are to be counted towards the maximum
			NodeLayoutLabelPosition labelPosition = column.SettingsResolved.LabelPosition;
			Size defaultHeaderSize = column.Metrics.HeaderMetrics.DefaultHeaderSize;
			int defaultHeaderWidth = defaultHeaderSize.Width;

			// With a separate header area and a visible label, both the content width and the
			// header width become the larger of the two, so the header and cell stay equally wide.
			if (separateHeadersArea && labelPosition != NodeLayoutLabelPosition.None)
				maxWidth = Math.Max(maxWidth, defaultHeaderWidth);

			// determine the label width
			bool labelDetermindWidth	= column.SettingsResolved.LabelDeterminesWidth;
			if (separateHeadersArea
				&& labelPosition != NodeLayoutLabelPosition.None)
			{
				defaultHeaderWidth = Math.Max(maxWidth, defaultHeaderWidth);
			}
		
			// The before event is raised only when the element is a header or cell. Only its
			// Cancel flag is read here, so the proposed size is applied as computed.
			LayoutItemType? layoutItemType = (element is UltraTreeNodeColumnHeaderUIElement)
				 ? LayoutItemType.Header : ((element is UltraTreeNodeCellUIElement) 
				 ? LayoutItemType.Cell : null);

			Size oldLabelSize = column.LayoutInfo.PreferredLabelSize;
			Size oldCellSize = column.LayoutInfo.PreferredCellSize;
			Size oldItemSize = Size.Empty, newItemSize = Size.Empty;
			if (layoutItemType != null)
			{
				oldItemSize = ((LayoutItemType)layoutItemType == LayoutItemType.Header)
					? oldLabelSize : oldCellSize;

				newItemSize = ((LayoutItemType)layoutItemType == LayoutItemType.Cell)
					? new Size(maxWidth, oldCellSize.Height)
					: new Size(defaultHeaderWidth, oldLabelSize.Height);

				BeforeNodeLayoutItemResizeEventArgs bnlrEvent = new BeforeNodeLayoutItemResizeEventArgs(
					null,
					column,
					oldItemSize, 
					newItemSize,
					true);


				treeControl.FireEvent(TreeEventIds.BeforeNodeLayoutItemResize, bnlrEvent);

				if (bnlrEvent.Cancel)
					return ;
			}

			// For Left and Right labels, and for None, the cell gets the content width and any
			// label gets the header width. For Top, Bottom and LabelOnly, the label gets the
			// header width, and the cell follows either the label or the content.
			switch (labelPosition)
			{
				case NodeLayoutLabelPosition.None:
				case NodeLayoutLabelPosition.Left:
				case NodeLayoutLabelPosition.Right:
					if (labelPosition != NodeLayoutLabelPosition.None)
					{
						column.LayoutInfo.SetPreferredLabelSizeHelper(
							new System.Drawing.Size(defaultHeaderWidth, column.LayoutInfo.PreferredLabelSize.Height)
							, true);
					}
					column.LayoutInfo.SetPreferredCellSizeHelper(
						new Size(maxWidth, column.LayoutInfo.PreferredCellSize.Height), true);
					
					break;
				case NodeLayoutLabelPosition.Top:
				case NodeLayoutLabelPosition.Bottom:
				case NodeLayoutLabelPosition.LabelOnly:
					column.LayoutInfo.SetPreferredLabelSizeHelper(
						new Size(defaultHeaderWidth, column.LayoutInfo.PreferredLabelSize.Height), true);
					
					if (labelDetermindWidth)
					{
						column.LayoutInfo.SetPreferredCellSizeHelper(
							new Size(defaultHeaderWidth, column.LayoutInfo.PreferredCellSize.Height), true);
					}
					else
					{
						// Don't size the cell when only the label is displayed since
						// the cell is not rendered in that case.
						// 
						if (labelPosition != NodeLayoutLabelPosition.LabelOnly)
						{
							column.LayoutInfo.SetPreferredCellSizeHelper(
								new Size(maxWidth, column.LayoutInfo.PreferredCellSize.Height), true);
						}
					}
					break;
			}

			if (layoutItemType != null)
			{
				newItemSize = ((LayoutItemType)layoutItemType == LayoutItemType.Cell)
					? column.LayoutInfo.PreferredCellSize
					: column.LayoutInfo.PreferredLabelSize;

				// The after event fires only when the width of the item that was acted on actually
				// changed.
				if (newItemSize.Width != oldItemSize.Width)
				{
					// Notify that the resize has completed
					AfterNodeLayoutItemResizeEventArgs nlrEvent = 
						new AfterNodeLayoutItemResizeEventArgs(null, column, true);
					treeControl.FireEvent(TreeEventIds.AfterNodeLayoutItemResize, nlrEvent);
				}
			}
		}

		/// <summary>
		/// Returns 0 when the node's display column set does not contain the column. Otherwise it
		/// asks the resolved editor for the content size, using the data column's editor owner and
		/// the cell (or the node when there is no cell). Cell border widths are then added.
		/// </summary>
		private int GetCellWidth(UltraTree treeControl, UltraTreeNode node
			, UltraTreeNodeColumn column
			, bool hasExpansionIndicator
		)
		{
			if (!node.DisplayColumnSetResolved.Columns.Contains(column))
				return 0;

			UltraTreeNodeCell cell = node.HasCells && node.Cells.HasCell(column)
				? node.Cells[column] : null ;

			EmbeddableEditorBase editor = column.SettingsResolved.GetEditor(cell);
			object owner = cell != null ? cell : node;

			UltraTreeNodeColumn dataColumn = node.GetDataColumnFromDisplayColumn(column);

			Size szCell = editor.GetSize(dataColumn.EditorOwner, owner, false, true, false);

			int cellWidth = szCell.Width;

			// add width for the borders
			UIElementBorderStyle borderStyle = column.SettingsResolved.BorderStyleCell;
			UIElementBorderWidths borderWidth = DrawUtility.
				CalculateBorderWidths(borderStyle);
			cellWidth += borderWidth.Left + borderWidth.Right;

			// add in the indent
			if (hasExpansionIndicator)
                cellWidth += (node.Level+1) * treeControl.IndentResolved;

			return cellWidth;
		}
		#endregion ... GetColumnAutoFitWidth & PerformAutoResize Methods

		#region LayoutSizeCalculator Class

		/// <summary>
		/// A layout container that reports a fixed rectangle as its bounds and ignores item
		/// positioning. A layout run against it yields sizes without placing anything.
		/// </summary>
		private class LayoutSizeCalculator : ILayoutContainer
		{
			Rectangle containerRect = Rectangle.Empty;

			internal LayoutSizeCalculator(Rectangle containerRect)
			{
				this.containerRect = containerRect;
			}

			void ILayoutContainer.PositionItem(ILayoutItem item, Rectangle rect, object containerContext)
			{
			}

			Rectangle ILayoutContainer.GetBounds(object containerContext)
			{
				return this.containerRect;
			}
		}

		#endregion LayoutSizeCalculator Class

		#region LayoutPositionCalculator Class

		/// <summary>
		/// Lays one node out through the column set's node layout manager and records each column's
		/// cell and label rectangle. The results are cached until the control's MetricsVersion
		/// changes.
		/// </summary>
		internal class LayoutPositionCalculator : ILayoutContainer
		{
			#region Private Members

			private UltraTreeNode node = null;
			/// <summary>
			/// Keyed by column. Each table is created on first read of its property, and positions
			/// are recorded only into tables that already exist.
			/// </summary>
			private Hashtable cellPositions = null;
			private Hashtable labelPositions = null;
			private Rectangle containerRect = Rectangle.Empty;

			private int versionNumber;

			#endregion Private Members

			#region Constructor

			/// <summary>
			/// The bounds start at the origin and exclude the node's indentation. Example: a node
			/// 300 wide with an indentation of 40 gives a 260-wide rectangle.
			/// </summary>
			internal LayoutPositionCalculator(UltraTreeNode node)
			{
				if (node == null)
					throw new ArgumentNullException();

				this.node = node;

				Size size = node.Size;
				size.Width -= node.Indentation;
				this.containerRect = new Rectangle(Point.Empty, size);
			}

			#endregion Constructor

			#region Internal Properties

			/// <summary>
			/// Called for each item during a layout pass. When the column set can merge adjacent
			/// borders for that style, the rectangle is first trimmed for shared borders.
			/// Hashtable.Add throws on a duplicate key, which is why the properties clear both
			/// tables before each pass.
			/// </summary>
			void ILayoutContainer.PositionItem(ILayoutItem item, Rectangle rect, object containerContext)
			{
				// Use the column versus the layout item 
				// to position the values into the output hashtables
				//

				if (item is CellLayoutItem && this.cellPositions != null)
				{
					LayoutItemBase layoutItem = item as LayoutItemBase;
					UltraTreeNodeColumn column = layoutItem.OwningColumn;
					
					if (column.ColumnSet != null && column.ColumnSet.CanMergeAdjacentBorders(column.SettingsResolved.BorderStyleCell))
						NodeLayoutContainer.AdjustRectForBorderSides(ref rect, item, this.containerRect);

					this.cellPositions.Add(column, rect);
				}

				if (item is HeaderLayoutItem && this.labelPositions != null)
				{
					LayoutItemBase layoutItem = item as LayoutItemBase;
					UltraTreeNodeColumn column = layoutItem.OwningColumn;
					
					if (column.ColumnSet != null && column.ColumnSet.CanMergeAdjacentBorders(column.SettingsResolved.BorderStyleColumnHeader))
						NodeLayoutContainer.AdjustRectForBorderSides(ref rect, item, this.containerRect);

					this.labelPositions.Add(column, rect);
				}
			}

			Rectangle ILayoutContainer.GetBounds(object containerContext)
			{
				return this.containerRect;
			}
			
			internal Hashtable CellPositions
			{
				get 
				{ 
					// Asking for either table lays out the node once and fills both, as long as
					// the other table already exists; a table first created after that pass is
					// laid out on its first read.
					UltraTreeColumnSet columnSet = node.DisplayColumnSetResolved;
					if (columnSet != null)
					{
						VisibleColumnsCollection cols = columnSet.VisibleColumns;

						bool cellTableCreated = this.cellPositions == null;
						if (cellTableCreated)
							this.cellPositions = new Hashtable(cols.Count);

						UltraTree control = columnSet.Control;
						// there are new items that need to be layed out
						//
						int currentVersion = control != null 
							? control.MetricsVersion  : this.versionNumber;

						// A layout pass runs when the version moved or this table was just
						// created. When the control is null, currentVersion equals the stored
						// version, so no pass runs and the empty table is returned.
						if (this.versionNumber != currentVersion
							|| (cellTableCreated && control != null))
						{			
							this.versionNumber = control.MetricsVersion;

							this.cellPositions.Clear();
							if (this.labelPositions != null)
								this.labelPositions.Clear();
							columnSet.LayoutManager.NodeLayoutManager.LayoutContainer(this, null);
						}
					}

					return this.cellPositions; 
				}
			}

			/// <summary>
			/// Mirrors CellPositions, with the roles of the two tables swapped.
			/// </summary>
			internal Hashtable LabelPositions
			{
				get 
				{ 
					UltraTreeColumnSet columnSet = node.DisplayColumnSetResolved;
					if (columnSet != null)
					{
						VisibleColumnsCollection cols = columnSet.VisibleColumns;

						bool labelTableCreated = this.labelPositions == null;
						if (labelTableCreated)
							this.labelPositions = new Hashtable(cols.Count);
					
						UltraTree control = columnSet.Control;
						// there are new items that need to be layed out
						//
						int currentVersion = control != null 
							? control.MetricsVersion  : this.versionNumber;

						if (this.versionNumber != currentVersion
							|| (labelTableCreated && control != null))
						{	

							this.versionNumber = control.MetricsVersion;

							this.labelPositions.Clear();
							if (this.cellPositions != null)
								this.cellPositions.Clear();
							columnSet.LayoutManager.NodeLayoutManager.LayoutContainer(this, null);
						}
					}

					return this.labelPositions; 
				}
			}


			/// <summary>
			/// Returns Rectangle.Empty when the column has no recorded rectangle of that kind, for
			/// example a label that was not part of the node layout.
			/// </summary>
			internal Rectangle this[UltraTreeNodeColumn column, LayoutItemType layoutItemType]
			{
				get
				{
					switch (layoutItemType)
					{
						case LayoutItemType.Header:
						{
							Hashtable tmpLabelPositions = this.LabelPositions;

							if (tmpLabelPositions.ContainsKey(column))
								return (Rectangle)tmpLabelPositions[column];
						}	
							break;
						case LayoutItemType.Cell:
						{
							Hashtable tmpCellPositions = this.CellPositions; 

							if (tmpCellPositions.ContainsKey(column))
								return (Rectangle)tmpCellPositions[column];
						}	
							break;
					}

					return Rectangle.Empty;
				}
			}

			#endregion Internal Properties
		}

		#endregion LayoutPositionCalculator Class

		/// <summary>
		/// When the preferred node height was raised by one to make it even, this grows the item
		/// rectangle by one pixel. Header items are left alone when the column set's label position
		/// is Top or Bottom; every other item is grown.
		/// </summary>
		internal void AdjustRectForEvenHeight(ref Rectangle rect, ILayoutItem item)
		{
			if( !preferredNodeSizeAdjusted )
				return;

			ColumnSetSettingsResolved settings = columnSet.SettingsResolved;

			NodeLayoutLabelPosition labelPosition = settings.LabelPosition;
			bool isHeaderItem = (item is HeaderLayoutItem);
			bool adjustRect = false;

			switch( labelPosition )
			{
				case NodeLayoutLabelPosition.None:
				case NodeLayoutLabelPosition.Left:
				case NodeLayoutLabelPosition.Right:
				case NodeLayoutLabelPosition.LabelOnly:
					adjustRect = true;
					break;

				case NodeLayoutLabelPosition.Top:
				case NodeLayoutLabelPosition.Bottom:
					adjustRect = !isHeaderItem;
					break;
			}

			if( adjustRect )
				rect.Height++;
		}
	}

	#endregion ColumnSetLayoutManager Class

}
