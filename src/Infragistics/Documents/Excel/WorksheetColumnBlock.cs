using System;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
	// A run of adjacent columns with the same settings. The worksheet keeps its columns as a list of blocks that
	// covers every column from the first to the last of the format without gaps, sorted by first column; a change to
	// some columns splits their block, and blocks that end up with equal settings are merged again. A block holds
	// only the settings (width, hidden, outline level, cell format); the column objects are kept by the column
	// collection (WorksheetColumnCollection), so a split, merge or clone of blocks never moves a column object. The
	// blocks the column collection gives for a range of columns (GetBlocksForRange) are views of the worksheet's
	// blocks cut to the range, which know the collection and give its columns through ColumnInternalIfCreated.

	/// <summary>
	/// A run of adjacent columns of a worksheet with the same width, visibility, outline level and cell format.
	/// </summary>
	internal sealed class WorksheetColumnBlock
	{
		#region Member Variables

		private short firstColumnIndex;
		private short lastColumnIndex;

		// In 256ths of the width of a digit of the default font; negative: the worksheet's default width.
		private int width = -1;
		private bool isCustomWidth;
		private bool hidden;
		private byte outlineLevel;
		private WorksheetCellFormatData cellFormat;

		// Set on the views GetBlocksForRange gives: the collection the columns are in.
		private readonly WorksheetColumnCollection columns;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// A block with the default settings and the cell format (the caller accounts for the format's reference).
		/// </summary>
		internal WorksheetColumnBlock( short firstColumnIndex, short lastColumnIndex, WorksheetCellFormatData cellFormat )
		{
			this.firstColumnIndex = firstColumnIndex;
			this.lastColumnIndex = lastColumnIndex;
			this.cellFormat = cellFormat;
		}

		/// <summary>
		/// A block with the settings of another block (split from it): the cell format is shared, one more user of it.
		/// </summary>
		internal WorksheetColumnBlock( short firstColumnIndex, short lastColumnIndex, WorksheetColumnBlock source )
			: this( firstColumnIndex, lastColumnIndex, source.cellFormat )
		{
			this.width = source.width;
			this.isCustomWidth = source.isCustomWidth;
			this.hidden = source.hidden;
			this.outlineLevel = source.outlineLevel;

			if ( this.cellFormat != null )
				this.cellFormat.IncrementReferenceCount();
		}

		/// <summary>
		/// A view of the columns firstColumnIndex to lastColumnIndex of a block of the worksheet (the columns of the
		/// collection); it shares the block's format without being one of its users.
		/// </summary>
		internal WorksheetColumnBlock( WorksheetColumnCollection columns, short firstColumnIndex, short lastColumnIndex, WorksheetColumnBlock source )
			: this( firstColumnIndex, lastColumnIndex, source.cellFormat )
		{
			this.columns = columns;
			this.width = source.width;
			this.isCustomWidth = source.isCustomWidth;
			this.hidden = source.hidden;
			this.outlineLevel = source.outlineLevel;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The cell format of the columns (an element of the workbook's cache).
		/// </summary>
		internal WorksheetCellFormatData CellFormat
		{
			get { return this.cellFormat; }
			set { this.cellFormat = value; }
		}

		/// <summary>
		/// The column objects of the block's columns that exist (by column index; null where none was made), for a
		/// block the column collection gave.
		/// </summary>
		internal ColumnLookup ColumnInternalIfCreated
		{
			get { return new ColumnLookup( this.columns ); }
		}

		internal int CountOfColumns
		{
			get { return this.lastColumnIndex - this.firstColumnIndex + 1; }
		}

		internal short FirstColumnIndex
		{
			get { return this.firstColumnIndex; }
			set { this.firstColumnIndex = value; }
		}

		internal bool Hidden
		{
			get { return this.hidden; }
			set { this.hidden = value; }
		}

		/// <summary>
		/// True when the block has no setting of its own: the width is the default, the columns are visible, not
		/// outlined, and their cell format sets nothing.
		/// </summary>
		internal bool IsEmpty
		{
			get
			{
				return this.width < 0
					&& this.hidden == false
					&& this.outlineLevel == 0
					&& ( this.cellFormat == null || this.cellFormat.IsEmpty );
			}
		}

		/// <summary>
		/// Whether the width was set for these columns (the .xlsx customWidth) rather than measured to fit.
		/// </summary>
		internal bool IsCustomWidth
		{
			get { return this.isCustomWidth; }
			set { this.isCustomWidth = value; }
		}

		internal short LastColumnIndex
		{
			get { return this.lastColumnIndex; }
			set { this.lastColumnIndex = value; }
		}

		internal byte OutlineLevel
		{
			get { return this.outlineLevel; }
			set { this.outlineLevel = value; }
		}

		/// <summary>
		/// The width of each column in 256ths of the width of a digit of the default font; negative for the default.
		/// </summary>
		internal int Width
		{
			get { return this.width; }
			set { this.width = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A copy of the settings for the columns firstColumnIndex to lastColumnIndex (kept to restore them on undo);
		/// the cell format is the same element of the workbook's cache, one more user of it.
		/// </summary>
		internal WorksheetColumnBlock Clone( Workbook workbook, short firstColumnIndex, short lastColumnIndex )
		{
			WorksheetColumnBlock clone = new WorksheetColumnBlock( firstColumnIndex, lastColumnIndex, this );

			// A format of another workbook is taken into this workbook's cache.
			if ( workbook != null && clone.cellFormat != null && clone.cellFormat.Workbook != workbook )
			{
				GenericCacheElementEx.ReleaseEx( clone.cellFormat );
				clone.cellFormat = GenericCacheElementEx.FindExistingOrAddToCacheEx(
					(WorksheetCellFormatData)clone.cellFormat.Clone( workbook ), workbook.CellFormats );
			}

			return clone;
		}

		internal bool ContainsColumn( short columnIndex )
		{
			return this.firstColumnIndex <= columnIndex && columnIndex <= this.lastColumnIndex;
		}

		/// <summary>
		/// Whether the other block has the same settings (the columns they cover are not compared): two such blocks
		/// side by side are one block.
		/// </summary>
		public override bool Equals( object obj )
		{
			WorksheetColumnBlock other = obj as WorksheetColumnBlock;
			if ( other == null )
				return false;

			if ( object.ReferenceEquals( this, other ) )
				return true;

			return this.width == other.width
				&& this.isCustomWidth == other.isCustomWidth
				&& this.hidden == other.hidden
				&& this.outlineLevel == other.outlineLevel
				&& object.Equals( this.cellFormat, other.cellFormat );
		}

		public override int GetHashCode()
		{
			int hash = this.width;
			hash = ( hash * 31 ) ^ ( this.hidden ? 1 : 0 );
			hash = ( hash * 31 ) ^ this.outlineLevel;
			return hash;
		}

		/// <summary>
		/// The width of each column of the block in the units: 0 when hidden (unless all count as visible), the
		/// worksheet's default width when the block has none.
		/// </summary>
		internal double GetWidth( Worksheet worksheet, WorksheetColumnWidthUnit units, bool treatAllAsVisible )
		{
			return worksheet.ConvertFromCharacter256thsIntHorizontal( worksheet.GetColumnWidthIn256ths( this, treatAllAsVisible ), units, true );
		}

		/// <summary>
		/// Adds an error when the block sets something for columns that the tested format does not have.
		/// </summary>
		internal void VerifyFormatLimits( FormatLimitErrors limitErrors, WorkbookFormat testFormat )
		{
			int maxColumnCount = Workbook.GetMaxColumnCount( testFormat );
			if ( this.lastColumnIndex < maxColumnCount || this.IsEmpty )
				return;

			int firstColumnOutside = Math.Max( this.firstColumnIndex, maxColumnCount );
			limitErrors.AddError( Utilities.GetString( "LE_FormatLimitError_ColumnBlock",
				CellAddress.GetColumnString( firstColumnOutside, true, WorkbookFormat.Excel2007, -1, false, CellReferenceMode.A1 ),
				CellAddress.GetColumnString( this.lastColumnIndex, true, WorkbookFormat.Excel2007, -1, false, CellReferenceMode.A1 ) ) );
		}

		#endregion // Methods

		#region ColumnLookup

		/// <summary>
		/// The columns that exist in a column collection, by index (none are made).
		/// </summary>
		internal struct ColumnLookup
		{
			private readonly WorksheetColumnCollection columns;

			internal ColumnLookup( WorksheetColumnCollection columns )
			{
				this.columns = columns;
			}

			internal WorksheetColumn this[ short columnIndex ]
			{
				get { return this.columns == null ? null : this.columns.GetItem( columnIndex, false ); }
			}
		}

		#endregion // ColumnLookup
	}
}
