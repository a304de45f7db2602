using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	// The full row as the worksheet (Worksheet.cs and its pieces), the row collection, the load and save managers and
	// the .xlsx part managers call it. A row has a height in twips (-1: the worksheet's
	// default row height), a hidden state, an outline level, the thick top and bottom flags of ECMA-376's row element (a
	// cell of the row, or of the row above or below, has a medium, thick or double border on that side), a format of its
	// own and a format per cell (kept in blocks of WorksheetCellBlock.BlockSize columns, as CellFormatContext reads
	// them), and the comments of its cells.
	public partial class WorksheetRow : IWorksheetCellFormatProxyOwner
	{
		#region Member Variables

		private short height = -1;
		private bool hasCustomHeight;
		private byte outlineLevel;
		private bool hasThickTop;
		private bool hasThickBottom;
		private bool thicknessesDirty;
		private bool wasRemoved;
		private WorksheetRowOwnedCellFormatProxy cellFormat;

		// The formats of the cells that have one, in blocks by the block's first column.
		private SortedList<short, WorksheetCellFormatData[]> cellFormatBlocks;

		private Dictionary<short, WorksheetCellComment> cellComments;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets the format of the row.
		/// </summary>
		public IWorksheetCellFormat CellFormat
		{
			get { return this.CellFormatInternal; }
		}

		internal WorksheetCellFormatProxy CellFormatInternal
		{
			get
			{
				if ( this.cellFormat == null )
					this.cellFormat = new WorksheetRowOwnedCellFormatProxy( this.Worksheet.Workbook.CellFormats, this );

				return this.cellFormat;
			}
		}

		/// <summary>
		/// True when the row has a format of its own.
		/// </summary>
		internal bool HasCellFormat
		{
			get { return this.cellFormat != null; }
		}

		/// <summary>
		/// True when the row holds anything a file keeps besides its hidden state: values, cell or row formats, a
		/// height or an outline level.
		/// </summary>
		internal bool HasDataIgnoreHidden
		{
			get
			{
				return this.HasCellValues ||
					( this.cellFormatBlocks != null && this.cellFormatBlocks.Count > 0 ) ||
					( this.HasCellFormat && this.cellFormat.IsEmpty == false ) ||
					this.hasCustomHeight ||
					0 <= this.height ||
					this.outlineLevel != 0;
			}
		}

		/// <summary>
		/// True when a cell of the row has a calc reference.
		/// </summary>
		internal bool HasCellCalcReferences
		{
			get { return this.cellCalcReferences != null && this.cellCalcReferences.Count > 0; }
		}

		/// <summary>
		/// Whether the height was set by the user (ECMA-376 row customHeight).
		/// </summary>
		internal bool HasCustomHeight
		{
			get { return this.hasCustomHeight; }
			set { this.hasCustomHeight = value; }
		}

		/// <summary>
		/// Whether a cell of the row, or the cell above it, has a medium, thick or double top border (ECMA-376 row
		/// thickTop).
		/// </summary>
		internal bool HasThickTop
		{
			get { return this.hasThickTop; }
			set { this.hasThickTop = value; }
		}

		/// <summary>
		/// Whether a cell of the row, or the cell below it, has a medium, thick or double bottom border (ECMA-376 row
		/// thickBot).
		/// </summary>
		internal bool HasThickBottom
		{
			get { return this.hasThickBottom; }
			set { this.hasThickBottom = value; }
		}

		/// <summary>
		/// Gets or sets the height of the row in twips; -1 gives the row the worksheet's default row height. The change
		/// goes through the worksheet (undo, shapes).
		/// </summary>
		public int Height
		{
			get { return this.height; }
			set
			{
				if ( this.height == value )
					return;

				this.Worksheet.ResizeRows( new List<IndexRange> { new IndexRange( this.Index, this.Index ) }, value );
			}
		}

		/// <summary>
		/// The height in twips as stored (-1: the default), set by the readers and the resize of rows.
		/// </summary>
		internal short HeightInternal
		{
			get { return this.height; }
			set { this.height = value; }
		}

		/// <summary>
		/// The hidden state as stored, set by the readers and the resize of rows.
		/// </summary>
		internal bool HiddenInternal
		{
			get { return this.hidden; }
			set { this.hidden = value; }
		}

		/// <summary>
		/// Gets or sets the outline (grouping) level of the row, 0 to 7.
		/// </summary>
		public int OutlineLevel
		{
			get { return this.outlineLevel; }
			set
			{
				if ( value < 0 || 7 < value )
					throw Utilities.CreateArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_OutlineLevel" ) );

				this.outlineLevel = (byte)value;
			}
		}

		internal byte OutlineLevelInternal
		{
			get { return this.outlineLevel; }
		}

		/// <summary>
		/// True when the row no longer belongs to its worksheet's rows (its rows were removed and not put back).
		/// </summary>
		internal bool WasRemoved
		{
			get { return this.wasRemoved; }
		}

		#endregion // Properties

		#region Methods

		#region Heights and hidden state

		/// <summary>
		/// The height in twips: the stored height, or the worksheet's default row height when none is stored
		/// (useDefaultIfNotSet), else -1.
		/// </summary>
		internal int GetHeight( bool useDefaultIfNotSet )
		{
			if ( 0 <= this.height || useDefaultIfNotSet == false )
				return this.height;

			return this.Worksheet.DefaultRowHeight;
		}

		/// <summary>
		/// The height the row takes in twips: 0 when hidden (unless treatAsVisible), else its height or the worksheet's
		/// default row height.
		/// </summary>
		internal int GetResolvedHeight( bool treatAsVisible )
		{
			if ( treatAsVisible == false && this.hidden )
				return 0;

			return this.GetHeight( true );
		}

		/// <summary>
		/// Drops the heights the row collection keeps for the row (its height or, onlyVisibilityChanged, its hidden
		/// state changed).
		/// </summary>
		internal void ResetResolvedRowHeight( bool onlyVisibilityChanged )
		{
			if ( this.wasRemoved == false )
				this.Worksheet.Rows.ResetHeightCache( this.Index, onlyVisibilityChanged );
		}

		/// <summary>
		/// Sets the hidden state (the worksheet's hide and unhide of rows call this inside their change); with
		/// notifyShapes the shapes and comments over the row move with it.
		/// </summary>
		internal void SetHidden( bool value, bool notifyShapes )
		{
			if ( this.hidden == value )
				return;

			WorksheetElementResizeContext resizeContext = null;
			if ( notifyShapes && this.Worksheet.DoesNeedElementResizeNotification( this ) )
				resizeContext = WorksheetElementResizeContext.CreateForMultiRowsVisibilityChange( this.Worksheet, this.Index, this.Index, value, false, null );

			this.hidden = value;
			this.ResetResolvedRowHeight( true );

			if ( resizeContext != null )
				resizeContext.Close();
		}

		// The public Hidden setter (WorksheetRow.cs) hides or shows the row through the worksheet, which records the
		// change for undo and moves the shapes.
		partial void SetHiddenThroughWorksheet( bool value, ref bool handled )
		{
			if ( value )
				this.Worksheet.HideRows( this.Index, 1 );
			else
				this.Worksheet.UnhideRows( this.Index, 1 );

			handled = true;
		}

		#endregion // Heights and hidden state

		#region Thicknesses

		/// <summary>
		/// Marks the thick top and bottom flags as to be worked out again (a border of the row or of a row beside it
		/// changed, or rows were inserted or removed beside it); verifyNow works them out at once, resetHeightCache
		/// drops the heights the row collection keeps for the row.
		/// </summary>
		internal void DirtyThicknesses( bool verifyNow, bool resetHeightCache )
		{
			this.thicknessesDirty = true;

			if ( verifyNow )
				this.VerifyThicknesses();

			if ( resetHeightCache )
				this.ResetResolvedRowHeight( false );
		}

		/// <summary>
		/// Works out the thick top and bottom flags when they were marked; true when one of them changed.
		/// </summary>
		internal bool VerifyThicknesses()
		{
			if ( this.thicknessesDirty == false )
				return false;

			this.thicknessesDirty = false;

			WorksheetRow rowAbove = 0 < this.Index ? this.Worksheet.Rows.GetIfCreated( this.Index - 1 ) : null;
			WorksheetRow rowBelow = this.Worksheet.Rows.GetIfCreated( this.Index + 1 );

			bool thickTop = this.HasThickBorder( true ) || ( rowAbove != null && rowAbove.HasThickBorder( false ) );
			bool thickBottom = this.HasThickBorder( false ) || ( rowBelow != null && rowBelow.HasThickBorder( true ) );

			if ( thickTop == this.hasThickTop && thickBottom == this.hasThickBottom )
				return false;

			this.hasThickTop = thickTop;
			this.hasThickBottom = thickBottom;
			return true;
		}

		// Whether the row's format or a cell of the row has a medium, thick or double border at the top (or bottom).
		private bool HasThickBorder( bool top )
		{
			if ( this.HasCellFormat && WorksheetRow.IsThickBorder( this.cellFormat.Element, top ) )
				return true;

			if ( this.cellFormatBlocks == null )
				return false;

			foreach ( WorksheetCellFormatData[] block in this.cellFormatBlocks.Values )
			{
				for ( int i = 0; i < block.Length; i++ )
				{
					if ( block[ i ] != null && WorksheetRow.IsThickBorder( block[ i ], top ) )
						return true;
				}
			}

			return false;
		}

		private static bool IsThickBorder( WorksheetCellFormatData format, bool top )
		{
			switch ( top ? format.TopBorderStyle : format.BottomBorderStyle )
			{
				case CellBorderLineStyle.Double:
				case CellBorderLineStyle.Medium:
				case CellBorderLineStyle.MediumDashDot:
				case CellBorderLineStyle.MediumDashDotDot:
				case CellBorderLineStyle.MediumDashed:
				case CellBorderLineStyle.SlantedDashDot:
				case CellBorderLineStyle.Thick:
					return true;

				default:
					return false;
			}
		}

		#endregion // Thicknesses

		#region Cell values

		/// <summary>
		/// The value of the cell as it is stored (a formula, a data table, ...; null when the cell is empty).
		/// </summary>
		internal object GetCellValueRaw( short columnIndex )
		{
			return this.GetCellValueInternal( columnIndex );
		}

		/// <summary>
		/// Puts a value in the cell as it is stored (the .xls reader); null empties the cell.
		/// </summary>
		internal void SetCellValueRaw( short columnIndex, object value, bool isLoading )
		{
			// A shared string without formatting is the cell's text.
			StringElement element = value as StringElement;
			if ( element != null && element.HasFormatting == false )
				value = element.UnformattedString;

			this.PutCellData( columnIndex, value );
		}

		/// <summary>
		/// The merged region the cell is in (null when it is in none).
		/// </summary>
		internal WorksheetMergedCellsRegion GetCellAssociatedMergedCellsRegionInternal( short columnIndex )
		{
			return this.Worksheet.GetCellAssociatedMergedCellsRegion( this.Index, columnIndex );
		}

		/// <summary>
		/// The table the cell is in (null when it is in none).
		/// </summary>
		internal WorksheetTable GetCellAssociatedTableInternal( short columnIndex )
		{
			return this.Worksheet.GetCellAssociatedTableInternal( this.Index, columnIndex );
		}

		/// <summary>
		/// The formula the cell holds (null when it holds none).
		/// </summary>
		internal Formula GetCellFormulaInternal( short columnIndex )
		{
			return this.GetCellValueInternal( columnIndex ) as Formula;
		}

		/// <summary>
		/// The hyperlink the cell's formula gives (a HYPERLINK function as its result; null when there is none).
		/// </summary>
		internal WorksheetHyperlink GetCellFormulaHyperlink( short columnIndex )
		{
			Formula formula = this.GetCellFormulaInternal( columnIndex );
			if ( formula == null || formula.HasHyperlink == false )
				return null;

			ExcelCalcValue value = this.GetCellCalcReference( columnIndex ).Value;
			HyperlinkResult result = value != null ? value.Value as HyperlinkResult : null;
			if ( result == null )
				return null;

			return new WorksheetHyperlink( this.Cells[ columnIndex ], result.LinkLocation, result.FriendlyName, true );
		}

		/// <summary>
		/// Keeps the value a file stored as the last result of the cell's formula.
		/// </summary>
		internal void SetCachedCalculatedValue( short columnIndex, ExcelCalcValue value, bool isDirty )
		{
			SingleTargetFormula formula = this.GetCellValueInternal( columnIndex ) as SingleTargetFormula;
			if ( formula != null )
				formula.CalculatedValue = value;
		}

		/// <summary>
		/// The text the cell shows.
		/// </summary>
		internal string GetCellTextInternal( short columnIndex, TextFormatMode textFormatMode )
		{
			return this.GetCellText( columnIndex );
		}

		/// <summary>
		/// The cells of the columns firstColumnIndex to lastColumnIndex that hold a value or (includeFormattedCells) have a
		/// format of their own, in column order.
		/// </summary>
		internal IEnumerable<CellDataContext> GetCellsWithData( int firstColumnIndex, int lastColumnIndex, bool includeFormattedCells )
		{
			SortedSet<short> columnIndexes = new SortedSet<short>();

			foreach ( short columnIndex in this.GetColumnIndexesWithValues() )
			{
				if ( firstColumnIndex <= columnIndex && columnIndex <= lastColumnIndex )
					columnIndexes.Add( columnIndex );
			}

			if ( includeFormattedCells && this.cellFormatBlocks != null )
			{
				foreach ( KeyValuePair<short, WorksheetCellFormatData[]> pair in this.cellFormatBlocks )
				{
					for ( int i = 0; i < pair.Value.Length; i++ )
					{
						int columnIndex = pair.Key + i;
						if ( pair.Value[ i ] != null && firstColumnIndex <= columnIndex && columnIndex <= lastColumnIndex )
							columnIndexes.Add( (short)columnIndex );
					}
				}
			}

			foreach ( short columnIndex in columnIndexes )
			{
				WorksheetCellBlock block = this.TryGetCellBlock( columnIndex );
				WorksheetCellBlock.DataType dataType = block != null ? block.GetDataType( columnIndex ) : WorksheetCellBlock.DataType.None;
				WorksheetCellBlock.CellValue cellValue = block != null ? block.GetCellValue( columnIndex ) : default( WorksheetCellBlock.CellValue );

				WorksheetCellFormatData format = this.TryGetCellFormat( columnIndex );
				bool hasFormat = format != null;
				if ( hasFormat == false )
					format = this.Worksheet.GetCellFormatElementReadOnly( this, columnIndex );

				yield return new CellDataContext( columnIndex, block, format, hasFormat, dataType, cellValue );
			}
		}

		/// <summary>
		/// Widens the used columns by the cells of the row between minColumnIndex and maxColumnIndex that hold a value
		/// or have a format; null when the row has none there.
		/// </summary>
		internal MutableItemRange UpdateUsedRange( MutableItemRange columnRange, short minColumnIndex, short maxColumnIndex )
		{
			bool found = false;
			foreach ( CellDataContext context in this.GetCellsWithData( minColumnIndex, maxColumnIndex, true ) )
			{
				found = true;
				columnRange.FirstItem = Math.Min( columnRange.FirstItem, context.ColumnIndex );
				columnRange.LastItem = Math.Max( columnRange.LastItem, context.ColumnIndex );
			}

			return found ? columnRange : null;
		}

		/// <summary>
		/// Empties the cells of the columns (values, formulas, comments) and resets their formats: to the format of the
		/// same column in rowForFormat, else to the format of the column columnIndexForFormat of this row, else to none
		/// (the row's or column's format shows).
		/// </summary>
		internal void ClearCells( short firstColumnIndex, short lastColumnIndex, bool isInsertingOrDeletingCells,
			WorksheetRow rowForFormat, int? columnIndexForFormat, bool useRowFormatForReset, bool shiftsRows, int? indexOfRowOrColumnForOldFormat )
		{
			WorksheetCellFormatData formatFromColumn = columnIndexForFormat != null
				? this.TryGetCellFormat( (short)columnIndexForFormat.Value )
				: null;

			for ( int i = firstColumnIndex; i <= lastColumnIndex; i++ )
			{
				short columnIndex = (short)i;

				this.ClearCellValue( columnIndex );

				if ( this.cellComments != null )
					this.cellComments.Remove( columnIndex );

				WorksheetCellFormatData format = rowForFormat != null
					? rowForFormat.TryGetCellFormat( columnIndex )
					: formatFromColumn;

				this.SetCellFormatData( columnIndex, format );
			}
		}

		/// <summary>
		/// Empties every cell of the row (values and formulas; the formats stay).
		/// </summary>
		internal void ClearCellContents()
		{
			foreach ( short columnIndex in this.GetColumnIndexesWithValues() )
				this.ClearCellValue( columnIndex );
		}

		// Empties the cell; its formula leaves the calculation network.
		private void ClearCellValue( short columnIndex )
		{
			SingleTargetFormula formula = this.GetCellValueInternal( columnIndex ) as SingleTargetFormula;
			this.PutCellData( columnIndex, null );

			if ( formula != null )
				this.RemoveFromCalcNetwork( formula );
		}

		#endregion // Cell values

		#region Cell formats

		/// <summary>
		/// The format the cell has of its own (null when it has none).
		/// </summary>
		internal WorksheetCellFormatData TryGetCellFormat( short columnIndex )
		{
			WorksheetCellFormatData[] block;
			if ( this.cellFormatBlocks == null ||
				this.cellFormatBlocks.TryGetValue( WorksheetCellBlock.GetBlockFirstColumnIndex( columnIndex ), out block ) == false )
				return null;

			return block[ columnIndex % WorksheetCellBlock.BlockSize ];
		}

		/// <summary>
		/// The format of the cell as it shows: its own, else the row's, else the column's.
		/// </summary>
		internal WorksheetCellFormatData GetResolvedCellFormat( int columnIndex )
		{
			return this.Worksheet.GetCellFormatElementReadOnly( this, (short)columnIndex );
		}

		/// <summary>
		/// The format of the cell, to read or change.
		/// </summary>
		internal WorksheetCellFormatProxy GetCellFormatInternal( short columnIndex )
		{
			return new WorksheetCellOwnedFormatProxy( this, columnIndex );
		}

		/// <summary>
		/// The format of the cell, to read or change, when its data and format block are at hand (CellFormatContext).
		/// </summary>
		internal WorksheetCellFormatProxy GetCellFormatProxyFromData( short columnIndex, WorksheetCellFormatData cellFormatData, WorksheetCellFormatData[] cellFormatBlock, bool isCellFormatDataInBlock )
		{
			return new WorksheetCellOwnedFormatProxy( this, columnIndex );
		}

		/// <summary>
		/// Gives the cell a format read from a file (one more user of it in the workbook's formats).
		/// </summary>
		internal void SetCellFormatWhileLoading( short columnIndex, WorksheetCellFormatData format )
		{
			this.SetCellFormatData( columnIndex, format );
		}

		/// <summary>
		/// Gives the cell the format (null: none of its own). The format goes into the workbook's formats, where an equal
		/// one takes its place; the one the cell had is released.
		/// </summary>
		internal void SetCellFormatData( short columnIndex, WorksheetCellFormatData format )
		{
			GenericCachedCollectionEx<WorksheetCellFormatData> formats = this.Worksheet.Workbook.CellFormats;

			if ( format != null )
				format = formats.FindExistingOrAdd( format );

			this.SetCellFormatElement( columnIndex, format, formats );
		}

		/// <summary>
		/// Stores the format element of the cell (already counted in the collection), releasing the one it had.
		/// </summary>
		internal void SetCellFormatElement( short columnIndex, WorksheetCellFormatData format, GenericCachedCollection<WorksheetCellFormatData> formats )
		{
			short firstColumnIndex = WorksheetCellBlock.GetBlockFirstColumnIndex( columnIndex );
			int relativeIndex = columnIndex % WorksheetCellBlock.BlockSize;

			WorksheetCellFormatData[] block = null;
			if ( this.cellFormatBlocks != null )
				this.cellFormatBlocks.TryGetValue( firstColumnIndex, out block );

			if ( block == null )
			{
				if ( format == null )
					return;

				if ( this.cellFormatBlocks == null )
					this.cellFormatBlocks = new SortedList<short, WorksheetCellFormatData[]>();

				block = new WorksheetCellFormatData[ WorksheetCellBlock.BlockSize ];
				this.cellFormatBlocks.Add( firstColumnIndex, block );
			}

			WorksheetCellFormatData oldFormat = block[ relativeIndex ];
			block[ relativeIndex ] = format;

			if ( oldFormat != null && formats != null )
				formats.Release( oldFormat );

			if ( format == null && Array.TrueForAll( block, f => f == null ) )
				this.cellFormatBlocks.Remove( firstColumnIndex );

			this.thicknessesDirty = true;
		}

		#endregion // Cell formats

		#region Comments

		/// <summary>
		/// The comment of the cell (null when it has none).
		/// </summary>
		internal WorksheetCellComment GetCellCommentInternal( short columnIndex )
		{
			WorksheetCellComment comment = null;
			if ( this.cellComments != null )
				this.cellComments.TryGetValue( columnIndex, out comment );

			return comment;
		}

		/// <summary>
		/// Gives the cell the comment (null removes the comment it had).
		/// </summary>
		internal void SetCellCommentInternal( short columnIndex, WorksheetCellComment comment )
		{
			WorksheetCellComment oldComment = this.GetCellCommentInternal( columnIndex );
			if ( oldComment == comment )
				return;

			// The worksheet keeps the comments of its cells by address as well (the save managers write them from there).
			WorksheetCellAddress address = new WorksheetCellAddress( this.Index, columnIndex );

			if ( oldComment != null )
			{
				oldComment.Cell = null;
				this.cellComments.Remove( columnIndex );
				this.Worksheet.CellOwnedComments.Remove( address );
			}

			if ( comment == null )
				return;

			if ( this.cellComments == null )
				this.cellComments = new Dictionary<short, WorksheetCellComment>();

			this.cellComments[ columnIndex ] = comment;
			comment.Cell = this.Cells[ columnIndex ];
			this.Worksheet.CellOwnedComments[ address ] = comment;
		}

		#endregion // Comments

		#region Calc references

		/// <summary>
		/// The calc reference the cell has (null when none was made); with createIfCellHasFormula a formula cell gets its
		/// reference made.
		/// </summary>
		internal CellCalcReference TryGetCellCalcReference( short columnIndex, bool createIfCellHasFormula )
		{
			CellCalcReference reference = null;
			if ( this.cellCalcReferences != null && this.cellCalcReferences.TryGetValue( columnIndex, out reference ) )
				return reference;

			if ( createIfCellHasFormula && this.GetCellValueInternal( columnIndex ) is Formula )
				return this.GetCellCalcReference( columnIndex );

			return null;
		}

		/// <summary>
		/// The row moved: the calc references of its cells forget the addresses they cached.
		/// </summary>
		internal void DirtyCellCalcReferences()
		{
			if ( this.cellCalcReferences == null )
				return;

			foreach ( CellCalcReference reference in this.cellCalcReferences.Values )
				reference.DirtyCachedElementName();
		}

		// A formula that is in the calculation network (it has its target) leaves it.
		private void RemoveFromCalcNetwork( SingleTargetFormula formula )
		{
			Workbook workbook = this.Worksheet.Workbook;
			if ( workbook != null && formula.TargetReference != null )
				workbook.RemoveFormula( formula );
		}

		#endregion // Calc references

		#region Life cycle

		/// <summary>
		/// Gives a row inserted below another the other's format, height and outline level.
		/// </summary>
		internal void InitializeFrom( WorksheetRow source )
		{
			if ( source.HasCellFormat )
				this.CellFormatInternal.SetFormatting( source.CellFormatInternal );

			this.height = source.height;
			this.hasCustomHeight = source.hasCustomHeight;
			this.outlineLevel = source.outlineLevel;
		}

		/// <summary>
		/// Called when the workbook's format changed: a row keeps nothing that depends on the format.
		/// </summary>
		internal void OnCurrentFormatChanged()
		{
		}

		/// <summary>
		/// Called before an undo puts the removed row back at its index.
		/// </summary>
		internal void OnBeforeReAddedToCollection( Worksheet worksheet, byte changeVersion )
		{
			this.wasRemoved = false;
		}

		/// <summary>
		/// Called when the row left the worksheet's rows (removed, or pushed past the last row): the formulas of its
		/// cells leave the calculation network and are kept by address for an undo.
		/// </summary>
		internal void OnRemovedFromCollection( Dictionary<WorksheetCellAddress, SingleTargetFormula> cellFormulas )
		{
			this.wasRemoved = true;

			foreach ( short columnIndex in this.GetColumnIndexesWithValues() )
			{
				SingleTargetFormula formula = this.GetCellValueInternal( columnIndex ) as SingleTargetFormula;
				if ( formula == null )
					continue;

				if ( cellFormulas != null )
					cellFormulas[ new WorksheetCellAddress( this.Index, columnIndex ) ] = formula;

				this.RemoveFromCalcNetwork( formula );
			}
		}

		/// <summary>
		/// Called when an undo put the removed row back: the formulas kept for its cells are put back in the cells and
		/// in the calculation network.
		/// </summary>
		internal void OnReAddedToCollection( Worksheet worksheet, Dictionary<WorksheetCellAddress, SingleTargetFormula> cellFormulas )
		{
			if ( cellFormulas == null )
				return;

			Workbook workbook = worksheet.Workbook;
			foreach ( KeyValuePair<WorksheetCellAddress, SingleTargetFormula> pair in cellFormulas )
			{
				if ( pair.Key.RowIndex != this.Index )
					continue;

				this.PutCellData( pair.Key.ColumnIndex, pair.Value );

				if ( workbook != null && pair.Value.TargetReference != null )
					workbook.AddFormula( pair.Value );
			}
		}

		/// <summary>
		/// Called when the worksheet leaves the workbook: the formats of the row and its cells are no longer used from
		/// the workbook's formats.
		/// </summary>
		internal void UnhookCells( SharedStringTable sharedStringTable, object data )
		{
			if ( this.cellFormat != null )
				this.cellFormat.OnUnrooted();

			if ( this.cellFormatBlocks == null )
				return;

			GenericCachedCollectionEx<WorksheetCellFormatData> formats = this.Worksheet.Workbook.CellFormats;
			foreach ( WorksheetCellFormatData[] block in this.cellFormatBlocks.Values )
			{
				for ( int i = 0; i < block.Length; i++ )
				{
					if ( block[ i ] != null )
						formats.Release( block[ i ] );
				}
			}
		}

		/// <summary>
		/// Adds an error for a row or cells with contents outside the rows and columns of the format.
		/// </summary>
		internal void VerifyFormatLimits( FormatLimitErrors limitErrors, WorkbookFormat testFormat )
		{
			if ( Workbook.GetMaxRowCount( testFormat ) <= this.Index )
			{
				if ( this.HasDataIgnoreHidden )
					limitErrors.AddError( Utilities.GetString( "LE_FormatLimitError_Row", this.Index + 1, this.Worksheet.Name ) );

				return;
			}

			int maxColumnCount = Workbook.GetMaxColumnCount( testFormat );
			foreach ( CellDataContext context in this.GetCellsWithData( maxColumnCount, int.MaxValue, true ) )
			{
				limitErrors.AddError( Utilities.GetString( "LE_FormatLimitError_Cell",
					this.GetCellAddressString( context.ColumnIndex, CellReferenceMode.A1, false, true, true ), this.Worksheet.Name ) );
				break;
			}
		}

		#endregion // Life cycle

		#endregion // Methods

		#region IWorksheetCellFormatProxyOwner Members

		// A border of the row's format (or of a cell's format) is shared with the row above or below (or the cell beside
		// it), whose format resolves it.
		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution( WorksheetCellFormatProxy sender, CellFormatValue borderValue )
		{
			WorksheetCellOwnedFormatProxy cellProxy = sender as WorksheetCellOwnedFormatProxy;
			int rowIndex = this.Index;
			int columnIndex = cellProxy != null ? cellProxy.ColumnIndex : -1;

			switch ( borderValue )
			{
				case CellFormatValue.TopBorderColorInfo:
				case CellFormatValue.TopBorderStyle:
					rowIndex--;
					break;

				case CellFormatValue.BottomBorderColorInfo:
				case CellFormatValue.BottomBorderStyle:
					rowIndex++;
					break;

				case CellFormatValue.LeftBorderColorInfo:
				case CellFormatValue.LeftBorderStyle:
					if ( cellProxy == null )
						return null;
					columnIndex--;
					break;

				case CellFormatValue.RightBorderColorInfo:
				case CellFormatValue.RightBorderStyle:
					if ( cellProxy == null )
						return null;
					columnIndex++;
					break;

				default:
					return null;
			}

			if ( rowIndex < 0 || this.Worksheet.Rows.MaxCount <= rowIndex || columnIndex < -1 || this.Worksheet.Columns.MaxCount <= columnIndex )
				return null;

			WorksheetRow row = rowIndex == this.Index ? this : this.Worksheet.Rows.GetIfCreated( rowIndex );
			if ( columnIndex < 0 )
				return row != null && row.HasCellFormat ? row.CellFormatInternal.Element : null;

			return this.Worksheet.GetCellFormatElementReadOnly( row, (short)columnIndex );
		}

		// A border change dirties the thick flags of the row and the rows beside it.
		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged( WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options )
		{
			if ( ( values & ( CellFormatValue.TopBorderStyle | CellFormatValue.BottomBorderStyle ) ) == 0 )
				return;

			this.DirtyThicknesses( false, true );

			WorksheetRow rowAbove = 0 < this.Index ? this.Worksheet.Rows.GetIfCreated( this.Index - 1 ) : null;
			if ( rowAbove != null )
				rowAbove.DirtyThicknesses( false, true );

			WorksheetRow rowBelow = this.Worksheet.Rows.GetIfCreated( this.Index + 1 );
			if ( rowBelow != null )
				rowBelow.DirtyThicknesses( false, true );
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging( WorksheetCellFormatProxy sender, CellFormatValue values )
		{
		}

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions( WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions )
		{
		}

		#endregion // IWorksheetCellFormatProxyOwner Members
	}
}
