using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A row of a worksheet. It holds the values of its cells by column index.
	/// </summary>
	public partial class WorksheetRow
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private readonly int index;
		private readonly SortedList<short, object> cellValues = new SortedList<short, object>();
		private WorksheetCellCollection cells;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetRow( Worksheet worksheet, int index )
		{
			this.worksheet = worksheet;
			this.index = index;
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
		/// Gets the 0-based index of the row in its worksheet.
		/// </summary>
		public int Index
		{
			get { return this.index; }
		}

		/// <summary>
		/// Gets the worksheet of the row.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		internal bool HasCellValues
		{
			get { return this.cellValues.Count > 0; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Sets the value of the cell in the given column; null empties the cell.
		/// </summary>
		public void SetCellValue( int columnIndex, object value )
		{
			short column = this.VerifyColumnIndex( columnIndex );

			if ( value == null || value is DBNull )
				this.cellValues.Remove( column );
			else
				this.cellValues[ column ] = value;
		}

		/// <summary>
		/// Takes the contents of a cell out of the row (null when the cell is empty); a shift of cells moves them to
		/// another cell with <see cref="PutCellData"/>.
		/// </summary>
		internal object TakeCellData( short columnIndex )
		{
			object data;
			if ( this.cellValues.TryGetValue( columnIndex, out data ) )
				this.cellValues.Remove( columnIndex );

			return data;
		}

		/// <summary>
		/// Puts contents taken with <see cref="TakeCellData"/> in a cell (null empties it).
		/// </summary>
		internal void PutCellData( short columnIndex, object data )
		{
			if ( data == null )
				this.cellValues.Remove( columnIndex );
			else
				this.cellValues[ columnIndex ] = data;
		}

		internal WorksheetCell GetCell( int columnIndex )
		{
			return new WorksheetCell( this, this.VerifyColumnIndex( columnIndex ) );
		}

		internal object GetCellValueInternal( short columnIndex )
		{
			object value;
			this.cellValues.TryGetValue( columnIndex, out value );
			return value;
		}

		internal IList<short> GetColumnIndexesWithValues()
		{
			return new List<short>( this.cellValues.Keys );
		}

		/// <summary>
		/// The text a cell of this row displays, in the General format of the current culture.
		/// </summary>
		internal string GetCellText( short columnIndex )
		{
			object value = this.GetCellValueInternal( columnIndex );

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
			if ( columnIndex < 0 || columnIndex >= this.worksheet.Workbook.MaxColumnCount )
				throw new ArgumentOutOfRangeException( "columnIndex", columnIndex, "The column index is outside the columns of the workbook's format." );

			return (short)columnIndex;
		}

		#endregion // Methods
	}
}
