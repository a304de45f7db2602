using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A run of cells of one row written in one MULRK or MULBLANK record: the row, the first and last columns, and each
	/// cell's format and value.
	/// </summary>
	internal class MultipleCellValueInfo
	{
		private readonly List<WorksheetCellFormatData> _formats = new List<WorksheetCellFormatData>();
		private readonly List<object> _values = new List<object>();

		public MultipleCellValueInfo( int rowIndex, int firstColumnIndex )
		{
			this.RowIndex = rowIndex;
			this.FirstColumnIndex = firstColumnIndex;
		}

		public int RowIndex { get; private set; }

		public int FirstColumnIndex { get; private set; }

		public int LastColumnIndex
		{
			get { return this.FirstColumnIndex + this.NumberOfCells - 1; }
		}

		public int NumberOfCells
		{
			get { return _values.Count; }
		}

		/// <summary>Adds the next cell of the run.</summary>
		public void Add( WorksheetCellFormatData format, object value )
		{
			_formats.Add( format );
			_values.Add( value );
		}

		public WorksheetCellFormatData GetCellFormat( int index )
		{
			return _formats[ index ];
		}

		public object GetValue( int index )
		{
			return _values[ index ];
		}
	}
}
