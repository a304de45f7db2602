using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The members of the worksheet that its columns, the calc engine (MaxCount, hidden columns) and the CELL function
	// (the cell format and the width of a column) use: the column collection, the column blocks, the default column
	// width and the conversions of column widths. Interim like Worksheet.CellValues.cs and Worksheet.Calc.cs: the bodies
	// are those of Worksheet.cs, Worksheet.2.cs, Worksheet.3.cs and Worksheet.5.cs to Worksheet.8.cs, which declare
	// these members and wait for the rest of the object model; this part leaves the build when Worksheet.2.cs joins
	// (with the other Worksheet.*.cs files). Until then the default column width is set here without undo, as the
	// first commit's constructor sets it (8 characters, padding excluded, aligned to 8 pixels), and no cell or row
	// keeps a format of its own (the cell store with its formats comes with the full WorksheetRow), so a cell's format
	// is the format of its column.
	public partial class Worksheet
	{
		#region Member Variables

		private List<WorksheetColumnBlock> columnBlocks = new List<WorksheetColumnBlock>();
		private WorksheetColumnCollection columns;
		private int defaultColumnWidth;         // as 1/256th character

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets the columns of the worksheet.
		/// </summary>
		/// <value>Returns the collection that defines the column attributes.</value>
		/// <seealso cref="Rows"/>
		public WorksheetColumnCollection Columns
		{
			get
			{
				if (this.columns == null)
					this.columns = new WorksheetColumnCollection(this);

				return this.columns;
			}
		}

		/// <summary>
		/// Gets the internal list of column blocks
		/// </summary>
		internal List<WorksheetColumnBlock> ColumnBlocks
		{
			get { return this.columnBlocks; }
		}

		/// <summary>
		/// The size of the column width expressed in 256ths of a character.
		/// </summary>
		/// <value>The default width of the columns for this worksheet in units of 1/256th of the width of a zero character using the default font.</value>
		public int DefaultColumnWidth
		{
			get
			{
				return this.defaultColumnWidth;
			}
		}

		internal int ZeroCharacterWidth
		{
			get
			{
				// Without a workbook, a zero-character width of 7 pixels is assumed.
				return this.Workbook == null ? 7 : this.Workbook.ZeroCharacterWidth;
			}
		}

		#endregion // Properties

		#region Methods

		#region InitializeColumns

		/// <summary>
		/// Called by the constructor: the default column block and the default column width (first commit's constructor:
		/// AddDefaultColumnBlock(0) and SetDefaultColumnWidth(8, CharacterPaddingExcluded, true, false)).
		/// </summary>
		private void InitializeColumns()
		{
			this.AddDefaultColumnBlock( 0 );

			this.defaultColumnWidth = Worksheet.ClampDefaultColumnWidth( this.ConvertToCharacter256thsIntHorizontal( 8, WorksheetColumnWidthUnit.CharacterPaddingExcluded, true ) );

			// Rounding up to a multiple of 8 pixels, e.g. 61 pixels becomes 64.
			double width = this.GetDefaultColumnWidth( WorksheetColumnWidthUnit.Pixel );
			width = Math.Ceiling( width / 8 ) * 8;
			this.defaultColumnWidth = Worksheet.ClampDefaultColumnWidth( this.ConvertToCharacter256thsIntHorizontal( width, WorksheetColumnWidthUnit.Pixel, true ) );
		}

		// The width is clamped to 0..65535 (SetDefaultColumnWidthHelper).
		private static int ClampDefaultColumnWidth( int value )
		{
			if (value < 0)
				value = 0;
			if (65535 < value)
				value = 65535;

			return value;
		}

		#endregion // InitializeColumns

		#region AddDefaultColumnBlock

		private WorksheetColumnBlock AddDefaultColumnBlock(short startIndex = 0)
		{
			WorksheetColumnBlock block =
				new WorksheetColumnBlock(startIndex, (short)(this.Workbook.MaxColumnCountInternal - 1), this.Workbook.CellFormats.DefaultElement);
			// The block now holds a reference to the shared default format, so the reference count
			// is raised to match.
			block.CellFormat.IncrementReferenceCount();
			this.columnBlocks.Add(block);
			return block;
		}

		#endregion  // AddDefaultColumnBlock

		#region BinarySearchForColumnBlock

		private int BinarySearchForColumnBlock(short columnIndex)
		{
			if (this.columnBlocks == null)
				return -1;

			int low = 0;
			int high = this.columnBlocks.Count - 1;

			while (low <= high)
			{
				int mid = low + ((high - low) / 2);

				WorksheetColumnBlock block = this.columnBlocks[mid];

				if (block == null)
				{
					high = mid - 1;
					continue;
				}

				if (block.ContainsColumn(columnIndex))
					return mid;

				int difference = block.FirstColumnIndex - columnIndex;

				if (difference < 0)
					low = mid + 1;
				else
					high = mid - 1;
			}

			return ~low;
		}

		#endregion // BinarySearchForColumnBlock

		#region ConvertCharactersPaddingExcludedToPixels
		internal double ConvertCharactersPaddingExcludedToPixels( double displayWidth )
		{
			double spaceChar = this.ZeroCharacterWidth;
			int padding = this.GetColumnWidthPadding( spaceChar );

			double charWidthPadded = spaceChar + padding;

			double pixels;
			// Below one character, the padding is scaled along with the width. From one character
			// up, the full padding is added once. Example: with a zero character width of 7 and
			// padding 5, 0.5 gives 6 and 2 gives 19.
			if ( displayWidth < 1 )
				pixels = displayWidth * charWidthPadded;
			else
				pixels = displayWidth * spaceChar + padding;

			pixels = MathUtilities.MidpointRoundingAwayFromZero( pixels );

			if ( this.DisplayOptions.ShowFormulasInCells )
				pixels *= 2;

			return pixels;
		}
		#endregion // ConvertCharactersPaddingExcludedToPixels

		#region ConvertCharactersToPixels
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
		internal double ConvertFromCharacter256thsIntHorizontal( int character256ths, WorksheetColumnWidthUnit units, bool snapToPixels = true )
		{
			Utilities.VerifyWorksheetColumnWidthUnit( units );

			// A negative stored width means no explicit width, so it is reported as NaN in every
			// unit.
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

			return double.NaN;
		}
		#endregion // ConvertFromCharacter256thsIntHorizontal

		#region ConvertPixelsToCharacters
		internal double ConvertPixelsToCharacters( double pixels )
		{
			if ( this.DisplayOptions.ShowFormulasInCells )
				pixels = Math.Floor( pixels / 2d );

			return pixels / this.ZeroCharacterWidth;
		}
		#endregion // ConvertPixelsToCharacters

		#region ConvertPixelsToCharactersPaddingExcluded
		internal double ConvertPixelsToCharactersPaddingExcluded( double pixels )
		{
			if ( this.DisplayOptions.ShowFormulasInCells )
				pixels = Math.Floor( pixels / 2d );

			double charWidth = this.ZeroCharacterWidth;
			int padding = this.GetColumnWidthPadding( charWidth );

			double charWidthPadded = charWidth + padding;

			double characters;
			// Widths narrower than one padded character scale the padding, and wider ones subtract
			// it once. The result is rounded to two decimals.
			if ( pixels < charWidthPadded )
				characters = pixels / charWidthPadded;
			else
				characters = ( pixels - padding ) / charWidth;

			return MathUtilities.MidpointRoundingAwayFromZero( characters, 2 );
		}
		#endregion // ConvertPixelsToCharactersPaddingExcluded

		#region ConvertToCharacter256thsIntHorizontal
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

			// The value is truncated toward zero, not rounded, so 2.999 characters becomes 767 and
			// not 768.
			return (int)MathUtilities.Truncate( value );
		}
		#endregion // ConvertToCharacter256thsIntHorizontal

		#region GetCellFormatElementReadOnly
		internal WorksheetCellFormatData GetCellFormatElementReadOnly( WorksheetRow row, short columnIndex )
		{
			// Formats resolve from cell, then row, then column block (Worksheet.2.cs); no cell or row keeps a format
			// of its own yet.
			WorksheetColumnBlock block = this.GetColumnBlock( columnIndex );
			return block.CellFormat;
		}
		#endregion //GetCellFormatElementReadOnly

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
			int index = this.BinarySearchForColumnBlock( columnIndex );
			// A negative result is the bitwise complement of the insertion point. Stepping back
			// one gives the block that starts before columnIndex.
			if ( index < 0 )
				index = ~index - 1;

			return index;
		}
		#endregion //GetColumnBlockIndex

		#region GetColumnWidthIn256ths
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
				if (!treatAllAsVisible && columnBlock.Hidden == true)
					return 0;

				if (columnBlock.Width >= 0)
					return columnBlock.Width;
			}

			return this.DefaultColumnWidth;
		}
		#endregion //GetColumnWidthIn256ths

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

			return this.GetDefaultColumnWidth(WorksheetColumnWidthUnit.Pixel);
		}
		#endregion //GetColumnWidthInPixels

		#region GetColumnWidthPadding
		internal int GetColumnWidthPadding()
		{
			return this.GetColumnWidthPadding( (double)this.ZeroCharacterWidth );
		}

		// Worksheet.7.cs declared it static while its callers call it on the instance (this.GetColumnWidthPadding(x)),
		// which does not compile; it is an instance method there now, as here.
		private int GetColumnWidthPadding( double zeroCharacterWidth )
		{
			return (int)Math.Ceiling( zeroCharacterWidth / 4.0 ) * 2 + 1;
		}
		#endregion // GetColumnWidthPadding

		#region GetDefaultColumnWidth
		/// <summary>
		/// Gets the default width for columns in the worksheet.
		/// </summary>
		/// <param name="units">Measurement units of the result</param>
		/// <returns>The width of the column</returns>
		public double GetDefaultColumnWidth( WorksheetColumnWidthUnit units )
		{
			double retVal = this.ConvertFromCharacter256thsIntHorizontal( this.DefaultColumnWidth, units, true );

			// A conversion that yields NaN is reported as zero width.
			return double.IsNaN( retVal ) ? 0 : retVal;
		}
		#endregion // GetDefaultColumnWidth

		#region IsColumnHidden

		internal bool IsColumnHidden(short columnIndex)
		{
			return this.GetColumnBlock(columnIndex).Hidden;
		}

		#endregion //IsColumnHidden

		#region SplitColumnBlock

		/// <summary>
		/// Determines whether a whole column block should be split into
		/// two column blocks to accommodate the imminent cell format action.
		/// </summary>
		/// <param name="firstColumnIndex">The start of the region.</param>
		/// <param name="lastColumnIndex">The end of the region.</param>
		/// <returns>The column block for the region.</returns>
		internal WorksheetColumnBlock SplitColumnBlock(short firstColumnIndex, short lastColumnIndex)
		{
			int index = this.GetColumnBlockIndex(firstColumnIndex);
			WorksheetColumnBlock columnBlock = this.columnBlocks[index];

			short savedLastIndex = columnBlock.LastColumnIndex;

			// Split the block at the first column index.
			if (columnBlock.FirstColumnIndex != firstColumnIndex)
			{
				columnBlock.LastColumnIndex = (short)(firstColumnIndex - 1);
				WorksheetColumnBlock split = new WorksheetColumnBlock(
					firstColumnIndex,
					savedLastIndex,
					columnBlock);

				index = index + 1;
				this.columnBlocks.Insert(index, split);

				columnBlock = split;
			}

			// Split the block at the first column after the end of the region.
			if (columnBlock.LastColumnIndex != lastColumnIndex)
			{
				columnBlock.LastColumnIndex = lastColumnIndex;
				WorksheetColumnBlock split = new WorksheetColumnBlock(
					(short)(lastColumnIndex + 1),
					savedLastIndex,
					columnBlock);

				this.columnBlocks.Insert(index + 1, split);
			}

			return columnBlock;
		}

		#endregion // SplitColumnBlock

		#region TryMergeColumnBlock

		/// <summary>
		/// Tries to merge a single column block with its neighboring blocks.
		/// </summary>
		/// <param name="columnIndex">The ColumnIndex around which to merge (contained within the column block).</param>
		/// <returns>The column block in use, which may be different from the input column block.</returns>
		internal WorksheetColumnBlock TryMergeColumnBlock(short columnIndex)
		{
			int index = this.GetColumnBlockIndex(columnIndex);
			WorksheetColumnBlock columnBlock = this.columnBlocks[index];
			WorksheetColumnBlock border;

			if (columnBlock.FirstColumnIndex != 0)
			{
				border = this.GetColumnBlock((short)(columnBlock.FirstColumnIndex - 1));
				if (columnBlock.Equals(border))
				{
					// Remove the block marker and increase the size
					// of the border to include the block.
					this.ColumnBlocks.RemoveAt(index);

					// Remove the cached cell format from the block being removed.
					GenericCacheElementEx.ReleaseEx(columnBlock.CellFormat);

					border.LastColumnIndex = columnBlock.LastColumnIndex;
					columnBlock = border;
				}
			}

			int workesheetMaxColumn = this.Columns.MaxCount - 1;
			if (columnBlock.LastColumnIndex != workesheetMaxColumn)
			{
				// Check the upper bound.
				index = this.GetColumnBlockIndex((short)(columnBlock.LastColumnIndex + 1));
				border = this.columnBlocks[index];
				if (columnBlock.Equals(border))
				{
					// Remove the block marker and increase the size
					// of the block to include the border.
					this.ColumnBlocks.RemoveAt(index);

					// Remove the cached cell format from the block being removed.
					GenericCacheElementEx.ReleaseEx(border.CellFormat);

					columnBlock.LastColumnIndex = border.LastColumnIndex;
				}
			}

			return columnBlock;
		}

		#endregion // TryMergeColumnBlock

		#endregion // Methods
	}
}
