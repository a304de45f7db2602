/*
 * Holds two mutable context structs and the horizontal multi-band view style, where child band
 * rows sit beside their parent row on a shared tier. ScrollRowsContext carries the scroll type,
 * range and rectangles for one row-scroll pass. VisibleRowFetchRowContext is passed by ref through
 * OrientVisibleRowForward or OrientVisibleRowBackward as rows are fetched, and each call places
 * the new row relative to context.lastRowInserted. Those calls set the row's top, tier, post-row
 * spacing and header flag, then use AlignTopsOfSameTierRows to line the row up with ancestors on
 * the same tier. Band origins chain as the parent's origin plus its extent, and FitColumnsToWidth
 * shares the client width across levels in proportion to their widths.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
 
namespace Infragistics.Win.UltraWinGrid
{
	#region RowScrollContext Structure

	/// <summary>
	/// Value type with mutable fields, so a method must receive it by ref for its changes to reach
	/// the caller.
	/// </summary>
	internal struct ScrollRowsContext
	{
		internal ScrollRowsContext( ScrollEventType scrollType
			, RowScrollRegion rowScrollRegion    
			, int scrollTrackPos             
			, int scrollMin                  
			, int scrollMax                  
			, Rectangle regionRect )         
			       
		{
			this.scrollType      = scrollType;
			this.rowScrollRegion = rowScrollRegion;
			this.scrollTrackPos  = scrollTrackPos;   
			this.scrollMin       = scrollMin;        
			this.scrollMax       = scrollMax;        

			// Both rectangles start as the whole region and scrollDelta starts at zero; the scroll
			// code may narrow or change them later.
			this.scrollRect  = regionRect;           
			this.invalidRect = regionRect;       
			this.scrollDelta = 0;                

			this.invalidate  = false;                
			this.forceScroll = false;
			
			// Caches the region's visible rows collection when the context is built; VisibleRows
			// returns this cached reference.
			this.visibleRows = this.rowScrollRegion.VisibleRows;

			// Starts empty, so a second invalid area counts only once something assigns it.
			this.invalidRect2 = Rectangle.Empty;

			// True only when the layout's UseScrollWindow is VerticalOnly or Both; every other
			// setting leaves it false.
			this.findScrollableArea = ( UseScrollWindow.VerticalOnly == this.rowScrollRegion.Layout.UseScrollWindow ||
										UseScrollWindow.Both == this.rowScrollRegion.Layout.UseScrollWindow );

			this.panDeltaAbsolute = 0;
		}

		#region Public ScrollRowsContext fields

		internal ScrollEventType    scrollType;
		internal RowScrollRegion    rowScrollRegion;
		internal int               scrollTrackPos;
		internal int               scrollMin;
		internal int               scrollMax;
		internal Rectangle          scrollRect;       // may become the scrollable client area
		internal Rectangle          invalidRect;      // may become the invalid client area
		internal int               scrollDelta;      // may become the scroll delta
		internal bool               invalidate;
		internal bool               forceScroll;
		
		private VisibleRowsCollection visibleRows;

		internal bool findScrollableArea;

		internal Rectangle invalidRect2;

        internal int panDeltaAbsolute;

		#endregion Public ScrollRowsContext fields

		#region Private Properties

		internal VisibleRowsCollection VisibleRows 
		{
			get { return this.visibleRows; }
		}

		#endregion Private Properties
	}
	#endregion RowScrollContext Structure

	#region VisibleRowFetchRowContext Structure

	internal struct VisibleRowFetchRowContext
	{
		/// <summary>
		/// Delegates with fetchBackward false, so the default fetch direction is forward.
		/// </summary>
		internal VisibleRowFetchRowContext( RowScrollRegion rowScrollRegion ) : this( rowScrollRegion, false ) 
		{
		}

		internal VisibleRowFetchRowContext( RowScrollRegion rowScrollRegion, bool fetchBackward )
		{
			// A struct constructor must assign every field, so each field is set here, even those
			// left null or zero.
			this.rowScrollRegion   = rowScrollRegion;
			// The region extent is kept so OrientVisibleRowBackward can place the first fetched
			// row against the bottom of the region.
			this.regionHeight      = rowScrollRegion.Extent;
			this.fetchBackward     = fetchBackward;
			this.maxTiersToAdd     = 0;
			this.lastTierAdded     = -1;
			this.tiersAdded        = 0;
			this.lastRowInserted   = null;
			this.insertBefore      = null;
			this.insertAfter       = null;
			this.beginAtRow        = null;
			this.beginAtVisibleRow = null;


            // One slot per hierarchical level, indexed by HierarchicalLevel; with no layout the
            // array falls back to 100 slots. Any level written into it must be below the array
            // length.
            int arraySize = rowScrollRegion.Layout == null ? 100 : rowScrollRegion.Layout.MaxBandDepthEnforced;
			this.headerBands = new UltraGridBand[ arraySize ];
			this.visibleRows = this.rowScrollRegion.VisibleRows;
			
			this.parentVisibleRowMap = null;
			this.currentHeaders = null;

			// Fixed row.
			// 
			this.isBottomFixedRowsContext = false;
		}

		#region Public VisibleRowFetchRowContext fields

		internal RowScrollRegion		rowScrollRegion;
		internal bool					fetchBackward;
		internal int					regionHeight;
		internal int					lastTierAdded;
		internal int					tiersAdded;
		internal int					maxTiersToAdd;
		internal VisibleRow				lastRowInserted;
		internal VisibleRow				insertBefore;
		internal VisibleRow				insertAfter;
		internal UltraGridRow			beginAtRow;
		internal VisibleRow				beginAtVisibleRow;
		internal UltraGridBand[]		headerBands;

		// Fixed row.
		// 
		internal bool isBottomFixedRowsContext;

		private Hashtable parentVisibleRowMap;
		private VisibleRowsCollection visibleRows;

		#endregion Public VisibleRowFetchRowContext fields

		#region Internal Properties
		//
		internal Hashtable ParentVisibleRowMap
		{
			// Created on first access. Because this is a struct, a table created through a copy of
			// the context stays with that copy only.
			get
			{
				if ( null == this.parentVisibleRowMap )
					this.parentVisibleRowMap = new Hashtable();
				
				return this.parentVisibleRowMap;
			}
		}

		internal VisibleRowsCollection VisibleRows 
		{
			get { return this.visibleRows; }
		}

		/// <summary>
		/// Lazily created like ParentVisibleRowMap, with the same copy rule.
		/// </summary>
		internal Hashtable CurrentHeaders
		{
			get
			{
				if ( null == this.currentHeaders )
                    this.currentHeaders = new Hashtable();
				
				return this.currentHeaders;
			}
		}
		#endregion Internal Properties

		#region Private Var

		private Hashtable currentHeaders;

		#endregion Private Var
	}

	#endregion VisibleRowFetchRowContext Structure

	/// <summary>
	/// Multi-band view style that lays out child bands horizontally,
	/// next to their parent rows, on shared tiers.
	/// </summary>
	internal class ViewStyleHorizontal : ViewStyleMultiBase
	{
		internal ViewStyleHorizontal( UltraGridLayout layout ) : base( layout ) 
		{
		}

		/// <summary>
		/// Rows from a child band can share a tier with their parent row in this style, so a tier
		/// can hold more than one row.
		/// </summary>
		internal override bool HasMultiRowTiers { get { return true; } }

		internal override void FitColumnsToWidth()
		{
			// Fitting is skipped unless auto-fit is on, the grid exists and its control is
			// created, and the client area is not empty.
			if ( !this.Layout.AutoFitAllColumns )
				return;

			if ( null == this.Layout.Grid )
				return;

			if ( !this.Layout.Grid.Created )
				return;

			Rectangle clientRect = this.Layout.Grid.GridClientAreaRectangle;

            if (clientRect.IsEmpty)
                return;

			int scrollBarWidth = this.Layout.VerticalScrollBarWidthResolved;

			// Width that the bands may fill: the client right edge minus the vertical scrollbar
			// and both borders. For example, 500 − 17 − 2 × 1 = 481.
			int flatWidth = clientRect.Right - scrollBarWidth - 2 * this.Layout.GetBorderThickness( this.Layout.BorderStyleResolved );
			if ( flatWidth <= 0 )
				return;
			// Holds, for each hierarchical level, the widest pre-row area of any visible non-card
			// band on that level.
			int[] bandWidths = new int[ this.Layout.SortedBands.Count ];     
			int arrayHighIndex = 0;
			// Despite its name, this ends up as the deepest level that has a visible non-card
			// band, while highestLevel also counts card-view bands. arrayHighIndex becomes the
			// rightmost pre-row edge of all non-card bands.
			int lowestHiddenLevel = -1;
			int highestLevel = -1;
            for ( int i = 0; i < this.Layout.SortedBands.Count; i++ )
			{
				UltraGridBand band = this.Layout.SortedBands[ i ];
				if ( band.HiddenResolved )
					continue;
                int level = band.HierarchicalLevel;
				highestLevel = Math.Max( level, highestLevel );
				if ( band.CardView )
					continue;
				lowestHiddenLevel = Math.Max( level, lowestHiddenLevel );
				arrayHighIndex = Math.Max( arrayHighIndex, band.GetOrigin( BandOrigin.PreRowArea )
					+ band.GetExtent( BandOrigin.PreRowArea ) );
				bandWidths[ level ] = Math.Max(
					bandWidths[ level ], band.GetExtent( BandOrigin.PreRowArea ) );
			}

			// No visible non-card band means there is nothing to fit.
			if (lowestHiddenLevel < 0)
				return;
            
            // NOTE: When there are levels deeper than the last non-card level, account
            // for their space by assuming each of them takes the average width of the
            // levels from 0 to that last non-card level.
            if (highestLevel > lowestHiddenLevel)
            {
                int preRowAreaExtent = 0;
                for (int i = 0; i <= lowestHiddenLevel; ++i)
                {
                    preRowAreaExtent += bandWidths[i];
                }

                // Integer average width of levels 0 through the deepest non-card level. For
                // example, widths 200 and 100 give 150; with highestLevel 3 and the deepest
                // non-card level 1, arrayHighIndex grows by 300.
                int computedWidth = preRowAreaExtent / (lowestHiddenLevel + 1);
                arrayHighIndex += computedWidth * (highestLevel - lowestHiddenLevel);
            }
                        
            // Nothing to adjust when the bands already span the available width.
			if (arrayHighIndex == flatWidth)
				return;
    
            // Bands on the deepest level get the whole width; the others get a share
            // proportional to the widths of their level and the levels before it.
            for ( int i = 0; i < this.Layout.SortedBands.Count; i++ )
            {
                UltraGridBand band = this.Layout.SortedBands[ i ];
                if ( band.HiddenResolved || band.CardView == true )
                    continue;

                int level = band.HierarchicalLevel;
                int bandWidth = 0;
                // Deepest level takes the whole width; each other level scales its cumulative
                // width by flatWidth / arrayHighIndex. For example, with flatWidth 480 and
                // arrayHighIndex 600, level 0 (total 200) gets 160, and level 1 (total 300) gets
                // 240.
                if (level == highestLevel)
                    bandWidth = flatWidth;
                else
                {
                    int totalPreWidths = 0;
                    for (int j = 0; j <= level; j++)
                        totalPreWidths += bandWidths[j];

                    bandWidth = (int) ((flatWidth / (double) arrayHighIndex) * 
                        totalPreWidths);
                }
    
                // Origins are reset after each band is resized, so later layout reads origins that
                // match the new widths.
                band.FitColumnsToWidth(bandWidth);

                // reset the origins
                band.ResetBandOrigins(true);

            } // end of for() loop            
		}

		internal override bool RecreateHeaderList( ColScrollRegion csr )
		{
			// The list is rebuilt from scratch, and the method returns true when at least one band
			// added headers.
			csr.VisibleHeaders.InternalClear();
			if ( csr.Layout.SortedBands.Count < 1 )
				return false;
			bool headers = false;
			int csrOrigin = csr.Position;
			// With fixed headers and no exclusive items, every visible band adds its headers.
			// Otherwise a band is skipped when its right edge (origin plus extent) lies left of
			// the region's scroll position.
			if ( csr.Layout.UseFixedHeaders && !csr.HasExclusiveItems )
			{
				for ( int i = 0; i < csr.Layout.SortedBands.Count; i++ )
				{
					UltraGridBand band = csr.Layout.SortedBands[ i ];
					if ( band.HiddenResolved )
						continue;
					int origin = csr.Position;
					int extent;
					int position;
					UltraGridBand.GetBandOriginExtent_HorizontalViewStyle( band, csr, ref origin, out position, out extent );
					// AddBandHeaders is placed before the || so it runs for every band, even after
					// headers is already true.
					headers = AddBandHeaders( csr, band ) || headers;
				}
			}
			else
			{
				for ( int i = 0; i < csr.Layout.SortedBands.Count; i++ )
				{
					UltraGridBand band = csr.Layout.SortedBands[ i ];
					int position = csr.GetBandOrigin( band );
					int extent = csr.GetBandExtent( band );
					if ( !band.HiddenResolved && position + extent >= csrOrigin )
						headers = AddBandHeaders( csr, band ) || headers;
				}    
			}
			return headers;
		}

		/// <summary>
		/// Records the row's band at its level when that slot is empty, then fills empty ancestor
		/// slots with parent bands. The walk stops at level 0 or at the first slot already filled.
		/// For example, a level-2 row with slots 0 and 1 empty sets slot 2 to its band, slot 1 to
		/// the parent band and slot 0 to the grandparent band.
		/// </summary>
		protected static void SetContextHeaderArray( ref VisibleRowFetchRowContext context,
			VisibleRow visibleRow )
		{
			int level = visibleRow.Band.HierarchicalLevel;
			if ( null == context.headerBands[ level ] )
			{
				context.headerBands[ level ] = visibleRow.Band;

				// Fill in the missing header bands of the ancestor levels.
				while ( level > 0 && null == context.headerBands[ level - 1 ] )
				{
					context.headerBands[ level - 1 ] = context.headerBands[ level ].ParentBand;
					level--;
				}
			}
		}

		protected override void OrientVisibleRowForward(
			ref VisibleRowFetchRowContext context,
			VisibleRow visibleRow )
		{
			// The header flag is cleared first and set again near the end, once it is known
			// whether this row starts a new header group.
			SetHasHeaderHelper( ref context, visibleRow, false );
			//visibleRow.PostRowSpacing (and below Tier) will be set later.
			visibleRow.PostRowSpacing = 0;
			int oldVisibleRowTop;
			int deltaVisibleRowTop;                                  
			VisibleRow parentVisibleRow;        
			// First row of a forward fetch: it goes on tier 0, just below the fixed headers plus
			// the scroll offset. Ancestor rows are shifted by the same delta so they stay aligned
			// with it. For example, an old top of 10 and a new top of 30 move each ancestor down
			// by 20.
			if ( null == context.lastRowInserted )
			{
				oldVisibleRowTop = visibleRow.GetTop(); 
				visibleRow.Tier = 0;
				visibleRow.SetTop( GetFixedHeaderHeight( true ) + context.rowScrollRegion.ScrollOffset );
                visibleRow.SpecialFlags = CalculateRowSpecialFlags(visibleRow, null);
				deltaVisibleRowTop = visibleRow.GetTop() - oldVisibleRowTop;
				parentVisibleRow = visibleRow.ParentVisibleRow;              
                while (parentVisibleRow != null && deltaVisibleRowTop != 0)
				{
					parentVisibleRow.SetTop(parentVisibleRow.GetTop() + deltaVisibleRowTop);
					parentVisibleRow = parentVisibleRow.ParentVisibleRow;
				}
				SetContextHeaderArray( ref context, visibleRow );
				return;
			}                                                
			int lastTierInserted = context.lastRowInserted.Tier;
			bool tierChange = false;
			bool listChange = false;
			bool lookForHeaders = false;
			UltraGridRow vr = visibleRow.Row, lastRow = context.lastRowInserted.Row;
			// A row from the same band as the last row starts the next tier, directly below the
			// last row's original top plus its total height.
			if (vr.Band == lastRow.Band )
			{
				tierChange = true;
                visibleRow.SetTop(context.lastRowInserted.OrigTop + context.lastRowInserted.GetTotalHeight(true));
			}
			else
			{
				// Consider the bands with column headers hidden so the last visible level
				// header is always drawn.
				lookForHeaders = vr.Band.HasSiblingBands;
				bool isParentBand = false;
				UltraGridBand visibleRowBand = vr.Band;
				// With headers fixed on top, header lookup is kept only if another visible sibling
				// band under the same parent band shows column headers. The scan starts at sorted
				// index 1.
				if (lookForHeaders &&
					visibleRowBand.HeaderPlacementResolved == HeaderPlacement.FixedOnTop)
				{
					isParentBand = false;
					for (int i=1; i < visibleRowBand.Layout.SortedBands.Count; i++)
					{
						if (visibleRowBand.Layout.SortedBands[i] != visibleRowBand &&
							!visibleRowBand.Layout.SortedBands[i].HiddenResolved &&
							visibleRowBand.Layout.SortedBands[i].ParentBand == visibleRowBand.ParentBand &&
							visibleRowBand.Layout.SortedBands[i].ColHeadersVisible == true)
						{                            
							isParentBand = true;
							break;
						}
					}
					if (!isParentBand)
						lookForHeaders = false;
				}
				// Otherwise headers are still looked for when another visible band on the same
				// level shows column headers, or when a shallower visible band is not an ancestor
				// of this row's band.
				if (!lookForHeaders)
				{
					for ( int i = 0; i < this.Layout.SortedBands.Count; i++ )
					{
						UltraGridBand band = this.Layout.SortedBands[ i ];
						if ( band.HiddenResolved )
							continue;
						if (band != vr.Band)
						{
							int bandLevel = band.HierarchicalLevel;
							int visibleRowLevel = vr.Band.HierarchicalLevel;

							if ( bandLevel == visibleRowLevel && band.ColHeadersVisible )
							{
								lookForHeaders = true;
								break;
							}
							else
							if ( bandLevel < visibleRowLevel && !vr.Band.IsDescendantOfBand( band ) )
							{
								lookForHeaders = true;
								break;
							}
						}
					}    
				}

				// A child of the last inserted row shares its parent's tier and top, so it sits
				// beside the parent.
				if ( visibleRow.ParentVisibleRow == context.lastRowInserted  )
				{
					visibleRow.SetTop( visibleRow.ParentVisibleRow.OrigTop );
				}
				else
				{
					tierChange = true;
					listChange = true;
					// In any other case the row moves to a new tier. Its top is the lowest bottom
					// edge among the last row and its ancestors, up to the common parent.
					// Inter-band spacing is added on top, except when the last row shared its
					// parent's tier and the new row is deeper.
					UltraGridRow row = vr.GetCommonParent( lastRow );
					int tmpTop = context.lastRowInserted.GetTop() + context.lastRowInserted.GetTotalHeight( true );

					VisibleRow lparentVisibleRow = context.lastRowInserted.ParentVisibleRow;

					// If the last visible row inserted shares the tier of its parent row and the
					// new row is deeper in the hierarchy, don't add the band spacing before it.
					if (lparentVisibleRow != null && lparentVisibleRow.Tier == context.lastRowInserted.Tier && context.lastRowInserted.Band.HierarchicalLevel < visibleRow.Band.HierarchicalLevel)
						listChange = false;

					while ( lparentVisibleRow != null  && row != lparentVisibleRow.Row )
					{
						tmpTop = Math.Max( tmpTop, lparentVisibleRow.GetTop() + lparentVisibleRow.GetTotalHeight( true ) );
						lparentVisibleRow = lparentVisibleRow.ParentVisibleRow;
					}   

					visibleRow.SetTop( tmpTop + ( listChange ? this.Layout.InterBandSpacing : 0 ) );
					// Reset to true so the last row still gets inter-band spacing below it, even
					// when the spacing was left out of this row's top.
					listChange = true;
				}
			}   
			if ( tierChange )  
			{
				lastTierInserted++;
			}        

			visibleRow.Tier = lastTierInserted;     

			// Set the context.lastRowInserte.PostRowSpacing here !!!
			int postRowSpacing = listChange ? this.Layout.InterBandSpacing : 0;

			// The previous row's post-row spacing is known only once the following row is placed,
			// so it is written here.
			context.lastRowInserted.PostRowSpacing = postRowSpacing;

			bool headers = false;            
			// Header bands are only worked out for rows lying below the fixed header area plus one
			// pixel.
			if (lookForHeaders && visibleRow.OrigTop > GetFixedHeaderHeight(false) + 1 )
			{
				int tmpLevel = visibleRow.Band.HierarchicalLevel; 
				// When no band is recorded for this level, the first visible band on the level is
				// taken. At deeper levels, the band must descend from a band found in earlier
				// visible rows one level up that is not an ancestor of this row. Only rows before
				// this one in the collection count.
				if ( context.headerBands[ tmpLevel ] == null )
				{
					for ( int i = 0; i < this.Layout.SortedBands.Count; i++ )
					{
						UltraGridBand band = this.Layout.SortedBands [ i ];
						if ( band.HiddenResolved || band.HierarchicalLevel != tmpLevel )
							continue;

						if ( tmpLevel > 0 )
						{
							// Consider the bands with column headers hidden so the last visible level
							// header is always drawn. Cant use headerBands because it set at next portion of
							// the code.
							UltraGridBand lastBand = null;
							for ( int j = tmpLevel; j >= 0; j-- )
							{
								for ( int rowIndex = 0; rowIndex < context.rowScrollRegion.VisibleRows.Count; rowIndex++ )
								{	
									// We need to break at the current visible row because we should calculate the parents
									// only based on the rows that are visible not ahead of it.
									if (context.rowScrollRegion.VisibleRows [ rowIndex ] == visibleRow )
										break;
									VisibleRow tmpVisibleRow = context.rowScrollRegion.VisibleRows [ rowIndex ];
									if ( !vr.IsDescendantOf( tmpVisibleRow.Row ) && 
										 tmpVisibleRow.Row.Band.HierarchicalLevel == j - 1 )
									{
										lastBand  = tmpVisibleRow.Row.Band;
										break;
									}
								}
								if ( lastBand != null )
									break;
							}       
							if ( lastBand != null && !band.IsDescendantOfBand( lastBand ) )
								continue;
						}            
						context.headerBands[ tmpLevel ] = band;
						break;
					}
				}             
				// A header is drawn when the band recorded for this level changes to the row's
				// band.
				if ( context.headerBands[ tmpLevel ] != visibleRow.Band )
				{
					context.headerBands[ tmpLevel ] = visibleRow.Band;
					headers = true;
				}
			}
			else
			{
				// Rows on tier 0 that are not checked for headers still record their band chain.
				if ( 0 == lastTierInserted ) 
				{
					SetContextHeaderArray( ref context, visibleRow );
                }
			}                        
            // A row matching lastVisibleRowHadHeaders keeps its header regardless of the checks
            // above.
            if (visibleRow == this.lastVisibleRowHadHeaders)
                headers = true;

            SetHasHeaderHelper(ref context, visibleRow, headers);
            visibleRow.SpecialFlags = CalculateRowSpecialFlags(visibleRow, context.lastRowInserted);
			if ( context.lastRowInserted != null )
			{
				// Tops are aligned unless the region is rebuilding its row list and the row has
				// children.
				if ( false == context.rowScrollRegion.isInRecreateRowList || visibleRow.Row.HasChild() == false )
					AlignTopsOfSameTierRows( visibleRow );
			}

			SetNextCrossBandSibling( ref context, visibleRow );
		}

		/// <summary>
		/// Runs only for a row that has no previous sibling and no sibling in a previous sibling
		/// band. It gathers the largest row top among the row and its ancestors on the same tier,
		/// then moves all of them to that top. For example, tops 40, 35 and 50 all become 50. Each
		/// walk stops after an ancestor that has a previous sibling.
		/// </summary>
		protected static void AlignTopsOfSameTierRows( VisibleRow visibleRow )
		{
			if ( visibleRow.HasPrevSibling == false && 
				visibleRow.Row.HasSiblingInPrevSiblingBand( true ) == false )
			{
				int tier = visibleRow.Tier;
				
				int maxTop = visibleRow.GetTopOfRow( false );
				bool rowHadASibling = false;
				
				VisibleRow parentVisibleRow = visibleRow.ParentVisibleRow;
				while ( parentVisibleRow != null && parentVisibleRow.Tier == tier )
				{
					rowHadASibling = true;

					maxTop = Math.Max( maxTop, parentVisibleRow.GetTopOfRow( false ) );

					if ( parentVisibleRow.Row.HasPrevSibling( true, IncludeRowTypes.SpecialRows ) ||
						parentVisibleRow.Row.HasSiblingInPrevSiblingBand( true ) == true )
					{
						break;
					}

					parentVisibleRow = parentVisibleRow.ParentVisibleRow;
				}

				visibleRow.SetTopOfRow( maxTop, false );

				parentVisibleRow = visibleRow.ParentVisibleRow;
				while ( parentVisibleRow != null && parentVisibleRow.Tier == tier )
				{
					parentVisibleRow.SetTopOfRow( maxTop, false );

					if ( parentVisibleRow.Row.HasPrevSibling( false, true, IncludeRowTypes.SpecialRows ) ||
						parentVisibleRow.Row.HasSiblingInPrevSiblingBand( true ) == true )
					{
						break;
					}

					parentVisibleRow = parentVisibleRow.ParentVisibleRow;
				}

				// The height is set again only when an ancestor shared the tier, because only then
				// could the tops have moved.
				if ( rowHadASibling == true )
				{
					// Reset the sync version of the row, because it is no longer valid now
					visibleRow.Row.SetHeight( visibleRow.Row.BaseHeight, false );
				}
			}
		}

		protected override void OrientVisibleRowBackward(
			ref VisibleRowFetchRowContext context,
			VisibleRow visibleRow )
		{
			SetHasHeaderHelper( ref context, visibleRow, false );
			visibleRow.PostRowSpacing = 0;

			if ( null == context.lastRowInserted ) 
			{
				// First row of a backward fetch: it starts on tier 5000, and later rows count down
				// from there. It is placed against the bottom of the region; for example, a region
				// height of 400 and a row height of 20 give a top of 380. If that falls within the
				// fixed header area, it is pushed below the headers.
				visibleRow.Tier = 5000;
				visibleRow.SetTop( context.regionHeight - visibleRow.GetTotalHeight() );
				if ( GetFixedHeaderHeight( false ) >= visibleRow.OrigTop + context.rowScrollRegion.ScrollOffset )
				{ 
					visibleRow.SetTop( GetFixedHeaderHeight() + context.rowScrollRegion.ScrollOffset );
				}
				return;
			}        

			int lastTierInserted = context.lastRowInserted.Tier;
			bool tierChange = false;
			bool listChange = false;
			bool lookForHeaders = false;

			// Get a couple useful local variables
			//
			UltraGridRow vr = visibleRow.Row;
			UltraGridRow lastRow = context.lastRowInserted.Row;

			// A row from the same band goes directly above the last row, on the tier below it, and
			// is clamped below the fixed headers.
			if ( vr.Band == lastRow.Band )
			{
				tierChange = true;
				visibleRow.SetTop( context.lastRowInserted.GetTop() - visibleRow.GetTotalHeight() );
				if ( GetFixedHeaderHeight(false) >= visibleRow.GetTop() + context.rowScrollRegion.ScrollOffset)
				{
					visibleRow.SetTop( GetFixedHeaderHeight() + context.rowScrollRegion.ScrollOffset );
				}
			}
			else
			{
				lookForHeaders = lastRow.Band.HasSiblingBands;

				// When the last row is this row's child, both share a top and a tier.
				if ( context.lastRowInserted.ParentVisibleRow == visibleRow  )
				{
					visibleRow.SetTop( context.lastRowInserted.GetTop() );
				}
				else
				{
					tierChange = true;
					listChange = true;         
					visibleRow.SetTop( context.lastRowInserted.GetTop() - visibleRow.GetTotalHeight() );
					if ( GetFixedHeaderHeight(false) >= visibleRow.GetTop() + context.rowScrollRegion.ScrollOffset)
					{
						visibleRow.SetTop( GetFixedHeaderHeight() + context.rowScrollRegion.ScrollOffset );
					}

					// Otherwise the last row is pushed down below the lowest bottom edge of this
					// row and its ancestors, up to the common parent, plus inter-band spacing.
					UltraGridRow row = lastRow.GetCommonParent( vr );
					int tmpTop = visibleRow.GetTop() + visibleRow.GetTotalHeight();
					VisibleRow lparentVisibleRow = visibleRow.ParentVisibleRow;
					while ( lparentVisibleRow != null && row != lparentVisibleRow.Row )
					{
						tmpTop = Math.Max( tmpTop, lparentVisibleRow.GetTop() + lparentVisibleRow.GetTotalHeight() );
						lparentVisibleRow = lparentVisibleRow.ParentVisibleRow;
					}

					context.lastRowInserted.SetTop( tmpTop + this.Layout.InterBandSpacing );
				}
			}   

			if ( tierChange )
			{
				lastTierInserted--;
			}        

			visibleRow.Tier = lastTierInserted;     
      
			int postRowSpacing = listChange ? this.Layout.InterBandSpacing : 0;
  
			// Going backward, the spacing belongs to this row because it now lies above the last
			// row.
			visibleRow.PostRowSpacing = postRowSpacing;

			// The header flag is settled on the last inserted row, which is now known to follow
			// this row.
			SetHasHeaderHelper( ref context, context.lastRowInserted, 
				lookForHeaders && context.lastRowInserted.GetTop() > GetFixedHeaderHeight(false) +1 );

			if ( context.lastRowInserted != null )
				AlignTopsOfSameTierRows( context.lastRowInserted );
		}

		/// <summary>
		/// Shifts every visible band that comes after the given band in SortedBands and has it as
		/// an ancestor. Bands sorted before it are left unchanged.
		/// </summary>
		internal override void AdjustDescendantBandOrigins( UltraGridBand band, int adjustment )
		{
			bool passedParentBand = false;

			for ( int i = 0; i < this.Layout.SortedBands.Count; i++ )
			{
				UltraGridBand tmpBand = this.Layout.SortedBands[i];
				
				if (tmpBand.HiddenResolved)
					continue;

				if ( tmpBand == band )
				{
					passedParentBand = true;
					continue;
				}
				if ( false == passedParentBand )
					continue;

				// Only adjust the bands that descend from the specified band.
				// 
				UltraGridBand tmpBand2 = tmpBand.ParentBand;

				while ( null != tmpBand2 )
				{
					if ( tmpBand2 == band )
					{
						tmpBand.AdjustOrigin( adjustment );
						break;
					}

					tmpBand2 = tmpBand2.ParentBand;
				}
			}    
		}

		/// <summary>
		/// Origin is the parent band's origin plus its extent, but only when priorBand or one of
		/// its ancestors is the parent band. Otherwise it stays 0. For example, a parent with
		/// origin 0 and extent 150 gives 150.
		/// </summary>
		internal override void AdjustBandOrigin( UltraGridBand band, UltraGridBand priorBand,
			ref int origin )
		{
			origin = 0;			

			// Band's origin is based off the parent's origin plus the
			// parent's extent.
			//
			while (null != priorBand)
			{
				if (priorBand == band.ParentBand)
				{
					origin = band.ParentBand.GetOrigin() 
						+ band.ParentBand.GetExtent();
					break;
				}
				else 
				{
					// Go up the chain
					priorBand = priorBand.ParentBand;
				}
			}			
		}

		/// <summary>
		/// The first header starts at 0. Moving to a band that is neither the prior header's band
		/// nor its child starts at the right edge of this band's parent band. Otherwise the header
		/// follows straight after the prior header.
		/// </summary>
		internal override void AdjustExclusiveMetrics( ColScrollRegion csr, HeaderBase header, HeaderBase priorHeader )
		{
			int origin;
			if ( null != priorHeader )
			{
				if ( header.Band != priorHeader.Band && header.Band.ParentBand != priorHeader.Band )
					origin = csr.GetBandOrigin( header.Band.ParentBand ) + csr.GetBandExtent( header.Band.ParentBand );
				else
					origin = priorHeader.Origin + priorHeader.Extent;
			}
			else
				origin = 0;
			SetExclusiveMetrics( header, origin );
		}

		/// <summary>
		/// Uses the last row in the first tier of visible rows, stopping at a card area. That row's
		/// band and its ancestors fill headerBands from its level down to index 0. Then visible
		/// non-card bands whose parent is the current deepest entry are added below it. Finally,
		/// empty levels are filled with descendants of that band.
		/// </summary>
		internal override void GetFixedHeaderBands( VisibleRowsCollection visibleRows, UltraGridBand[] headerBands, ref int headerBandCount )
		{
			headerBandCount = 0;
			if ( this.Layout.SortedBands.Count < 1 )
				return;
			int headerIdx = 0;
			VisibleRow vr = visibleRows.Count > 0 ? visibleRows[ 0 ] : null;
			UltraGridBand crossBand = null;
			if ( vr != null )
			{
				int tier = vr.Tier;
				for ( int i = 0; i < visibleRows.Count; i++ )
				{
					if ( visibleRows[ i ].IsCardArea || visibleRows[i].Tier != tier )
						break;
					vr = visibleRows[ i ];
				}
			}
			if ( vr != null )
			{
				UltraGridRow row = vr.Row;
				crossBand = row.Band;
				headerIdx = row.Band.HierarchicalLevel;
				headerBandCount = headerIdx + 1;
				while ( row != null )
				{
					headerBands[ headerIdx ] = row.Band;
					headerIdx--;
					row = row.ParentRow;
				}
			}
			// With no visible row, the first sorted band is used as the only header band.
			if ( headerBandCount < 1 )
			{
				headerBandCount = 1;
				headerIdx = 0;
				headerBands[ headerIdx ] = this.Layout.SortedBands[ 0 ];
			}
			else
				headerIdx = headerBandCount - 1;
			int maxLevel = headerIdx;
			if ( maxLevel + 1 < this.Layout.SortedBands.Count )
			{
				for ( int i = 0; i  < this.Layout.SortedBands.Count; i++ )
				{
					UltraGridBand band = this.Layout.SortedBands[ i ];
					if ( band.HiddenResolved )
						continue;

					if ( !band.CardView )
					{
						int hierarchicalLevel;
						// We can't depend on level information because it may be hidden
						if ( band.ParentBand == headerBands[ headerIdx ] )
						{
							headerIdx++;
							headerBands[ headerIdx ] = band;
							headerBandCount++;
							hierarchicalLevel = headerIdx;
						}
						else
							hierarchicalLevel = band.HierarchicalLevel;

						maxLevel = Math.Max( maxLevel, hierarchicalLevel );
					}
				}
			}

			// A level beyond the count means some levels have no header band yet. They are filled
			// by bands on that level that descend from the band one level up.
			if ( maxLevel >= headerBandCount )
			{
				// We are here because some bands headers are hidden
				for ( int i = 0; i < this.Layout.SortedBands.Count ; i++ )
				{
					UltraGridBand band = this.Layout.SortedBands[ i ];
					if ( band.HiddenResolved )
						continue;

					// Only test descendants if we have a band to test.
					if (crossBand != null && !band.IsDescendantOfBand(crossBand))
						continue;

					int level = band.HierarchicalLevel;
					if ( level > 0 && 
						( headerBands[ level - 1 ] == null || !band.IsDescendantOfBand( headerBands[ level - 1 ] ) ) )
						continue;
					if ( headerBands[ level ] == null )
					{
						headerBands[ level ] = band;
						headerBandCount++;
					}
				}
			}
		}

		/// <summary>
		/// This style reports no support for fixed rows.
		/// </summary>
		internal override bool SupportsFixedRows
		{
			get { return false; }
		}
	}
}
