using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A table of a worksheet (ECMA-376 Part 1, 18.5.1.2 table): a named block of cells with a header row, data rows
	/// and a totals row. As a name in formulas it stands for its data rows.
	/// </summary>
	public sealed partial class WorksheetTable : NamedReferenceBase
	{
		#region Member Variables

		private readonly uint id;
		private int firstRowIndex;
		private int lastRowIndex;
		private short firstColumnIndex;
		private short lastColumnIndex;
		private string comment;
		private bool isResizing;
		private WorksheetTableColumnCollection columns;

		// ECMA-376: headerRowCount defaults to 1, totalsRowCount to 0.
		private bool isHeaderRowVisible = true;
		private bool isTotalsRowVisible;

		private Worksheet worksheet;
		private NamedCalcReference unconnectedReference;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetTable( string name, uint id, int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex )
			: base( name, null, false )
		{
			this.id = id;
			this.firstRowIndex = firstRowIndex;
			this.lastRowIndex = lastRowIndex;
			this.firstColumnIndex = firstColumnIndex;
			this.lastColumnIndex = lastColumnIndex;
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// The data rows of the table on its worksheet; a table that is on no worksheet is a name without a target
		/// (#NAME?).
		/// </summary>
		internal override IExcelCalcReference CalcReference
		{
			get
			{
				if ( this.worksheet == null )
				{
					if ( this.unconnectedReference == null )
						this.unconnectedReference = new NamedCalcReference( this );

					return this.unconnectedReference;
				}

				int firstDataRow = this.isHeaderRowVisible ? this.firstRowIndex + 1 : this.firstRowIndex;
				int lastDataRow = this.isTotalsRowVisible ? this.lastRowIndex - 1 : this.lastRowIndex;
				return this.worksheet.GetCachedRegion( firstDataRow, this.firstColumnIndex, lastDataRow, this.lastColumnIndex ).CalcReference;
			}
		}

		#endregion // Base Class Overrides

		#region Methods

		/// <summary>
		/// Adds a column with the id (as read from a file, from left to right) after the columns there are.
		/// </summary>
		internal WorksheetTableColumn InsertColumn( uint id )
		{
			WorksheetTableColumn column = new WorksheetTableColumn( this, id );
			this.Columns.InternalInsert( this.Columns.Count, column );
			return column;
		}

		/// <summary>
		/// Whether the cell is in the table.
		/// </summary>
		internal bool Contains( int rowIndex, short columnIndex )
		{
			return this.WholeTableAddress.Contains( rowIndex, columnIndex );
		}

		/// <summary>
		/// Called when the table's worksheet leaves the workbook: the workbook's calculation forgets the formulas that
		/// name the table.
		/// </summary>
		internal void OnRemovedFromWorkbook( Workbook workbook )
		{
			if ( workbook != null )
				workbook.CalcEngine.NotifyTableRemoved( this );
		}

		/// <summary>
		/// Moves the table as the shift moves its cells (the table is whole across the block, which the shift verified
		/// before); the result tells whether it moved.
		/// </summary>
		internal ShiftAddressResult ShiftTable( CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride, bool shiftContents )
		{
			WorksheetRegionAddress address = this.WholeTableAddress;
			ShiftAddressResult result = shiftOperation.ShiftRegionAddress( ref address, false );

			if ( result.DidShift && result.IsDeleted == false )
			{
				this.SetAddress( address );

				Workbook workbook = this.worksheet != null ? this.worksheet.Workbook : null;
				if ( workbook != null )
					workbook.CalcEngine.NotifyTableDirtied( this );
			}

			return result;
		}

		private void SetAddress( WorksheetRegionAddress address )
		{
			this.firstRowIndex = address.FirstRowIndex;
			this.lastRowIndex = address.LastRowIndex;
			this.firstColumnIndex = address.FirstColumnIndex;
			this.lastColumnIndex = address.LastColumnIndex;
		}

		#endregion // Methods

		#region Properties

		internal uint Id
		{
			get { return this.id; }
		}

		/// <summary>
		/// Gets or sets whether the first row of the table is its header row.
		/// </summary>
		public bool IsHeaderRowVisible
		{
			get { return this.isHeaderRowVisible; }
			set { this.isHeaderRowVisible = value; }
		}

		/// <summary>
		/// Gets or sets whether the last row of the table is its totals row.
		/// </summary>
		public bool IsTotalsRowVisible
		{
			get { return this.isTotalsRowVisible; }
			set { this.isTotalsRowVisible = value; }
		}

		/// <summary>
		/// Gets the worksheet of the table (null while it is on none).
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
			internal set { this.worksheet = value; }
		}

		/// <summary>
		/// Gets the columns of the table, from left to right.
		/// </summary>
		public WorksheetTableColumnCollection Columns
		{
			get
			{
				if ( this.columns == null )
					this.columns = new WorksheetTableColumnCollection( this );

				return this.columns;
			}
		}

		/// <summary>
		/// Gets or sets the comment of the table.
		/// </summary>
		public string Comment
		{
			get { return this.comment; }
			set { this.comment = value; }
		}

		/// <summary>
		/// Gets the data rows of the table (without the header and totals rows).
		/// </summary>
		public WorksheetRegion DataAreaRegion
		{
			get
			{
				int firstDataRow = this.isHeaderRowVisible ? this.firstRowIndex + 1 : this.firstRowIndex;
				int lastDataRow = this.isTotalsRowVisible ? this.lastRowIndex - 1 : this.lastRowIndex;
				return this.GetRegion( firstDataRow, lastDataRow );
			}
		}

		/// <summary>
		/// Gets the header row of the table; null when it is hidden.
		/// </summary>
		public WorksheetRegion HeaderRowRegion
		{
			get
			{
				if ( this.isHeaderRowVisible == false )
					return null;

				return this.GetRegion( this.firstRowIndex, this.firstRowIndex );
			}
		}

		/// <summary>
		/// Whether the table is being resized (its cells then shift without the check that keeps it whole).
		/// </summary>
		internal bool IsResizing
		{
			get { return this.isResizing; }
			set { this.isResizing = value; }
		}

		/// <summary>
		/// Gets the header row and the data rows: the cells a sort of the table covers.
		/// </summary>
		internal WorksheetRegion SortAndHeadersRegion
		{
			get
			{
				int lastRow = this.isTotalsRowVisible ? this.lastRowIndex - 1 : this.lastRowIndex;
				return this.GetRegion( this.firstRowIndex, lastRow );
			}
		}

		/// <summary>
		/// Gets the totals row of the table; null when it is hidden.
		/// </summary>
		public WorksheetRegion TotalsRowRegion
		{
			get
			{
				if ( this.isTotalsRowVisible == false )
					return null;

				return this.GetRegion( this.lastRowIndex, this.lastRowIndex );
			}
		}

		/// <summary>
		/// Gets the address of all the cells of the table.
		/// </summary>
		internal WorksheetRegionAddress WholeTableAddress
		{
			get { return new WorksheetRegionAddress( this.firstRowIndex, this.lastRowIndex, this.firstColumnIndex, this.lastColumnIndex ); }
		}

		/// <summary>
		/// Gets all the cells of the table (null while it is on no worksheet).
		/// </summary>
		public WorksheetRegion WholeTableRegion
		{
			get { return this.GetRegion( this.firstRowIndex, this.lastRowIndex ); }
		}

		private WorksheetRegion GetRegion( int firstRow, int lastRow )
		{
			if ( this.worksheet == null )
				return null;

			return this.worksheet.GetCachedRegion( firstRow, this.firstColumnIndex, lastRow, this.lastColumnIndex );
		}

		#endregion // Properties
	}
}
