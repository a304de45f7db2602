using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A UIObject representing the band headers region
	/// </summary>
	public class BandHeadersUIElement : UIElement
	{
		#region Private vars

		private                     RowsCollection          rowsContext;
        private                     UltraGridRow            rowContext;
		private                     bool                    forceAlignLeft;
		internal                    bool                    usingFixedHeaders;
		private                     Rectangle               clipSelfRect = new Rectangle(0, 0, 0, 0);
		internal                    UIElementBorderStyle    headerBorderStyle = UIElementBorderStyle.None;

		#endregion

		#region Constructors

			internal BandHeadersUIElement( UIElement parent ) : base( parent )
            {
            }

		/// <summary>
		/// Initializes a new BandHeadersUIElement
		/// </summary>
		/// <param name="parent">the parent UIElement</param>
		/// <param name="band">the band</param>
		/// <param name="forceAlignLeft">if alignLeft is true, we are in the row area and the element should be aligned left. Otherwise if false, we are in a header region (both column and group headers regions) and element should be aligned properly based on its position</param>
		public BandHeadersUIElement( UIElement parent, UltraGridBand band, bool forceAlignLeft, RowsCollection rowsContext )
			: this( parent )
		{
			InitializeBand( band, forceAlignLeft, rowsContext, null );
		}

        /// <summary>
        /// Initializes a new BandHeadersUIElement
        /// </summary>
        /// <param name="parent">the parent UIElement</param>
        /// <param name="band">the band</param>
        /// <param name="forceAlignLeft">if alignLeft is true, we are in the row area and the element should be aligned left. Otherwise if false, we are in a header region (both column and group headers regions) and element should be aligned properly based on its position</param>
        public BandHeadersUIElement( UIElement parent, UltraGridBand band, bool forceAlignLeft, RowsCollection rowsContext, UltraGridRow rowContext )
            : this( parent )
        {
            InitializeBand( band, forceAlignLeft, rowsContext, rowContext );
        }

        internal void InitializeBand( UltraGridBand band, bool forceAlignLeft, RowsCollection rowsContext, UltraGridRow rowContext )
        {
			this.PrimaryContext = band.Header;
			this.forceAlignLeft = forceAlignLeft;
			this.rowsContext = rowsContext;
            this.rowContext = rowContext;
        }

		#endregion //Constructors

		#region ClipChildren

		protected override bool ClipChildren
		{
			get
			{
				// With fixed headers, children are always clipped, because scrolling headers can
				// extend under the fixed ones.
				return this.Band.UseFixedHeaders ? true : base.ClipChildren;
			}
		}

		#endregion

		#region GetContext
		
        public override object GetContext(System.Type type, bool checkParentElementContexts)
        {
            if (type != null)
            {
                if (this.rowsContext != null && type == typeof(RowsCollection))
                    return this.rowsContext;
                if (this.rowContext != null && type == typeof(UltraGridRow))
                    return this.rowContext;
                if (this.Band != null && type == typeof(UltraGridBand))
                    return this.Band;
            }

			return base.GetContext( type, checkParentElementContexts );
		}

		#endregion //GetContext

		#region ContinueDescendantSearch

		/// <summary>
		/// Overridden. Returns whether or not the search should continue down to this
		/// element's descendants during a descendant search.
		/// </summary>
		/// <param name="type">The type of the context to search for</param>
		/// <param name="contexts">The list of contexts passed in. It will only include contexts within chains (secondary contexts), not conceptually chained contexts</param>
		/// <returns>True to allow search to be conducted on this element's descendants</returns>
		protected override bool ContinueDescendantSearch( Type type, object[] contexts )
		{
			// The search stops below this element for any row or cell context, and for a context
			// of the same type as this element's band header or rows collection but a different
			// instance.
			if ( null != contexts )
			{
                var primaryContext = this.PrimaryContext;
				Type primaryContextType = primaryContext != null ? primaryContext.GetType() : null;

				for ( int i = 0; i < contexts.Length; i++ )
				{
					object context = contexts[i];

					if ( null != context )
					{
						if ( context is UltraGridRow || 
							 context is UltraGridCell )
						{
							return false;
						}

						Type t = context.GetType();
						if ( primaryContextType == t && this.PrimaryContext != context )
						{
							return false;
						}
						else if ( typeof( RowsCollection ) == t && this.rowsContext != context )
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		#endregion //ContinueDescendantSearch

		#region Band

		/// <summary>
		/// Returns the band to which the BandHeaders element belongs.
		/// </summary>
		public UltraGridBand Band
		{
			// PrimaryContext is always set to a BandHeader in InitializeBand, so the cast relies
			// on InitializeBand having run.
			get
			{
				BandHeader bandHeader = (BandHeader)this.PrimaryContext;
				return bandHeader.Band;
			}
		}

		#endregion //Band

		#region RowLayoutDesignerElement

		private bool RowLayoutDesignerElement
		{
			get
			{
				DataAreaUIElement dataArea = (DataAreaUIElement)this.GetAncestor( typeof( DataAreaUIElement ) );
				return null != dataArea && dataArea.RowLayoutDesignerElement;
			}
		}
		
		#endregion // RowLayoutDesignerElement

		#region PositionChildElements

		/// <summary>
		/// Gives the area for row layout headers: the rect below the band header and above the
		/// separator row. It is widened to the left by the fixed headers origin delta, then reduced
		/// for the header border.
		/// </summary>
		internal System.Drawing.Rectangle GetRowLayoutAreaRect( )
		{
			UltraGridBand band = this.Band;
			Rectangle rowLayoutAreaRect = this.Rect;

			int bandHeaderHeight = this.RowLayoutDesignerElement ? 0 : 
				band.Header.GetBandHeaderHeight();
			
			rowLayoutAreaRect.Y += bandHeaderHeight;
			rowLayoutAreaRect.Height = this.Rect.Bottom - rowLayoutAreaRect.Y;
			
			if ( band.HasSpecialRowSeparatorAfterHeaders )
				rowLayoutAreaRect.Height -= Math.Min( rowLayoutAreaRect.Height, band.SpecialRowSeparatorHeightResolved );

			// Since we want the row layout functionality to work with fixed headers too,
			// we need to adjust for headers when they are fixed.
			//
			ColScrollRegion colScrollRegion = ((RowColRegionIntersectionUIElement)this.GetAncestor(typeof(RowColRegionIntersectionUIElement))).ColScrollRegion;
			if ( band.UseFixedHeaders && null != colScrollRegion )
			{
				int originDelta = band.GetFixedHeaders_OriginDelta( colScrollRegion );
				rowLayoutAreaRect.X -= originDelta;
				rowLayoutAreaRect.Width += originDelta;
			}

			rowLayoutAreaRect = LayoutContainerHelper.GetContainerRectHelper
				( band, rowLayoutAreaRect, UIElementBorderStyle.None, band.BorderStyleHeaderResolved );

			return rowLayoutAreaRect;
		}

		/// <summary>
		/// Overriden. Lays out the element's children.
		/// </summary>
		protected override void PositionChildElements()
		{
			RowColRegionIntersectionUIElement rcrIntersectionElement;

			ColScrollRegion colScrollRegion = ((RowColRegionIntersectionUIElement)this.GetAncestor(typeof(RowColRegionIntersectionUIElement))).ColScrollRegion;

            
            UltraGridBand band = this.Band;

            UltraGridLayout layout = band.Layout;
			Rectangle rectHeaderBand = this.Rect;

            UIElementsCollection oldChildren = this.ChildElements;

            // Dropping the collection makes this pass rebuild the children from scratch. The old
            // elements stay in oldChildren and are taken out of it for reuse.
            this.childElementsCollection = null;

			// Set once the first right-fixed header has had its separator added, so later
			// right-fixed headers get no separator.
			bool inSelectedHeaderRange = false;


			// Add the special row separator element for the headers.
			//
			if ( band.HasSpecialRowSeparatorAfterHeaders )
			{
				Rectangle srElementRect = rectHeaderBand;
				
				// The separator is never taller than the area. It takes the bottom of the area,
				// and the headers keep what is above it.
				srElementRect.Height = Math.Min( rectHeaderBand.Height, band.SpecialRowSeparatorHeightResolved );
				srElementRect.Y = rectHeaderBand.Bottom - srElementRect.Height;

				// Everything from above it is the our rect.
				//
				rectHeaderBand.Height = rectHeaderBand.Height - srElementRect.Height;

				if ( srElementRect.Height > 0 )
				{
					SpecialRowSeparatorUIElement srElement = (SpecialRowSeparatorUIElement)GridUtils.ExtractExistingElement( oldChildren, typeof( SpecialRowSeparatorUIElement ), true );
					if ( null == srElement )
						srElement = new SpecialRowSeparatorUIElement( this );
					
					srElement.Initialize( this.rowsContext );
					srElement.Rect = srElementRect;

					this.ChildElements.Add( srElement );
				}
			}

			int rowSelectorWidth = band.RowSelectorExtent;
			RowSelectorHeaderStyle rowSelectorHeaderStyle = band.RowSelectorHeaderStyleResolved;
			Rectangle rectRowSelectorHeader = new Rectangle( rectHeaderBand.Left, 
				rectHeaderBand.Top, rowSelectorWidth, rectHeaderBand.Height );

			this.usingFixedHeaders	 = band.UseFixedHeaders;
			this.headerBorderStyle = band.BorderStyleHeaderResolved;

			// Without a column scroll region, nothing is laid out except in the row layout
			// designer. Only the separator row placed above survives.
			if ( !this.RowLayoutDesignerElement && null == colScrollRegion )
			{
				return; 
			}

			Rectangle newRect = new Rectangle(0, 0, 0, 0);
			bool first;
			bool groupHeader;

			bool atLeastOnePerRow = false;
			// The band header takes no room in the row layout designer.
			//
			int bandHeaderHeight = this.RowLayoutDesignerElement ? 0 : 
				band.Header.GetBandHeaderHeight();

			int deltaX;
			int deltaExtendFirstColumn = 0;

			rcrIntersectionElement = (RowColRegionIntersectionUIElement)this.GetAncestor(typeof(RowColRegionIntersectionUIElement));

            if (!this.RowLayoutDesignerElement)
            {
                // In the row area, the band header starts at the band's origin in the scroll
                // region. Group-by rows also add the pre-row area extent.
                if ( forceAlignLeft ) 
                {
                    deltaX = rcrIntersectionElement.ColScrollRegion.GetBandOrigin( band );
					if ( layout.Rows.IsGroupByRows )
                        deltaX += band.PreRowAreaExtent;
                }
						// Use the connector extent if in outlook group by mode and we have
						// fixed headers because we draw a column of pixels for them.
						//
						else if ( ( HeaderPlacement.OncePerGroupedRowIsland == band.HeaderPlacementResolved ) ||
							( layout.ViewStyleImpl.IsOutlookGroupBy && layout.ViewStyleImpl.BandHasFixedHeaders( band ) ) )
                {
                    deltaX = layout.ViewStyleImpl.CalcGroupByConnectorsExtent( band );
                }
                else
                    deltaX = 0;

				rectRowSelectorHeader.Width += deltaX;

                // With ExtendFirstColumn, the first header covers the row selector and the pre-row
                // offset instead of leaving room for a separate element.
                if ( RowSelectorHeaderStyle.ExtendFirstColumn == rowSelectorHeaderStyle )
                    deltaExtendFirstColumn = deltaX;


				if ( band.HeaderVisible )
				{
					if ( band.CardView )
					{
						newRect = rectHeaderBand;
					}
					else
					{
							newRect.Y       = rectHeaderBand.Top;

							newRect.X = band.Header.GetOnScreenOrigin( colScrollRegion, band.HasRowSelectors );

							newRect.Height  = bandHeaderHeight;

							newRect.Width = band.Header.GetExtent( colScrollRegion );

							if ( RowSelectorHeaderStyle.ExtendFirstColumn != rowSelectorHeaderStyle )
							{
								newRect.X += rowSelectorWidth;
								newRect.Width -= rowSelectorWidth;
							}

							newRect.X -= deltaExtendFirstColumn;
							newRect.Width += deltaExtendFirstColumn;

						// The band header always reaches the right edge of the area.
						if (newRect.Right < rectHeaderBand.Right)  
							newRect.Width = newRect.Width +       // force extend to right edge
								(rectHeaderBand.Right - newRect.Right );

						// A left aligned header must not start before the band headers area.
						//
						if ( newRect.Left < rectHeaderBand.Left ) 
						{
							AppearanceData appData = new AppearanceData();
							AppearancePropFlags requestedProps = AppearancePropFlags.TextHAlign;
							band.Header.ResolveAppearance( ref appData, requestedProps );
							if ( HAlign.Left == appData.TextHAlign )
							{
								newRect.Width -= ( rectHeaderBand.Left - newRect.Left );
								newRect.X = rectHeaderBand.Left;
							}
						}

						if ( layout.CanMergeAdjacentBorders( this.headerBorderStyle ) )
						{
							// With merged borders, the header grows by one pixel on each side that
							// touches the parent's edge, so the borders overlap rather than
							// double.
							if ( this.Parent.Rect.Top == rectHeaderBand.Top && layout.IsDisplayLayout )
							{
								newRect.Y      -= 1;
								newRect.Height += 1;
							}

							if ( band.ColHeadersVisibleInSeparateAreaResolved ||
								band.GroupsDisplayed && band.GroupHeadersVisibleInSeparateAreaResolved )
							{
								newRect.Height += 1;
							}

							if ( this.Parent.Rect.Left == rectHeaderBand.Left )
							{
								newRect.X     -= 1;
								newRect.Width += 1;
							}

							if ( this.Parent.Rect.Right == rectHeaderBand.Right )
							{
								newRect.Width += 1;
							}
						}
					}

					HeaderUIElement startHeaderElement = this.AddElementHelper( oldChildren, typeof( HeaderUIElement ), newRect, band.Header, false, true ) as HeaderUIElement;

					// Set the clipping rectangle to an empty rect explicitly
					// to make sure that the header is displayed.
					//
					if ( null != startHeaderElement )
						startHeaderElement.InternalSetClipSelfRegion( Rectangle.Empty );
				}
			}

			// Card view shows only the band header, never column or group headers.
			if ( band.CardView )
				return;

			// use row layout
			if ( band.UseRowLayoutResolved )
			{
				Rectangle area = rectHeaderBand;

				area.Y      += bandHeaderHeight;
                area.Height = rectHeaderBand.Bottom - area.Y;

				// Since we want the row layout functionality to work with fixed headers too,
				// we need to adjust for headers when they are fixed.
				//
				if ( band.UseFixedHeaders && null != colScrollRegion )
				{
					int originDelta = band.GetFixedHeaders_OriginDelta( colScrollRegion );
					area.X -= originDelta;
					area.Width += originDelta;
				}

				// place layout elements

				LayoutContainerHeaderArea layoutArea = band.GetCachedLayoutContainerHeaderArea( );
				layoutArea.Initialize( band, area, this, oldChildren );
				band.HeaderLayoutManager.LayoutContainer( layoutArea, null );

				// place row selector header
				if ( RowSelectorHeaderStyle.SeparateElement == rowSelectorHeaderStyle ||
						RowSelectorHeaderStyle.ColumnChooserButton == rowSelectorHeaderStyle || RowSelectorHeaderStyle.ColumnChooserButtonFixedSize == rowSelectorHeaderStyle )
				{
					AddRowSelectorHeaderElement( oldChildren, rectRowSelectorHeader );
				}
				
				// The row layout manager places all the headers itself, so the regular header loop
				// below must not run.
				return;
			}

			if ( null == colScrollRegion )
				return;

			int x = 0;
			HeaderUIElement lastAddedHeader = null;
			
			VisibleHeadersCollection visibleHeaders = colScrollRegion.VisibleHeaders;

			// To cache the ColumnHeaderHieght and GroupHeaderHeight values.
			BandHeaderMetricsCache bandHeaderMetricsCache = new BandHeaderMetricsCache( band );

			int visibleHeaderCount = visibleHeaders.Count;
			for (int i = 0; i < visibleHeaderCount; i++)
			{
				VisibleHeader vi = visibleHeaders[i];

				if ( null == vi.Header ) 
					continue;

				if (vi.Header.Band != band)
				{
					// Headers of one band are contiguous in VisibleHeaders. Once this band's run
					// has started, the first header of another band ends it.
					if (atLeastOnePerRow)
						break;

					continue;
				}

				atLeastOnePerRow = true;

				if ( vi.Header.IsGroup )
				{
					newRect.Y      = rectHeaderBand.Top + bandHeaderHeight;
					newRect.Height = bandHeaderMetricsCache.GroupHeaderHeight;
				}
				else
				{
					newRect.Y      = rectHeaderBand.Top + bandHeaderHeight + bandHeaderMetricsCache.GroupHeaderHeight;
					// Column headers sit below the band header and the group header row.
					newRect.Height = rectHeaderBand.Height - ( bandHeaderHeight + bandHeaderMetricsCache.GroupHeaderHeight );
				}

				newRect.X       = vi.Header.GetOnScreenOrigin( colScrollRegion, true );
				newRect.Width = vi.Header.Extent;
				if ( vi.Header.LastItem && layout.AutoFitExtendLastColumn )
					if (newRect.Right < rectHeaderBand.Right)
						newRect.Width = newRect.Width + (rectHeaderBand.Right - newRect.Right );

				first           = false;

				if ( vi.Header.FirstItem ) 
				{
					newRect.X       -= deltaExtendFirstColumn;
					newRect.Width   += deltaExtendFirstColumn;

					if ( 0 < band.PreRowAreaExtent && !band.HeaderVisible )
						first = true;
				}

				groupHeader = vi.Header.IsGroup;
			
				bool placeInSeparateRegion;
				if ( groupHeader )
				{
					placeInSeparateRegion = band.GroupHeadersVisibleInSeparateAreaResolved;
				}
				else
				{
					placeInSeparateRegion = band.ColHeadersVisibleInSeparateAreaResolved;
				}
				bool bAlreadyHandledBorderStuff = false;
				bool usingFakeFixedSeparator = false;

				if ( placeInSeparateRegion )
				{
					if ( layout.CanMergeAdjacentBorders( this.headerBorderStyle ) )
					{
						// With merged borders, each header moves one pixel left so that it shares
						// its left border with the previous header. The first header moves only
						// when it sits at the parent's left edge in the display layout.
						if ( !vi.Header.FirstItem || rectHeaderBand.Left == this.Parent.Rect.Left && layout.IsDisplayLayout )
						{
							newRect.X     -= 1;
							newRect.Width += 1;
							bAlreadyHandledBorderStuff = true;
						}

						if ( rectHeaderBand.Top == this.Parent.Rect.Top && layout.GroupByBox.HiddenResolved && ( layout.IsDisplayLayout || band.HeaderVisible ) )
						{
							newRect.Y      -= 1;
							newRect.Height += 1;
						}
					}

					if ( this.usingFixedHeaders )
					{
						if ( !band.IsHeaderFixed( colScrollRegion, vi.Header ) )
						{
							// A scrolling header that ends at or before x is fully hidden by the
							// fixed headers, so no element is made for it.
							if ( newRect.Right <= x ) 
								continue;
						}
						else
							usingFakeFixedSeparator = true;
					}

					// Make sure the header does not go underneath the row selectors.
					//
					if ( RowSelectorHeaderStyle.ExtendFirstColumn != rowSelectorHeaderStyle && vi.Header.FirstItem )
					{
						newRect.X += rowSelectorWidth;
						newRect.Width -= rowSelectorWidth;
					}

					HeaderUIElement header = (HeaderUIElement)this.AddElementHelper( oldChildren, typeof(HeaderUIElement), 
						newRect, vi.Header, false, first );

					// Fake a separator for fixed headers.
					//
					if( !inSelectedHeaderRange && this.usingFixedHeaders && band.IsHeaderFixed(colScrollRegion, vi.Header) && vi.Header.FixOnRightResolved )
					{
						Rectangle sepRect = newRect;
						// The separator is a 3 pixel strip placed just left of the header. For
						// example, a header at X=200 gets a separator covering X=197 to 199.
						sepRect.X -= 3;
						sepRect.Width = 3;
						
						this.AddElementHelper( oldChildren, typeof(HeaderUIElement), 
							sepRect, vi.Header, true, first );							

						inSelectedHeaderRange = true;
					}

					lastAddedHeader = header;
					if ( null != lastAddedHeader )
					{
						Rectangle clipRect = Rectangle.Empty;

						if ( this.usingFixedHeaders )
						{
							if ( newRect.Left < x && !usingFakeFixedSeparator ) 
							{
								clipRect = newRect;
								// The clip keeps only the part right of x. For example, a header
								// from 80 to 150 with x=100 is clipped to X=100 with width 50.
								clipRect.Width = clipRect.Right - x;
								clipRect.X = x;
				
								// If the header lies entirely behind the fixed headers, it is
								// removed. The loop continues so that its clip rect and
								// lastAddedHeader are not used.
								if ( clipRect.Width <= 0 )
								{
                                    this.ChildElements.Remove(lastAddedHeader);
									continue;
								}
							}

							if ( usingFakeFixedSeparator )
							{
								// x is the right edge reached so far by fixed headers. Scrolling
								// headers that start left of x are clipped or dropped, so they
								// never draw under a fixed header.
								x = Math.Max( x, lastAddedHeader.Rect.Right );
							}
						}

						lastAddedHeader.InternalSetClipSelfRegion( clipRect );
					}
				}
					
				if ( groupHeader && band.ColHeadersVisibleInSeparateAreaResolved )
				{
					if ( !placeInSeparateRegion && RowSelectorHeaderStyle.ExtendFirstColumn != rowSelectorHeaderStyle && vi.Header.FirstItem )
					{
						newRect.X += rowSelectorWidth;
						newRect.Width -= rowSelectorWidth;
					}

					// Handle the columns of the group.
					//
					IEnumerable cols = vi.Header.Group.ColumnsResolved;
					if ( null != cols )
					{
						Rectangle labelRect = new Rectangle( 0, 0, 0, 0 );
						int count = -1;
						foreach ( UltraGridColumn column in cols )
						{
							count++;

							if ( column.HiddenResolved )
								continue;

							Rectangle sortArrowRect = new Rectangle( 0, 0, 0, 0 );
							column.CalculateHeaderRect( ref labelRect, ref sortArrowRect, bandHeaderMetricsCache);

							// The label rect is relative to its group, so it is moved to the
							// group's left edge plus the column origin, just below the group
							// header.
							labelRect.Offset( newRect.Left + column.RelativeOrigin, newRect.Bottom );

							if ( vi.Header.FirstItem )
							{
								// Only the first column of the first group is widened by the
								// extension. The other columns move right by the same amount to
								// stay adjacent.
								if ( 0 == count )
									labelRect.Width += deltaExtendFirstColumn;
								else
									labelRect.X += deltaExtendFirstColumn;
							}
				
							if ( vi.Header.LastItem && column.LastItemInLevel && layout.AutoFitExtendLastColumn )
								if (labelRect.Right < rectHeaderBand.Right)
									labelRect.Width += (rectHeaderBand.Right - labelRect.Right );

							if ( layout.CanMergeAdjacentBorders( this.headerBorderStyle ) )
							{
								if ( !( column.FirstItemInLevel && vi.Header.FirstItem && rectHeaderBand.Left != this.Parent.Rect.Left ) )
								{
									// The group header of this column already moved left by one
									// pixel, so only the width grows here.
									if ( bAlreadyHandledBorderStuff == false )
									{
										labelRect.X     -= 1;
									}
									labelRect.Width += 1;
								}

								if ( rectHeaderBand.Top == this.Parent.Rect.Top ||
									band.GroupHeadersVisibleInSeparateAreaResolved || column.LevelResolved > 0 )
								{
									labelRect.Y      -= 1;
									labelRect.Height += 1;
								}
							}

							bool usingFF = false;
							if ( this.usingFixedHeaders )
							{
								bool isHeaderFixed = band.IsHeaderFixed( colScrollRegion, column.Header );
                                if ( !isHeaderFixed && labelRect.Right <= x ) 
									continue;
							
								usingFF = isHeaderFixed;
							}

							// Make sure the header does not go underneath the row selectors.
							//
							if ( RowSelectorHeaderStyle.ExtendFirstColumn != rowSelectorHeaderStyle )
							{
								// The first column gives up the row selector width. Later columns
								// in the first group move left by the same amount, because the
								// group rect was already shifted right.
								if ( column.Header.FirstItem ) 
									labelRect.Width -= rowSelectorWidth;
								else if ( vi.Header.FirstItem )
									labelRect.X -= rowSelectorWidth;
							}

                            UIElement element = this.AddElementHelper( oldChildren, typeof(HeaderUIElement), 
                                labelRect, column.Header, false,
								!band.GroupHeadersVisibleInSeparateAreaResolved && first );
                            
                            lastAddedHeader = element as HeaderUIElement;
							if ( null != lastAddedHeader )
							{
								Rectangle clipRect = Rectangle.Empty;
							
								if ( this.usingFixedHeaders )
								{
									if ( labelRect.Left < x && !usingFF )
									{
										clipRect = labelRect;
										clipRect.Width = clipRect.Right - x;
										clipRect.X = x;
				
										if ( clipRect.Width <= 0 )
										{
											this.ChildElements.Remove( lastAddedHeader );
											continue;
										}
									}

									if ( usingFF )
									{
										x = Math.Max( x, lastAddedHeader.Rect.Right );
									}
								}
								lastAddedHeader.InternalSetClipSelfRegion( clipRect );
							}

							// Only the first visible column of a group can draw the header cut.
							first = false;
						}
					}

				}
			}
			if ( RowSelectorHeaderStyle.SeparateElement == rowSelectorHeaderStyle ||
					RowSelectorHeaderStyle.ColumnChooserButton == rowSelectorHeaderStyle || RowSelectorHeaderStyle.ColumnChooserButtonFixedSize == rowSelectorHeaderStyle )
			{
				AddRowSelectorHeaderElement( oldChildren, rectRowSelectorHeader );
			}
		}

		/// <summary>
		/// Returns null, and adds nothing, when rect lies fully outside this element. Otherwise it
		/// reuses an old HeaderUIElement when one is available.
		/// </summary>
		internal UIElement AddElementHelper( UIElementsCollection oldList, Type type, Rectangle rect, 
			HeaderBase header, bool isRightFixedHeaderSeparator, bool bDrawHeaderCut )
		{
			// No need to generate elements for those portions that are not
			// visible

			if ( !rect.IntersectsWith( this.rectValue ) )
				return null;

			// get and inititialze the element

			HeaderUIElement element = (HeaderUIElement)UIElement.ExtractExistingElement( oldList, typeof( HeaderUIElement ), true );

			if ( null == element )
				element = new HeaderUIElement( this );

			element.InitializeHeader( header, isRightFixedHeaderSeparator );

			// position and size the element

			element.Rect = rect;

			// add it to ourselves

			if ( null != element )
				this.ChildElements.Add( element );

			return element;
		}

		/// <summary>
		/// Returns null when rect lies outside this element, and reuses an old row selector header
		/// element when one is available.
		/// </summary>
		internal UIElement AddRowSelectorHeaderElement( UIElementsCollection oldList, Rectangle rect )
		{
			// No need to generate elements for those portions that are not
			// visible

			if ( !rect.IntersectsWith( this.rectValue ) )
				return null;

			// get and inititialze the element

			RowSelectorHeaderUIElement element = (RowSelectorHeaderUIElement)UIElement.ExtractExistingElement( oldList, typeof( RowSelectorHeaderUIElement ), true );

			if ( null == element )
				element = new RowSelectorHeaderUIElement( this );

			// position and size the element

			element.Rect = rect;

			// add it to ourselves

			if ( null != element )
				this.ChildElements.Add( element );

			return element;	
		}

		#endregion //PositionChildElements

		#region DrawBackColor

		/// <summary>
		/// Overridden. Called to draw the element's back ground color.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// We resolve the background color of all the child elements including the header element individually
			// so skip the base implementation.
			//
		}

		#endregion // DrawBackColor

		#region DrawImageBackground

		/// <summary>
		/// Overridden. Called to draw the element's background image.
		/// </summary>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// We resolve the background image of all the child elements including the header element individually
			// so skip the base implementation.
			//
		}

		#endregion // DrawImageBackground

		#region BorderStyle

		/// <summary>
		/// Overriden. No border.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		#endregion //BorderStyle

		#region BorderSides

		/// <summary>
		/// Overriden. No border.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return 0;
			}
		}

		#endregion //BorderSides

		#region InternalSetClipSelfRegion

		internal void InternalSetClipSelfRegion( Rectangle clipSelfRect )
		{
			this.clipSelfRect = clipSelfRect;
		}

		#endregion // InternalSetClipSelfRegion

		#region ClipSelf, ClipSelfRect, Region - OVERRIDDEN

		/// <summary>
		/// Overriden. Indicates whether to use ClipSelfRect to clip the element from drawing and display
		/// only the part that's within the clip rectangle.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				// An empty clipSelfRect means this element is drawn unclipped.
				return  ! this.clipSelfRect.IsEmpty;
			}
		}

		/// <summary>
		/// Overriden. Returns the rectangle of the element to display.
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				return this.clipSelfRect.IsEmpty ? base.Region : new Region( this.clipSelfRect );
			}
		}

		/// <summary>
		/// Overriden. Offsets the rect of the element by the specified amount in x and y directions.
		/// If the recurisve flag is true, it will offset the descendent elements by the specified
		/// amount as well.
		/// </summary>
		/// <param name="deltaX">Amount to offset the rect in the x direction.</param>
		/// <param name="deltaY">Amount to offset the rect in the y direction.</param>
		/// <param name="recursive">Whether to offset the descendent elements as well.</param>
		public override void Offset( int deltaX, int deltaY, bool recursive )
		{
			// Offset the invalide rect if it's not empty
			//
			if ( ! this.clipSelfRect.IsEmpty )
				this.clipSelfRect.Offset( deltaX, deltaY );

			base.Offset( deltaX, deltaY, recursive );
		}

		/// <summary>
		/// Overriden.
		/// </summary>
		protected override Rectangle IntersectInvalidRect( Rectangle invalidRect, int rightToLeftOffset, float zoomFactor )
		{
			if ( this.clipSelfRect.IsEmpty )
				return base.IntersectInvalidRect( invalidRect, rightToLeftOffset, zoomFactor );

			Rectangle clipRectangle = this.clipSelfRect;

			// The clip rect is kept in left-to-right coordinates, so it is mirrored within this
			// element's rect before it is offset and zoomed.
			if ( this.RightToLeftResolved )
				UIElementDrawParams.MirrorRect( this.rectValue, ref clipRectangle, false );

			clipRectangle.Offset( rightToLeftOffset, 0 );

			clipRectangle = Utilities.GetRectangleForZoomFactor( clipRectangle, zoomFactor, false );

			return Rectangle.Intersect( clipRectangle, invalidRect );
		}

		#endregion // ClipSelf, ClipSelfRect, Region - OVERRIDDEN

		#region DrawingClipSelfRect

		internal Rectangle DrawingClipSelfRect
		{
			get
			{
				return GridUtils.CalculateDrawingClipSelfRect( this, this.clipSelfRect ); 
			}
		}

		#endregion // DrawingClipSelfRect

		#region UI Automation Provider Methods

		/// <summary>
		/// CreateUIAutomationProvider
		/// </summary>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
		{
			RowColRegionIntersectionUIElement rowColRegionIntersectionUIElement = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;
			
			if ( rowColRegionIntersectionUIElement != null )
			{
				return rowColRegionIntersectionUIElement.GetBandHeadersUiaProviderStub( this.rowsContext ).Provider;
			}

			return null;
		}

		/// <summary>
		/// Return the UIElement's underlying UI Automation provider
		/// </summary>
		public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				// A provider is requested on every access, through the intersection ancestor's
				// stub for this rows collection.
				return this.CreateUIAutomationProvider();
			}
		}

		/// <summary>
		/// IsUiaElement
		/// </summary>
		public override bool IsUiaElement
		{
			get
			{
				return true;
			}
		}

		#endregion UI Automation Provider Methods

		#region Class BandHeaderMetricsCache

		// To cache the ColumnHeaderHieght and GroupHeaderHeight values.
		internal class BandHeaderMetricsCache
		{
			#region Private Vars

			private UltraGridBand band;
			private int? columnHeaderHeight;
			private int? groupHeaderHeight;
			private int? totalHeaderHeight;

			#endregion // Private Vars

			#region Constructor

			internal BandHeaderMetricsCache( UltraGridBand band )
			{
				this.band = band;
			}
			#endregion // Constructor

			#region ColumnHeaderHeight

			public int ColumnHeaderHeight
			{
				get
				{
					if ( null == this.columnHeaderHeight )
						this.columnHeaderHeight = this.band.GetColumnHeaderHeight( );

					return this.columnHeaderHeight.Value;
				}
			}

			#endregion // ColumnHeaderHeight

			#region GroupHeaderHeight

			public int GroupHeaderHeight
			{
				get
				{
					if ( null == this.groupHeaderHeight )
						this.groupHeaderHeight = this.band.GroupHeaderHeight;

					return this.groupHeaderHeight.Value;
				}
			}
			
			#endregion // GroupHeaderHeight

			#region TotalHeaderHeight

			public int TotalHeaderHeight
			{
				get
				{
					if ( null == this.totalHeaderHeight )
					{
						this.totalHeaderHeight = this.band.GetTotalHeaderHeight( );
					}

					return (int)this.totalHeaderHeight;
				}
			}

			#endregion // TotalHeaderHeight

		}

		#endregion // Class BandHeaderMetricsCache
	}
}
