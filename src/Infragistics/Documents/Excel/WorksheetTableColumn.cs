using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A column of a worksheet table: its name, which the table's header cell shows, and its totals.
	/// </summary>
	public sealed partial class WorksheetTableColumn : ISortable
	{
		#region Member Variables

		private readonly WorksheetTable table;
		private readonly uint id;
		private string name;
		private string totalLabel;
		private Formula totalFormula;
		private Formula columnFormula;
		private int suspendCellValueSynchronizationCount;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetTableColumn( WorksheetTable table, uint id )
		{
			this.table = table;
			this.id = id;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Stops taking the name from the header cell and writing it there (while the table's columns move).
		/// </summary>
		internal void SuspendCellValueSynchronizations()
		{
			this.suspendCellValueSynchronizationCount++;
		}

		/// <summary>
		/// Takes the name from the header cell and writing it there again; when the last suspension ends, the header
		/// cell shows the name again.
		/// </summary>
		internal void ResumeCellValueSynchronizations()
		{
			if ( this.suspendCellValueSynchronizationCount == 0 )
				return;

			this.suspendCellValueSynchronizationCount--;
			if ( this.suspendCellValueSynchronizationCount == 0 )
				this.SynchronizeHeaderCell();
		}

		/// <summary>
		/// Sets the formula of the data cells of the column (a calculated column).
		/// </summary>
		internal void SetColumnFormula( Formula formula, bool applyToCells )
		{
			this.columnFormula = formula;

			if ( applyToCells == false || formula == null )
				return;

			WorksheetRegion dataArea = this.DataAreaRegion;
			if ( dataArea == null )
				return;

			// The formula stands in the first data cell; its relative references move down with the other cells.
			Worksheet worksheet = dataArea.Worksheet;
			short columnIndex = (short)dataArea.FirstColumn;
			WorksheetRow originRow = worksheet.Rows[ dataArea.FirstRow ];
			for ( int rowIndex = dataArea.FirstRow; rowIndex <= dataArea.LastRow; rowIndex++ )
				formula.ApplyTo( originRow, columnIndex, worksheet.Rows[ rowIndex ], columnIndex, ApplyFormulaFlags.None );
		}

		// The header cell shows the name of the column.
		private void SynchronizeHeaderCell()
		{
			if ( this.suspendCellValueSynchronizationCount > 0 || this.name == null )
				return;

			WorksheetRegion header = this.table.HeaderRowRegion;
			if ( header == null )
				return;

			header.Worksheet.Rows[ header.FirstRow ].SetCellValue( header.FirstColumn + this.Index, this.name );
		}

		private WorksheetRegion GetRegion( int firstRow, int lastRow )
		{
			Worksheet worksheet = this.table.Worksheet;
			int index = this.Index;
			if ( worksheet == null || index < 0 || lastRow < firstRow )
				return null;

			int column = this.table.WholeTableAddress.FirstColumnIndex + index;
			return worksheet.GetCachedRegion( firstRow, column, lastRow, column );
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the data cells of the column (without its header and totals cells).
		/// </summary>
		public WorksheetRegion DataAreaRegion
		{
			get
			{
				WorksheetRegion dataArea = this.table.DataAreaRegion;
				return dataArea != null ? this.GetRegion( dataArea.FirstRow, dataArea.LastRow ) : null;
			}
		}

		/// <summary>
		/// Gets the formula of the data cells of a calculated column (null for none).
		/// </summary>
		public Formula ColumnFormula
		{
			get { return this.columnFormula; }
		}

		internal uint Id
		{
			get { return this.id; }
		}

		/// <summary>
		/// Gets the index of the column in its table.
		/// </summary>
		public int Index
		{
			get { return this.table.Columns.IndexOf( this ); }
		}

		/// <summary>
		/// Gets or sets the name of the column (the header cell shows it).
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set
			{
				this.name = value;
				this.SynchronizeHeaderCell();
			}
		}

		/// <summary>
		/// Gets the cells a sort on the column compares: its data cells.
		/// </summary>
		internal WorksheetRegion SortRegion
		{
			get { return this.DataAreaRegion; }
		}

		/// <summary>
		/// Gets the table of the column.
		/// </summary>
		public WorksheetTable Table
		{
			get { return this.table; }
		}

		/// <summary>
		/// Gets or sets the formula of the totals cell of the column (null for none).
		/// </summary>
		public Formula TotalFormula
		{
			get { return this.totalFormula; }
			set { this.totalFormula = value; }
		}

		/// <summary>
		/// Gets or sets the text the totals cell of the column shows when it has no formula.
		/// </summary>
		public string TotalLabel
		{
			get { return this.totalLabel; }
			set { this.totalLabel = value; }
		}

		/// <summary>
		/// Gets the whole column of the table, header and totals cells included.
		/// </summary>
		public WorksheetRegion WholeColumnRegion
		{
			get
			{
				WorksheetRegionAddress address = this.table.WholeTableAddress;
				return this.GetRegion( address.FirstRowIndex, address.LastRowIndex );
			}
		}

		#endregion // Properties
	}
}
