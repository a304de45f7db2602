using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The data tables of a worksheet.
	/// </summary>
	public sealed class WorksheetDataTableCollection : IEnumerable<WorksheetDataTable>
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private readonly List<WorksheetDataTable> dataTables = new List<WorksheetDataTable>();

		#endregion // Member Variables

		#region Constructor

		internal WorksheetDataTableCollection( Worksheet worksheet )
		{
			this.worksheet = worksheet;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Adds a data table over the cells in the table: its interior cells (all but the first row and column) take the
		/// table's results; the column input cell takes in turn the values of the first column, the row input cell those
		/// of the first row (either can be null, not both).
		/// </summary>
		public WorksheetDataTable Add( WorksheetRegion cellsInTable, WorksheetCell columnInputCell, WorksheetCell rowInputCell )
		{
			WorksheetDataTable dataTable = new WorksheetDataTable( this.worksheet, cellsInTable, columnInputCell, rowInputCell );
			this.dataTables.Add( dataTable );

			WorksheetRegion interiorCells = dataTable.InteriorCells;
			for ( int rowIndex = interiorCells.FirstRow; rowIndex <= interiorCells.LastRow; rowIndex++ )
			{
				WorksheetRow row = this.worksheet.Rows[ rowIndex ];

				for ( int columnIndex = interiorCells.FirstColumn; columnIndex <= interiorCells.LastColumn; columnIndex++ )
					new DataTableInteriorFormula( dataTable ).ApplyTo( row, (short)columnIndex, ApplyFormulaFlags.None );
			}

			return dataTable;
		}

		/// <summary>
		/// Takes the data table out of the worksheet's data tables (a shift of cells deleted its cells); returns whether
		/// it was one of them.
		/// </summary>
		internal bool Remove( WorksheetDataTable dataTable )
		{
			return this.dataTables.Remove( dataTable );
		}

		/// <summary>
		/// Gets an enumerator of the data tables.
		/// </summary>
		public IEnumerator<WorksheetDataTable> GetEnumerator()
		{
			return this.dataTables.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the number of data tables.
		/// </summary>
		public int Count
		{
			get { return this.dataTables.Count; }
		}

		/// <summary>
		/// Gets the data table at the index.
		/// </summary>
		public WorksheetDataTable this[ int index ]
		{
			get { return this.dataTables[ index ]; }
		}

		#endregion // Properties
	}
}
