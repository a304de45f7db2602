namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// This view style is just like VS_Vertical except that it also supports sorting and grouping of data on columns.
    /// </summary>
    internal class ViewStyleOutlookGroupBy : ViewStyleVertical
    {
		internal ViewStyleOutlookGroupBy( UltraGridLayout layout ) : base( layout )
		{
		}

        internal override bool IsOutlookGroupBy { get { return true; } }

		internal override void AdjustBandOrigin( UltraGridBand band,
			UltraGridBand priorBand, ref int origin )
		{
			if ( band.ParentBand != null )
				origin = band.ParentBand.GetOrigin() + band.ParentBand.PreRowAreaExtent;
			else
				origin = 0;

			// Make sure that group by columns have the proper
			// offset when returning the origin
			//
			int groupByIndent = 0;
			if ( band.HasGroupBySortColumns )
				groupByIndent = CalculateGroupByIndent( band );
			// The group-by indent is added after the parent offset, so it is applied once, on top
			// of the parent's pre-row area.
			origin += groupByIndent;
		}

		internal override void AdjustExclusiveMetrics( ColScrollRegion csr, HeaderBase header, HeaderBase priorHeader )
		{
			int origin = 0;
			// Only the first header takes the group-by indent and parent offset. Every later
			// header follows on from the previous header.
			if ( header.FirstItem )
				{
                    origin = ViewStyleOutlookGroupBy.CalculateGroupByIndent(header.Band);
                    if(header.Band.ParentBand != null)
                        origin += header.Band.ParentBand.GetOrigin() + header.Band.ParentBand.PreRowAreaExtent;
			}
			else if ( priorHeader != null )
			{
				origin += priorHeader.Extent + priorHeader.Origin;
			}
			SetExclusiveMetrics( header, origin );
		}

        /// <summary>
        /// Called to make new VisibleRow objects properly
        /// oriented going forward
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="visibleRow">Visible Row.</param>
        protected override void OrientVisibleRowForward(
			ref VisibleRowFetchRowContext context,
            VisibleRow visibleRow  )
        {
			HeaderPlacement headerPlacement = visibleRow.Band.HeaderPlacementResolved;
			bool isGroupByRow = visibleRow.Row.IsGroupByRow;

            if ( null == context.lastRowInserted )
            {        
                visibleRow.Tier = 0;
                // Rows in the bottom fixed-rows context start at the region's top and do not leave
                // room for the fixed headers.
                int fixedHeaderOffset = context.isBottomFixedRowsContext ? 0 : GetFixedHeaderHeight();
				visibleRow.SetTop( fixedHeaderOffset + context.rowScrollRegion.scrollOffset );

				this.SetHasHeaderHelper(
					ref context, 
					visibleRow,
					HeaderPlacement.OncePerGroupedRowIsland == headerPlacement || 
					! isGroupByRow );
                
                visibleRow.PostRowSpacing = 0;
                visibleRow.SpecialFlags = this.CalculateRowSpecialFlags( visibleRow, null );   
                return;
            }

            // row follows the last row inserted on the next tier
            visibleRow.Tier = context.lastRowInserted.Tier + 1;

            bool sameBand = visibleRow.Band == context.lastRowInserted.Band;

            // Group-by rows get a header only when headers are placed once per grouped row island.
            //
            bool hasHeader;
            if ( HeaderPlacement.OncePerGroupedRowIsland == headerPlacement )
                hasHeader = ! sameBand;				
            else
            {
                if ( isGroupByRow )
                    hasHeader = false;
                else
                    hasHeader = ! sameBand || 
                        ( visibleRow.Row.ParentRow != context.lastRowInserted.Row.ParentRow ) ;
            }

            this.SetHasHeaderHelper( ref context, visibleRow, hasHeader );
       
            int postSpace = 0;
            // Empty and summary rows of the same band get no spacing before them.
            if ( ! sameBand ||
                    ( ! visibleRow.Row.IsEmptyRow && ! visibleRow.Row.IsSummaryRow ) )
            {
                if ( hasHeader )
                {
                    // No spacing is added between a group-by row and its own first child that
                    // carries a header.
                    if ( ! ( context.lastRowInserted.Row is UltraGridGroupByRow ) ||
                        ( context.lastRowInserted.Row != visibleRow.Row.ParentRow  ) ) 
                    {
                        postSpace = this.Layout.InterBandSpacing;
                    }
                }
                else if ( ! ( context.lastRowInserted.Row is UltraGridGroupByRow ) &&
                        ( context.lastRowInserted.Row == visibleRow.Row.ParentRow ) )
                {
                    postSpace = this.Layout.InterBandSpacing;
                }
            }

			// Set the context.lastRowInserte.PostRowSpacing here !!!
			context.lastRowInserted.PostRowSpacing = postSpace;

			// The top uses the spacing that was just set, so it must be assigned before this line.
			visibleRow.SetTop( context.lastRowInserted.GetTop() + context.lastRowInserted.GetTotalHeight() 
				+ context.lastRowInserted.PostRowSpacing );

			SetNextCrossBandSibling( ref context, visibleRow );

			visibleRow.SpecialFlags = CalculateRowSpecialFlags(visibleRow, context.lastRowInserted);
        }

		/// <summary>
		/// Called to make new VisibleRow objects properly
		/// oriented going backward
		/// </summary>
        /// <param name="context">The context.</param>
        /// <param name="visibleRow">Visible row.</param>
        protected override void OrientVisibleRowBackward(
			ref VisibleRowFetchRowContext context,
			VisibleRow visibleRow )
		{	
			HeaderPlacement headerPlacement = visibleRow.Band.HeaderPlacementResolved;
 
			if ( null == context.lastRowInserted )
			{
				// The bottom-most row starts at tier 5000, and rows added above it count down.
				visibleRow.Tier = 5000;
				visibleRow.SetTop(  context.rowScrollRegion.Extent - visibleRow.GetTotalHeight() );
				// A row that would cover the band's header area is moved to the region's top.
				if ( visibleRow.Band.GetTotalHeaderHeight() 
					>= visibleRow.GetTop() + context.rowScrollRegion.ScrollOffset)
				{
					visibleRow.SetTop( context.rowScrollRegion.ScrollOffset );
				}

				SetHasHeaderHelper( 
					ref context, 
					visibleRow,
					0 >= visibleRow.GetTop() );
				visibleRow.PostRowSpacing = 0;
				return;
			}
       
            visibleRow.Tier = context.lastRowInserted.Tier - 1;
            
            bool sameBand = visibleRow.Band == context.lastRowInserted.Band;

            bool hasHeader;
            if ( HeaderPlacement.OncePerGroupedRowIsland == headerPlacement )
                hasHeader = ! sameBand;				
            else
            {
                // Group-by-rows don't support headers.
                // 
                if ( context.lastRowInserted.Row.IsGroupByRow )
                    hasHeader = false;
                else
                    hasHeader = ! sameBand || 
                        ( visibleRow.Row.ParentRow != context.lastRowInserted.Row.ParentRow ) ;
            }

			// We are going backwards and therefore need to set the header on the
			// lastRowInserted visible row because otherwise it would be processed
			// in the next iteration as the newly added last row and we would never
			// get a chance to correct the value.
			//
			this.SetHasHeaderHelper( ref context, context.lastRowInserted, hasHeader );

            // and, if it has headers, give it more room
            if ( context.lastRowInserted.HasHeader )
            {
				// The row below moves up to make room for its headers. This must follow the
				// SetHasHeaderHelper call above.
				context.lastRowInserted.SetTop( context.lastRowInserted.GetTop() 
                    - context.lastRowInserted.Band.GetTotalHeaderHeight( ) );
            }

            int postSpace = 0;
            if ( ! sameBand ||
                    ( ! visibleRow.Row.IsEmptyRow && ! visibleRow.Row.IsSummaryRow ) )
            {
                if ( hasHeader )
                {
                    if ( ! ( visibleRow.Row is UltraGridGroupByRow) ||
                        ( context.lastRowInserted.Row.ParentRow != visibleRow.Row  ) )
                    {
                        postSpace = this.Layout.InterBandSpacing;
                    }
                }
                else if ( ! ( visibleRow.Row is UltraGridGroupByRow ) &&
                        ( context.lastRowInserted.Row.ParentRow == visibleRow.Row ) )
                {
                    postSpace = this.Layout.InterBandSpacing;
                }
            }

            visibleRow.PostRowSpacing = postSpace;

			visibleRow.SetTop( context.lastRowInserted.GetTop() 
				- (visibleRow.GetTotalHeight() + visibleRow.PostRowSpacing ) );

			// Once the row reaches the top of the region it is pinned there and always gets
			// headers.
			if ( 0 >= visibleRow.GetTop() + context.rowScrollRegion.ScrollOffset )
			{
				visibleRow.SetTop( context.rowScrollRegion.ScrollOffset );
				// It should draw headers in this case since we are at the top.
				//
				this.SetHasHeaderHelper( ref context, visibleRow, true );
				return;
			}

			SetHasHeaderHelper( ref context, visibleRow, false );
		}

		// Overrode CalculateRowSpecialFlags to exclude DrawParentConnector and to
		// include DrawLongParentConnector so we draw connectors between parent and
		// group-by and child rows of the group-by row, but not a connector for the
		// group-by row itself.
		// 
        /// <summary>
        /// Calculates the row special flags.
        /// </summary>
        /// <param name="visibleRow">Visible row.</param>
        /// <param name="lastVisibleRow">Last visible row.</param>
        /// <returns></returns>
		protected override ViewStyleSpecialFlags CalculateRowSpecialFlags( VisibleRow visibleRow, VisibleRow lastVisibleRow )
		{
			ViewStyleSpecialFlags flags = base.CalculateRowSpecialFlags( visibleRow, lastVisibleRow );

			// Always exclude DrawParentConnector.
			//
			flags &= ~ ViewStyleSpecialFlags.DrawParentConnector;

			// Always include DrawLongParentConnector.
			//
			flags |= ViewStyleSpecialFlags.DrawLongParentConnector;

			return flags;
		}

		internal override bool SupportsGroupByRows
        {
            get 
            {
                return true;
            }
        }
    }
}
