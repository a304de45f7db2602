using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.Layout;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Printing manager for UltraGrid
	/// </summary>
	internal class PrintManager
	{
		private static int PAGE_WIDTHS_ARRAY_MAX = 10000;

		// Text used to measure the height of an empty header or footer section.
		//
		private const string defaultTestString = "lWg";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="grid">grid for printing manager</param>
		internal PrintManager(UltraGrid grid)
		{
			this.grid = grid;
		}

		#region PrintDocument
		/// <summary>
		/// Accessor method for printDocument
		/// </summary>
        internal System.Drawing.Printing.PrintDocument PrintDocument
		{
			get
			{
				if (this.printDocument == null) 
				{
                    this.printDocument = new System.Drawing.Printing.PrintDocument();
					printDocument.PrinterSettings.FromPage = 1;
					printDocument.PrinterSettings.ToPage = 1;
					printDocument.PrinterSettings.MinimumPage = 1;
				}

				return this.printDocument;
			}
            set
            {
                if (this.printDocument != value)
                {
                    this.printDocument = value;
                }

				// Make sure the page range bounds are valid.
				// 
				if ( 0 == printDocument.PrinterSettings.FromPage ) 
				{
					printDocument.PrinterSettings.FromPage = 1;
					printDocument.PrinterSettings.MinimumPage = 1;
				}

				if ( 0 == printDocument.PrinterSettings.ToPage )
					printDocument.PrinterSettings.ToPage = 1;

				// The cached physical page size has to be recalculated for the new document.
				// 
				this.physicalPaperSizeDirtyFlag = true;
            }
        }

		#endregion

		#region CalledFromPrint

		internal bool CalledFromPrint
		{
			set
			{
				if ( this.calledFromPrint != value )
					this.calledFromPrint = value;
			}
		}

		#endregion // CalledFromPrint


		#region CurrentPrintingPage
		/// <summary>
		/// Accessor method for currentPrintingPage
		/// </summary>
		internal Page CurrentPrintingPage
		{
			get
			{
				if (this.currentPrintingPage == null) 
				{
					this.currentPrintingPage = new Page( 0,0 );
				}

				return this.currentPrintingPage;
			}
		}

		#endregion

		#region Calculate Page Dimensions

		/// <summary>
		/// Calculates page sizes
		/// </summary>
		private void CalculatePageDimensions()
		{
			Cursor c = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// Reset the logical page info holder before calling into SetScaleFactor
			// in case the SetScaleFactor etc... fire the InitializeLogicalPrintPage event.
			//
			this.ResetLayoutInfoHolder( );

			// Scale first, horizontal origins second, first rows last: each step reads values the
			// previous one sets (scaleFactor, then logicalPageDimensions.Width).
			this.SetScaleFactor();

			this.CalculateHorizontalOrigins();

			this.CalculateFirstRows();

			hasCalculatedPageDimensions = true;
			Cursor.Current = c;
		}
	
		private bool HasCalculatedPageDimensions
		{
			get
			{
				return this.hasCalculatedPageDimensions;
			}
		}

		#endregion

		#region Calculate horizontal extents
		internal LogicalPageInfo GetLogicalPageInfo( int logicalPage )
		{
			return logicalPageList[ logicalPage ];
		}

		private void SetPageHOrigin( int page, long origin )
		{
			pageHOrigin[ page ] = origin;
		}

		private long GetPageHOrigin( int page )
		{
			return pageHOrigin[ page ];
		}

		/// <summary>
		/// Calculates the horizontal origin of each page.
		/// </summary>
		private void CalculateHorizontalOrigins()
		{			
			if ( !this.IsPrintingCards )
			{
				this.GetBandsOverallWidth( true );
				return;
			}

			this.CalculateCardViewHorizontalOrigins();
		}

		private void SetScaleFactor()
		{
			// Dirtying here makes the page size get recalculated from the current document before
			// it is used for maxExtent.
			this.physicalPaperSizeDirtyFlag = true;

			int fitWidthToPages = this.logicalPageLayoutInfoHolder.FitWidthToPages;
			this.scaleFactor = 1;
				
			// Zero or a negative FitWidthToPages leaves the scale factor at 1 and lets the grid
			// spread over as many horizontal pages as it needs.
			if (fitWidthToPages > 0)
			{
				double bandsOverall = grid.PrintLayout.BandsOverallExtent;
				// The scale factor first gets a proportional guess, then drops by 0.001 per pass
				// until the band width fits. Example: bands 3000 wide, page width 1000,
				// FitWidthToPages 2 gives a first guess of 2000 / 3000 = 0.667.
				double maxExtent = this.PhysicalPageMarginBoundsSize.Width * fitWidthToPages;
				if (this.GetBandsOverallWidth( false ) > maxExtent)
				{
					// bandsOverall holds BandsOverallExtent here, while the check above uses
					// GetBandsOverallWidth, so the first guess can still be too large; the loop
					// below settles it.
					this.scaleFactor = maxExtent / bandsOverall;

					bandsOverall = this.GetBandsOverallWidth( false );
					// Each pass recalculates the width at the new scale factor, so the loop runs
					// until the measured width fits within FitWidthToPages page widths.
					while( bandsOverall > maxExtent )
					{
						this.scaleFactor -= 0.001;

						bandsOverall = this.GetBandsOverallWidth( false );
					}
				}
			}
		}


		internal LogicalPageLayoutInfo DefaultLayoutInfo
		{
			get
			{
				if ( null == this.defaultLayoutInfo )
					this.defaultLayoutInfo = new LogicalPageLayoutInfo( this.grid );

				return this.defaultLayoutInfo;
			}
		}
		#endregion

		#region Calculate First Rows

		// This array stores the leftmost col's origin for each horizontal page
		//
		private long[] pageHOrigin = new Int64[ PAGE_WIDTHS_ARRAY_MAX ];

		/// <summary>
		/// Access for printPreviewSettings 
		/// </summary>
		internal PrintPreviewSettings PrintPreviewSettings
		{
			get
			{
				if (this.printPreviewSettings == null) 
				{
					this.printPreviewSettings = new PrintPreviewSettings();
				}
				return this.printPreviewSettings;
			}
		}

		/// <summary>
		/// Calculates the first row of each logical page
		/// </summary>
		private void CalculateFirstRows()
		{
			if (this.IsPrintingCards)
			{
				this.CalculateFirstCards();
				return;
			}

			// If there are no visible rows, still add a page so that the headers get printed.
			//
			if (grid.PrintLayout.Rows.VisibleRowCount <= 0)
			{
				this.AddLogicalPrintPage( null );
				return;
			}

			UltraGridRow firstRow = grid.PrintLayout.Rows.GetFirstVisibleRow( );
			RowScrollRegion rowScrollRegion = grid.PrintLayout.RowScrollRegions[0];
			
			
			// loop until the calculation is complete
			//
			bool fContinue = true;
			
			fContinue = this.AddLogicalPrintPage( firstRow );
			if ( !fContinue )
				return;


			// Offset for scrolling
			//
			int scrollOffset = 0;

			ClipRowBehavior clipRowBehavior = this.ClipRowBehaviorResolved;

			do
			{
				// calculate the available height
				// remove the logical page header and footer height from the available printing area
				//
				double logicalPageFooterHeight;
				double logicalPageHeaderHeight;

				// initialize values that may be specified in the event but may not

				if (this.LogicalPageLayoutInfoHolder.PageFooterHeight == -1)
					logicalPageFooterHeight = 0;
				else
					logicalPageFooterHeight = this.LogicalPageLayoutInfoHolder.PageFooterHeight;

				if (this.LogicalPageLayoutInfoHolder.PageHeaderHeight == -1)
					logicalPageHeaderHeight = 0;
				else
					logicalPageHeaderHeight = this.LogicalPageLayoutInfoHolder.PageHeaderHeight;

				// add the top and bottom border thickness for the logical page header and footer
				//
				logicalPageHeaderHeight += 2 * grid.PrintLayout.GetBorderThickness(this.LogicalPageLayoutInfoHolder.PageHeaderBorderStyle);

				logicalPageFooterHeight += 2 * grid.PrintLayout.GetBorderThickness(this.LogicalPageLayoutInfoHolder.PageFooterBorderStyle);

				// Start off printable area's height.
				// 
				Size printableHeightSize = this.PhysicalPageMarginBoundsSize;
				double PrintableHeight = printableHeightSize.Height;
				UltraGridLayout printLayout = grid.PrintLayout;
				// The layout border is added before scaling and subtracted after it, so the border
				// offsets against the unscaled height rather than being scaled with it.
				PrintableHeight += ( printLayout.GetBorderThickness( printLayout.BorderStyle ) * 2 );

				// we need to divide the height by the scale factor
				// to get the actual number
				//
				PrintableHeight = PrintableHeight / scaleFactor;
				
				// calculate the new height including the page header and footer
				//
				PrintableHeight = PrintableHeight - ( logicalPageFooterHeight + logicalPageHeaderHeight );

				PrintableHeight -= printLayout.GetBorderThickness(printLayout.BorderStyle) * 2;

				// The row scroll region starts below the logical page header.
				//
				rowScrollRegion.Origin = (int)logicalPageHeaderHeight;
				
				// set the new extent
				//
				rowScrollRegion.Height = (int)PrintableHeight;

				// start off by setting the first and last rows in the form
				// of a visible row
				// 
				rowScrollRegion.SetFirstRow( firstRow );
				
				// now set the offset
				//
				rowScrollRegion.scrollOffset = scrollOffset;

				// Once we've changed the offset, we need to reset the visible rows and then
				// regenerate them.
				rowScrollRegion.SetDestroyVisibleRows();

				// Reset the visible rows collection so that the offset is accounted for
				//
				rowScrollRegion.RegenerateVisibleRows();

				VisibleRowsCollection vrs = rowScrollRegion.VisibleRows;

				if (vrs.Count == 0)
				{
					// If there are no visible rows, we still need to show the column headers.
					//
					this.AddLogicalPrintPage( null );
					return;
				}

				
				int visibleRowNumber = 0;

				// Position of the first printed row.
				//
				int firstPrintedRowVisiblePosition = vrs[ 0 ].Top;

				// go through each visible row
				//
				for ( int i = 0; i < vrs.Count; i++ )
				{
					visibleRowNumber++;

					// get the visible row
					//
					VisibleRow visibleRow = vrs[ i ];
				
					// since iterating is incremental
					// set the first row to be the row
					// of the visible row
					//
					firstRow = visibleRow.Row;
					
					// get the position and height of the visible row
					//
					int visibleRowPosition = visibleRow.Top;
					int  visibleRowHeight = visibleRow.GetTotalHeight();

					int rowHeight = rowScrollRegion.Extent;

					// In the first iteration check to see if the headers are too tall
					// to fit on the page. If they are inform the developer.
					//
					if (visibleRowPosition > rowHeight && 1 == visibleRowNumber )
					{
						// Fire this event before informing the developer so he can take
						// the appropriate action outside of the event.
						//
						ErrorEventArgs e = new ErrorEventArgs( ErrorType.Printing,
							Infragistics.Shared.SR.GetString( "HeadersAreTooTallToPrint_Text" ) );

						this.grid.FireEvent( GridEventIds.Error, e );

						// A handler that cancels the Error event suppresses the message box. In
						// either case the calculation stops.
						if ( !e.Cancel )
						{
							Form form = this.grid.PrintLayout.Form;							

							MessageBoxButtons buttons = MessageBoxButtons.OK;
							DialogResult result = UltraMessageBoxManager.Show(form ,e.ErrorText,
								Shared.SR.GetString("PrintingError_Dialog_Title"), buttons, MessageBoxIcon.Error);
						}

						return;
					}

					// check to see if the row should start a new printed page
					//
					if (visibleRowNumber > 1 && visibleRow.Row.StartsNewPrintedPage && visibleRow.Top != firstPrintedRowVisiblePosition )
					{
						scrollOffset = 0;

						rowScrollRegion.SetFirstRow( firstRow );
						rowScrollRegion.scrollOffset = scrollOffset;
						rowScrollRegion.RegenerateVisibleRows();
						
						// Records the space left unused on the page being closed before the forced
						// break starts a new one.
						this.logicalPageList[ logicalPageDimensions.Height - 1 ].UnusedDataHeight = rowHeight - visibleRowPosition;

						fContinue = this.AddLogicalPrintPage( firstRow, scrollOffset );
						break;
					}

					// check to see if the next visible
					// row is out of the extent region
					//
					if ( visibleRowPosition + visibleRowHeight > rowHeight )
					{
						// If it's the first row then that means it's too tall to be printed in one 
						// single page, so set the scrollingOffset to print the row accross multiple pages.
						//
						if ( 1 == visibleRowNumber )
						{
							// A row taller than the page continues on the next page: the offset is
							// how far the row runs past the bottom, taken from the row's position
							// relative to the region extent.
							scrollOffset = visibleRowPosition - rowHeight;

							// With cell based clipping, adjust the offset so that only whole cells get printed.
							//
							if ( ClipRowBehavior.CellBased == clipRowBehavior )
							{
								int offset = AdjustScrollOffsetForWholeCells( visibleRow, scrollOffset );
								// Cell-based adjustment is applied only when it moves the cut by
								// less than a page. Otherwise the pixel cut is kept so each page
								// still makes progress.
								if ( offset < rowHeight )
									scrollOffset += offset;								
							}
						}
						else
						{
							// Else reset the scrollOffset.
							//
							scrollOffset = 0;
						}

						rowScrollRegion.SetFirstRow( firstRow );
						rowScrollRegion.scrollOffset = scrollOffset;
						rowScrollRegion.RegenerateVisibleRows();

						fContinue = this.AddLogicalPrintPage( firstRow, scrollOffset );
						break;
					}
					else
					{
						// if it is not, we don't need to create
						// a new page
						//
						fContinue = false;
					}
				}
			}
			// if we need to continue, calculate the next page
			//
			while (fContinue == true);			
		}
		#endregion

		#region Print Preview
		/// <summary>
		/// Shows the print preview dialog
		/// </summary>
		internal void ShowPrintPreviewDialog()
		{
			this.physicalPaperSizeDirtyFlag = true;

			PrintPreviewDialog dlg = new PrintPreviewDialog();

			try
			{
				dlg.Document = this.PrintDocument;

				// Apply the printPreviewSettings to the print preview dlg.
				//
				if ( null != this.printPreviewSettings )
				{
					if ( this.printPreviewSettings.Zoom != -1 && null != dlg.PrintPreviewControl ) 
						dlg.PrintPreviewControl.Zoom = this.printPreviewSettings.Zoom;
				}

				// By default PrintPreview dialog will come up larger than the screen
				dlg.Height = 500; 
				dlg.Width = 400;

				// Manual positioning is needed for either coordinate to take effect.
				if ( this.PrintPreviewSettings.DialogLeft != -1 || this.PrintPreviewSettings.DialogTop != -1 )
					dlg.StartPosition = FormStartPosition.Manual;	// so that the coordinatres are honored to be the top left of the dialog

				if ( this.PrintPreviewSettings.DialogLeft != -1 ) 
					dlg.Left = this.PrintPreviewSettings.DialogLeft;

				if ( this.PrintPreviewSettings.DialogTop != -1 ) 
					dlg.Top = this.PrintPreviewSettings.DialogTop;

				if ( this.PrintPreviewSettings.DialogHeight != -1 ) 
					dlg.Height = this.PrintPreviewSettings.DialogHeight;

				if ( this.PrintPreviewSettings.DialogWidth != -1 ) 
					dlg.Width = this.PrintPreviewSettings.DialogWidth;

				if ( null != this.PrintPreviewSettings.DialogCaption )
					dlg.Text = this.PrintPreviewSettings.DialogCaption;

				if ( null != this.PrintPreviewSettings.DialogIcon )
					dlg.Icon = this.PrintPreviewSettings.DialogIcon;

			
				dlg.ShowDialog();
				// The document is detached before disposal so that disposing the dialog leaves the
				// shared PrintDocument intact.
				dlg.Document = null;
			}
			finally
			{
                if (dlg != null) dlg.Dispose();
			}
		}

		private void SetStartPage()
		{
			if ( PrintRange.AllPages == PrintDocument.PrinterSettings.PrintRange )
			{
				// if printing all pages
				// set the CurrentLogicalPage structure to 
				// the first printing page - 0,0 are the
				// coordinates of the first page
				//
				CurrentPrintingPage.Reset();
			}
			else
			{
				// if not printing all pages
				// convert the physical page specified to the logical page
				//
				ConvertPhysicalToLogicalPage( CurrentPrintingPage, PrintDocument.PrinterSettings.FromPage );
			}
		}

		/// <summary>
		/// Converts the physical page to logical page
		/// </summary>
		/// <param name="LogicalPage">Page that receives the logical coordinates</param>
		/// <param name="PhysicalPage">1-based physical page number</param>
		private void ConvertPhysicalToLogicalPage(Page LogicalPage, int PhysicalPage )
		{
			// Physical page is 1-based. Logical pages are 0-based.
			//
			if ( 1 == PhysicalPage )
			{
				LogicalPage.x = 0;
				LogicalPage.y = 0;
				return;
			}
			
			PhysicalPage -= 1;
			// Pages are numbered across and then down. Example: with 3 pages across, physical page
			// 5 becomes index 4, so x = 4 % 3 = 1 and y = 4 / 3 = 1.
			LogicalPage.x = PhysicalPage % this.logicalPageDimensions.Width;
			LogicalPage.y = PhysicalPage / this.logicalPageDimensions.Width;
		}
		#endregion


		#region Calculate band(s) overall width

		/// <summary>
		/// Calculates the horizontal page layout from the widest band.
		/// </summary>
		/// <param name="addPageHOrgin">Whether to record the horizontal origin of each page</param>
		/// <returns>The overall extent of the widest band</returns>
		private double GetBandsOverallWidth( bool addPageHOrgin )
		{
			if ( grid.PrintLayout != null )
			{
				this.grid.PrintLayout.ColScrollRegions.DirtyMetrics( );

				UltraGridBand largestBand = null, currentBand = null;

				double largestBandOrderOrigin = 0;
				double currentPageExtent = 0;
				double currentBandOrder = 0;

				int count = grid.PrintLayout.SortedBands.Count;

				for ( int i = 0; i < count; i++ )
				{
					currentBand = (UltraGridBand)grid.PrintLayout.SortedBands.GetItem( i );

					currentPageExtent = 0;
					currentBandOrder = 0;
					this.GetBandOverallWidth( ref currentPageExtent, ref currentBandOrder, currentBand, false );

					// Only the band with the largest total extent decides the horizontal page
					// breaks. The other bands are measured here but never paginated.
					if ( currentBandOrder > largestBandOrderOrigin )
					{
						largestBandOrderOrigin = currentBandOrder;
						largestBand = currentBand;
					}
				}

				// set the first page width to 1
				//
				this.logicalPageDimensions.Width = 1;
				this.logicalPageDimensions.Height = 0;
				currentPageExtent = 0;
				currentBandOrder = 0;

				// Calculate the numbe of pages.
				//
				this.GetBandOverallWidth( ref currentPageExtent, ref currentBandOrder, largestBand, addPageHOrgin );

				// Return the largest band order origin.
				//
				return largestBandOrderOrigin;
			}
			else
				return 0;

		}

		private void GetBandOverallWidth( ref double pageExtent, ref double totalExtent, UltraGridBand band, bool addPageHOrigin )
		{
			// Sanity checking.
			//
			if ( null == band || null == band.Columns || null == this.grid.PrintLayout || null == this.grid.PrintLayout.SortedBands )
				return;
            Size pageBoundsSizeDimensions = this.PhysicalPageMarginBoundsSize;

			// If hidden band then return.
			//
			if ( band.HiddenResolved )
				return;
			
            HeadersCollection headers = band.OrderedHeaders;

			// Initialize the metrics
			//
			ColScrollRegionsCollection colScrollRegions = grid.PrintLayout.GetColScrollRegions( false );
			colScrollRegions.InitializeMetrics( );

			if ( headers != null )
			{
				// First get the extents of all the columns, then sort them.
				//				
				List<Range> pageExtents = new List<Range>( );
				int largestWidth = 0;

				for ( int i = 0; i < band.Columns.Count; i++ )
				{
					UltraGridColumn column = band.Columns[i];

					// Skip hidden columns.
					//
					if ( null == column || column.HiddenResolved )
						continue;

					int relativeOrigin = column.Header.OverallOrigin;

					// Use the calculated cached extent.
					//
					int columnExtent = column.Header.Extent;

					// When groups are displayed, the last column in a level extends
					// up to the end of its group header.
					//
					if ( band.GroupsDisplayed && band.RowLayoutStyle != RowLayoutStyle.GroupLayout &&
						null != column.Group && column.LastItemInLevel )
					{						
						Rectangle groupElementRect = Rectangle.Empty;
						Rectangle dummy = Rectangle.Empty;
						column.Group.CalculateHeaderRect( ref groupElementRect, ref dummy, null );
						// The group header's width, not the column's own width, decides where the
						// last column of a level ends.
						columnExtent = groupElementRect.Width - column.RelativeOrigin;							
					}

					largestWidth = Math.Max( largestWidth, relativeOrigin + columnExtent );

					// Add the column to the sorting list.
					//
					pageExtents.Add( new Range( relativeOrigin, relativeOrigin + columnExtent ) );
				}

				// sort the pageExtents list so that the columns
				// are in order as they appear on the screen
				//
				pageExtents.Sort( );

				// Add the largest extent after all the columns.
				//
				pageExtents.Add( new Range( largestWidth, largestWidth ) );

				#region Clipping
				// ----------------------------------------------------------------------------------
				double pageOrigin = pageExtent;
				ColumnClipMode columnClipMode = null == this.LogicalPageLayoutInfoHolder ? ColumnClipMode.Default
					: this.LogicalPageLayoutInfoHolder.ColumnClipMode;
				
				if ( ColumnClipMode.Default == columnClipMode )
					columnClipMode = band.GroupsDisplayed || band.UseRowLayoutResolved ? ColumnClipMode.ExcludeClippedColumns
						: ColumnClipMode.RepeatClippedColumns;

				for ( int i = 0; i < pageExtents.Count; i++ )
				{
					Range range = pageExtents[i];
					
					// Columns beginning beyond the current page move the page origin forward one
					// page width at a time. The 2 units kept back give consecutive pages a small
					// overlap.
					while ( this.scaleFactor * ( range.start - pageOrigin ) > pageBoundsSizeDimensions.Width )
					{
						pageOrigin += ( pageBoundsSizeDimensions.Width - 2 ) / this.scaleFactor;

						this.StartNewPage(ref pageExtent, ref totalExtent, (long)pageOrigin, 0, addPageHOrigin);
					}

					// In RepeatClippedColumns mode a column that would cross the right edge starts
					// the next page instead, so it is printed whole. Columns wider than a full
					// page cannot fit on any page and are split.
					if ( ColumnClipMode.RepeatClippedColumns == columnClipMode
						&& this.scaleFactor * ( range.end - pageOrigin ) > pageBoundsSizeDimensions.Width )
					{
						bool canSplit = this.scaleFactor * ( range.end - range.start ) > pageBoundsSizeDimensions.Width;

						// A column at the very left of the band may be split when the band is the first one
						// or when there are no multiple row tiers.
						if ( !canSplit && Math.Abs( band.GetOrigin( BandOrigin.RowSelector ) - range.start ) <= 2 )
						{
							if ( band.Index == 0 || !band.Layout.ViewStyleImpl.HasMultiRowTiers )
								canSplit = true;
						}

						if ( !canSplit )
						{
							this.StartNewPage( ref pageExtent, ref totalExtent, range.start, range.end - range.start, addPageHOrigin );
							pageOrigin = range.start;
						}
					}

					// The last range is the zero-width marker at the band's full width added
					// above, so only it contributes the trailing extent.
					if ( pageExtents.Count - 1 == i )
					{
						double extent = this.scaleFactor * ( range.end - pageOrigin ) - pageExtent;
						if ( extent > 0 )
						{
							pageExtent += extent;
							totalExtent += extent;
						}
					}
				}
				// ----------------------------------------------------------------------------------
				#endregion
			}
		}
		#endregion

		#region private UI elements
		/// <summary>
		/// Internal class for drawing blank background areas
		/// </summary>
		internal class BlankUIElement : UIElement
		{
			internal BlankUIElement( UIElement parent ) : base( parent ) { }

            protected override void DrawBackColor(ref UIElementDrawParams drawParams)
			{
				drawParams.Graphics.FillRectangle(Brushes.White, drawParams.Element.Rect);
			}
		}

		#endregion


		#region Page layout info
		internal Size PhysicalPageMarginBoundsSize
		{
			get
			{
				// The physical paper size is cached. The physicalPaperSizeDirtyFlag is dirtied
				// in the PrintDocument accessor.
				//
				if ( this.physicalPaperSizeDirtyFlag )
				{
                    // Paper size is swapped for landscape, then the margins are taken off.
                    // UltraPrintDocument also removes the hard margins, and the layout border is
                    // taken off on both axes.
                    this.physicalPageMarginBoundsSize = new System.Drawing.Size(this.printDocument.DefaultPageSettings.PaperSize.Width, this.printDocument.DefaultPageSettings.PaperSize.Height);

					if (this.printDocument != null && this.printDocument.DefaultPageSettings != null && printDocument.DefaultPageSettings.Landscape)
					{
						this.physicalPageMarginBoundsSize = new Size(this.physicalPageMarginBoundsSize.Height, this.physicalPageMarginBoundsSize.Width);
					}

					this.physicalPageMarginBoundsSize.Width -= this.printDocument.DefaultPageSettings.Margins.Right +
						this.printDocument.DefaultPageSettings.Margins.Left;
					
					this.physicalPageMarginBoundsSize.Height -= this.printDocument.DefaultPageSettings.Margins.Bottom +
						this.printDocument.DefaultPageSettings.Margins.Top;

					// Adjust the available page size by taking out the printable area. This is needed
					// because hard margins are not printable.
					//
					if ( this.printDocument is UltraPrintDocument )
						this.physicalPageMarginBoundsSize = ((UltraPrintDocument)this.printDocument).CalculateAvailablePageSize( this.physicalPageMarginBoundsSize );

					UltraGridLayout printLayout = this.grid.PrintLayout;
					this.physicalPageMarginBoundsSize.Height -= ( printLayout.GetBorderThickness( printLayout.BorderStyle ) * 2 );
					this.physicalPageMarginBoundsSize.Width -= ( printLayout.GetBorderThickness( printLayout.BorderStyle ) * 2 );

					this.physicalPaperSizeDirtyFlag = false;
				}

				return this.physicalPageMarginBoundsSize;
			}
		}

		private void StartNewPage( ref double pageExtent, ref double totalExtent, long origin, double colWidth, bool addPageHOrigin )
		{
			// These two lines fill the rest of the current page so that totalExtent grows by a
			// full page width. pageExtent is then reset to the width of the carried-over column.
			totalExtent += PhysicalPageMarginBoundsSize.Width - pageExtent;
			pageExtent += PhysicalPageMarginBoundsSize.Width - pageExtent;
				
			// colWidth arrives in unscaled grid units and is converted here to page units before
			// it is added to the extents.
			colWidth *= this.scaleFactor;
			pageExtent += colWidth;
			totalExtent += colWidth;
			if ( addPageHOrigin )
			{
				// increment the page width value since this page
				//
				this.SetPageHOrigin(this.logicalPageDimensions.Width, origin);
				this.logicalPageDimensions.Width++;
			}
			pageExtent = colWidth;
		}

		#endregion

		private UltraGrid grid;

		/// <summary>
		/// Holds the information about the PrintDocument.
		/// </summary>
		private System.Drawing.Printing.PrintDocument printDocument;
			
		// tracks the current printing page during printing
		//
		private Page currentPrintingPage;				
		private bool hasCalculatedPageDimensions;
		private LogicalPageLayoutInfo logicalPageLayoutInfoHolder;
		// Indicates whether BeginPrint has to save the settings to cache and compare
		// them with the cached ones.
		//
		private bool calledFromPrint;
		private LogicalPageLayoutInfo defaultLayoutInfo;

		#region Private Fields
		// Scale the page if the columns are too wide for the page.
		//
		private double scaleFactor;

		// Settings saved to cache to determine whether the cached dimensions
		// have to be recalculated.
		//
		private PrintDocument cachedPrintDocument;
		private LogicalPageLayoutInfo cachedLogicalPageLayoutInfo;


		// Printers that need text clipping.
		//
		private string[] printerClipError = { "HP LaserJet 4Si",
												 "HP LaserJet 6L",
												 "Hewlett Packard LaserJet 6L",
												 "HP LaserJet 6L (PCL)",
												 "HP DeskJet 870cxi" };
		private bool textNeedsClipping = false;

		private PrintPreviewSettings printPreviewSettings = null;

		private Graphics printerMetricsGraphics;

		private Size logicalPageDimensions = Size.Empty;

		private Size physicalPageMarginBoundsSize = Size.Empty;

		// The physical paper size is cached. The physicalPaperSizeDirtyFlag is dirtied
		// in the PrintDocument accessor.
		//
		private bool physicalPaperSizeDirtyFlag = true;

		#endregion // Private Fields
		#region Printing Cards

		private void CalculateCardViewHorizontalOrigins()
		{
			UltraGridLayout printLayout = grid.PrintLayout;

			if (printLayout.Rows.VisibleRowCount <= 0)
			{
				return;
			}

			Size physicalPageMarginBoundsSizeTemp = this.GetAvailablePageSize( printLayout );
			UltraGridRow firstVisibleRow;
			firstVisibleRow = printLayout.Rows.GetFirstVisibleRow();

			// create a temporary cardAreaUIElement in order to calculate offsets
			CardAreaUIElement cardAreaUIElement = GetTemporaryCardAreaUIElement( printLayout, physicalPageMarginBoundsSizeTemp, firstVisibleRow );

			UIElement rowUIElement = cardAreaUIElement.GetDescendant(typeof(RowUIElement));
			if (rowUIElement == null)
				return;

			Rectangle rowUIElementRect = rowUIElement.Rect;
			int totalWidth = rowUIElementRect.Right;
			logicalPageDimensions.Width = 0;
			logicalPageDimensions.Height = 0;
			// Card areas that fit on one page get a single page width; the origins are only filled
			// in when cards overflow horizontally.
			if (totalWidth > physicalPageMarginBoundsSizeTemp.Width)
			{
				ClipRowBehavior clipRowBehavior = this.ClipRowBehaviorResolved;
				int currentOffset = 0;
				int shiftedOffset = 0;
				SetPageHOrigin(logicalPageDimensions.Width, currentOffset);
				logicalPageDimensions.Width++;
				currentOffset = physicalPageMarginBoundsSizeTemp.Width;
				// Each further page starts one page width to the right, pulled back to a
				// whole-card boundary when clipping is cell based. The temporary card area shifts
				// left so its elements are measured relative to the page being laid out.
				while (currentOffset < totalWidth)
				{
					if ( ClipRowBehavior.CellBased == clipRowBehavior )
						currentOffset = AdjustOffsetForCellBasedCutOffPoint( cardAreaUIElement, physicalPageMarginBoundsSizeTemp.Width, physicalPageMarginBoundsSizeTemp.Width, false, currentOffset );

					this.SetPageHOrigin(logicalPageDimensions.Width, currentOffset);
					logicalPageDimensions.Width++;

					// move the elements of the temporary card area to the next page
					AdjustCardElementHorizontalPositions(cardAreaUIElement, shiftedOffset - currentOffset);
					shiftedOffset = currentOffset;

					currentOffset += physicalPageMarginBoundsSizeTemp.Width;
				}
			}
			else
				logicalPageDimensions.Width = 1;

			return;
		}
		/// <summary>
		/// Calculates the first card of each logical page
		/// </summary>
		private void CalculateFirstCards()
		{
			// Add a page even if there are no visible rows.
			// --------------------------------------------------------------------
			UltraGridLayout printLayout = grid.PrintLayout;
			if (printLayout.Rows.VisibleRowCount <= 0)
			{
				this.AddLogicalPrintPage( null );
				return;
			}
			// --------------------------------------------------------------------

			// Get first row
			//
			UltraGridRow firstVisibleRow;
			firstVisibleRow = printLayout.Rows.GetFirstVisibleRow();

			// loop until the calculation is complete
			//
			bool continueCalculation = true;

			int rowVisibleIndex = firstVisibleRow.VisibleIndex;
			continueCalculation = AddLogicalPrintPage(firstVisibleRow);
			if (!continueCalculation)
				return;

			int currentOffsetY = 0;
			ClipRowBehavior clipRowBehavior = this.ClipRowBehaviorResolved;
            CardAreaUIElement cardAreaUIElement = null; // used to find out the card area extent for positioning the next page
			UIElement rowColRegionIntersectionElement = printLayout.UIElementInternal.GetDescendant(typeof(RowColRegionIntersectionUIElement));

			do
			{
				Size physicalPageMarginBoundsSizeTemp = this.GetAvailablePageSize( printLayout );
	
				// Set FirstVisibleCardRow  
				firstVisibleRow.ParentCollection.FirstVisibleCard = firstVisibleRow;
				
                // calculate extent of card area 
				if (cardAreaUIElement == null)
				{
					cardAreaUIElement = GetTemporaryCardAreaUIElement(
						printLayout, 
						physicalPageMarginBoundsSizeTemp,
						firstVisibleRow );
				}

				int totalVisibleCards = cardAreaUIElement.TotalVisibleCards;
                int heightAvailableForCards = cardAreaUIElement.HeightAvailableForCards;
                int heightOnPage = cardAreaUIElement.Rect.Height;
                currentOffsetY = heightOnPage;

                // calculate the vertical offsets using the cardAreaUIElement
                CardAreaScrollRegionUIElement cardAreaScrollRegionUIElement = cardAreaUIElement.GetDescendant(typeof(CardAreaScrollRegionUIElement)) as CardAreaScrollRegionUIElement;
                if (cardAreaScrollRegionUIElement != null)
                {
                    bool partialyClippedCards = IsAnyCardClipped(cardAreaScrollRegionUIElement, currentOffsetY, true);
                    // While any card hangs past the current vertical cut, another page is added
                    // for the same first card at a greater vertical offset. Each step moves by one
                    // page height, or less after a cell-based adjustment.
                    while (partialyClippedCards)
                    {
						if (clipRowBehavior == ClipRowBehavior.CellBased)
							currentOffsetY = AdjustOffsetForCellBasedCutOffPoint( cardAreaUIElement, currentOffsetY, currentOffsetY, true, currentOffsetY );

                        continueCalculation = AddLogicalPrintPage(firstVisibleRow, currentOffsetY);
                        currentOffsetY += heightOnPage;
                        partialyClippedCards = IsAnyCardClipped(cardAreaScrollRegionUIElement, currentOffsetY, true);
                    }
                }

                // The next page starts after the cards visible on this page.
				firstVisibleRow = printLayout.Rows.GetRowAtVisibleIndexOffset(firstVisibleRow, totalVisibleCards);
				if (firstVisibleRow == null)
				{
					// this was the last row
					continueCalculation = false;
				}
				else
				{
					continueCalculation = AddLogicalPrintPage(firstVisibleRow);
				}
            }
			while (continueCalculation == true);
		}
        
        private static int AdjustOffsetForCellBasedCutOffPoint(CardAreaUIElement cardAreaUIElement, int limit, int maxExtent, bool vertical, int scrollOffset)
        {
			UIElement[] partiallyClippedElements = GetPartiallyClippedElements( cardAreaUIElement, limit, maxExtent, vertical, 
				PrintManager.ClippedElementAction.None, PrintManager.typesToExcludeFromClippingInCardViewPrinting );

			// int.MaxValue marks that nothing was clipped, in which case the offset is returned
			// unchanged.
			int min = int.MaxValue;

			foreach( UIElement partiallyClippedElement in partiallyClippedElements )
				min = Math.Min( vertical ? partiallyClippedElement.Rect.Top : partiallyClippedElement.Rect.Left, min );

			if ( int.MaxValue != min )
			{
				// The cut moves back to the leftmost (or topmost) partially clipped element so
				// that element starts the next page whole. Only adjustments between 0 and a full
				// extent are applied, so every step still advances.
				int adjust = maxExtent - min;
				if ( adjust > 0 && adjust < maxExtent )
					scrollOffset -= adjust;
			}

            return scrollOffset;
        }

		#endregion

		#region Non-Public Members

		private enum ClippedElementAction
		{
			None,
			Replace,
			Remove
		}


		#region Range
		private class Range : IComparable
		{
			internal int start;
			internal int end;

			internal Range( int start, int end )
			{
				this.start = start;
				this.end = end;
			}


			#region IComparable Members

			public int CompareTo( object x )
			{
                // Check for a null argument
                //
                if (x == null)
                {
                    return 1;
                }

				int value = this.start.CompareTo( ( (Range)x ).start );
				if ( value == 0 )
					value = this.end.CompareTo( ( (Range)x ).end );

				return value;
			}

			#endregion
		}
		#endregion

		#region Utility Functions

		private static Type[] typesToExcludeFromClippingInCardViewPrinting = new Type[]
			{
				typeof( RowUIElement ), 
				typeof( CardLabelAreaUIElement ),
				typeof( RowCellAreaUIElement ),
				typeof( CardAreaScrollRegionUIElement )
			};


		private static void AdjustCardElementHorizontalPositions( CardAreaUIElement cardAreaUIElement,
			int hScrollOffset )
		{
			CardAreaScrollRegionUIElement cardAreaScrollRegionUIElement =
				cardAreaUIElement.GetDescendant( typeof( CardAreaScrollRegionUIElement ) ) as
				CardAreaScrollRegionUIElement;

			if ( ( cardAreaScrollRegionUIElement != null ) && ( hScrollOffset != 0 ) )
			{
				// Update the UIElements positions for the next logical page
				foreach ( UIElement element in cardAreaScrollRegionUIElement.ChildElements )
				{
					element.Offset( hScrollOffset, 0 );

					element.DirtyChildElements( true );
					element.VerifyChildElements( true );
				}
			}
		}

		private static UIElement[] GetPartiallyClippedElements( UIElement containingElement, int limit,
			int maxExtent, bool vertical, ClippedElementAction action, Type[] excludedTypes )
		{
			List<UIElement> clippedElementsList = new List<UIElement>();
			PrintManager.GetPartiallyClippedElementsHelper(
				containingElement, limit, maxExtent, vertical, action, clippedElementsList, excludedTypes );

			return clippedElementsList.ToArray();
		}

		private static void GetPartiallyClippedElementsHelper( UIElement containingElement, int limit,
			int maxExtent, bool vertical, ClippedElementAction action, List<UIElement> clippedElementsList, Type[] excludedTypes)
		{
			UIElement[] elementsArray = containingElement.ChildElements.ToArray( typeof( UIElement ) ) as UIElement[];

			foreach ( UIElement element in elementsArray )
			{
				// Matched elements are not searched further; other elements are searched
				// recursively so nested clipped parts are found.
				if ( !IsObjectOfType( element, excludedTypes ) && IsElementClipped( element, limit, maxExtent, vertical ) )
				{
					clippedElementsList.Add( element );

					switch ( action )
					{
						case ClippedElementAction.None:
							continue;
						case ClippedElementAction.Replace:
							// Partly visible elements are replaced by white blank elements of the
							// same rectangle, so fragments of cells are not printed at the page
							// edge.
							containingElement.ChildElements.Remove( element );
							BlankUIElement partialElement = new BlankUIElement( containingElement );
							partialElement.Rect = element.Rect;
							containingElement.ChildElements.Add( partialElement );
							continue;
						case ClippedElementAction.Remove:
							containingElement.ChildElements.Remove( element );
							continue;
					}
				}
				else
				{
					PrintManager.GetPartiallyClippedElementsHelper(
						element, limit, maxExtent, vertical, action, clippedElementsList, excludedTypes );
				}
			}
		}


		private static bool IsCardElementClipped( UIElement element, int limit, bool vertical )
		{
			int cutOffPoint = vertical ? element.Rect.Bottom : element.Rect.Right;
			// A card counts as clipped as soon as its far edge goes past the limit, regardless of
			// where it starts.
			bool isClipped = cutOffPoint > limit ? true : false;
			return isClipped;
		}

		private static bool IsElementClipped( UIElement element, int limit, int maxExtent, bool vertical )
		{
			int extent = vertical ? element.Rect.Height : element.Rect.Width;

			// Even if the element is clipped, if it's too large, then we'll ignore it.
			if ( extent > maxExtent )
				return false;

			int left = vertical ? element.Rect.Top : element.Rect.Left;

			// If the element is completely off the page (before), then we'll just
			// ignore it.
			if ( left < 0 )
				return false;

			int right = vertical ? element.Rect.Bottom : element.Rect.Right;

			// Clipped means the element starts before the limit and ends past it. Elements
			// entirely on either side are not clipped.
			if ( left < limit )
				return right > limit;

			return false;
		}


		private static bool IsAnyCardClipped( CardAreaScrollRegionUIElement cardAreaScrollRegionUIElement, int limit, bool vertical )
		{
			foreach ( UIElement childElement in cardAreaScrollRegionUIElement.ChildElements )
			{
				if ( IsCardElementClipped( childElement, limit, vertical ) )
					return true;
			}

			return false;
		}

		#endregion
		#endregion

		#region Card Printing Utility Methods

		private bool IsPrintingCards
		{
			get
			{
				// The first sorted band decides whether the whole grid prints as cards.
				return grid.PrintLayout.SortedBands[0].CardView;
			}
		}

		/// <summary>
		/// The available page size of the print layout
		/// </summary>
		/// <returns></returns>
		private Size GetAvailablePageSize()
		{
			UltraGridLayout printLayout = grid.PrintLayout;

			return GetAvailablePageSize( printLayout );
		}

		/// <summary>
		/// The available page size of the given layout
		/// </summary>
		/// <returns></returns>
		private Size GetAvailablePageSize( UltraGridLayout printLayout )
		{
			int borderThickness = printLayout.GetBorderThickness(
				printLayout.BorderStyleResolved );

			int width = (int)GetAvailablePageWidth( borderThickness );
			int height = (int)GetAvailablePageHeight( borderThickness );

			return new Size ( width, height );
		}

		private double GetAvailablePageHeight( int borderThickness )
		{
			double logicalPageFooterHeight;
			double logicalPageHeaderHeight;

			// initialize values that may be specified in the event but may not

			if (this.LogicalPageLayoutInfoHolder.PageFooterHeight == -1)
				logicalPageFooterHeight = 0;
			else
				logicalPageFooterHeight = this.LogicalPageLayoutInfoHolder.PageFooterHeight;

			if (this.LogicalPageLayoutInfoHolder.PageHeaderHeight == -1)
				logicalPageHeaderHeight = 0;
			else
				logicalPageHeaderHeight = this.LogicalPageLayoutInfoHolder.PageHeaderHeight;

			logicalPageHeaderHeight += 2 * grid.PrintLayout.GetBorderThickness(this.LogicalPageLayoutInfoHolder.PageHeaderBorderStyle);

			logicalPageFooterHeight += 2 * grid.PrintLayout.GetBorderThickness(this.LogicalPageLayoutInfoHolder.PageFooterBorderStyle);

			Size printableAreaSize = this.PhysicalPageMarginBoundsSize;
			double printableHeight = printableAreaSize.Height;

			printableHeight = printableHeight / this.scaleFactor;
				
			printableHeight -= ( logicalPageFooterHeight + logicalPageHeaderHeight );


			printableHeight -= borderThickness * 2;

			return printableHeight;
		}

		private double GetAvailablePageWidth( int borderThickness )
		{
			Size printableAreaSize = this.PhysicalPageMarginBoundsSize;
			double printableWidth = printableAreaSize.Width;

			printableWidth = printableWidth / this.scaleFactor;
				
			printableWidth -= borderThickness * 2;

			return printableWidth;
		}


		/// <summary>
		/// Creates a card area element that is used to calculate the card positions
		/// </summary>
		/// <param name="printLayout">The print layout</param>
		/// <param name="size">The size of the card area</param>
		/// <param name="firstRow">The first row of the card area</param>
		/// <returns></returns>
		private static CardAreaUIElement GetTemporaryCardAreaUIElement(
			UltraGridLayout printLayout,
			Size size,
			UltraGridRow firstRow )
		{
			UIElement rowColRegionIntersectionElement = 
				printLayout.UIElementInternal.GetDescendant(typeof(RowColRegionIntersectionUIElement));

			CardAreaUIElement cardAreaUIElement = new CardAreaUIElement(rowColRegionIntersectionElement, firstRow);
			cardAreaUIElement.Rect = new System.Drawing.Rectangle(0, 0, size.Width, size.Height);

			// position the cards
			cardAreaUIElement.VerifyChildElements(true);	

			return cardAreaUIElement;
		}

		/// <summary>
		/// Check to see if an object is of one of the passed in types
		/// </summary>
		/// <param name="o">The item to check</param>
		/// <param name="types">An array of type to compare to</param>
		/// <returns>True if o is of any of the passed in types, else false</returns>
		private static bool IsObjectOfType( object o, Type[] types )
		{
			foreach( Type t in types )
			{
				// The test runs from the element's type toward the listed type, so an element
				// matches only when a listed type is the same as its type or derives from it.
				if ( o.GetType().IsAssignableFrom( t ) )
					return true;

			}

			return false;
		}
		#endregion // Card Printing Utility Methods

		#region BeginPrint

        internal LogicalPageLayoutInfo LogicalPageLayoutInfoHolder
        {
            get
            {
                if ( null == this.logicalPageLayoutInfoHolder )
                    this.logicalPageLayoutInfoHolder = new LogicalPageLayoutInfo( this.grid );

                return this.logicalPageLayoutInfoHolder;
            }
        }

        private LogicalPageInfo[] logicalPageList = new LogicalPageInfo[ PAGE_WIDTHS_ARRAY_MAX ];
        internal LogicalPageInfo CurrentPrintingLogicalPageInfo
        {
            get
            {
                return this.GetLogicalPageInfo( this.currentPrintingPage.y );
            }
        }

        /// <summary>
        /// Reset the logicalPageLayoutinfoHolder back to default state.
        /// </summary>
        private void ResetLayoutInfoHolder()
        {
            // Without a default layout the holder is reset in place. Otherwise it becomes a fresh
            // copy of the defaults, so edits made for one page do not leak into the defaults.
            if ( null == this.defaultLayoutInfo )
                this.LogicalPageLayoutInfoHolder.Reset();
            else
            {
                if ( null != this.LogicalPageLayoutInfoHolder )
                    this.logicalPageLayoutInfoHolder = this.defaultLayoutInfo.Copy();
            }
        }

		internal void BeginPrint( object sender, PrintEventArgs e )
		{
			if ( this.calledFromPrint )
			{
				this.SaveToCache( );

				CancelablePrintEventArgs printEventArgs = new CancelablePrintEventArgs( this.PrintDocument, this.DefaultLayoutInfo, this.grid.PrintLayout );
				this.grid.FireEvent( GridEventIds.BeforePrint, printEventArgs );

				if ( printEventArgs.Cancel )
				{
					e.Cancel = true;
					return;
				}

				// Recalculate the page dimensions if the settings have changed.
				//
				if ( this.hasCalculatedPageDimensions && this.HaveCacheValuesChanged( ) )
					this.hasCalculatedPageDimensions = false;

				this.textNeedsClipping = this.ShouldClipText( );
			}

			if ( !this.HasCalculatedPageDimensions )
			{
				this.CalculatePageDimensions( );
				// After the first calculation later calls take the cache path, so changes in
				// settings are detected on the next print.
				this.calledFromPrint = true;
			}

			if ( PrintRange.AllPages != this.PrintDocument.PrinterSettings.PrintRange && this.PrintDocument.PrinterSettings.FromPage <= 0 )
				this.PrintDocument.PrinterSettings.FromPage = 1;

			// Printing is cancelled when the start page is beyond the total or when no logical
			// page was produced.
			if ( ( PrintRange.AllPages != this.PrintDocument.PrinterSettings.PrintRange && this.PrintDocument.PrinterSettings.FromPage > this.TotalNumberOfPages )
				|| null == this.logicalPageList || null == this.logicalPageList[ 0 ] )
			{
				e.Cancel = true;
				return;
			}

			this.SetStartPage( );
		}

		internal void EndPrint( object sender, PrintEventArgs e )
		{
			this.DisposePrinterMetricsGraphicsHelper( );
		}

		internal void DisposePrinterMetricsGraphicsHelper( )
		{
			if ( null != this.printerMetricsGraphics )
			{
				this.printerMetricsGraphics.Dispose( );
				this.printerMetricsGraphics = null;
			}
		}

		private bool ShouldClipText( )
		{
			bool clipText = false;

			// Auto clips text only for the listed printers, Yes always clips, and any other value
			// never clips.
			if ( ClippingOverride.Auto == this.defaultLayoutInfo.ClippingOverride )
			{
				// Clip the text for printers that are known to need it.
				//
				for ( int i = 0; i < this.printerClipError.Length; i++ )
				{
					// The printer name is upper-cased on every pass; the result only depends on
					// the document.
					string printerName = this.printDocument.PrinterSettings.PrinterName.ToUpper( CultureInfo.CurrentCulture );
					string clipErrorPrinterName = this.printerClipError[ i ].ToUpper( CultureInfo.CurrentCulture );

					// Matching is a case-insensitive substring test, so a printer name that
					// contains one of the listed names also gets clipping.
					if ( printerName.IndexOf( clipErrorPrinterName ) != -1 )
						clipText = true;
				}
			}
			else if ( ClippingOverride.Yes == this.defaultLayoutInfo.ClippingOverride )
				clipText = true;

			return clipText;
		}

		/// <summary>
		/// Adds a logical page that starts with the given row
		/// </summary>
		/// <param name="row">The starting row for the page</param>
		private bool AddLogicalPrintPage( UltraGridRow row )
		{
			return this.AddLogicalPrintPage( row, 0 );
		}

		/// <summary>
		/// Adds a logical page that starts with the given row and scroll offset
		/// </summary>
		/// <param name="row">The starting row for the page</param>
		/// <param name="scrollOffset">The scroll offset of the page</param>
		private bool AddLogicalPrintPage( UltraGridRow row, int scrollOffset )
		{
			// Reset the logicalPageLayoutInfoHolder so that we don't propagate the header and
			// footer sizes calculated for the previous page to the current page.
			ResetLayoutInfoHolder( );

			// Fire an event allowing the user to set header and footer
			//
            CancelableLogicalPrintPageEventArgs e = new CancelableLogicalPrintPageEventArgs(printDocument, logicalPageLayoutInfoHolder, this.logicalPageDimensions.Height + 1);
			grid.FireEvent( GridEventIds.InitializeLogicalPrintPage, e );
			
			// If cancelled, return false so that we can stop calculations.
			//
			if ( e.Cancel )
				return false;
			
			// Calculate the header and footer sizes bases on user specified header and footer
			// texts.
			//
			this.CalculateHeaderFooterHeights();

			// logicalPageList holds PAGE_WIDTHS_ARRAY_MAX entries, so at most that many logical
			// rows can be stored.
			this.logicalPageList[ logicalPageDimensions.Height ] = new LogicalPageInfo( row, this.logicalPageLayoutInfoHolder, scrollOffset );
			
            this.logicalPageDimensions.Height++;

			if ( PrintRange.AllPages == PrintDocument.PrinterSettings.PrintRange )
				return true;
			else
			{
				// With a page range, the calculation stops once enough logical rows exist to reach
				// ToPage. Example: 2 pages across and ToPage 5 stops after the third row (6
				// pages).
				int totalPages = this.logicalPageDimensions.Height * this.logicalPageDimensions.Width;

				// If the requested pages are less than the current number of pages,
				// then we don't need to continue the calculation
				//
				return totalPages <= this.printDocument.PrinterSettings.ToPage;
			}
		}

		#endregion

		#region PrintPage

		internal void PrintPage( object sender, PrintPageEventArgs ev )
		{
			Graphics graphics = ev.Graphics;
			
			// The graphics are drawn at the scale factor. The margin bounds are divided by it so
			// the layout fills the same physical area in unscaled units.
			if ( 1 != this.scaleFactor )
				graphics.PageScale = (float)scaleFactor;

			grid.IsPrinting = true;

			Rectangle marginBounds = ev.MarginBounds;
			if ( this.scaleFactor != 1 )
			{
				marginBounds.X = ( int )( marginBounds.X / this.scaleFactor );
				marginBounds.Y = ( int )( marginBounds.Y / this.scaleFactor );
				marginBounds.Width = ( int )( marginBounds.Width / this.scaleFactor );
				marginBounds.Height = ( int )( marginBounds.Height / this.scaleFactor );
			}

			grid.PrintLayout.UIElementInternal.Rect = marginBounds;
			
			// get the origin for the pager
			//
			long origin = GetPageHOrigin( CurrentPrintingPage.x );

			// logicalPageList is allocated with a fixed length, so this check never returns here.
			if (logicalPageList.Length == 0)
				return;

			// get the page for printing
			//
			LogicalPageInfo logicalPageInfo = this.GetLogicalPageInfo(CurrentPrintingPage.y);

			if (this.IsPrintingCards)
			{
				// set the top left
				//

				UltraGridLayout printLayout = grid.PrintLayout;

				printLayout.Rows.FirstVisibleCard = logicalPageInfo.FirstRow;
				printLayout.UIElementInternal.VerifyChildElements( true );
				CardAreaUIElement cardAreaUIElement = printLayout.UIElementInternal.GetDescendant( typeof( CardAreaUIElement ) ) as CardAreaUIElement;

				if ( null != cardAreaUIElement )
				{
					cardAreaUIElement.CardAreaScrollRegionVerticalOffset = logicalPageInfo.ScrollOffset;

					printLayout.UIElementInternal.DirtyChildElements( true );
					printLayout.UIElementInternal.VerifyChildElements( true );
					
					// added for the ClipRowBehavior setting
					CardAreaScrollRegionUIElement cardAreaScrollRegionUIElement = cardAreaUIElement.GetDescendant( typeof( CardAreaScrollRegionUIElement ) ) as CardAreaScrollRegionUIElement;
					if ( null != cardAreaScrollRegionUIElement )
					{					
   						// Card elements are shifted left by this page's horizontal origin so the
   						// right part of a wide card area lands on the page.
   						AdjustCardElementHorizontalPositions(cardAreaUIElement, -(int)origin );

						ClipRowBehavior clipRowBehavior = this.ClipRowBehaviorResolved;

						if (clipRowBehavior == ClipRowBehavior.CellBased)
						{
  							int borderThickness = printLayout.GetBorderThickness(printLayout.BorderStyleResolved);

							// replace partialy displayed cards or partial cards with clip areas
							if (IsAnyCardClipped(cardAreaScrollRegionUIElement, cardAreaUIElement.Rect.Bottom, true))
							{
								int maxExtent = (int)GetAvailablePageHeight( borderThickness );
								GetPartiallyClippedElements( cardAreaUIElement, cardAreaUIElement.Rect.Bottom, maxExtent, true, PrintManager.ClippedElementAction.Replace, PrintManager.typesToExcludeFromClippingInCardViewPrinting );
							}

							// replace partialy displayed cards or partial cards with clip areas
							if (IsAnyCardClipped(cardAreaScrollRegionUIElement, cardAreaUIElement.Rect.Right, false))
							{
								int maxExtent = (int)GetAvailablePageWidth( borderThickness );
								GetPartiallyClippedElements( cardAreaUIElement, cardAreaUIElement.Rect.Right, maxExtent, false, PrintManager.ClippedElementAction.Replace, PrintManager.typesToExcludeFromClippingInCardViewPrinting );
							}
						}
					}
				}
			}
			else
			{
				// set the top left
				//
				grid.PrintLayout.RowScrollRegions[0].scrollOffset = logicalPageInfo.ScrollOffset;
				grid.PrintLayout.RowScrollRegions[0].SetFirstRow(logicalPageInfo.FirstRow);
				grid.PrintLayout.RowScrollRegions[0].SetDestroyVisibleRows();
				// Grid rows are positioned through the row scroll region, and columns through the
				// horizontal origin of the current page.
				grid.PrintLayout.ColScrollRegions[0].Position = (int)origin;
				grid.PrintLayout.ColScrollRegions[0].SetDestroyVisibleHeaders();
			}

			// print the LayoutManager
			//
			grid.PrintLayout.UIElementInternal.Print( graphics, textNeedsClipping );

			grid.IsPrinting = false;

			// check to see if there are more pages to print
			// and update the CurrentLogicalPage accordingly
			//
			ev.HasMorePages = this.NextPageHelper();
			// Text clipping is set again in BeginPrint for each print job, so it is cleared once
			// the last page has printed.
			if ( ! ev.HasMorePages )
			{
				// Clear out the field when we're not printing anymore.
				//
				this.textNeedsClipping = false;
			}
		}
		
		private bool NextPageHelper()
		{
			bool retValue = false;
			// increment the logical page
			//
			CurrentPrintingPage.x++;
			
			// Pages run left to right along a logical row and then down. A range that ends early
			// stops through MorePages.
			if ( CurrentPrintingPage.x >= logicalPageDimensions.Width )
			{
				// if we have iterated through all the width pages
				// start from the leftmost page and go down the next row
				//
				CurrentPrintingPage.x = 0;
				CurrentPrintingPage.y++;

				if ( CurrentPrintingPage.y < logicalPageDimensions.Height )
				{
					retValue = this.MorePages();
				}
			}
			else
			{
				retValue = this.MorePages();
			}
			return retValue;
		}

		#endregion // PrintPage

		internal bool HasMorePages 
		{
			get 
			{
				if ( null == this.printDocument )
					return false;

				// Once y reaches the page height every logical page has been printed.
				if ( CurrentPrintingPage.y >= logicalPageDimensions.Height )
					return false;				

				return MorePages( );
			}
		}

		#region CachePrintSettings/HaveCacheValuesChanged

		private void SaveToCache( )
		{
			LogicalPageLayoutInfo defaultLayoutInfo = this.DefaultLayoutInfo;
			this.cachedLogicalPageLayoutInfo = new LogicalPageLayoutInfo( this.grid );
			this.cachedPrintDocument = new System.Drawing.Printing.PrintDocument( );
                
			// cache print setting
			//
			cachedLogicalPageLayoutInfo.FitWidthToPages = defaultLayoutInfo.FitWidthToPages;
			cachedLogicalPageLayoutInfo.PageFooter = defaultLayoutInfo.PageFooter;
			cachedLogicalPageLayoutInfo.PageFooterBorderStyle = defaultLayoutInfo.PageFooterBorderStyle;
			cachedLogicalPageLayoutInfo.PageFooterHeight = defaultLayoutInfo.PageFooterHeight;
			cachedLogicalPageLayoutInfo.PageHeader = defaultLayoutInfo.PageHeader;
			cachedLogicalPageLayoutInfo.PageHeaderBorderStyle = defaultLayoutInfo.PageHeaderBorderStyle;
			cachedLogicalPageLayoutInfo.PageHeaderHeight = defaultLayoutInfo.PageHeaderHeight;

			// Page settings are cloned so that later changes to the live document can be compared
			// against this snapshot.
			cachedPrintDocument.DefaultPageSettings = (PageSettings)this.PrintDocument.DefaultPageSettings.Clone( );
		}

		private bool HaveCacheValuesChanged( )
		{
			return cachedLogicalPageLayoutInfo.FitWidthToPages != defaultLayoutInfo.FitWidthToPages ||
				cachedLogicalPageLayoutInfo.PageFooter != defaultLayoutInfo.PageFooter ||
				cachedLogicalPageLayoutInfo.PageFooterBorderStyle != defaultLayoutInfo.PageFooterBorderStyle ||
				cachedLogicalPageLayoutInfo.PageFooterHeight != defaultLayoutInfo.PageFooterHeight ||
				cachedLogicalPageLayoutInfo.PageHeader != defaultLayoutInfo.PageHeader ||
				cachedLogicalPageLayoutInfo.PageHeaderBorderStyle != defaultLayoutInfo.PageHeaderBorderStyle ||
				cachedLogicalPageLayoutInfo.PageHeaderHeight != defaultLayoutInfo.PageHeaderHeight ||
				defaultLayoutInfo.HasAppearanceChanged ||
				cachedPrintDocument.DefaultPageSettings.Bounds != this.PrintDocument.DefaultPageSettings.Bounds ||
				cachedPrintDocument.DefaultPageSettings.Landscape != this.PrintDocument.DefaultPageSettings.Landscape ||

				// Compare individual margins because we only care if the paper size or other margins change.
				//
				!cachedPrintDocument.DefaultPageSettings.Margins.Equals( this.PrintDocument.DefaultPageSettings.Margins ) ||

				cachedPrintDocument.DefaultPageSettings.PaperSize != this.PrintDocument.DefaultPageSettings.PaperSize;
		}

		#endregion // CachePrintSettings/HaveCacheValuesChanged

		#region ClipRowBehaviorResolved
		internal ClipRowBehavior ClipRowBehaviorResolved
		{
			get
			{
				ClipRowBehavior clipRowBehavior = ClipRowBehavior.Default;
				if (this.LogicalPageLayoutInfoHolder != null)
				{
					clipRowBehavior = this.LogicalPageLayoutInfoHolder.ClipRowBehavior;
				}

				if (clipRowBehavior == ClipRowBehavior.Default)
				{
					clipRowBehavior = ClipRowBehavior.PixelBased;
				}

				return clipRowBehavior;
			}
		}
		#endregion ClipRowBehaviorResolved

		#region MorePages
		private bool MorePages( )
		{
			if ( PrintRange.AllPages == PrintDocument.PrinterSettings.PrintRange )
				return true;
            else
                return this.CurrentPrintingPageNumber <= this.PrintDocument.PrinterSettings.ToPage; // to stop if too many
        }
		#endregion

		#region TotalPageNumbers
		internal int CurrentPrintingPageNumber
		{
			get
			{
				// Inverse of ConvertPhysicalToLogicalPage. Example: 3 pages across, x = 1, y = 1
				// gives 1 + 1 + 3 = page 5.
				return this.currentPrintingPage.x + 1 + this.currentPrintingPage.y * this.logicalPageDimensions.Width;
			}
		}

		/// <summary>
		/// Total number of pages
		/// </summary>
		/// <returns></returns>
		internal int TotalNumberOfPages
		{
			get
			{
				// Every logical row of pages is printed in full width, so the total is rows times
				// columns.
				return this.logicalPageDimensions.Height * this.logicalPageDimensions.Width;
			}
		}

		#endregion TotalPageNumbers

		#region PrinterMetricsGraphics

		internal Graphics PrinterMetricsGraphics
		{
			get
			{
				// Created lazily and released in EndPrint, so each print job measures with the
				// current printer.
				if ( null == this.printerMetricsGraphics )
					this.printerMetricsGraphics = this.PrintDocument.PrinterSettings.CreateMeasurementGraphics( );

				return this.printerMetricsGraphics;
			}
		}

		#endregion // PrinterMetricsGraphics

		#region CalculateHeaderFooterHeights

		private void CalculateHeaderFooterHeights( )
		{
			// Used font sizes for the user header and footer to accomodate them.
			//
			if ( ( -1 == this.logicalPageLayoutInfoHolder.PageFooterHeight ) && null != this.logicalPageLayoutInfoHolder.PageFooter &&
				this.logicalPageLayoutInfoHolder.PageFooter.Length > 0 )
			{
				// Get the printing footer appearance.
				//
				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
				this.ResolveSpecifiedAppearance( ref appData, ref requestedProps,
					this.logicalPageLayoutInfoHolder.HasPageFooterAppearanceBeenModified ? this.logicalPageLayoutInfoHolder.PageFooterAppearance : null,
					StyleUtils.Role.PageFooter );
				string[] strArray = ( null == this.logicalPageLayoutInfoHolder.PageFooter ? "" : this.logicalPageLayoutInfoHolder.PageFooter ).Split(new char[]{'\t'});
				// Splitting on tab always yields at least one element, so only the second and
				// third sections can be missing.
				Size s1 = grid.PrintLayout.CalculateFontSize( ref appData, ( strArray.Length >= 1 && strArray[0].Length > 0 ) ? strArray[0] : defaultTestString ),
					s2 = grid.PrintLayout.CalculateFontSize( ref appData, ( strArray.Length >= 2 && strArray[1].Length > 0 ) ? strArray[1] : defaultTestString ),
					s3 = grid.PrintLayout.CalculateFontSize( ref appData, ( strArray.Length >= 3 && strArray[2].Length > 0 ) ? strArray[2] : defaultTestString );

				// The height is taken from the tallest of the three tab-separated sections (left,
				// center, right). Empty sections are measured with sample text, and 4 units of
				// padding are added.
				this.logicalPageLayoutInfoHolder.PageFooterHeight = Math.Max( s1.Height, Math.Max( s2.Height, s3.Height ) );

				// Add some buffer amount.
				//
				this.logicalPageLayoutInfoHolder.PageFooterHeight += 4;
			}

			if ( ( -1 == this.logicalPageLayoutInfoHolder.PageHeaderHeight ) && null != this.logicalPageLayoutInfoHolder.PageHeader &&
				this.logicalPageLayoutInfoHolder.PageHeader.Length > 0 )
			{
				// Get the printing header appearance.
				//
				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
				this.ResolveSpecifiedAppearance( ref appData, ref requestedProps,
					this.logicalPageLayoutInfoHolder.HasPageHeaderAppearanceBeenModified ? this.logicalPageLayoutInfoHolder.PageHeaderAppearance : null,
					StyleUtils.Role.PageHeader );
				string[] strArray = ( null == this.logicalPageLayoutInfoHolder.PageHeader ? "" : this.logicalPageLayoutInfoHolder.PageHeader ).Split(new char[]{'\t'});
				Size s1 = grid.PrintLayout.CalculateFontSize( ref appData, ( strArray.Length >= 1 && strArray[0].Length > 0 ) ? strArray[0] : defaultTestString ),
					s2 = grid.PrintLayout.CalculateFontSize( ref appData, ( strArray.Length >= 2 && strArray[1].Length > 0 ) ? strArray[1] : defaultTestString ),
					s3 = grid.PrintLayout.CalculateFontSize( ref appData, ( strArray.Length >= 3 && strArray[2].Length > 0 ) ? strArray[2] : defaultTestString );
				
				this.logicalPageLayoutInfoHolder.PageHeaderHeight = Math.Max( s1.Height, Math.Max( s2.Height, s3.Height ) );
						
				// Add some buffer amount.
				//
				this.logicalPageLayoutInfoHolder.PageHeaderHeight += 4;
			}
		}

		#endregion // CalculateHeaderFooterHeights

		#region Resolve header and footer appearances

		internal void InternalResolveHeaderAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			LogicalPageLayoutInfo layoutInfo = this.CurrentPrintingLogicalPageInfo.LogicalPageLayoutInfo;

			this.ResolveSpecifiedAppearance( ref appData, ref requestedProps,
				layoutInfo.HasPageHeaderAppearanceBeenModified ? layoutInfo.PageHeaderAppearance : null,
				StyleUtils.Role.PageHeader );
		}

		internal void InternalResolveFooterAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			LogicalPageLayoutInfo layoutInfo = this.CurrentPrintingLogicalPageInfo.LogicalPageLayoutInfo;

			this.ResolveSpecifiedAppearance( ref appData, ref requestedProps,
				layoutInfo.HasPageFooterAppearanceBeenModified ? layoutInfo.PageFooterAppearance : null,
				StyleUtils.Role.PageFooter );
		}

		internal void ResolveSpecifiedAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, Appearance app, StyleUtils.Role role )
		{
			ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( UltraGridLayout ), requestedProps );
			context.Role = StyleUtils.GetRole( this.grid.PrintLayout, role, out context.ResolutionOrder );

			// Order of precedence: style settings before, then the explicit appearance, then style
			// settings after, then the layout fills whatever is left.
			if ( context.ResolutionOrder.UseStyleBefore )
				StyleUtils.ResolveAppearance( RoleState.Normal, ref appData, ref context );

			if ( null != app && context.ResolutionOrder.UseControlInfo )
				app.MergeData( ref appData, ref context.UnresolvedProps );

			if ( context.ResolutionOrder.UseStyleAfter )
				StyleUtils.ResolveAppearance( RoleState.Normal, ref appData, ref context );

			if ( 0 == context.UnresolvedProps )
				return;

			// Background images are not resolved from the layout.
			//
			AppearancePropFlags imageBackgroundProps = context.UnresolvedProps & ( AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled );
			context.UnresolvedProps &= ~imageBackgroundProps;

			this.grid.PrintLayout.ResolveAppearance( ref appData, ref context );

			context.UnresolvedProps |= imageBackgroundProps;
		}

		#endregion // Resolve header and footer appearances

		#region AdjustScrollOffsetForWholeCells
		
		// Used with ClipRowBehavior.CellBased so that only whole cells are printed
		// when a row is split accross pages.
		//
		private int AdjustScrollOffsetForWholeCells( VisibleRow vr, int scrollOffset )
		{
			UltraGridRow row = vr.Row;
			UltraGridLayout printLayout = this.grid.PrintLayout;
			ColScrollRegion csr = null != printLayout ? printLayout.ActiveColScrollRegion : null;
			GridBagLayoutManager lm = null != row ? row.LayoutManager as GridBagLayoutManager : null;

			if ( null == csr || null == row || null == printLayout || null == lm || ! row.UseRowLayoutResolved )
				return 0;

			
			Rectangle visibleRowRect = vr.GetDimensions( csr, VisibleRowDimensions.OutsideRow, DimOriginBase.Normalized );
			LayoutContainerCalcSize containerSize = row.Band.GetCachedLayoutContainerCalcSize( );
			containerSize.Initialize( visibleRowRect.Size );

			GridBagLayoutItemDimensionsCollection cache = lm.GetLayoutItemDimensions( containerSize, null );

			// This is the offset in the layout space.
			// 
			int layoutSpaceOffset = - scrollOffset;				

			GridBagLayoutItemDimensions straddlingLayoutItemDims = null;
			
			// Go through all the layout items in this columns area and figure out which layout
			// items' top and bottom edges straddle the scrollOffset. Among all such layout items,
			// get the one that has the lowest top edge. Use that to adjust the scrollOffset so
			// we always show whole cells.
			// 
			foreach ( Infragistics.Win.Layout.ILayoutItem layoutItem in lm.LayoutItems )
			{
				GridBagLayoutItemDimensions layoutDims = cache.Exists( layoutItem ) ? cache[layoutItem] : null;
				if ( null == layoutDims )
					continue;
				Rectangle bounds = layoutDims.Bounds;
				
				// Only items cut by the offset count. Among them the topmost one is chosen, so the
				// cut moves up to the start of every straddled cell.
				if ( bounds.Top < layoutSpaceOffset && bounds.Bottom > layoutSpaceOffset )
				{
					if ( null != straddlingLayoutItemDims && bounds.Top >= straddlingLayoutItemDims.Bounds.Top )
						continue;

					straddlingLayoutItemDims = layoutDims;
				}
			}

			if ( null != straddlingLayoutItemDims )
				return Math.Max( 0, layoutSpaceOffset - straddlingLayoutItemDims.Bounds.Top );

			return 0;
		}

		#endregion // AdjustScrollOffsetForWholeCells
	}
}
