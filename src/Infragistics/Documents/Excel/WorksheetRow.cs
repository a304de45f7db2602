using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A row of a worksheet. It holds the values of its cells in blocks of adjacent columns (<see cref="WorksheetCellBlock"/>).
	/// </summary>
	public partial class WorksheetRow : RowColumnBase
	{
		#region Member Variables

		// The blocks of the row that hold a value, by their first column.
		private readonly SortedList<short, WorksheetCellBlock> cellBlocks = new SortedList<short, WorksheetCellBlock>();
		private WorksheetCellCollection cells;
		private bool hidden;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetRow( Worksheet worksheet, int index )
			: base( worksheet, index )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the cells of the row.
		/// </summary>
		public WorksheetCellCollection Cells
		{
			get
			{
				if ( this.cells == null )
					this.cells = new WorksheetCellCollection( this );

				return this.cells;
			}
		}

		/// <summary>
		/// Gets or sets whether the row is hidden.
		/// </summary>
		public override bool Hidden
		{
			get { return this.hidden; }
			set
			{
				if ( this.hidden == value )
					return;

				// The change goes through the worksheet (undo, shapes, row heights) where it has one.
				bool handled = false;
				this.SetHiddenThroughWorksheet( value, ref handled );

				if ( handled == false )
					this.hidden = value;
			}
		}

		internal bool HasCellValues
		{
			get { return this.cellBlocks.Count > 0; }
		}

		#endregion // Properties

		#region Partial Methods

		partial void SetHiddenThroughWorksheet( bool value, ref bool handled );

		#endregion // Partial Methods

		#region Methods

		/// <summary>
		/// Sets the value of the cell in the given column; null empties the cell.
		/// </summary>
		public void SetCellValue( int columnIndex, object value )
		{
			short index = this.VerifyColumnIndex( columnIndex );

			// A formula the value replaces leaves the calculation; the formulas that read the cell are dirtied.
			this.OnCellValueReplaced( index, this.GetCellValueInternal( index ), value );
			this.PutCellData( index, value );

			if ( value is DateTime )
				this.OnDateSet( index, (DateTime)value );
		}

		/// <summary>
		/// Takes the contents of a cell out of the row (null when the cell is empty); a shift of cells moves them to
		/// another cell with <see cref="PutCellData"/>.
		/// </summary>
		internal object TakeCellData( short columnIndex )
		{
			object data = this.GetCellValueInternal( columnIndex );
			if ( data != null )
				this.PutCellData( columnIndex, null );

			return data;
		}

		/// <summary>
		/// Puts contents taken with <see cref="TakeCellData"/> in a cell (null empties it).
		/// </summary>
		internal void PutCellData( short columnIndex, object data )
		{
			if ( data == null || data is DBNull )
			{
				WorksheetCellBlock block = this.TryGetCellBlock( columnIndex );
				if ( block == null )
					return;

				block.SetValue( columnIndex, null );
				if ( block.IsEmpty )
					this.cellBlocks.Remove( block.FirstColumnIndex );
			}
			else
			{
				this.GetCellBlock( columnIndex ).SetValue( columnIndex, data );
			}
		}

		internal WorksheetCell GetCell( int columnIndex )
		{
			return new WorksheetCell( this, this.VerifyColumnIndex( columnIndex ) );
		}

		internal object GetCellValueInternal( short columnIndex )
		{
			WorksheetCellBlock block = this.TryGetCellBlock( columnIndex );
			return block != null ? block.GetValue( columnIndex ) : null;
		}

		internal IList<short> GetColumnIndexesWithValues()
		{
			List<short> columnIndexes = new List<short>();
			foreach ( WorksheetCellBlock block in this.cellBlocks.Values )
				columnIndexes.AddRange( block.GetColumnIndexesWithValues() );

			return columnIndexes;
		}

		/// <summary>
		/// The block that covers the column, made when there is none.
		/// </summary>
		internal WorksheetCellBlock GetCellBlock( short columnIndex )
		{
			short firstColumnIndex = WorksheetCellBlock.GetBlockFirstColumnIndex( columnIndex );

			WorksheetCellBlock block;
			if ( this.cellBlocks.TryGetValue( firstColumnIndex, out block ) == false )
			{
				block = new WorksheetCellBlock( firstColumnIndex );
				this.cellBlocks.Add( firstColumnIndex, block );
			}

			return block;
		}

		/// <summary>
		/// The block that covers the column; null when no cell of its columns holds a value.
		/// </summary>
		internal WorksheetCellBlock TryGetCellBlock( short columnIndex )
		{
			WorksheetCellBlock block;
			this.cellBlocks.TryGetValue( WorksheetCellBlock.GetBlockFirstColumnIndex( columnIndex ), out block );
			return block;
		}

		/// <summary>
		/// The text a cell of this row displays, in the General format of the current culture.
		/// </summary>
		internal string GetCellText( short columnIndex )
		{
			object value = this.GetCellValueShown( columnIndex );

			if ( value == null )
				return string.Empty;

			if ( value is bool )
				return (bool)value ? "TRUE" : "FALSE";

			if ( value is DateTime )
			{
				DateTime date = (DateTime)value;
				return date.TimeOfDay == TimeSpan.Zero
					? date.ToString( "d", CultureInfo.CurrentCulture )
					: date.ToString( "g", CultureInfo.CurrentCulture );
			}

			if ( value is double || value is float || value is decimal )
			{
				// The General format shows at most 11 significant digits of a number.
				return Convert.ToDouble( value, CultureInfo.InvariantCulture ).ToString( "G11", CultureInfo.CurrentCulture );
			}

			return Convert.ToString( value, CultureInfo.CurrentCulture );
		}

		private short VerifyColumnIndex( int columnIndex )
		{
			if ( columnIndex < 0 || columnIndex >= this.Worksheet.Workbook.MaxColumnCount )
				throw new ArgumentOutOfRangeException( "columnIndex", columnIndex, "The column index is outside the columns of the workbook's format." );

			return (short)columnIndex;
		}

		#endregion // Methods
	}
}
