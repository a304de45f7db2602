namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Summary description for RowCellAreaUIElementBase.
	/// </summary>
	public abstract class RowCellAreaUIElementBase : AdjustableUIElement
	{
        #region Private Vars

        private UltraGridRow  previousRow;
		private bool wasActiveRow;
		private bool wasSelectedRow;

		private UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

		internal UIElementBorderStyle   cellBorderStyle = UIElementBorderStyle.None;

		private bool inFirstCardAreaRow;
		private bool inLastCardAreaCol;
		private UIElementBorderStyle rowBorderStyle = UIElementBorderStyle.None;

		private int childElementArrayCapacity = 5;
		internal	bool cellElemsDirty;

		// Cache settings from the band when positioning child elements
		// so we don't have to query the band settings repeatedly.
		// 
		internal int	cellSpacingResolved;

		// Cache row so we don't have to keep looking it up
		// 
		private UltraGridRow row = null;

		internal bool usingFixedHeaders = false;

		// Whether the cell borders can be merged with the borders of
		// adjacent rows.
		internal bool mergeableCellBordersBetweenRows = false;
        #endregion Private Vars

        #region Constructor

        public RowCellAreaUIElementBase(UIElement parent)
            : base(parent, false, true) { }

        #endregion Constructor

        #region Beginning of Fasade Methods

        protected abstract CellUIElementBase CreateCellUIElement(UIElementsCollection oldElems);

        #endregion Beginning of Fasade Methods

        #region Row

        public Infragistics.Win.UltraWinGrid.UltraGridRow Row
		{
			get
			{
				if ( null != this.row )
					return row;

				// find the RowUIElement and get the row
				//
				RowUIElementBase rowElement = this.parentElement as RowUIElementBase;

				if ( null != rowElement )
					return rowElement.Row;

				return (UltraGridRow)Parent.GetContext( typeof(UltraGridRow));
			}
		}
		#endregion //Row

		protected override bool ClipChildren
		{
			get
			{
				if (this.usingFixedHeaders)
					return true;

				return base.ClipChildren;
			}
		}

		#region OnClick

		protected internal override void OnClick()
		{
			UltraGrid grid = this.Row.Layout.Grid as UltraGrid;

			// Don't activate the row when the grid doesn't have the focus
			//
			if ( null != grid && ! grid.HasFocus )
				return;

			this.Row.Band.Layout.Grid.ActiveRow = this.Row;
		}
		#endregion // OnClick

		#region PositionLayoutElements

        private void PositionLayoutElements(bool dirtyCellElems)
        {
            UltraGridRow row = this.Row;
            UltraGridBand band = row.BandInternal;

            // The old children are detached here and reused or disposed at the end; anything not
            // reclaimed from oldElements is disposed after layout.
            UIElementsCollection oldElements = this.ChildElements;
            childElementsCollection = null;

            // Adjust the rect for the auto preview if there is one.
            //
            System.Drawing.Rectangle rect = this.Rect;

            RowAutoPreviewUIElement previewElement = null;

            int previewHeight = row.AutoPreviewEnabled ? row.AutoPreviewHeight : 0;

            // No need to even do this if the height of the preview area is 0.
            //
            if (previewHeight > 0)
            {
                DataAreaUIElement dataArea = (DataAreaUIElement)this.Parent.GetAncestor(typeof(DataAreaUIElement));
				if ( dataArea == null || dataArea.RowLayoutDesignerElement == false )
				{
					// Calculate the rect for the preview area and then
					// adjust the rect of this element.
					//
					System.Drawing.Rectangle previewRect = new System.Drawing.Rectangle( rect.X, rect.Bottom - previewHeight, rect.Width, 
						previewHeight );

                    rect.Height -= previewHeight;


                    // When borders merge, the cell area grows one pixel so its bottom border
                    // overlaps the preview area's top border instead of doubling it.
                    if (band.Layout.CanMergeAdjacentBorders(this.BorderStyle))
                        rect.Height += 1;

                    // Extract the preview UI element if it already exists.
                    //
                    previewElement = (RowAutoPreviewUIElement)UIElement.ExtractExistingElement(oldElements, 
                        typeof(RowAutoPreviewUIElement), true);

                    if (null == previewElement)
                        previewElement = new RowAutoPreviewUIElement(this, previewRect);

                    previewElement.Rect = previewRect;
				}
            }


            int rowSelectorExtent = band.RowSelectorExtent;

            if (rowSelectorExtent > 0)
            {
                // With mergeable borders the cells overlap the row selector by one pixel, so one
                // less pixel is reclaimed from the selector.
                if (band.Layout.CanMergeAdjacentBorders(this.borderStyle ))
                    rowSelectorExtent -= 1;

                // The rect is widened leftward over the row selector because the row-layout
                // manager positions cells relative to a rect that includes the selector area.
                rect.X -= rowSelectorExtent;
                rect.Width += rowSelectorExtent;
            }

            // Adjust the rect if this is an empty row.
            //
            if (row.IsEmptyRow)
            {
                UltraGridEmptyRow emptyRow = (UltraGridEmptyRow)row;
                int followingRowStartsAt = emptyRow.BeginCellsAt;
				EmptyRowStyle emptyRowStyle = emptyRow.EmptyRowSettings.Style;

				switch ( emptyRowStyle )
				{
					case EmptyRowStyle.ExtendFirstCell:
					case EmptyRowStyle.PrefixWithEmptyCell:
					{
						// For these styles the cells begin after the pre-row area, the selector
						// and the group-by indent, for example 10 + 20 + 15 = 45 pixels.
						followingRowStartsAt = band.PreRowAreaExtent + rowSelectorExtent 
							+ emptyRow.GroupByRowsHierarchyIndent;
						break;
					}			
					case EmptyRowStyle.ExtendRowSelector:
					{
						break;
					}            
					case EmptyRowStyle.HideRowSelector:
					{
						// HideRowSelector starts the cells where the selector would have ended, so
						// the selector space stays blank.
						followingRowStartsAt = rowSelectorExtent;
						break;
					}								
				}

                // Adjust for empty rows.
                //
                rect.X += followingRowStartsAt;
                rect.Width -= followingRowStartsAt;
            }

            if ( this.usingFixedHeaders )
            {
                ColScrollRegion temp = (ColScrollRegion)this.GetContext( typeof(ColScrollRegion), true );

                if ( temp != null )
                {
                    // With fixed headers the rect is shifted left by the origin delta so the
                    // layout is computed in unscrolled coordinates; clipping (see ClipChildren)
                    // hides what falls outside.
                    int originDelta = this.Row.Band.GetFixedHeaders_OriginDelta( temp );

                    rect.X -= originDelta;
                    rect.Width += originDelta;
                }
            }

				Layout.LayoutManagerBase layoutManager = row.LayoutManager;

				LayoutContainerCellArea ca = band.GetCachedLayoutContainerCellArea();
				// Cell elements may be reused only when the same row is positioned again; a
				// different row forces fresh cell initialization.
				ca.Initialize( band, rect, this, oldElements, ( null != this.previousRow ) && previousRow == row, dirtyCellElems);

				layoutManager.LayoutContainer(ca, null);

                // The preview element is added after the layout manager has filled ChildElements
                // so the cells come first in the collection.
                if( null != previewElement )
                    this.ChildElements.Add( previewElement );

                RowPromptUIElement.AddRowPromptElementHelper(row, this, oldElements, null);

                // Disposal comes last so every element reused above has already been pulled out of
                // oldElements.
                if( null != oldElements )
                            oldElements.DisposeElements();
		}
		#endregion // PositionLayoutElements

		#region AddFixedCellSeparatorUIElement

		private void AddFixedCellSeparatorUIElement( UIElementsCollection oldElems, int fixedHeadersAreaRight )
		{
			AddFixedCellSeparatorUIElement( this, this.Row.Band, oldElems, fixedHeadersAreaRight );
		}

		internal static void AddFixedCellSeparatorUIElement( UIElement parent, 
															 UltraGridBand band, 
															 UIElementsCollection oldElems, 
															 int fixedHeadersAreaRight )
		{
			FixedCellSeparatorUIElement element = (FixedCellSeparatorUIElement)UIElement.ExtractExistingElement( oldElems, typeof( FixedCellSeparatorUIElement ), true );
			
			if ( null == element )
				element = new FixedCellSeparatorUIElement( parent );

			element.Initialize( band );

			System.Drawing.Rectangle parentRect = parent.Rect;

			// The separator is one pixel wide and sits on the last pixel of the fixed area,
			// spanning the parent's full height.
			element.Rect = new System.Drawing.Rectangle( fixedHeadersAreaRight - 1, 
													parentRect.Y,
													1,
													parentRect.Height );

			parent.ChildElements.Add( element );
		}
		#endregion // AddFixedCellSeparatorUIElement

		#region ChildElementArrayCapacity

		protected override int ChildElementArrayCapacity
		{
			get { return this.childElementArrayCapacity; }
		}
		#endregion // ChildElementArrayCapacity

		#region InitCachedInfo

		internal void InitCachedInfo( ) 
		{
			// The cache is cleared first so the Row getter looks the row up again instead of
			// returning the stale cached one.
			this.row = null;
			// find the RowUIElement and get the row
			//
			UltraGridRow row = this.Row;

			this.row = row;

			if ( null == row )
				return;

			UltraGridBand band = row.BandInternal;

			this.rowBorderStyle = row.BorderStyleResolved;
			// When using card view, return the border style to None so we don't draw borders 
			// for the row area.
			//
			this.borderStyle = row.IsCard == false ? this.rowBorderStyle : UIElementBorderStyle.None;
			this.cellBorderStyle = row.BorderStyleCellResolved;

			this.cellSpacingResolved = band.CellSpacingResolved;

			this.usingFixedHeaders = band.UseFixedHeaders;
		}
		#endregion // InitCachedInfo

		#region PositionChildElements

		protected override void PositionChildElements()
		{
			this.InitCachedInfo( );

            UltraGridRow row = this.Row;


            if (row == null || row.BandInternal == null)
                return;

            UltraGridBand band = row.BandInternal;
            UltraGridLayout layout = band.Layout;

            // The dirty flag is consumed here so a later pass does not rebuild cells again unless
            // it is set once more.
            bool dirtyCellElems = this.cellElemsDirty;
            this.cellElemsDirty = false;


            // If we are in row-layout mode, position the child elements
            // entirely differently, using a layout manager.
            //
            if (band.UseRowLayoutResolved)
            {
                bool isActive = row.IsActiveRowInternal;
                bool isSelectedRow = row.Selected;

                // In row-layout mode cells are re-laid out when marked dirty, when the row
                // changed, or when its active or selected state changed since the last pass.
                if (!row.IsCard)
                    this.PositionLayoutElements(dirtyCellElems || previousRow != row || 
                        this.wasActiveRow != isActive || 
                        this.wasSelectedRow != isSelectedRow);
                else
                    this.PositionChildElementsForCard();

                // These are stored after positioning so the next pass compares against the state
                // that was actually laid out.
                this.previousRow      = row;
                this.wasActiveRow     = isActive;
                this.wasSelectedRow   = isSelectedRow;

                return;
            }

			// If this is a card row, position the child element differently.
			//
			if (row.IsCard)
			{
				this.PositionChildElementsForCard();
				
				return;
			}

			// Use the column scroll region we are in to calculate
			// the new collection of cell elements.
			ColScrollRegion colScrollRegion = ((RowColRegionIntersectionUIElement)this.GetAncestor(typeof(RowColRegionIntersectionUIElement))).ColScrollRegion;

			if ( null == colScrollRegion )
				return;

			// keep a reference to the current collection
			// 
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			// Set the next capacity based on the number of elements in the
			// previous collection, leaving room for a few additional cells.
			// 
			this.childElementArrayCapacity = 5 + oldElements.Count;

			// Also limit the max preallocated size to 100
			if ( childElementArrayCapacity > 100 )
				childElementArrayCapacity  = 100;

			System.Drawing.Rectangle cellRect = System.Drawing.Rectangle.Empty;

			bool visibleCellFound = false;

			int rowSelectorExtent = band.RowSelectorExtent;

			// sameRow must be read before previousRow is overwritten on the next line.
			bool sameRow = row == previousRow;

			this.previousRow = row;

			// only need to compare the selected row if not already dirty
			bool isActiveRow = row.IsActiveRowInternal;
			bool activeRowStatusChanged = this.wasActiveRow != isActiveRow || dirtyCellElems;

			// Only check the selection state when a selected row appearance is used.
			if (!activeRowStatusChanged)
			{

				// Selection changes only matter when a selected-row appearance is set on the band
				// or layout; otherwise a reselect does not force cell recalculation.
				if (band.HasOverride && band.Override.HasSelectedRowAppearance ||
					(null != layout &&
					layout.HasOverride &&
					layout.Override.HasSelectedRowAppearance) )
				{
					activeRowStatusChanged = (wasSelectedRow != row.Selected);
				}
			}

			this.wasActiveRow = isActiveRow;
			this.wasSelectedRow = row.Selected;

			System.Drawing.Rectangle clipRect = this.ClipRect;

			// Adjacent cell borders overlap only when there is no cell spacing and the cell border
			// style supports merging.
			bool mergeCellBorders = (0 == cellSpacingResolved) &&
				layout.CanMergeAdjacentBorders(this.cellBorderStyle );

			// Cell borders can only be merged between rows if the row
			// itself has no borders.
			//
			this.mergeableCellBordersBetweenRows = this.borderStyle == UIElementBorderStyle.None
				&& this.cellSpacingResolved < 1  &&		
				layout.CanMergeAdjacentBorders( this.cellBorderStyle );

			// cellAreaFloor is the right edge of the left-fixed cells laid out so far; scrolling
			// cells left of it are hidden or clipped.
			int cellAreaFloor = 0;
			CellUIElementBase cellRectBearer = null;
			bool fixedSeparatorAdded = false;
			System.Drawing.Rectangle thisRect = this.Rect;

            System.Collections.Generic.List<CellUIElementBase > visibleFixedCellUIElements = new System.Collections.Generic.List<CellUIElementBase>();

			VisibleHeadersCollection visibleHeaders = colScrollRegion.VisibleHeaders;
			int		visibleHeadersCount = visibleHeaders.Count;

			for (int vhIndex = 0; vhIndex < visibleHeadersCount; ++vhIndex)
			{
				VisibleHeader vHeader = visibleHeaders[vhIndex];

				HeaderBase header = vHeader.Header;

				if ( null == header )
					continue;

				// Visible headers of other bands are skipped until this band's first header; after
				// that, the first foreign header ends the run.
				if ( header.Band != band )
				{
					if ( false == visibleCellFound )
						continue;
					else
						break;
				}

				visibleCellFound = true;

				bool rtlColumns = this.RightToLeftResolved;

				UltraGridBase grid = layout.Grid;

				bool useFlatMode = null != grid  && grid.UseFlatModeResolved;
				
				cellRect.Y = thisRect.Top;
				cellRect.Height = thisRect.Height;
				cellRect.X = header.GetOnScreenOrigin( colScrollRegion, false );

				// The header extent includes the row selector for the first header, so it is
				// removed to get the cell width.
				cellRect.Width = header.Extent - header.RowSelectorExtent;

				// In right-to-left layouts on an UltraGrid without flat mode, cells get one extra
				// pixel of width.
				if ( rtlColumns && grid is UltraGrid && ! useFlatMode )
					cellRect.Width += 1;

				// If this is the last visible header, extend the width
				// to the right edge of the cell area.
				//
				if ( header.LastItem && 
					layout.AutoFitExtendLastColumn && 
					cellRect.Right < thisRect.Right ) 	
					cellRect.Width += thisRect.Right - cellRect.Right;

				// Leave room for the auto-preview area
				//
				if ( row.AutoPreviewEnabled )
					cellRect.Height -= row.AutoPreviewHeight;

				if ( header.IsGroup )
				{
					System.Collections.Generic.IEnumerable<UltraGridColumn> columnsInGroup = header.Group.ColumnsResolved;

					// If there are no columns in the group that are not hidden
					// then just skip the group
					//
					if ( null == columnsInGroup )
						continue;

					using ( System.Collections.Generic.IEnumerator<UltraGridColumn> enumerator = columnsInGroup.GetEnumerator() )
					{
					while ( enumerator.MoveNext() )
					{
						UltraGridColumn column = enumerator.Current;

						if ( null == column )
							continue;

						if ( ! column.HiddenResolved && 
							 ! LayoutContainerHelper.IsCellHidden( row, column ) )
						{
							System.Drawing.Rectangle tempRect = cellRect;
							// column.RelativeOrigin is the column's offset inside the group, so
							// the cell starts that far into the group rect.
							tempRect.X        += column.RelativeOrigin;
							tempRect.Width    -= column.RelativeOrigin;

							// Account for the row selector as well.
							// 
							if( true == vHeader.Header.FirstItem &&
								! column.FirstItem )
								tempRect.X -= rowSelectorExtent;

							// The last column in a level stretches to the group's right edge so
							// rounding never leaves a gap.
							if ( column.LastItemInLevel )
								tempRect.Width = cellRect.Right - tempRect.Left;
							else
								tempRect.Width = column.GetActualWidth();

							if( mergeCellBorders)
							{
								// Only shift the left edges if the header is not first
								// in the group or the column is not first in the level.
								if ( ! vHeader.Header.FirstItem || 
									! column.FirstItemInLevel )
								{
									tempRect.X -= 1;
									tempRect.Width += 1;
								}
							}

							bool fixedColumn = false; 
							
							// Skip non-fixed columns left of the fixed area.
							if (this.usingFixedHeaders)
							{
								fixedColumn = band.IsHeaderFixed( colScrollRegion, 
									column.Header );

								// A scrolling cell that ends at or left of the fixed area's right
								// edge is fully covered and gets no element.
								if ( ! fixedColumn && tempRect.Right <= cellAreaFloor  )
									continue;
							}

							UIElement  element = this.AddElementHelper(oldElements, typeof(CellUIElementBase), tempRect, clipRect,
                                row, column, ref sameRow, activeRowStatusChanged, false);

							cellRectBearer = element as CellUIElementBase; 

							if ( this.usingFixedHeaders && cellRectBearer != null)
							{
								// Add a separator so that the area between the fixed columns and the normal
								// area looks right
								//
								if ( ! fixedColumn && ! fixedSeparatorAdded )
								{
									// The separator goes in before the first non-fixed cell, at
									// the floor reached by the fixed cells placed so far.
									this.AddFixedCellSeparatorUIElement( oldElements, cellAreaFloor );
									fixedSeparatorAdded = true;
								}

								// Despite the list's name, it gathers the non-fixed cells so they
								// can be trimmed later against right-fixed headers.
								if ( !fixedColumn )
									visibleFixedCellUIElements.Add(cellRectBearer);

								System.Drawing.Rectangle clipRectSelf = System.Drawing.Rectangle.Empty;

								tempRect = element.Rect;

								// Clip the cell to the remaining cell area or eliminate the cell
								// if it is totally hidden by the fixed area.
								//
								if ( tempRect.Left < cellAreaFloor && ! fixedColumn )
								{
									// A scrolling cell partly under the fixed area is clipped to
									// start at the floor; if nothing is left it is removed.
									clipRectSelf = tempRect;
									clipRectSelf.Width = clipRectSelf.Right - cellAreaFloor;
									clipRectSelf.X = cellAreaFloor;

									if ( clipRectSelf.Width <= 0 )
									{
										this.ChildElements.Remove( cellRectBearer );
										continue;
									}
								}

								// Only left-fixed cells raise the floor; right-fixed cells sit on
								// the other side and must not hide scrolling cells.
								if (fixedColumn && !header.FixOnRightResolved)
									cellAreaFloor = System.Math.Max(cellAreaFloor, cellRectBearer.Rect.Right);

								// An empty clip region is passed for cells that need no clipping,
								// clearing any clip left from earlier reuse.
								cellRectBearer.InternalSetClipSelfRegion( clipRectSelf );
							}
						}	
					}
					}

					continue;
				}
				
				UltraGridColumn column2 = header.Column;

				if ( ! LayoutContainerHelper.IsCellHidden( row, column2 ) )
				{
					if( mergeCellBorders)
					{
						// Move the cell's rect by one pixel to allow the borders
						// of adjacent cells to be overlapped
						//
						if (rtlColumns == false)
						{
							// Left-to-right cells move one pixel left to overlap the previous
							// cell's border, except the first cell in an UltraGrid, which has
							// nothing to its left.
							if ( layout.Grid is UltraGrid == false || header.FirstItem == false )
							{
								cellRect.X -= 1;
								cellRect.Width += 1;
							}
						}
						else
						{
							// In right-to-left layouts the cell widens by one pixel to overlap its
							// neighbour; only flat mode also moves it left.
							if (useFlatMode)
								cellRect.X -= 1;

							cellRect.Width += 1;
						}
					}

					// Skip non-fixed columns left of the fixed area.
					bool  fixedHeader = false;

					if (this.usingFixedHeaders)
					{
						fixedHeader = band.IsHeaderFixed( colScrollRegion, 
							header);

						if ( ! fixedHeader && cellRect.Right <= cellAreaFloor  )
							continue;
					}

					UIElement cellArea = this.AddElementHelper(oldElements, typeof(CellUIElementBase), cellRect, clipRect,
						row, column2, ref sameRow, activeRowStatusChanged, false);

					cellRectBearer = cellArea as CellUIElementBase; 

					if ( this.usingFixedHeaders && cellRectBearer != null)
					{
						// Add a separator so that the area between the fixed columns and the normal
						// area looks right
						//
						if ( ! fixedHeader && ! fixedSeparatorAdded )
						{
							this.AddFixedCellSeparatorUIElement( oldElements, cellAreaFloor );
							fixedSeparatorAdded = true;
						}

						if ( ! fixedHeader )
							visibleFixedCellUIElements.Add(cellRectBearer );

						System.Drawing.Rectangle clipRectSelf = System.Drawing.Rectangle.Empty;

						// cellRect is reloaded from the element because AddElementHelper adjusts
						// the rect before placing it.
						cellRect = cellArea.Rect;

						// Clip the cell to the remaining cell area or eliminate the cell
						// if it is totally hidden by the fixed area.
						//
						if ( cellRect.Left < cellAreaFloor && ! fixedHeader )
						{
							clipRectSelf = cellRect;
							clipRectSelf.Width = clipRectSelf.Right - cellAreaFloor;
							clipRectSelf.X = cellAreaFloor;

							if ( clipRectSelf.Width <= 0 )
							{
								this.ChildElements.Remove( cellRectBearer );
								continue;
							}
						}

                        if ( fixedHeader && ! header.FixOnRightResolved )
                            cellAreaFloor = System.Math.Max(cellAreaFloor, cellRectBearer.Rect.Right);

						cellRectBearer.InternalSetClipSelfRegion( clipRectSelf );
					} 
				}
			}

			// The 'no-visible-cell' scenario. In this case, add a fixed-cell-separator on its own.
			// 
			if ( this.usingFixedHeaders &&
				 ! fixedSeparatorAdded && 
				 cellAreaFloor > 0 )
			 {
				 this.AddFixedCellSeparatorUIElement( oldElements, cellAreaFloor );
				 fixedSeparatorAdded = true;
			 }

			// Adjust the last cells in case they get cut off
			//
			if ( this.usingFixedHeaders )
			{
				// This asks for the right-fixed headers; scrolling cells must not reach past the
				// first of them.
				HeaderBase[] fixedHeaders = band.GetFixedHeaders( colScrollRegion, true );

				if ( null != fixedHeaders && 
					 fixedHeaders.Length > 0 )
				{
					int firstFixedHeaderOrigin = fixedHeaders[0].GetOnScreenOrigin( colScrollRegion, false );

					// Now add a cell separator
					this.AddFixedCellSeparatorUIElement( oldElements, firstFixedHeaderOrigin );

					for ( int i = 0; i < visibleFixedCellUIElements.Count; i++ )
					{
						cellRectBearer = visibleFixedCellUIElements[i];

						System.Drawing.Rectangle clipSelfRect = cellRectBearer.ClipSelfRect;

						if ( clipSelfRect.IsEmpty )
							clipSelfRect = cellRectBearer.ClipRect;

						// A cell that begins right of the first right-fixed header is fully hidden
						// and removed; one that crosses it is trimmed by the overlap.
						if ( clipSelfRect.Left > firstFixedHeaderOrigin )
						{
							this.ChildElements.Remove( cellRectBearer );
						}
						else
						{
							// For example, a clip rect ending at 520 with the fixed header at 500
							// loses 20 pixels of width.
							int rightFringe = clipSelfRect.Right - firstFixedHeaderOrigin;

							if ( rightFringe > 0 )
							{
								clipSelfRect.Width -= rightFringe;

								cellRectBearer.InternalSetClipSelfRegion( clipSelfRect );
							}
						}
					}
				}		
			}

			// if auto-preview is enabled, add the auto-preview element
			if ( row.AutoPreviewEnabled )
			{
				// Work directly with the underlying rect field.
				//
				System.Drawing.Rectangle elementRect = this.rectValue;
				int height = row.AutoPreviewHeight;

				if ( elementRect.Height > 0 && height > 0 )
				{
					// The preview starts one pixel above its height and is one pixel taller, so
					// its top border lines up with the cells above.
					int y = elementRect.Bottom - height - 1;
					elementRect.Height = height + 1; // + 1 is to draw extra pixel for border
					elementRect.Y = y;

					// With mergeable borders it moves up one more pixel so the borders overlap
					// instead of doubling.
					if ( band.Layout.CanMergeAdjacentBorders( this.BorderStyle ) )
					{
                        elementRect.Y -= 1;
                        elementRect.Height += 1;
					}

					AddElementHelper( oldElements,
						typeof(RowAutoPreviewUIElement), 
						elementRect,
						clipRect,
						row,
						null,
						ref sameRow,
						activeRowStatusChanged, false );
				}
			}

            // The row prompt is added after the cells and preview so it is last in the collection.
            RowPromptUIElement.AddRowPromptElementHelper(row, this, oldElements, null);

            if (null != oldElements)
                oldElements.DisposeElements();
        }
		#endregion // PositionChildElements

		#region AddElementHelper
        internal UIElement AddElementHelper(UIElementsCollection oldList, System.Type type, 
            System.Drawing.Rectangle rcElement, System.Drawing.Rectangle rcClip, 
            UltraGridRow row, UltraGridColumn column, 
            ref bool sameRow, bool activeRowStatusChanged, bool rowLayoutMode)
        {
            // Outside row-layout mode the row adjusts the cell rect first, and that adjusted rect
            // is what gets tested against the clip rect.
            if (!rowLayoutMode)
                row.AdjustCellUIElementRect(this, column, ref rcElement );

            // Elements wholly outside the clip rect are never created; row-layout mode always
            // creates them because its rects are final.
            if (rowLayoutMode || rcElement.IntersectsWith(rcClip))
            {
                UIElement  element = null;

                if ( typeof( CellUIElementBase ) == type )
                {
                    if ( column == null )
                        return	null;

                    if (!rowLayoutMode)
                    {
                        // Adjust for the row's borders, the cell level and the cell spacing.
                        column.AdjustForRowBorders(ref rcElement);

                        column.AdjustForCellLevel(ref rcElement, row);

                        column.AdjustForCellSpacing(ref rcElement);

                        if (this.mergeableCellBordersBetweenRows)
                        {
                            // Level-0 cells with no row spacing move up one pixel to share the
                            // border of the row above.
                            if ((column.LevelResolved == 0) &&
                                 (row.RowSpacingBeforeResolved < 1) &&
                                 (row.RowSpacingAfterResolved < 1))
                            {
                                rcElement.Y--;
                                rcElement.Height++;
                            }

                            // The first cell in a level overlaps the row selector's right border
                            // by one pixel when a selector exists and the cell is in the first
                            // group or in none.
                            if (column.FirstItemInLevel &&
                                column.Band.RowSelectorExtent > 0)
                            {
                                if (column.GroupResolved == null ||
                                    column.GroupResolved.FirstItem)
                                {
                                    rcElement.X--;
                                    rcElement.Width++;
                                }
                            }
                        }
                    }


					// Adjust the size of the element so its clip region doesn't cut off the 
					// left edge of the outside border of the fixed header.
					//
                    if (this.usingFixedHeaders)
					{
						System.Drawing.Rectangle rowExtent = this.Rect;

						// A cell starting one pixel inside the row is pulled back to the row's
						// edge so its clip region keeps the left border of the fixed header.
						if ( rowExtent.X + 1 == rcElement.X )
						{
							// In row-layout mode only do this when the item has no left inset.
							//
							if ( ! rowLayoutMode || RowLayoutColumnInfo.GetItemInsetsHelper( column ).Left == 0 )
							{
								rcElement.X--;
								rcElement.Width++;
							}
						}
					}

                    CellUIElementBase  cellUIElement = GetCellElement(		oldList, rcElement, 
                                                                            row, 
                                                                            column, 
                                                                            ref sameRow,
                                                                            activeRowStatusChanged);

                    element = cellUIElement;



                    // A cell whose resolved activation is Disabled gets a disabled element; any
                    // other activation leaves it enabled.
                    element.Enabled = ! ( Activation.Disabled == row.GetCellActivationResolved( column ) );
                } 
                else if ( typeof( RowAutoPreviewUIElement ) == type )
                {
                    if ( row == null )
                        return	null;

                    // Make sure the width and height are at least 1.
                    //
                    rcElement.Width  = System.Math.Max ( rcElement.Right,  rcElement.Left + 1 ) - rcElement.X;
                    rcElement.Height = System.Math.Max ( rcElement.Bottom, rcElement.Top  + 1 ) - rcElement.Y;

                    {
                        if(element == null)
                        {
                            element = new RowAutoPreviewUIElement(this, rcElement);
                        }
                        else
                        {
                            element.Rect = rcElement;
                        }
                    }

                }

                if ( null != element )
					ChildElements.Add( element );

                return element;
            }
            return	null;
        }
		#endregion // AddElementHelper

		#region GetCellElement

        private CellUIElementBase GetCellElement( UIElementsCollection oldList, 
												  System.Drawing.Rectangle rcElement, 
												  UltraGridRow row, 
												  UltraGridColumn column, 
												  ref bool sameRow,												  
												  bool activeRowStatusChanged )
		{

			CellUIElementBase cellUIElement = null;

            // Loop through the oldList and if we find a allocated matching
            // element then set our local varable to that object and null
            // the one in the array.
            //
            if ( sameRow )
            {
                // Count is read before the null check, so oldList is expected to be non-null here.
                int count = oldList.Count;

                if ( oldList == null || count < 1 )
                    sameRow = false;
                else
                {
					for ( int i = 0; i < count; i++ )
					{
						// found one so null it out in the array and set the return var to the object
						//
						CellUIElementBase element = oldList[i] as CellUIElementBase;

						if ( null == element ) 
							continue;

						if ( element.Column != column )
							continue;
						
						if ( element.Row != row )
						{
							sameRow = false;
							break;
						}

						cellUIElement = element;
						oldList[i] = null;
					
						break;
					}
				} 
			}
			
			// if we have an element adjust its rect and replace it in our list
			//
			if ( null != cellUIElement )
			{
				// Offset the existing element instead of recalculating it when
				// the active row status, the size and the cached child elements
				// are unchanged.
				//
				System.Drawing.Rectangle rc = cellUIElement.Rect;

				// When nothing affecting the content changed, the element is only moved, which
				// keeps its children; otherwise setting Rect makes it re-position them.
				if ( ! activeRowStatusChanged && 
					rc.Size == rcElement.Size &&
					cellUIElement.VerifiedCellChildElementsCacheVersion == column.CellChildElementsCacheVersion)
				{
					cellUIElement.Offset( rcElement.Left - rc.Left, 
										  rcElement.Top - rc.Top, true );
				}
				else
				{
					cellUIElement.Rect = rcElement;
				}
                    
				return cellUIElement;
			}
            
			// if we don't have a preallocated element see if one is embedded in the old list
			//
			CellUIElementBase embeddableParentElement = null != row.Layout.EmbeddableElementBeingEdited
				? row.Layout.EmbeddableElementBeingEdited.Parent as CellUIElementBase
				: null;
        
			if ( sameRow )
			{
				// On the same row any leftover cell element is taken, scanning from the end of the
				// list.
				for ( int i = oldList.Count - 1; i >= 0; i-- )
				{
					CellUIElementBase element = oldList[i] as CellUIElementBase;

					// found one so null it out in the array and set the return var to the object
					//
					if ( null != element )
					{
						if (element == embeddableParentElement)
						{
							UltraGridCell existingCell = row.GetCellIfAllocated(column);

							// Only reuse the element being edited if its cell
							// is actually in edit mode.
							//
							if (existingCell == null || existingCell.IsInEditMode == false)
								continue;
						}

						cellUIElement = element;
						oldList[i] = null;
						break;
					}
				}
			} 
			else
			{
				int oldElementPositionOfMatch = -1;

				for ( int i = 0; i < oldList.Count; i++ )
				{
					CellUIElementBase element = oldList[i] as CellUIElementBase;

					// found one so note the position
					//
					if ( null != element )
					{
						// The last cell element seen is remembered as a fallback when no element
						// matches the column.
						oldElementPositionOfMatch = i;

						// check if this element has the same column
						//
						if ( element.Column == column )
						{
							if (element == embeddableParentElement)
							{
								UltraGridCell existingCell = row.GetCellIfAllocated(column);

								// Only reuse the element being edited if its cell
								// is actually in edit mode.
								//
								if (existingCell == null || existingCell.IsInEditMode == false)
									continue;
							}

							cellUIElement = element;
							oldList[i] = null;
							break;
						}
					}
				}

				// if we didn't find an exact match see if can reuse the last element that was found.
				// 
				if ( null == cellUIElement && oldElementPositionOfMatch >= 0 )
				{
					cellUIElement = oldList[oldElementPositionOfMatch] as CellUIElementBase; 
					oldList[oldElementPositionOfMatch] = null;
				}
			}

			// A new element is created only when no old element could be reused.
			if ( null == cellUIElement )
				cellUIElement = this.CreateCellUIElement( null );

			// Reused elements are initialized again because they may belong to another column or
			// row.
			cellUIElement.InitializeCell( column, row );

			cellUIElement.Rect = rcElement;
			
			return cellUIElement;

		}


		#endregion GetCellElement

		#region PositionChildElementsForCard

		private void PositionChildElementsForCard() 
		{
			UltraGridRow	row = this.Row;
			UltraGridBand	band = row.Band;

			// Keep a handle to the current children so we can reuse them
			// 
			UIElementsCollection	elements = this.childElementsCollection;

			this.childElementsCollection = null;

            // If this is a row-layout band, use the row-layout
            // functionality to position the elements.
            //
            if (band.UseRowLayoutResolved)
            {

                // Get the cached ca object
                //
                LayoutContainerCardCellArea ca = band.GetCachedLayoutContainerCardCellArea();
                // Card row-layout uses the card cell-area container and the band's row-layout
                // manager instead of the row's layout manager.
                ca.Initialize(band, this.Rect, this, elements);

                band.RowLayoutManager.LayoutContainer(ca, null);

                RowPromptUIElement.AddRowPromptElementHelper(row, this, elements, null);

                if( null != elements )
                            elements.DisposeElements();

                return;
            }

            System.Drawing.Rectangle cellRect;

            bool  overlapTopCellBorder = band.CellSpacingResolved == 0 &&
                      band.Layout.CanMergeAdjacentBorders(this.cellBorderStyle);

            bool  overlapLeftRightCellBorder;

            if (!band.Layout.CanMergeAdjacentBorders(this.rowBorderStyle))
            {
                // With merged-label cards spaced apart horizontally, cell left and right borders
                // are not overlapped.
                if (row.Band.CardSpacingHorizontal != 0 &&
                    row.Band.CardSettings.StyleResolved == CardStyle.MergedLabels)
                    overlapLeftRightCellBorder = false;
                else
                    overlapLeftRightCellBorder = band.CellSpacingResolved == 0 &&
                        row.Layout.CanMergeAdjacentBorders(this.cellBorderStyle);
            }
            else
                overlapLeftRightCellBorder = band.CellSpacingResolved == 0 &&
                    row.Layout.CanMergeAdjacentBorders(this.rowBorderStyle);

            bool  overlapBottomCellBorder = band.CellSpacingResolved == 0 &&
                      row.Layout.CanMergeAdjacentBorders(this.rowBorderStyle);

            HeaderBase lastCardLabel = band.GetLastDisplayableCardLabel(this.Row);

            bool isFirst = true;
            int cardOrigin = 0;
            HeaderBase header = null;

			// Position the cells of the card one below the other
			//
			for ( int headerIndex = 0; headerIndex < band.OrderedHeaders.Count; headerIndex++ )
			{
				header = band.OrderedHeaders[headerIndex];

				if ( null == header || header.Hidden )
					continue;

				if ( header.IsGroup )
				{
					System.Collections.Generic.IEnumerable<UltraGridColumn> columnsInGroup = header.Group.ColumnsResolved;

					if ( null == columnsInGroup )
						continue;

					foreach ( UltraGridColumn groupColumn in columnsInGroup )
					{
						if ( ! groupColumn.Header.Hidden && groupColumn.ShouldCellValueBeDisplayedInCard( this.Row ) )
						{
							cellRect = this.RectInsideBorders;
							// Cards stack cells vertically: each one starts where the previous
							// ended, for example heights 20 and 25 give origins 0, 20, 45.
							cellRect.Y = this.Rect.Top + cardOrigin;
							cellRect.Height = groupColumn.CardCellHeight;

							cardOrigin += cellRect.Height;

							AddCardCellHelper(
								elements,
								cellRect,
								row,
								band,
								groupColumn,
								overlapTopCellBorder,
								overlapLeftRightCellBorder,
								overlapBottomCellBorder,
								isFirst,
								header.Equals( lastCardLabel ),
								false
								);

							isFirst = false;
						}
					}

					continue;
				}

				UltraGridColumn cardCell = header.Column;

				if ( cardCell.ShouldCellValueBeDisplayedInCard( this.Row ) )
				{
					cellRect = this.RectInsideBorders;
					cellRect.Y = this.Rect.Top + cardOrigin;
					cellRect.Height = cardCell.CardCellHeight;

					cardOrigin += cellRect.Height;

					// Create cards elements
					AddCardCellHelper(
						elements,
						cellRect, 
						row,
						band,
						cardCell,
						overlapTopCellBorder,
						overlapLeftRightCellBorder,
						overlapBottomCellBorder,
						isFirst,
						header.Equals( lastCardLabel ),
						false
						);

					isFirst = false;
				}
			}

			RowPromptUIElement.AddRowPromptElementHelper(row, this, elements, null);

			if ( null != elements )
				elements.DisposeElements();
		}

		internal void AddCardCellHelper( UIElementsCollection	oldElements,
										   System.Drawing.Rectangle	rcElement, 
										   UltraGridRow		row, 
                                           UltraGridBand    band,
                                           UltraGridColumn  column,
										   bool				overlapTopCellBorder,
										   bool				overlapLeftRightCellBorder,
										   bool				overlapBottomCellBorder,
										   bool				isFirstItem,
										   bool				isLastItem,
                                           bool             rowLayoutMode
										)
		{
			
            if (!rowLayoutMode)
                row.AdjustCellUIElementRect(this, column, ref rcElement);

			// Card cells that fall entirely outside this element's rect are not created.
			if ( rcElement.IntersectsWith ( this.rectValue ) )
			{
                if (!rowLayoutMode)
                {
                    column.AdjustForCellSpacing(ref rcElement);

                    AdjustElementRectForBorderOverlap(ref rcElement, row, band, overlapTopCellBorder, 
                        overlapLeftRightCellBorder, overlapBottomCellBorder, isFirstItem, isLastItem);
                }

				CellUIElementBase cellUIElement = this.CreateCellUIElement( oldElements );

                cellUIElement.InitializeCell( column, row);

				cellUIElement.Rect = rcElement;

				cellUIElement.Enabled = ! ( Activation.Disabled == row.GetCellActivationResolved( column ) );

				ChildElements.Add( cellUIElement );
			}
		}

        // Makes the rect of a card cell reflect the border overlap we will be using.
        //
        private void AdjustElementRectForBorderOverlap(ref System.Drawing.Rectangle rcElement, UltraGridRow row, UltraGridBand band, 
            bool overlapTopCellBorder,
            bool overlapLeftRightCellBorder,
            bool overlapBottomCellBorder,
            bool isFirstItem, 
            bool isLastItem)
        {
            bool rowCanMergeBorders = band.Layout.CanMergeAdjacentBorders(this.rowBorderStyle);

            bool cardAreaCanMergeBorders = band.Layout.CanMergeAdjacentBorders(band.BorderStyleCardAreaResolved);
            bool headerCanMergeBorders = band.Layout.CanMergeAdjacentBorders(band.BorderStyleHeaderResolved);

            bool headerVisible = band.CardSettings.ShowCaption;
            bool mergedLabelsStyle = band.CardSettings.StyleResolved == CardStyle.MergedLabels;
            bool isInFirstCardAreaRow = this.InFirstCardAreaRow;

            if ( overlapTopCellBorder)
            {
                // Every cell but the first moves up one pixel to share the border of the cell
                // above.
                if ( ! isFirstItem )
                {
                    rcElement.Y--;
                    rcElement.Height++;
                } 
                else if ( false == headerVisible )
                {
                    // The first cell overlaps upward only when some neighbouring border (row, card
                    // area, or band header) can merge with it.
                    if ( isInFirstCardAreaRow == false ||
                         rowCanMergeBorders ||
                         cardAreaCanMergeBorders ||
                         ( headerCanMergeBorders && band.HeaderVisible ) )
                    {
                        bool headerAbove = isInFirstCardAreaRow && band.HeaderVisible;

                        if ( ! ( headerAbove && headerCanMergeBorders ) ||
                             rowCanMergeBorders ||
                             cardAreaCanMergeBorders ||
                             band.CardSpacingVertical == 0 )
                        {
                            if ( headerVisible ||
                                 rowCanMergeBorders ||
                                 band.CardSpacingVertical == 0 )
                            {
                                rcElement.Y--;
                                rcElement.Height++;
                            }
                        }
                    }
                }
            }

            if ( overlapLeftRightCellBorder )
            {
                if ( mergedLabelsStyle ||
                     headerCanMergeBorders )
                {
                    rcElement.X--;
                    rcElement.Width++;
                }

                // The last card column widens only if the row or card-area border can merge and
                // cards touch horizontally.
                if ( this.InLastCardAreaCol )
                {
                    if ( rowCanMergeBorders ||
						 cardAreaCanMergeBorders && band.CardSpacingHorizontal == 0)
                    {
                        rcElement.Width++;
                    }               
                }
                else 
                {
                    if (rowCanMergeBorders)
                        rcElement.Width++;
					else if (false == mergedLabelsStyle && 
						     false == cardAreaCanMergeBorders &&
							 headerCanMergeBorders &&
							 band.CardSpacingHorizontal == 0)
					{
						rcElement.Width++;
					}
                }
            }

            // The last cell grows one pixel so its bottom border overlaps the card's bottom
            // border.
            if ( overlapBottomCellBorder && isLastItem )
                rcElement.Height++;
        }
		#endregion PositionChildElementsForCard

		#region InitAppearance
		protected override void InitAppearance( ref AppearanceData appearance, 
												ref AppearancePropFlags requestedProps)
		{
			// Let the row resolve the appearance for us
			//
			this.Row.ResolveAppearance( ref appearance,
										ref requestedProps, 
										false,
										this.IsRowHotTracking, false );
		}
		#endregion // InitAppearance

		#region BorderStyle
		public override UIElementBorderStyle BorderStyle 
		{
			get	{ return this.borderStyle; }
		}
		#endregion // BorderStyle

		#region DrawsFocusRect
		protected override bool DrawsFocusRect
		{
			get 
			{
				UltraGridRow row = this.Row;

				// check if we are the active row and there isn't an active cell
				//
				if ( ! row.IsActiveRowInternal || 
					null != row.Band.Layout.ActiveCell )
					return false;

				// check scrolregions to make sure we are the active one
				//
				RowScrollRegion sr = this.GetContext(typeof(RowScrollRegion)) as RowScrollRegion;
				ColScrollRegion sc = this.GetContext(typeof(ColScrollRegion)) as ColScrollRegion;

				return ( sr == row.Layout.Grid.ActiveRowScrollRegion ) && 
					( sc == row.Layout.Grid.ActiveColScrollRegion );
			}
		}
		#endregion // DrawsFocusRect

		#region BorderSides

		public override System.Windows.Forms.Border3DSide BorderSides
		{ 			
			get{ return System.Windows.Forms.Border3DSide.All; } 
		}
		#endregion // BorderSides

		#region DrawBackColor
		protected override void DrawBackColor(ref	UIElementDrawParams	drawParams)
		{
			// In a card view, don't draw the row's backcolor when it is not set
			// or transparent so the underlying backcolor can show through.
			//
			if ( this.Row.IsCard )
			{
                Alpha backColorAlpha = drawParams.AppearanceData.BackColorAlpha;

                // When printing, a Default alpha counts as Opaque so card backgrounds are printed.
                bool print = this.ControlElement != null && this.ControlElement.IsPrint;

                if ( print && backColorAlpha == Alpha.Default )
                    backColorAlpha = Alpha.Opaque;

                if ( backColorAlpha == Alpha.Default || backColorAlpha == Alpha.Transparent )
                    return;

                AppearancePropFlags flags = AppearancePropFlags.BackColorAlpha;
                AppearanceData data = new AppearanceData();

                // The alpha is resolved again from the row alone so a value set only on the row
                // decides whether the card background is drawn.
                this.Row.ResolveAppearance(ref data, ref flags, false, this.IsRowHotTracking, true);

                backColorAlpha = data.BackColorAlpha;

                if ( print && backColorAlpha == Alpha.Default )
                    backColorAlpha = Alpha.Opaque;

                if ( backColorAlpha == Alpha.Default || backColorAlpha == Alpha.Transparent )
                    return;
			}

			base.DrawBackColor(ref drawParams);
		}
		#endregion // DrawBackColor

        // Determines whether the row is hot tracked.
        // 
        internal bool IsRowHotTracking
        {
            get { return GridUtils.IsRowHotTracking(this); }
        }

        #region DrawImageBackground
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
			if ( this.Row.IsCard )
            {
                // skip when not set or transparent
                Alpha imageBackgroundAlpha = drawParams.AppearanceData.ImageBackgroundAlpha;
                if (imageBackgroundAlpha == Alpha.Default || imageBackgroundAlpha == Alpha.Transparent)
                    return;

                AppearancePropFlags flags = AppearancePropFlags.ImageBackgroundAlpha;
                AppearanceData data = new AppearanceData();

                this.Row.ResolveAppearance(ref data, ref flags, false, this.IsRowHotTracking, true);

                imageBackgroundAlpha = data.ImageBackgroundAlpha;

                if (imageBackgroundAlpha == Alpha.Default || imageBackgroundAlpha == Alpha.Transparent)
                    return;
            }

            base.DrawImageBackground(ref drawParams);
        }
		#endregion // DrawImageBackground

		#region DrawBorders

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			RowUIElementBase rowUIElement = this.Parent as RowUIElementBase;
			System.Drawing.Region oldGraphicsClip = null;
			System.Windows.Forms.Border3DSide additionalBordersToDraw = 0;

			if(null != rowUIElement && rowUIElement.hasMergedCells)
			{
				// The current clip is saved because the loop below excludes regions from it, and
				// it is restored after the borders are drawn.
				oldGraphicsClip = drawParams.Graphics.Clip;

				UIElementsCollection elementsCollection = this.ChildElements;										
				for(int i=0; i<elementsCollection.Count; i++)
				{
					UIElement element = elementsCollection[i];
					CellUIElement cellUIElement = element as CellUIElement;
					MergedCellUIElement mergedCellUIElement = null == cellUIElement ? null : cellUIElement.MergedCellElement;

					if(null != mergedCellUIElement)
					{
						AppearanceData appData = new AppearanceData();
						AppearancePropFlags blendedProps = AppearancePropFlags.AllRender;
						mergedCellUIElement.ResolveAppearance(ref appData, ref blendedProps);

                        // Only see-through merged cells need the row border held back around them;
                        // opaque ones cover it anyway.
                        if (!GridUtils.IsBackgroundOpaque(ref appData) &&
							!cellUIElement.IsInEditMode)
						{
							System.Drawing.Rectangle cellRect = this.Rect;
							System.Drawing.Rectangle stubRect = System.Drawing.Rectangle.Intersect(cellRect, mergedCellUIElement.Rect);

							// top left stub
							if(cellRect.X == stubRect.X)
							{
								stubRect.X++;
								stubRect.Width--;
							}

							// top right stub
							if(cellRect.Right == stubRect.Right)
								stubRect.Width--;

							System.Collections.Generic.List<CellUIElement> cellUIElements = mergedCellUIElement.CellElements;

							// bottom left stub
							if(stubRect.Y == cellRect.Y)
							{				
								CellUIElement prevCellUIElement = GridUtils.GetPrevItem<CellUIElement>(cellUIElements, cellUIElement);

								if(cellUIElement == GridUtils.GetFirstItem<CellUIElement>(cellUIElements) || 
									(null != prevCellUIElement && prevCellUIElement.IsInEditMode))
								{
									stubRect.Y++;
									stubRect.Height--;	
								}					
							}
						
							// bottom right stub
							if(stubRect.Bottom == cellRect.Bottom &&
								cellUIElement == GridUtils.GetLastItem<CellUIElement>(cellUIElements))
								stubRect.Height--;

							if(stubRect.Width > 0 && stubRect.Height > 0)
							{
								// Excluding the stub keeps the row border from drawing through the
								// merged cell's see-through background.
								drawParams.Graphics.ExcludeClip(stubRect);

								// Draw the right border afterwards if the stub reaches it
								if(stubRect.Right == cellRect.Right || 
									stubRect.Right == cellRect.Right - 1)
									additionalBordersToDraw |= System.Windows.Forms.Border3DSide.Right;
							}
								
						}
					}
				}
			}
			
			base.DrawBorders(ref drawParams);
			
			if(null != oldGraphicsClip)
			{
				drawParams.Graphics.Clip = oldGraphicsClip;
				// The saved Region belongs to this method and is disposed after being put back.
				oldGraphicsClip.Dispose();
			}
			
			if(0 != additionalBordersToDraw)
				drawParams.DrawBorders(this.BorderStyle, additionalBordersToDraw);
		}
		#endregion // DrawBorders

		#region Adjustable
		public override bool Adjustable
		{
			get 
			{ 
				// If the height is fixed on the row, return false
				//
				if ( this.Row.IsFixedHeight )
					return false;

				// If rows are resizable only via the row selectors
				// return false
				//
				if ( RowSizingArea.RowSelectorsOnly == this.Row.Band.RowSizingAreaResolved )
					return false;

				return true;
			}
		}

		#endregion // Adjustable

		#region GetAdjustableCursor

		public override System.Windows.Forms.Cursor GetAdjustableCursor( System.Drawing.Point point )
		{
			if ( this.SupportsUpDownAdjustments )
			{
				if ( this.SupportsAutoSizing )
				{
					System.Windows.Forms.Cursor autoSizeCursorTemp = this.Row.Band.Layout.RowAutoSizeCursor;

					if ( null != autoSizeCursorTemp )
						return autoSizeCursorTemp;
				}
				
					return System.Windows.Forms.Cursors.SizeNS;
			}
            
			return null;
		}

		#endregion // GetAdjustableCursor

		#region GetAdjustmentRange

		public override void GetAdjustmentRange( System.Drawing.Point point, out UIElementAdjustmentRangeParams range )
		{
			base.GetAdjustmentRange( point, out range );

			if ( this.SupportsUpDownAdjustments == false )
				return;

			UltraGridRow row = this.Row;
			UltraGridBand band = this.Row.Band;

			if ( null != row && null != band)
			{
				if ( band.IsRowSizingFixed )
					return;
				

				// Get the rect of the data area since we don't want to show the splitter
				// inside the horizontal scrollbar area
				//
				System.Drawing.Rectangle dataAreaRect = this.GetAncestor( typeof(DataAreaUIElement)).Rect;

				// Get the rect of the cell area since it is the farthest down (element-wise)
				// we can drag the row.
				//
				System.Drawing.Rectangle cellAreaRect = 
					this.GetAncestor( typeof(RowColRegionIntersectionUIElement)).Rect;

				// Use the minimum row height to determine the max
				// adjustment when the row is being made smaller
				//
				int minHeight = row.MinRowHeight;
 
				// Shrinking is limited by both the minimum height and the cell area; a 40-pixel
				// row with minimum 15 can move up at most 25.
				if ( this.Rect.Height > minHeight )
					range.maxDeltaUp = - System.Math.Min ( cellAreaRect.Bottom - this.Rect.Top, this.Rect.Height - minHeight );
				else
					range.maxDeltaUp = 0;

				int bottomLimit = 0;

				// Growing stops one pixel above the cell area's bottom, and the result is never
				// negative.
				range.maxDeltaDown = System.Math.Max ( bottomLimit, cellAreaRect.Bottom - this.Rect.Bottom - 1 ); 

				// The adjustment bar spans the width of the data area.
				//
				range.upDownAdjustmentBar.X = dataAreaRect.Left;
				range.upDownAdjustmentBar.Width = dataAreaRect.Width;
			}
		}
		

		#endregion // GetAdjustmentRange

		#region ApplyAdjustment

		public override void ApplyAdjustment( System.Drawing.Point delta )
		{
			UltraGridRow row = this.Row;

			// Only apply it if the row resized
			//
			if ( delta.Y != 0 )
			{
				// The new height comes from the row's base height plus the drag, for example 20 +
				// 8 = 28.
				int height = row.BaseHeight + delta.Y;

				// Exit edit mode when resizing a row so that the behavior
				// is predictable and consistent.
				row.Layout.ExitEditModeHelper(true, true);

				row.Band.ResizeRow ( row, height, true );

				// Scroll the row into view if we're dealing with a scrollable area
				//
				RowScrollRegion	sr = (RowScrollRegion)this.Parent.GetContext(typeof(RowScrollRegion),
					true );
				
				if (null != sr)
					sr.ScrollRowIntoView(row);
			}
		}
		#endregion // ApplyAdjustment

		#region InFirstCardAreaRow
		internal bool InFirstCardAreaRow 
		{ 
			get { return this.inFirstCardAreaRow; }
			set { this.inFirstCardAreaRow = value; }
		}

		#endregion // InFirstCardAreaRow

		#region InLastCardAreaCol
		internal bool InLastCardAreaCol
		{
			get { return this.inLastCardAreaCol; }
			set { this.inLastCardAreaCol = value; }
		}	
		#endregion // InLastCardAreaCol

		#region GetLayoutContainerSize

		internal System.Drawing.Size GetLayoutContainerSize()
		{
			// Handle the autopreview area here.
			//
			System.Drawing.Rectangle rect = this.Rect;

			UltraGridBand parentBand = this.Row == null ? null : this.Row.Band;

			if ( parentBand != null &&
				 parentBand.AutoPreviewEnabled )
			{
				RowAutoPreviewUIElement previewAreaElement = (RowAutoPreviewUIElement)this.GetDescendant(typeof(RowAutoPreviewUIElement));

				// Just check if it is there; no need to position it.
				//
				if ( previewAreaElement != null )
				{
					System.Drawing.Rectangle previewRect = previewAreaElement.Rect;

					// The container height stops at the preview's top, leaving the preview out of
					// the layout area.
					rect.Height = previewRect.Y - rect.Y;
				}
			}

			if ( this.usingFixedHeaders )
			{
				ColScrollRegion temp = (ColScrollRegion)this.GetContext( typeof(ColScrollRegion), true );

				if ( temp != null && parentBand != null )
				{
					int originDelta = parentBand.GetFixedHeaders_OriginDelta( temp );

					rect.X -= originDelta;
					rect.Width += originDelta;
				}
			}

			return rect.Size;
		}

		#endregion // GetLayoutContainerSize

		#region SupportsAutoSizing

		private bool SupportsAutoSizing
		{
			get 
			{ 
				if ( null != this.Row && this.Adjustable )
				{
					// Auto sizing applies for AutoFree and for Free row sizing.
					if ( RowSizing.Free != 
						 this.Row.Band.RowSizingResolved )
						return ( RowSizing.AutoFree == 
								 this.Row.Band.RowSizingResolved );

					return true;
				}

				return false;
			}
		}
		#endregion // SupportsAutoSizing

		#region OnDoubleClick

		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// A double-click on the resize area auto-sizes the row instead of running the normal
			// double-click handling.
			if ( adjustableArea && this.SupportsAutoSizing )
			{
				this.Row.PerformAutoSize();
				return;
			}
			
			base.OnDoubleClick (adjustableArea);
		}

		#endregion // OnDoubleClick

		#region OnMouseEnterLeave
		internal void OnMouseEnterLeave(bool enter)
		{
			OnMouseEnterLeaveHelper(this, enter);
		}

		internal static void OnMouseEnterLeaveHelper(UIElement elem, bool enter)
		{
			RowUIElementBase rowUIElement = elem == null 
				? null 
				: (RowUIElementBase)elem.GetAncestor(typeof(RowUIElementBase));

			if (rowUIElement != null)
			{  
				rowUIElement.isMouseOverSelectorOrCellArea = enter;

				UltraGridRow row = rowUIElement.Row;

				if (row != null)
				{
					UIElement elemToInvalidate = null;

					// Invalidation depends on which hot-tracking appearance exists: the whole row
					// for row hot tracking, otherwise only the row selector.
					if (row.HasRowHotTrackingAppearances)
					{
						elemToInvalidate = rowUIElement;
					}
					else if (row.HasRowSelectorHotTrackingAppearances)
					{
						elemToInvalidate = rowUIElement.GetDescendant(typeof(RowSelectorUIElementBase));
					}

					if (elemToInvalidate != null)
					{
						CellHottrackInvalidationStyle invalidationStyle = row.Layout.CellHottrackInvalidationStyleResolved;

						if (CellHottrackInvalidationStyle.Never != invalidationStyle)
						{
							if (elemToInvalidate is RowUIElementBase)
								row.InvalidateElem(elemToInvalidate, true); //RowUIElementBase invalidates the full rect
							else
								elemToInvalidate.DirtyChildElements();
						}
					}
				}
			}
		}

		protected internal override void OnMouseEnter()
		{
			OnMouseEnterLeave(true);
			base.OnMouseEnter();
		}

		protected internal override void OnMouseLeave()
		{
			OnMouseEnterLeave(false);
			base.OnMouseLeave();
		}
		#endregion // OnMouseEnterLeave
    

		#region Grid
		private UltraGrid Grid
		{	
			get
			{
				if  ( this.Row == null || this.Row.Layout == null || this.Row.Layout.Grid == null )
					return null;

                return this.Row.Layout.Grid.ControlForGridDisplay 
				as UltraGrid;
			}
		}
		#endregion Grid
		#region SupportsSpanSizing

		// Span sizing is only supported while the control key is down.
		// 
		private bool SupportsSpanSizing
		{
			get	
			{
                if (GridUtils.IsControlKeyDown == false)
                    return false;

                UltraGrid grid = this.Grid;

                if (grid == null)
                    return false;

                return true;
            }
		}
		#endregion SupportsSpanSizing
		#region GetRowLayoutAreaRect

		internal System.Drawing.Rectangle GetRowLayoutAreaRect()
		{
			UltraGridRow row = this.Row;
			UltraGridBand band = row.BandInternal;

			System.Drawing.Rectangle rect     = this.Rect;

			int previewHeight = row.AutoPreviewEnabled ? row.AutoPreviewHeight : 0;

			if ( previewHeight > 0)
			{
				DataAreaUIElement	dataArea = (DataAreaUIElement)this.Parent.GetAncestor(typeof(DataAreaUIElement));

				if ( dataArea == null || dataArea.RowLayoutDesignerElement == false )
				{
					System.Drawing.Rectangle  previewRect = new System.Drawing.Rectangle( rect.X, rect.Bottom - previewHeight, rect.Width, 
						previewHeight );

					// These steps must stay in step with PositionLayoutElements so the rect given
					// to the layout matches the one it used.
					rect.Height -= previewHeight;

					if ( band.Layout.CanMergeAdjacentBorders( this.BorderStyle ) )
						rect.Height++;
				}
			}

			if ( band.RowSelectorExtent > 0)
			{
				int rowSelectorExtent = band.RowSelectorExtent;

				if ( band.Layout.CanMergeAdjacentBorders( borderStyle ) )
					rowSelectorExtent--;

				rect.X -= rowSelectorExtent;
				rect.Width += rowSelectorExtent;
			}

			if ( this.usingFixedHeaders )
			{
				ColScrollRegion temp = (ColScrollRegion)this.GetContext( typeof(ColScrollRegion), true );

				if ( temp != null )
				{
					int originDelta = band.GetFixedHeaders_OriginDelta( temp );

					rect.X -= originDelta;
					rect.Width += originDelta;
				}
			}

			rect = LayoutContainerHelper.GetContainerRectHelper(band, rect, 
				band.BorderStyleRowResolved, band.BorderStyleCellResolved);
			
			return rect;
		}
		#endregion // GetRowLayoutAreaRect
	}
}
