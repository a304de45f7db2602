/*
 * Measures worksheet columns and rows, maps between item indexes and sheet offsets, and answers
 * assorted range, format, hyperlink, pivot and shape lookups. Column widths are kept per column
 * block in 256ths of the zero-character width and converted to characters, pixels, twips or points
 * through ZeroCharacterWidth and GetColumnWidthPadding; pixel values are doubled when formulas are
 * shown in cells. Row heights resolve in twips from created rows or from the sheet's default
 * height and hidden flag. The position methods turn a start index into an offset, let the Columns
 * or Rows collection find the first and last items over a span, then add up sizes into
 * WorksheetItemPosition entries, skipping zero-size items. Other helpers grow a range over merged
 * regions, test whether a rectangle holds content, and search shapes recursively.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel
{
    public partial class Worksheet : Sheet, IWorksheetShapeOwner, ISheetProvider, Infragistics.Documents.Excel.Sorting.ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider
    {
        #region Methods

        #region AreCellsNonTrivial
        /// <summary>
        /// Returns true when the rectangle holds anything beyond plain empty cells: a
        /// formula-referenced cell (only when not shifting), an overlap with a merged region, table
        /// or data table, data found by IsDataPresentInRow, or a data validation region. Each
        /// overlap test below uses the interval rule that two spans overlap when each starts no
        /// later than the other ends, e.g. merged rows 5-8 against rows 8-10 gives 5 &lt;= 10 and 8
        /// &lt;= 8, so they overlap.
        /// </summary>
        private bool AreCellsNonTrivial(int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex, bool isPerformingShift)
        {
            WorksheetRegionAddress regionAddress = new WorksheetRegionAddress(firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex);
            
            Workbook workbook = this.Workbook;
            if ( workbook != null )
            {
                // The calc network is verified before any IsReferenced call below, so those
                // queries see the workbook's current formulas.
                workbook.CalcEngine.VerifyCalcNetwork( true );

                // Entries from GetItemsInRange are null-checked, and a null entry contributes no
                // calc references.
                foreach ( WorksheetRow row in this.Rows.GetItemsInRange( firstRowIndex, lastRowIndex ) )
                {
                    if ( row == null )
                        continue;

                    for ( short column = firstColumnIndex; column <= lastColumnIndex; column++ )
                    {
						FormulaUtilities.CalcEngine.CellCalcReference cellCalcRef = row.TryGetCellCalcReference( column, true );
						// When isPerformingShift is true this condition is never met, so
						// references alone never mark the range as non-trivial during a shift.
						if ( null != cellCalcRef && !isPerformingShift && workbook.CalcEngine.IsReferenced( cellCalcRef ) )
							return true;
                    }
                }
            }

			// Any intersection counts, even a merged region that only partly overlaps the
			// rectangle.
			if ( this.HasMergedCellRegions )
            {
                for ( int i = 0; i < MergedCellsRegions.Count; i++ )
                {
                    WorksheetMergedCellsRegion region = MergedCellsRegions[ i ];

                    // Check for intersection with just these lines
                    if ( region.FirstRow <= lastRowIndex && firstRowIndex <= region.LastRow &&
                        firstColumnIndex <= region.LastColumnInternal && region.FirstColumnInternal <= lastColumnIndex )
                        return true;
                }
            }

            // The whole table address is tested, so header and totals rows count as well as data
            // rows.
            for ( int i = 0; i < Tables.Count; i++ )
            {
                WorksheetTable table = Tables[ i ];
                WorksheetRegionAddress tableAddress = table.WholeTableAddress;

                if ( tableAddress.FirstRowIndex <= lastRowIndex && firstRowIndex <= tableAddress.LastRowIndex && 
                    firstColumnIndex <= tableAddress.LastColumnIndex && tableAddress.FirstColumnIndex <= lastColumnIndex )
                    return true;
            }

            for ( int i = 0; i < this.DataTables.Count; i++ )
            {
                WorksheetDataTable dataTable = this.DataTables[ i ];
                WorksheetRegion dataTableRegion = dataTable.CellsInTable;
                // A data table with no cell region, or one whose region has no worksheet, is
                // ignored.
                if ( dataTableRegion != null && dataTableRegion.Worksheet != null )
                {
                    if ( dataTableRegion.FirstRow <= lastRowIndex && firstRowIndex <= dataTableRegion.LastRow &&
                        dataTableRegion.FirstColumnInternal <= lastColumnIndex && firstColumnIndex <= dataTableRegion.LastColumnInternal )
                    {
                        return true;
                    }
                }
            }
            
			if ( this.IsDataPresentInRow( firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex ) )
                return true;

			// HasDataValidationRules is checked first, so the rules collection is only queried
			// when the sheet reports having rules.
			if ( this.HasDataValidationRules && this.DataValidationRules.Contains( regionAddress ) )
			{
				return true;
			}

            return false;
        } 
        #endregion //AreCellsNonTrivial

        #region AddPivotTable
        /// <summary>
        /// The list is created on first use; GetPivotTables returns an empty sequence until then.
        /// </summary>
        internal void AddPivotTable( Serialization.PivotTableInfo pivotTable )
        {
            if ( _pivotTables == null )
                _pivotTables = new System.Collections.Generic.List<Serialization.PivotTableInfo>();

            _pivotTables.Add( pivotTable );
        } 
        #endregion // AddPivotTable

        #region AddSlicer
        internal void AddSlicer( Core.BinaryData slicer )
        {
            if ( _slicers == null )
                _slicers = new System.Collections.Generic.List<Core.BinaryData>();

            _slicers.Add( slicer );
        }
        #endregion // AddSlicer

        #region ClearPivotTableData
        /// <summary>
        /// The lists are emptied but kept allocated, and shapes get the same clearing so no pivot
        /// data is left on the sheet.
        /// </summary>
        internal void ClearPivotTableData()
        {
            if ( _pivotTables != null )
                _pivotTables.Clear();

            if ( _slicers != null )
                _slicers.Clear();

            // Also clear the pivot table data from any shapes.
            //
            if ( this.shapes != null )
                this.shapes.ClearPivotTableData();
        }
        #endregion // ClearPivotTableData

        #region CloneColumnBlocks
        /// <summary>
        /// Clones a range of WorksheetColumnBlocks
        /// </summary>
        /// <param name="columnIndex">The index of the first column to clone</param>
        /// <param name="count">The count of columns to clone</param>
        internal WorksheetColumnBlock[] CloneColumnBlocks( short columnIndex, short count )
        {
            // Splits the cloned span at block boundaries. Example: columnIndex 3 and count 5 give
            // lastIndex 7; if the first block covers 0-4 the clone covers 3-4, leaving 3 columns,
            // and the next block (say 5-10) is cloned as 5-7.
            WorksheetColumnBlock block;
            int blockIndex = this.GetBlockIndexHelper( columnIndex, count, false, out block );
            short firstIndex = columnIndex;
            short lastIndex = (short)( columnIndex + count - 1 );

            // The fast path covers a span that fits inside one block and returns a single clone.
            if ( block.LastColumnIndex >= lastIndex )
                return new WorksheetColumnBlock[] { block.Clone( this.Workbook, firstIndex, lastIndex ) };

            List<WorksheetColumnBlock> clones = new List<WorksheetColumnBlock>();
            WorksheetColumnBlock clone = block.Clone( this.Workbook, firstIndex, block.LastColumnIndex );
            clones.Add( clone );

            int remaining = count - clone.CountOfColumns;
            firstIndex = (short)( firstIndex + clone.CountOfColumns );

            while ( remaining > 0 )
            {
                // Blocks are taken at consecutive indexes of columnBlocks, so they must cover
                // adjacent column ranges for firstIndex to line up with each next block.
                blockIndex++;
                block = this.columnBlocks[ blockIndex ];
                // Math.Min clips the last clone so it never goes past lastIndex.
                clone = block.Clone( this.Workbook, firstIndex, Math.Min( block.LastColumnIndex, lastIndex ) );
                clones.Add( clone );
                remaining -= clone.CountOfColumns;
                firstIndex = (short)( firstIndex + clone.CountOfColumns );
            }

            return clones.ToArray();
        }
        #endregion //CloneColumnBlocks

        #region ConvertCharactersPaddingExcludedToPixels
        /// <summary>
        /// Below one character, the width scales the padded character width; from one character up,
        /// padding is added once. Both branches give the same value at 1, so the curve is
        /// continuous. Example with zero-character width 7 and padding 5: 0.5 gives 6 pixels, and
        /// 8.43 gives 59.01 + 5 = 64.01, which rounds to 64.
        /// </summary>
        internal double ConvertCharactersPaddingExcludedToPixels( double displayWidth )
        {
            double spaceChar = this.ZeroCharacterWidth;
            int padding = this.GetColumnWidthPadding( spaceChar );

            double charWidthPadded = spaceChar + padding;

            double pixels;
            if ( displayWidth < 1 )
                pixels = displayWidth * charWidthPadded;
            else
                pixels = displayWidth * spaceChar + padding;

            pixels = MathUtilities.MidpointRoundingAwayFromZero( pixels );

            // Shown formulas double the pixel width; the pixel-to-character methods undo this by
            // halving with a floor.
            if ( this.DisplayOptions.ShowFormulasInCells )
                pixels *= 2;

            return pixels;
        } 
        #endregion // ConvertCharactersPaddingExcludedToPixels

        #region ConvertCharactersToPixels
        /// <summary>
        /// No padding is applied here. Example: 2.5 characters at width 7 gives 17.5 pixels, or 18
        /// when snapping.
        /// </summary>
        internal double ConvertCharactersToPixels( double width, bool snapToPixels )
        {
            double pixels = width * ZeroCharacterWidth;

            if ( snapToPixels )
                pixels = MathUtilities.MidpointRoundingAwayFromZero( pixels );

            if ( this.DisplayOptions.ShowFormulasInCells )
                pixels *= 2;

            return pixels;
        } 
        #endregion // ConvertCharactersToPixels

        #region ConvertFromCharacter256thsIntHorizontal
        /// <summary>
        /// Converts a stored width by chaining units: 256ths, then characters (divide by 256), then
        /// pixels, and from pixels to padding-excluded characters, twips or points. Example: 2048
        /// 256ths is 8 characters, or 56 pixels at a zero-character width of 7. A negative stored
        /// width returns NaN, which mirrors ConvertToCharacter256thsIntHorizontal turning NaN into
        /// -1.
        /// </summary>
        internal double ConvertFromCharacter256thsIntHorizontal( int character256ths, WorksheetColumnWidthUnit units, bool snapToPixels = true )
        {
            Utilities.VerifyWorksheetColumnWidthUnit( units );

            if ( character256ths < 0 )
                return Double.NaN;

            double value = character256ths;

            if ( units == WorksheetColumnWidthUnit.Character256th )
                return value;

            value /= 256;

            if ( units == WorksheetColumnWidthUnit.Character )
                return value;

            double value2 = this.ConvertCharactersToPixels( value, snapToPixels );

            if ( units == WorksheetColumnWidthUnit.Pixel )
                return value2;

            if ( units == WorksheetColumnWidthUnit.CharacterPaddingExcluded )
                return this.ConvertPixelsToCharactersPaddingExcluded( value2 );

            double twips = Infragistics.Documents.Excel.Workbook.ConvertPixelsToTwips( this.Workbook, value2, false );

            if ( units == WorksheetColumnWidthUnit.Twip )
                return twips;

            if ( units == WorksheetColumnWidthUnit.Point )
                return Infragistics.Documents.Excel.Workbook.ConvertTwipsToPoints( twips );

            // Any unit not handled above yields NaN.
            return double.NaN;
        } 
        #endregion // ConvertFromCharacter256thsIntHorizontal

        #region ConvertPixelsToCharacters
        internal double ConvertPixelsToCharacters( double pixels )
        {
            // Halving with a floor undoes the doubling applied for shown formulas, e.g. 35 pixels
            // become 17 before dividing.
            if ( this.DisplayOptions.ShowFormulasInCells )
                pixels = Math.Floor( pixels / 2d );

            return pixels / this.ZeroCharacterWidth;
        } 
        #endregion // ConvertPixelsToCharacters

        #region ConvertPixelsToCharactersPaddingExcluded
        /// <summary>
        /// Inverse of ConvertCharactersPaddingExcludedToPixels, switching formula at one padded
        /// character width. Example with width 7 and padding 5: 64 pixels gives (64 - 5) / 7 =
        /// 8.428..., rounded to 8.43, matching the 8.43 that produced 64 pixels.
        /// </summary>
        internal double ConvertPixelsToCharactersPaddingExcluded( double pixels )
        {
            if ( this.DisplayOptions.ShowFormulasInCells )
                pixels = Math.Floor( pixels / 2d );

            double charWidth = this.ZeroCharacterWidth;
            int padding = this.GetColumnWidthPadding( charWidth );

            double charWidthPadded = charWidth + padding;

            double characters;
            if ( pixels < charWidthPadded ) 
                characters = pixels / charWidthPadded; 
            else
                characters = ( pixels - padding ) / charWidth;

            return MathUtilities.MidpointRoundingAwayFromZero( characters, 2 );
        } 
        #endregion // ConvertPixelsToCharactersPaddingExcluded

        #region ConvertToCharacter256thsIntHorizontal
        /// <summary>
        /// Infinity is rejected and NaN maps to -1, the negative value that
        /// ConvertFromCharacter256thsIntHorizontal turns back into NaN. Each unit falls through
        /// with goto case toward Character256th: Point to Twip to Pixel to Character to
        /// Character256th, and padding-excluded characters go through Pixel. Example: 64 pixels at
        /// width 7 is 9.142857 characters, or 2340.57 256ths, which truncates to 2340.
        /// </summary>
        internal int ConvertToCharacter256thsIntHorizontal( double value, WorksheetColumnWidthUnit units, bool snapToPixels = true )
        {
            if ( double.IsInfinity( value ) )
                throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_InfiniteColumnWidth" ), "value" );

            Utilities.VerifyWorksheetColumnWidthUnit( units );

            if ( double.IsNaN( value ) )
                return -1;

            switch ( units )
            {
                case WorksheetColumnWidthUnit.Character:
                    value *= 256;
                    goto case WorksheetColumnWidthUnit.Character256th;

                case WorksheetColumnWidthUnit.Character256th:
                    break;

                case WorksheetColumnWidthUnit.CharacterPaddingExcluded:
                    value = this.ConvertCharactersPaddingExcludedToPixels( value );
                    goto case WorksheetColumnWidthUnit.Pixel;

                case WorksheetColumnWidthUnit.Pixel:
                    value = this.ConvertPixelsToCharacters( value );
                    goto case WorksheetColumnWidthUnit.Character;

                case WorksheetColumnWidthUnit.Point:
                    value = Infragistics.Documents.Excel.Workbook.ConvertPointsToTwips( value );
                    goto case WorksheetColumnWidthUnit.Twip;

                case WorksheetColumnWidthUnit.Twip:
                    value = Infragistics.Documents.Excel.Workbook.ConvertTwipsToPixels( this.Workbook, value, false, snapToPixels );
                    goto case WorksheetColumnWidthUnit.Pixel;
            }

            // Truncation drops the fraction instead of rounding, so a round trip through pixels
            // can lose up to one 256th.
            return (int)MathUtilities.Truncate( value );
        } 
        #endregion // ConvertToCharacter256thsIntHorizontal

        #region CreateCustomViewDisplayOptions
        internal override DisplayOptionsBase CreateCustomViewDisplayOptions( CustomView owner )
        {
            return new CustomViewDisplayOptions( this, owner );
        }
        #endregion // CreateCustomViewDisplayOptions

        #region CreateCustomViewPrintOptions
        internal override PrintOptionsBase CreateCustomViewPrintOptions( )
        {
            return new PrintOptions( this, true );
        }
        #endregion // CreateCustomViewPrintOptions

        #region DirtyMeasuredRowHeight
        /// <summary>
        /// Setting the stored default-font version to -1 marks the measured row height as out of
        /// date for any code that compares it against the current version.
        /// </summary>
        internal void DirtyMeasuredRowHeight()
        {
            this.measuredRowHeight_DefaultFontVersion = -1;
        } 
        #endregion // DirtyMeasuredRowHeight

        #region DeleteCellsAndShiftUp
        internal WorksheetCellShiftResult DeleteCellsAndShiftUp(int rowIndex, short firstColumnIndex, short lastColumnIndex)
        {
            // Moves every row from rowIndex + 1 down to the last row up by one within the column
            // span, so the cells at rowIndex are overwritten; cells left empty at the bottom get
            // the default format.
            return this.ShiftCellsVertically( rowIndex + 1, this.Rows.MaxCount - 1, firstColumnIndex, lastColumnIndex, -1, CellShiftInitializeFormatType.UseDefaultFormat );
        } 
        #endregion // DeleteCellsAndShiftUp

        #region ExtendRegionForMergedCells
        /// <summary>
        /// Grows range to the bounding box of itself and every merged region it touches. Within one
        /// pass the range grows as it goes, so later regions are tested against the larger box.
        /// Example: rows 0-1, cols 0-1 touching a merge at rows 1-3, col 1 becomes rows 0-3, cols
        /// 0-1; a merge at rows 3-4, cols 0-2 then makes it rows 0-4, cols 0-2.
        /// </summary>
        internal void ExtendRegionForMergedCells( ref WorksheetRegionAddress range, HashSet<WorksheetMergedCellsRegion> intersectingRegions = null )
        {
            if ( this.HasMergedCellRegions )
            {
                // The snapshot lets the code tell whether this pass grew the range.
                WorksheetRegionAddress existingRange = range;
                foreach ( WorksheetMergedCellsRegion mcr in this.MergedCellsRegions )
                {
                    if ( !mcr.Address.IntersectsWith( range ) )
                        continue;

                    if ( intersectingRegions != null )
                        intersectingRegions.Add( mcr );
                    WorksheetRegionAddress mcr_ra = mcr.Address;
                    short minCol = range.FirstColumnIndex;
                    int minRow = range.FirstRowIndex;
                    short maxCol = range.LastColumnIndex;
                    int maxRow = range.LastRowIndex;

                    if ( mcr_ra.FirstColumnIndex < minCol )
                        minCol = mcr_ra.FirstColumnIndex;

                    if ( mcr_ra.FirstRowIndex < minRow )
                        minRow = mcr_ra.FirstRowIndex;

                    if ( mcr_ra.LastColumnIndex > maxCol )
                        maxCol = mcr_ra.LastColumnIndex;

                    if ( mcr_ra.LastRowIndex > maxRow )
                        maxRow = mcr_ra.LastRowIndex;

                    range = new WorksheetRegionAddress( minRow, maxRow, minCol, maxCol );
                }

                // Clearly if adding the merged cells region makes it bigger we should repeat the check
                // until that is no longer true.
                if (range != existingRange)
                {
                    // When the caller collects regions, recursion also stops once every merged
                    // region is already in the set, because no pass can then add more.
                    if (intersectingRegions == null || intersectingRegions.Count < this.MergedCellsRegions.Count)
                        this.ExtendRegionForMergedCells(ref range, intersectingRegions);
                }
            }
        } 
        #endregion // ExtendRegionForMergedCells

        #region GetCachedRegion
        internal WorksheetRegion GetCachedRegion( WorksheetRegionAddress regionAddress )
        {
            // The overload takes first row, first column, last row, last column, unlike the
            // WorksheetRegionAddress constructor, which takes both rows first.
            return this.GetCachedRegion( regionAddress.FirstRowIndex, regionAddress.FirstColumnIndex, regionAddress.LastRowIndex, regionAddress.LastColumnIndex );
        }

        /// <summary>
        /// Gets the cached Region with the specified range.
        /// </summary>
        internal WorksheetRegion GetCachedRegion( int firstRow, int firstColumn, int lastRow, int lastColumn )
        {
            // AddCachedRegion may hand back a region to use in place of the new one through
            // region2; when it gives back null, the freshly built region is returned.
            WorksheetRegion region = new WorksheetRegion( this, firstRow, firstColumn, lastRow, lastColumn, false );
			WorksheetRegion region2;
			this.AddCachedRegion(region, out region2, false);

            WorksheetRegion temp = region2;
            if ( temp == null )
                temp = region;
            return temp;
        } 
        #endregion //GetCachedRegion

        #region GetCellAssociatedTableInternal
        /// <summary>
        /// Returns the first table in collection order that contains the cell, or null when none
        /// does.
        /// </summary>
        internal WorksheetTable GetCellAssociatedTableInternal( int rowIndex, short columnIndex )
        {
            WorksheetTableCollection tables = this.Tables;
            for ( int i = 0; i < tables.Count; i++ )
            {
                WorksheetTable t = tables[ i ];
				if ( t.Contains( rowIndex, columnIndex ) )
                    return t;
            }

            return null;
        }
        #endregion // GetCellAssociatedTableInternal

        #region GetCellFormatElementReadOnly
        /// <summary>
        /// Resolves the cell format by precedence: the cell's own format, then the row's format,
        /// then the format of the column block holding the column. A null row skips straight to the
        /// column block.
        /// </summary>
        internal WorksheetCellFormatData GetCellFormatElementReadOnly( WorksheetRow row, short columnIndex )
        {
            if ( row != null )
            {
                WorksheetCellFormatData format = row.TryGetCellFormat( columnIndex );

                if ( format != null )
                    return format;

                if ( row.HasCellFormat )
                    return row.CellFormatInternal.Element;
            }

            WorksheetColumnBlock block = this.GetColumnBlock( columnIndex );
            return block.CellFormat;
        }
        #endregion //GetCellFormatElementReadOnly

        #region GetCellHyperlink
        /// <summary>
        /// When the cell belongs to a merged region, any hyperlink whose source overlaps that
        /// region applies; otherwise the source must contain the cell itself. The list is scanned
        /// from the end, so the most recently added matching hyperlink wins. With no match, a
        /// hyperlink from the cell's formula is used.
        /// </summary>
        internal WorksheetHyperlink GetCellHyperlink( WorksheetRow row, int rowIndex, int columnIndex )
        {
            short columnAdjustment = (short)columnIndex;
            WorksheetMergedCellsRegion cmcr = this.GetCellAssociatedMergedCellsRegion( rowIndex, columnAdjustment );
            
            #region Optimization
            // Most of the time Hyperlinks collection is going to be empty so optimize
            // to avoid the enumerator cast.
            // 
            WorksheetHyperlinkCollection hyperlinks = this.Hyperlinks;
            for (int i = hyperlinks.Count - 1; i >= 0; i--)
            {
			    WorksheetHyperlink hyperlink = hyperlinks[i];
                if ( cmcr != null )
                {
                    if (!cmcr.IntersectsWith(hyperlink.SourceRegion))
                        continue;
                }
                else if ( !hyperlink.SourceRegion.Contains( rowIndex, columnAdjustment ) )
                    continue;

                return hyperlink;
            }
            #endregion // Optimization

            return row != null ? row.GetCellFormulaHyperlink(columnAdjustment) : null;
        } 
        #endregion // GetCellHyperlink

        #region GetColumnBlock
        internal WorksheetColumnBlock GetColumnBlock( short columnIndex )
        {
            int index = this.GetColumnBlockIndex(columnIndex);

            return this.columnBlocks[index];
        }
        #endregion //GetColumnBlock

        #region GetColumnBlockIndex
        internal int GetColumnBlockIndex( short columnIndex )
        {
			// A negative result follows the usual binary-search convention of holding the
			// complement of the insertion point; ~index - 1 picks the entry just before it, the
			// block whose range starts below the column.
			int index = this.BinarySearchForColumnBlock( columnIndex );
            if ( index < 0 )
                index = ~index - 1;

            return index;
        }
        #endregion //GetColumnBlockIndex

		#region GetColumnPosition
		/// <summary>
		/// The offset is the distance in 256ths from the left edge of column 0, and the width is
		/// the column block's width rounded to whole 256ths.
		/// </summary>
		internal WorksheetItemPosition GetColumnPosition(int columnIndex)
		{
			int offset;
			int width;

			if (0 == columnIndex)
				offset = 0;
			else
				this.Columns.GetDistanceToLeftOfColumnsIn256ths(0, columnIndex, out width, out offset, false);

            double widthIn256thsExact = this.GetColumnBlock( (short)columnIndex ).GetWidth( this, WorksheetColumnWidthUnit.Character256th, false );
            int widthIn256ths = (int)MathUtilities.MidpointRoundingAwayFromZero( widthIn256thsExact );
			return new WorksheetItemPosition(columnIndex, offset, widthIn256ths);
		}
        #endregion //GetColumnPosition

        #region GetColumnPositionFromOffset
		/// <summary>
		/// Gets the column index and column offset from the start of the worksheet in the specified offset.
		/// </summary>		
		internal WorksheetItemPosition GetColumnPositionFromOffset(int offsetInCharWidth256ths)
		{
			int iOffset = 0;
			int iEdgeOffset = offsetInCharWidth256ths;

			int indexOfFirstBlock;
			int indexOfLastBlock;
			this.Columns.GetIndexesOfColumnsIn256ths( ref iOffset, ref iEdgeOffset, out indexOfFirstBlock, out indexOfLastBlock, false );
			WorksheetColumnBlock columnBlock = this.GetColumnBlock( (short)indexOfLastBlock );
            double width = columnBlock.GetWidth( this, WorksheetColumnWidthUnit.Character256th, false );
            int widthIn256ths = (int)MathUtilities.MidpointRoundingAwayFromZero( width );
			return new WorksheetItemPosition(indexOfLastBlock, 
				offsetInCharWidth256ths - iEdgeOffset, 
				widthIn256ths );
		}
        #endregion //GetColumnPositionFromOffset

        #region GetColumnPositionsFromOffset
		/// <summary>
		/// Returns the column index and offset for each column in the range of [<paramref name="offsetInCharWidth256ths"/>... 'offsetInCharWidth256ths` + <paramref name="availableExtent"/>]. Only columns 
		/// that are not hidden are included.
        /// </summary>		
		internal IList<WorksheetItemPosition> GetColumnPositionsFromOffset(int offsetInCharWidth256ths, int availableExtent, int maxIndex = int.MaxValue)
		{
            // columnStartOffset starts as the requested offset minus the adjusted iOffset, then
            // grows by each column's width. Zero-width columns still advance the loop but add no
            // entry. Example: widths 2048, 0 and 1024 from offset s give entries at s and s +
            // 2048. maxIndex caps the last column visited.
            List<WorksheetItemPosition> columnPositions = new List<WorksheetItemPosition>();

            int iOffset = offsetInCharWidth256ths;
            int iEdgeOffset = offsetInCharWidth256ths + availableExtent;

            int indexOfFirstColumn;
            int indexOfLastColumn;
            this.Columns.GetIndexesOfColumnsIn256ths(ref iOffset, ref iEdgeOffset, out indexOfFirstColumn, out indexOfLastColumn, false);

            int columnStartOffset = offsetInCharWidth256ths - iOffset;

            int indexOfLastColumnAdjustment = Math.Min(indexOfLastColumn, maxIndex);
            for (int i = indexOfFirstColumn; i <= indexOfLastColumnAdjustment; i++)
            {
                WorksheetColumnBlock columnBlock = this.GetColumnBlock((short)i);

                int widthIn256ths = (int)MathUtilities.MidpointRoundingAwayFromZero( columnBlock.GetWidth(this, WorksheetColumnWidthUnit.Character256th, false ) );

                if (widthIn256ths != 0)
                    columnPositions.Add(new WorksheetItemPosition(i, columnStartOffset, widthIn256ths));

                columnStartOffset += widthIn256ths;
            }

            return columnPositions;
        }
        #endregion //GetColumnPositionsFromOffset

        #region GetColumnPositions

        /// <summary>
        /// Converts the start index to its offset and delegates, so the first entry starts at that
        /// column's left edge.
        /// </summary>
        internal IList<WorksheetItemPosition> GetColumnPositions(int startIndex, int availableExtent, int maxIndex = int.MaxValue)
        {
            WorksheetItemPosition startingPosition = this.GetColumnPosition(startIndex);
        	return this.GetColumnPositionsFromOffset((int)startingPosition.Offset, availableExtent, maxIndex);
        }

        #endregion //GetColumnPositions

        #region GetColumnsInRange
		/// <summary>
		/// Lazy iterator over the WorksheetColumn objects that have been created; columns never
		/// created are skipped. Each column of every block from GetBlocksForRange is visited.
		/// Reversing only changes the order inside each block, not the order of the blocks.
		/// </summary>
		internal IEnumerable<WorksheetColumn> GetColumnsInRange( short startIndex, short endIndex, bool enumerateForwards )
		{
			foreach ( WorksheetColumnBlock block in this.Columns.GetBlocksForRange( startIndex, endIndex ) )
			{
				for ( int i = 0; i < block.CountOfColumns; i++ )
				{
					int index = block.FirstColumnIndex + i;

					if ( enumerateForwards == false )
						index = block.LastColumnIndex - i;

					// Only the columns for which there are WorksheetColumn instances are returned.
					// 
					WorksheetColumn column = block.ColumnInternalIfCreated[( short )index];

					if ( null != column )
						yield return column;
				}
			}
		}
        #endregion //GetColumnsInRange

        #region GetColumnWidthIn256ths
        /// <summary>
        /// A negative index resolves to no block and so to the default width.
        /// </summary>
        internal int GetColumnWidthIn256ths( int columnIndex, bool treatAllAsVisible = false )
        {
			WorksheetColumnBlock columnBlock = null;

            if ( columnIndex >= 0 )
                columnBlock = this.GetColumnBlock((short)columnIndex);

            return this.GetColumnWidthIn256ths( columnBlock, treatAllAsVisible );
        }

        internal int GetColumnWidthIn256ths( WorksheetColumnBlock columnBlock, bool treatAllAsVisible = false )
        {
            if (columnBlock != null)
            {
                // Hidden columns measure 0 unless treatAllAsVisible is set; a negative stored
                // Width means no width was set, and the default is used.
                if (!treatAllAsVisible && columnBlock.Hidden == true)
                    return 0;

                if (columnBlock.Width >= 0)
                    return columnBlock.Width;
            }

            return this.DefaultColumnWidth;
        }
        #endregion //GetColumnWidthIn256ths

        #region GetColumnWidthInTwips
        internal int GetColumnWidthInTwips(int columnIndex, bool treatAllAsVisible = false )
        {
            double pixels = this.GetColumnWidthInPixels( columnIndex, treatAllAsVisible );

            // The cast truncates the twip value toward zero.
            return (int)Infragistics.Documents.Excel.Workbook.ConvertPixelsToTwips( this.Workbook, pixels, false );
        }

        internal int GetColumnWidthInTwips(WorksheetColumnBlock column, bool treatAllAsVisible)
        {
            double pixels = this.GetColumnWidthInPixels( column, treatAllAsVisible );

            return (int)Infragistics.Documents.Excel.Workbook.ConvertPixelsToTwips(this.Workbook, pixels, false);
        }
        #endregion //GetColumnWidthInTwips

        #region GetColumnWidthInPixels
        internal double GetColumnWidthInPixels(int columnIndex, bool treatAllAsVisible = false)
        {
            WorksheetColumnBlock columnBlock = null;

            if (columnIndex >= 0)
                columnBlock = this.GetColumnBlock((short)columnIndex);

            return this.GetColumnWidthInPixels(columnBlock, treatAllAsVisible);
        }

        internal double GetColumnWidthInPixels(WorksheetColumnBlock column, bool treatAllAsVisible)
        {
            if (column != null)
                return column.GetWidth(this, WorksheetColumnWidthUnit.Pixel, treatAllAsVisible);

            // A null block, which a negative index yields, falls back to the default width in
            // pixels.
            return this.GetDefaultColumnWidth(WorksheetColumnWidthUnit.Pixel);
        }

        /// <summary>
        /// Measures columns startColumnIndex through endColumnIndex inclusive as the distance
        /// between their left edges and the left edge of endColumnIndex + 1. Example: columns 2-4
        /// span from the left of column 2 to the left of column 5. The 256ths total is converted
        /// once, then rounded.
        /// </summary>
        internal double GetColumnWidthInPixels( int startColumnIndex, int endColumnIndex, bool treatAllAsVisible = false )
        {
            int startOffset, endOffset;
            this.Columns.GetDistanceToLeftOfColumnsIn256ths( startColumnIndex, endColumnIndex + 1, out startOffset,
                out endOffset, treatAllAsVisible );

            return MathUtilities.MidpointRoundingAwayFromZero(
                this.ConvertFromCharacter256thsIntHorizontal( endOffset - startOffset, WorksheetColumnWidthUnit.Pixel, true ) );
        }
        #endregion //GetColumnWidthInPixels

        #region GetColumnWidthPadding
        internal int GetColumnWidthPadding()
        {
            return this.GetColumnWidthPadding( this.ZeroCharacterWidth );
        }
        #endregion // GetColumnWidthPadding

        #region GetCellAssociatedMergedCellsRegion
        internal WorksheetMergedCellsRegion GetCellAssociatedMergedCellsRegion(int rowIndex, short columnIndex)
        {
            // The flag check avoids building an address and probing the dictionary when no
            // cell-owned merged regions exist.
            if ( this.HasCellOwnedAssociatedMergedCellsRegions == false )
			    return null;

            WorksheetCellAddress cellAddress = new WorksheetCellAddress( rowIndex, columnIndex );
		    WorksheetMergedCellsRegion mcr;
            if ( this.CellOwnedAssociatedMergedCellsRegions.TryGetValue( cellAddress, out mcr ) )
                return mcr;

            return null;
        }
        #endregion //GetCellAssociatedMergedCellsRegion

        #region GetPivotTables
        /// <summary>
        /// The live list is returned, not a copy, so callers see pivot tables added later.
        /// </summary>
        internal IEnumerable<Serialization.PivotTableInfo> GetPivotTables()
        {
            if ( _pivotTables == null )
                return Enumerable.Empty<Serialization.PivotTableInfo>();

            // just return the collection given the consumers do not modify it
            return _pivotTables;
        }
        #endregion // GetPivotTables

        #region GetRowHeightInTwips
        /// <summary>
        /// For a row that was never created, the neighbouring rows above and below get their
        /// thicknesses checked, because table header and footer rules can change this row's height.
        /// If either reports a change, the row is looked up again so a row that now exists is used.
        /// </summary>
        internal int GetRowHeightInTwips(int rowIndex, bool treatAllAsVisible = false)
        {
            WorksheetRow item = null;

            if ( rowIndex >= 0 && rows != null )
            {
                item = this.rows.GetIfCreated( rowIndex );

                if ( item == null )
                { 
                    bool dirtyRow = false;
                    WorksheetRow row;

                    // make sure our height/thickness doesn't need to be adjusted for a table header/footer
                    if (rowIndex > 0)
                    {
                        row = this.rows.GetIfCreated(rowIndex - 1);
                        if (row != null)
                            dirtyRow |= row.VerifyThicknesses();
                    }

					int maxRowIndex = Infragistics.Documents.Excel.Workbook.GetMaxRowCount(this.CurrentFormat) - 1;
					// The row below is only checked when rowIndex is below the last valid index
					// for the current format, so rowIndex + 1 stays in range.
					if (rowIndex < maxRowIndex)
					{
					    row = this.rows.GetIfCreated(rowIndex + 1);
					    if (row != null)
					        dirtyRow |= row.VerifyThicknesses();
					}

					if (dirtyRow)
                        item = this.rows.GetIfCreated(rowIndex);
                }
            }

            return this.GetRowHeightInTwips( item, treatAllAsVisible );
        }

        /// <summary>
        /// A missing row takes the sheet defaults: 0 when rows are hidden by default (unless
        /// treatAllAsVisible), otherwise DefaultRowHeight. A created row resolves its own height.
        /// </summary>
        internal int GetRowHeightInTwips( WorksheetRow row, bool treatAllAsVisible )
        {
            if ( row == null )
            {
                if ( !treatAllAsVisible && this.DefaultRowHidden )
                    return 0;

                return this.DefaultRowHeight;
            }
            else
            {
                return row.GetResolvedHeight( treatAllAsVisible );
            }
        }
        #endregion // GetRowHeightInTwips

        #region GetRowHeightInPixels
        internal double GetRowHeightInPixels(int rowIndex, bool treatAllAsVisible = false)
        {
            int twips = this.GetRowHeightInTwips(rowIndex, treatAllAsVisible);
            return Infragistics.Documents.Excel.Workbook.ConvertTwipsToPixels(this.Workbook, twips, true, true);
        }

        /// <summary>
        /// Measures rows startRowIndex through endRowIndex inclusive as the twip distance between
        /// their tops and the top of endRowIndex + 1. The distance is converted to pixels and
        /// rounded inside a cached-metrics scope that ends with the using block.
        /// </summary>
        internal double GetRowHeightInPixels(int startRowIndex, int endRowIndex, bool treatAllAsVisible)
        {
            using ( Infragistics.Documents.Excel.Workbook.CacheMetricsProvider( this.Workbook ) )
            {
                long startOffset;
                long endOffset;
                this.Rows.GetDistanceToTopOfRows(startRowIndex, endRowIndex + 1, out startOffset, out endOffset, treatAllAsVisible);

                return MathUtilities.MidpointRoundingAwayFromZero( Infragistics.Documents.Excel.Workbook.ConvertTwipsToPixels(
                    this.Workbook, endOffset - startOffset, false, true) );
            }
        }
        #endregion // GetRowHeightInPixels

		#region GetRowPosition
		/// <summary>
		/// The offset is the twip distance from the top of row 0. The thickness comes from
		/// GetRowHeightInTwips without treating hidden rows as visible, so a hidden row reports 0.
		/// </summary>
		internal WorksheetItemPosition GetRowPosition(int rowIndex)
		{
            using ( Infragistics.Documents.Excel.Workbook.CacheMetricsProvider( this.Workbook ) ) 
            {
                long offset;
                if (0 == rowIndex)
                    offset = 0;
                else
                {
                    long height;
                    this.Rows.GetDistanceToTopOfRows(0, rowIndex, out height, out offset, false);
                }

                int thickness = this.GetRowHeightInTwips(rowIndex, false);

                WorksheetItemPosition temp = new WorksheetItemPosition(rowIndex, offset, thickness);

                return temp;
            }
        }
		#endregion //GetRowPosition
  	
		#region GetRowPositionFromOffset
        /// <summary>
        /// Gets the row index and row offset from the start of the worksheet in the specified offset.
        /// </summary>		
        internal WorksheetItemPosition GetRowPositionFromOffset(long offsetTwips)
        {
            long iOffset = 0;
            long iEdgeOffset = offsetTwips;

            int indexOfFirstRow;
            int indexOfLastRow;
            this.Rows.GetIndexesOfRows( ref iOffset, ref iEdgeOffset, out indexOfFirstRow, out indexOfLastRow, false );

            return new WorksheetItemPosition( indexOfLastRow, offsetTwips - iEdgeOffset, this.GetRowHeightInTwips( indexOfLastRow, false ) );
        }
        #endregion //GetRowPositionFromOffset

        #region GetRowPositions
        internal IList<WorksheetItemPosition> GetRowPositions(int startIndex, long availableExtent, int maxIndex = int.MaxValue)
        {
            WorksheetItemPosition startingPosition = this.GetRowPosition(startIndex);
        	return this.GetRowPositionsFromOffset( startingPosition.Offset, availableExtent, maxIndex );
        }
        #endregion //GetRowPositions

        #region GetRowPositionsFromOffset
		/// <summary>
        /// Returns the row index and offset for each row in the range of [<paramref name="offsetTwips"/>... 'offsetTwips` + <paramref name="availableExtent"/>]. Only rows 
        /// that are not hidden are included.
        /// </summary>
        internal IList<WorksheetItemPosition> GetRowPositionsFromOffset(long offsetTwips, long availableExtent, int maxIndex = int.MaxValue)
        {
            List<WorksheetItemPosition> rowPositions = new List<WorksheetItemPosition>();

            long iOffset = offsetTwips;
            long iEdgeOffset = offsetTwips + availableExtent;

            int indexOfFirstRow;
            int indexOfLastRow;
            this.Rows.GetIndexesOfRows( ref iOffset, ref iEdgeOffset, out indexOfFirstRow, out indexOfLastRow, false );

            // rowStartOffset begins at the requested offset minus the adjusted iOffset, then grows
            // by each row's height; zero-height rows add no entry.
            long rowStartOffset = offsetTwips - iOffset;

            int indexOfLastRowAdjustment = Math.Min(indexOfLastRow, maxIndex);
            // With rows hidden by default, only entries from GetItemsInRange are visited. A row
            // that was never created resolves to height 0 here, so skipping it adds nothing to the
            // running offset and the totals stay the same as a full index walk.
            bool includeHidden = this.DefaultRowHidden;
            if (includeHidden)
            {
                foreach (WorksheetRow adjustmentRow in this.Rows.GetItemsInRange(indexOfFirstRow, indexOfLastRowAdjustment))
                {
                    int rowThickness = GetRowHeightInTwips(adjustmentRow, false);

                    // The Index property is read only for rows with non-zero height, so a null
                    // entry, which measures 0, is never dereferenced.
                    if (rowThickness != 0)
                        rowPositions.Add(new WorksheetItemPosition(adjustmentRow.Index, rowStartOffset, rowThickness));

                    rowStartOffset += rowThickness;
                }
            }    
            else
            {
                for ( int i = indexOfFirstRow; i <= indexOfLastRowAdjustment; i++ )
                {
                    int rowThickness = GetRowHeightInTwips(i, false);

                    if (rowThickness != 0)
                        rowPositions.Add(new WorksheetItemPosition(i, rowStartOffset, rowThickness));

                    rowStartOffset += rowThickness;
                }
            }

            return rowPositions;
        }
        #endregion //GetRowPositionsFromOffset

        #region GetShapeById
        internal WorksheetShape GetShapeById(uint shapeId, out WorksheetShapeCollection ownerCollection)
        {
            return GetShapeById(this.shapes, shapeId, out ownerCollection);
        }

        /// <summary>
        /// Depth-first search in collection order: each shape is tested before the children of a
        /// group it may be. On a match, ownerCollection is the collection that directly holds the
        /// shape.
        /// </summary>
        internal static WorksheetShape GetShapeById(WorksheetShapeCollection shapes, uint shapeId, out WorksheetShapeCollection ownerCollection)
        {
            ownerCollection = null;

            if (shapes == null)
                return null;

            foreach (WorksheetShape shape in shapes)
            {
                if (shape.ShapeId == shapeId)
                {
                    ownerCollection = shapes; 
                    return shape;
                }

                WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
                if (group != null)
                {
                    WorksheetShape shapeInGroup = group.GetShapeById(shapeId, out ownerCollection);
                    if (shapeInGroup != null)
                        return shapeInGroup;
                }
            }

            return null;
        }
        #endregion // GetShapeById

        #region GetSharedFormulaRegion
        internal WorksheetRegion GetSharedFormulaRegion(Formula formula)
        {
            return this.GetSharedFormulaRegion(formula.SharedGroupKey);
        }

        internal WorksheetRegion GetSharedFormulaRegion(object sharedGroupKey)
        {
            WorksheetRegionAddress regionAddress;
            // The key maps to the address of the shared formula's region; the region object comes
            // from the cache, and an unknown key returns null.
            if (_sharedFormulaRegionsBySharedGroupKey.TryGetValue(sharedGroupKey, out regionAddress))
                return this.GetCachedRegion(regionAddress);

            return null;
        }
        #endregion // GetSharedFormulaRegion

        #region GetSlicers
        internal IEnumerable<Core.BinaryData> GetSlicers()
        {
            // Returns the live list once it exists, or an empty sequence before any slicer was
            // added.
            return _slicers ?? Enumerable.Empty<Core.BinaryData>();
        }
        #endregion // GetSlicers

        #region GetSolverRecords
        internal List<IEscherRecord> GetSolverRecords()
        {
            List<IEscherRecord> records = new List<IEscherRecord>();

            GetSolverRecords(this.shapes, records);

            return records;
        }

        /// <summary>
        /// Collects each non-null CalloutRule depth-first in collection order, with groups passing
        /// their nested shapes to their own GetSolverRecords.
        /// </summary>
        internal static void GetSolverRecords(WorksheetShapeCollection shapes, List<IEscherRecord> records)
        {
            if (shapes == null)
                return;

            foreach(WorksheetShape shape in shapes)
            {
                if (shape.CalloutRule != null)
                    records.Add(shape.CalloutRule);

                WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;

                if (group != null)
                    group.GetSolverRecords(records);
            }
        }
        #endregion // GetSolverRecords

        #region GetTableCellFormatElementReadOnly
        /// <summary>
        /// Returns the cell format with its table's style-area formats laid on top, or null when
        /// the cell is in no table or has no format. The format is cloned into a proxy first, so
        /// applying table styles leaves the caller's format untouched.
        /// </summary>
        internal WorksheetCellFormatData GetTableCellFormatElementReadOnly(WorksheetCellFormatData cellFormat, int rowIndex, short columnIndex)
        {
            WorksheetTable wt = this.GetCellAssociatedTableInternal(rowIndex, columnIndex);

            if (wt == null || cellFormat == null)
                return null;

            WorksheetDummyCellFormatProxy proxy = new WorksheetDummyCellFormatProxy(cellFormat.CloneInternal(null, false));
            wt.ApplyStyleAreaFormatsToCell(rowIndex, columnIndex, proxy);

            return proxy.Element;
        }
        #endregion // GetTableCellFormatElementReadOnly
        #endregion //Methods
    }
}
