/*
 * Works out an auto-size width for one grid column in small resumable steps, so the work can be
 * spread over many calls. Each ProcessCurrentPhase call runs one phase or one unit of row work and
 * then moves currentAutoSizePhase forward. The caller keeps calling until CurrentAutoSizePhase
 * reports Complete. The phases measure the header text, then the cell and summary text, then add
 * edit-button and border widths, and finally either store the result in width or also apply it to
 * the column. Graphics, string format and text-measurement caching are opened in
 * CellsAndSummaries_Initial and released in CellsAndSummaries_CleanUp, and Cancel also releases
 * them when row processing is interrupted.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	internal class AutoSizeColumnContext
	{
		/// <summary>
		/// Private interval vars
		/// </summary>
		private UltraGridColumn				column;
		private RowsCollection				rows;
		/// <summary>
		/// Selects the row strategy: a negative value measures only the visible rows of each row
		/// scroll region, zero traverses the whole row hierarchy, and a positive value makes
		/// ProcessCellsAndSummariesPhase_Initial throw.
		/// </summary>
		private int							nRows;
		private bool						applyWidth;
		private AutoResizeColumnWidthOptions autoResizeColumnWidthOptions;
		/// <summary>
		/// Only handed on to the traversal callback.
		/// </summary>
		private int							maxRowsCollections;

		/// <summary>
		/// Final width produced by ProcessMiscellaneousPhase, or 0 when the column is no longer
		/// valid.
		/// </summary>
		private int          width;

        #region Private Auto Size Phase Vars

        /// <summary>
        /// AdvanceToNextPhase walks these values strictly in declared order, and Complete is
        /// terminal.
        /// </summary>
        internal enum AutoSizePhase
        {
            Initial = 0,
            Header,
            CellsAndSummaries_Initial,
            CellsAndSummaries_ProcessRows,
            CellsAndSummaries_CleanUp,
            Miscellaneous,
            Complete,							
        }        
        private AutoSizeColumnContext.AutoSizePhase currentAutoSizePhase = AutoSizeColumnContext.AutoSizePhase.Initial;

    	private bool includeHeader;
		private bool includeCells;
		private bool includeSummary;
		private int  maxColWidth;
		private int  headerWidth;
		private int  maxWidth;
		private UltraGridBand band;
		private UltraGridLayout layout;
		/// <summary>
		/// Running maximum of measured cell or summary widths, later padded with spacing, borders
		/// and buttons.
		/// </summary>
		private int maxCellTextWidth;
		/// <summary>
		/// Holds the cached graphics from GetCachedGraphics until CleanUp hands it back with
		/// ReleaseCachedGraphics.
		/// </summary>
		private Graphics gr = null;
		private StringFormat stringformat = null;
		private int cellSpacing;
		private int borderThickness;
		private int maxAvailableCellTextWidth;
		/// <summary>
		/// Together with visibleRowIndex, forms the cursor that lets the visible-rows path resume
		/// one row per call.
		/// </summary>
		private int rowScrollRegionIndex;
		private int visibleRowIndex;
        /// <summary>
        /// Used only when nRows is 0; it accumulates a width across calls, which CleanUp reads from
        /// its width field.
        /// </summary>
        private UltraGridColumn.TraverseRowsCallback columnAutoSizeTraverseRowsCallback;

        /// <summary>
        /// Init var traverseRowsStack.  Traversal of rows is done via stack instead of via recursive calls, in order to support continuation of processing from where it left off previously
        /// </summary>
        private Stack<RowContext> autoSizeRowsStack;

        #endregion // Private Auto Size Phase Vars


        #region Constructor

        internal AutoSizeColumnContext(
			UltraGridColumn					column,
			RowsCollection					rows,
			int								nRows,
			bool							applyWidth,
			AutoResizeColumnWidthOptions	autoResizeColumnWidthOptions,
            int                             maxRowsCollections
		)
        {
			// Band and layout are taken from the column at construction, so column must not be
			// null here.
			this.column							= column;
			this.rows							= rows;
			this.nRows							= nRows;
			this.applyWidth						= applyWidth;
			this.autoResizeColumnWidthOptions	= autoResizeColumnWidthOptions;
			this.maxRowsCollections				= maxRowsCollections;
			this.band							= this.column.Band;
			this.layout							= this.column.Layout;
		}

        #endregion // Constructor


        private void AdvanceToNextPhase()
        {
            // Moves exactly one step along the enum order; calling it on Complete leaves the phase
            // unchanged.
            switch (this.CurrentAutoSizePhase)
            { 
                case AutoSizePhase.Initial:
                    this.currentAutoSizePhase = AutoSizePhase.Header;
                    break;
                case AutoSizePhase.Header:
                    this.currentAutoSizePhase = AutoSizePhase.CellsAndSummaries_Initial;
                    break;
                case AutoSizePhase.CellsAndSummaries_Initial:
                    this.currentAutoSizePhase = AutoSizePhase.CellsAndSummaries_ProcessRows;
                    break;
                case AutoSizePhase.CellsAndSummaries_ProcessRows:
                    this.currentAutoSizePhase = AutoSizePhase.CellsAndSummaries_CleanUp;
                    break;
                case AutoSizePhase.CellsAndSummaries_CleanUp:
                    this.currentAutoSizePhase = AutoSizePhase.Miscellaneous;
                    break;
                case AutoSizePhase.Miscellaneous:
                    this.currentAutoSizePhase = AutoSizePhase.Complete;
                    break;
                case AutoSizePhase.Complete:
                    // No change
                    break;
            }
        }


        /// <summary>
        /// Cleans up any open resources.  Called when the current operation has been canceled.
        /// </summary>
        internal void Cancel()
        {
            // Cleanup is needed only in the two phases where the graphics, string format and
            // measurement caching are held open. In CleanUp the phase has not yet advanced, so the
            // cleanup still runs once.
            switch (this.currentAutoSizePhase)
            {
                case AutoSizePhase.Initial:
                case AutoSizePhase.Header:
                case AutoSizePhase.CellsAndSummaries_Initial:
                    break;
                case AutoSizePhase.CellsAndSummaries_ProcessRows:
                case AutoSizePhase.CellsAndSummaries_CleanUp:
                    ProcessCellsAndSummariesPhase_CleanUp();
                    break;
                case AutoSizePhase.Miscellaneous:
                case AutoSizePhase.Complete:
                    break;
            }
        }


        /// <summary>
        /// Handles one step of the stack-based depth-first walk for a context already popped from
        /// autoSizeRowsStack. Example: with row 2 processed, the context goes back with Index 3,
        /// and a child collection is then pushed above it at Index 0, so the child rows are visited
        /// before row 3.
        /// </summary>
        internal void InternalTraverseRowsHelper(RowContext rowContext, IRowCallback rowCallback, IRowsCollectionCallback rowsCollectionCallback, bool recursive, bool includeTemplateAddRows)
        {
            if (rowsCollectionCallback != null)
            {
                // The collection callback is consulted on every step, not once per collection. A
                // false answer empties the stack and moves the phase on to CleanUp, which ends the
                // traversal early.
                if (!rowsCollectionCallback.ProcessRowsCollection(rowContext.Rows))
                {
                    this.autoSizeRowsStack.Clear();
                    this.AdvanceToNextPhase();
                    return;
                }
            }
            
            // The context is not pushed back, so an exhausted collection simply drops off the
            // stack.
            if (rowContext.Index >= rowContext.Rows.Count)
                return;

            UltraGridRow row = rowContext.Rows[rowContext.Index];

            // When the callback returns false the context is not re-pushed, and the rest of this
            // collection is skipped.
            bool processRow = rowCallback.ProcessRow(row);
            // Increment the index after processing the row because it may have
            // expanded and thus added child rows.
            if (processRow)
            {
                rowContext.Index++;
                autoSizeRowsStack.Push(rowContext);
            }


            if (recursive)
            {
                // If we have child roows, push the collection now to try to validate it.
                //
                if (this.band.IsDescendantOfBand(row.Band) ||
                    (row is UltraGridGroupByRow && this.band == row.Band))
                {
                    if (row.ChildBands != null)
                    {
                        for (int j = 0; j < row.childBands.Count; j++)
                        {
                            UltraGridChildBand childBand = row.ChildBands[j];

                            // Only the first child band that leads to the target band is pushed;
                            // the break skips the rest.
                            if (this.band == childBand.Band
                                ||
                                this.band.IsDescendantOfBand(childBand.Band))
                            {
                                RowContext tmp = new RowContext(childBand.Rows, 0);
                                autoSizeRowsStack.Push(tmp);

                                break;
                            }
                        }
                    }
                }
            }
        }


		#region ProcessCurrentPhase
        /// <summary>
        /// Performs one unit of work. Every phase except ProcessRows advances right after its
        /// handler. After an invalid column forces Complete in the initial phase, the advance
        /// leaves it at Complete.
        /// </summary>
        internal void ProcessCurrentPhase()
        {
            switch (this.currentAutoSizePhase)
            { 
                case AutoSizePhase.Initial:
                    this.ProcessIntitialPhase();
                    this.AdvanceToNextPhase();
                    break;
                case AutoSizePhase.Header:
                    this.ProcessHeaderPhase();
                    this.AdvanceToNextPhase();
                    break;
                case AutoSizePhase.CellsAndSummaries_Initial:
                    this.ProcessCellsAndSummariesPhase_Initial();
                    this.AdvanceToNextPhase();
                    break;
                case AutoSizePhase.CellsAndSummaries_ProcessRows:
                    // The row processing code advances the phase itself when it is done.
                    this.ProcessCellsAndSummariesPhase_ProcessRows();
                    break;
                case AutoSizePhase.CellsAndSummaries_CleanUp:
                    this.ProcessCellsAndSummariesPhase_CleanUp();
                    this.AdvanceToNextPhase();
                    break;
                case AutoSizePhase.Miscellaneous:
                    this.ProcessMiscellaneousPhase();
                    this.AdvanceToNextPhase();
                    break;
                case AutoSizePhase.Complete:
                    // No change
                    break;
            }
        }


        private void ProcessIntitialPhase()
        {
            // is this a valid column
            if (!this.column.IsStillValid)
            {
                this.width = 0;
                this.currentAutoSizePhase = AutoSizePhase.Complete;
                return;
            }

            this.includeHeader  = ((AutoResizeColumnWidthOptions.IncludeHeader  & this.autoResizeColumnWidthOptions) != 0);
            this.includeCells   = ((AutoResizeColumnWidthOptions.IncludeCells   & this.autoResizeColumnWidthOptions) != 0);
            this.includeSummary = ((AutoResizeColumnWidthOptions.IncludeSummaryRows & this.autoResizeColumnWidthOptions) != 0);

            // Gives a measurement ceiling of at least 10000 pixels, or the clipped extent of the
            // active column scroll region if that is larger.
            this.maxColWidth = Math.Max(10000, this.column.Layout.ActiveColScrollRegion.ClippedExtent);
        }


        private void ProcessHeaderPhase()
        {
            this.headerWidth = 0;
            // The header counts only when the options ask for it and the header is not hidden;
            // otherwise headerWidth stays 0.
            if (this.includeHeader &&
                !this.column.Header.HiddenResolved)
                this.headerWidth = this.column.CalculateHeaderTextWidth(this.maxColWidth);
        }


        private void ProcessCellsAndSummariesPhase_Initial()
        {
            // Starts caching that CleanUp ends, so these two calls must stay paired through
            // ProcessRows or Cancel.
            DrawUtility.BeginGraphicsCaching();
            this.gr = null;

            this.maxCellTextWidth = 0;
            this.gr = this.layout.GetCachedGraphics();
            StringFormatFlags stringFormatFlags = 0;
            // Single-line cells are measured without wrapping.
            if (!this.column.IsCellMultiLine)
                stringFormatFlags = StringFormatFlags.NoWrap;
            this.stringformat = new StringFormat(stringFormatFlags);

            this.cellSpacing                 = (this.band.CellSpacingResolved) * 2;
            this.borderThickness             = this.layout.GetBorderThickness(this.band.BorderStyleCellResolved);
            // With maxColWidth 10000, CellSpacingResolved 2 (cellSpacing 4) and a border of 1,
            // this gives 10000 - 4 + 2 = 9998.
            this.maxAvailableCellTextWidth   = ((this.maxColWidth - this.cellSpacing) + (this.borderThickness * 2));

            this.column.Editor.BeginGdiTextMeasurementCaching();

            // If specific number of rows was spedified then traverse them like that otherwise traverse all the rows.
            if (this.nRows < 0)
            {
                // The visible-rows path only needs its cursor reset; it uses no stack or callback.
                this.rowScrollRegionIndex = 0;
                this.visibleRowIndex = 0;
            }
            else if (this.nRows == 0)
            {
                this.columnAutoSizeTraverseRowsCallback = new UltraGridColumn.TraverseRowsCallback(
						this.column, 
						this.gr, 
						this.stringformat, 
						this.nRows, 
						this.maxAvailableCellTextWidth,
						this.maxRowsCollections,
						this.autoResizeColumnWidthOptions);

				// When no rows collection was given, the traversal starts from the layout's
				// top-level rows.
				RowsCollection coll = (null == this.rows) ? this.layout.Rows : this.rows;
                RowContext rowContext = new RowContext(coll, 0);

                this.autoSizeRowsStack = new Stack<RowContext>();
                this.autoSizeRowsStack.Push(rowContext);
            }
            else
            {
                throw new NotImplementedException("nRows > 0 case is not implemented, because it was not needed for asynchronous exporting");
                
            }
        }


        private void ProcessCellsAndSummariesPhase_ProcessRows()
        {
            // In the full-traversal mode each call pops and handles exactly one context. An empty
            // stack means the whole hierarchy is done.
            if (this.nRows == 0)
            {
                if (this.autoSizeRowsStack.Count == 0)
                {
                    this.AdvanceToNextPhase();
                    return;
                }
                RowContext rowContext = this.autoSizeRowsStack.Pop();
                this.InternalTraverseRowsHelper(
                        rowContext,
                        this.columnAutoSizeTraverseRowsCallback,  // Callback to process all the rows in the column
						this.columnAutoSizeTraverseRowsCallback,  // Callback to call at each collection of rows
						true,  // recursar into children
						true);    // include add rows

                return;
            }
            else if (this.nRows < 0)
            {
                // Get us in the appropriate row scroll region and loop through them until
                // weve maxed ourselves out.
                //
                if (this.rowScrollRegionIndex >= this.layout.RowScrollRegions.Count)
                {
                    // Consider the cell spacing and the borders in the text width.
                    //
                    this.maxCellTextWidth = Math.Min(this.maxColWidth, this.maxCellTextWidth + this.cellSpacing + (this.borderThickness * 2));

                    this.AdvanceToNextPhase();
                    return;
                }
                else
                {
                    this.ProcessCellsAndSummariesPhase_ProcessRows_VisibleRows();
                }
            }
        }
        
        /// <summary>
        /// Measures at most one visible row per call and moves the region and row cursor along.
        /// </summary>
        private void ProcessCellsAndSummariesPhase_ProcessRows_VisibleRows()
        {
            RowScrollRegion rsr = this.layout.RowScrollRegions[this.rowScrollRegionIndex];
            VisibleRowsCollection visibleRows = rsr.VisibleRows;

            // An empty or exhausted region just moves the cursor to the next region without
            // measuring anything.
            if (this.visibleRowIndex >= visibleRows.Count)
            {
                this.visibleRowIndex = 0;
                this.rowScrollRegionIndex++;
                return;
            }

            UltraGridRow row = visibleRows[this.visibleRowIndex].Row;
            this.ProcessCellsAndSummariesPhase_ProcessRows_VisibleRow(row);

            // Update the index vars
            this.visibleRowIndex++;
            // Moves to the next region right after the last row is measured, so the next call
            // starts there.
            if (this.visibleRowIndex >= rsr.VisibleRows.Count)
            {
                this.visibleRowIndex = 0;
                this.rowScrollRegionIndex++;
            }

            // When the widest text already exceeds the available width, the value is clamped and
            // the remaining rows are skipped.
            if (this.maxCellTextWidth > this.maxAvailableCellTextWidth)
            {
                this.maxCellTextWidth = this.maxAvailableCellTextWidth;
                this.AdvanceToNextPhase();
                return;
            }
        }


        private void ProcessCellsAndSummariesPhase_ProcessRows_VisibleRow(UltraGridRow row)
        {
            // Summary rows count only when IncludeSummaryRows is set, and they use the summary
            // measurement. All other rows use the cell text measurement.
            if (row.IsSummaryRow && 0 != (AutoResizeColumnWidthOptions.IncludeSummaryRows & this.autoResizeColumnWidthOptions))
                this.maxCellTextWidth = Math.Max(
						this.maxCellTextWidth, 
						this.column.CalculateMaxSummaryTextWidth(this.maxAvailableCellTextWidth, row));
            else if (!row.IsSummaryRow)
                this.maxCellTextWidth = Math.Max(this.maxCellTextWidth, 
						this.column.CalculateCellTextWidth(
									row, 
									this.gr,
									this.stringformat, 
									this.maxAvailableCellTextWidth));

            // For filter row add the space needed fro operator selector and clear button if 
            // they are visible.
            //
            if (row.IsFilterRow)
            {
                // Filter rows also need room for the operator button, but only when it sits with
                // the operand, and for the clear button when it is visible.
                FilterOperatorLocation foLocation = this.column.FilterOperatorLocationResolved;
                if (FilterOperatorLocation.WithOperand == foLocation)
                    this.maxCellTextWidth += this.layout.GetIdealOperatorButtonSize().Width;

                if (this.column.FilterClearButtonVisibleResolved)
                    this.maxCellTextWidth += this.layout.GetIdealClearButtonSize().Width;
            }
        }


        private void ProcessCellsAndSummariesPhase_CleanUp()
        {
            // Ends the editor caching started in ProcessCellsAndSummariesPhase_Initial.
            column.Editor.EndGdiTextMeasurementCaching();

            if (nRows == 0)
            {
                // The traversal path takes its total from the callback and pads it just as the
                // visible-rows path does, capped at maxColWidth.
                this.maxCellTextWidth = Math.Min(this.maxColWidth, (this.columnAutoSizeTraverseRowsCallback.width + this.cellSpacing + (this.borderThickness * 2)));
            }

            // Setting the fields to null after release keeps a later call from disposing or
            // releasing them a second time.
            if (null != this.stringformat)
            {
                this.stringformat.Dispose();
                this.stringformat = null;
            }
            if (null != this.gr)
            {
                this.layout.ReleaseCachedGraphics(this.gr);
                this.gr = null;
            }

            DrawUtility.EndGraphicsCaching();
        }

        private void ProcessMiscellaneousPhase()
        {
            UltraGridBase grid = this.layout == null ? null : this.layout.Grid;

            // An edit-button column reserves room for the button. Without a layout, the vertical
            // scroll bar width is used instead.
            if (ColumnStyle.EditButton == this.column.Style)
            {
                this.maxCellTextWidth += this.layout == null ? ScaledSystemInformation.GetVerticalScrollBarWidth(grid) : this.layout.EditButtonWidth;
            }

            // The final width is the larger of the header and the padded cell widths.
            this.maxWidth = Math.Max(this.headerWidth, this.maxCellTextWidth);

            // If it's not in RowLayout mode, add the column borders
            if (!this.column.Band.UseRowLayoutResolved && this.column.Band.Layout != null)
            {
                UIElementBorderStyle borderStyle = this.column.Band.BorderStyleRowResolved;
                int borderThickness = column.Band.Layout.GetBorderThickness(borderStyle);

                // Card view treats the column as both first and last, so both row borders are
                // added. With a border thickness of 1, that adds 2.
                bool first = this.column.FirstItem || this.column.Band.CardView;
                bool last = this.column.LastItem || this.column.Band.CardView;


                this.maxWidth += (first ? borderThickness : 0);
                this.maxWidth += (last ? borderThickness : 0);
            }

            if (!this.applyWidth)
                this.width = this.maxWidth;
            else
            {
                // Setting Width applies the result to the column. The row-layout preferred sizes
                // below then copy the Width read back from the column, not maxWidth.
                this.column.Width = this.maxWidth;

                // Make the preferred labelsize & cell size width match
                if (this.column.Band.UseRowLayoutResolved)
                {
                    int newWidth = this.column.Width;
                    RowLayoutColumnInfo rowLayoutInfo = this.column.RowLayoutColumnInfo;

                    // Only the cell or label preferred size that was part of the measurement is
                    // updated, and its height is kept.
                    if (this.includeCells)
                        rowLayoutInfo.PreferredCellSize = new Size(newWidth, rowLayoutInfo.PreferredCellSize.Height);

                    if (this.includeHeader)
                        rowLayoutInfo.PreferredLabelSize = new Size(newWidth, rowLayoutInfo.PreferredLabelSize.Height);
                }

				this.width =  this.maxWidth;
            }
        }
        #endregion // ProcessCurrentPhase




        /// <summary>
        /// Callers poll this value to see whether more ProcessCurrentPhase calls are needed.
        /// </summary>
        internal AutoSizePhase CurrentAutoSizePhase
        {
            get
            {
                return this.currentAutoSizePhase;
            }
        }


    }
}
