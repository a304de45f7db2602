using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The cells of a <see cref="WorksheetRow"/>. The indexer gives the cell of any column; enumerating gives
	/// the cells that hold a value, in column order.
	/// </summary>
	public partial class WorksheetCellCollection : IEnumerable<WorksheetCell>
	{
		private readonly WorksheetRow row;

		internal WorksheetCellCollection( WorksheetRow row )
		{
			this.row = row;
		}

		/// <summary>
		/// Gets the cell at the 0-based column index.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The index is negative or not below the column count of the workbook's format.</exception>
		/// <summary>
		/// The number of cells of the row that hold a value.
		/// </summary>
		public int Count
		{
			get { return this.row.GetColumnIndexesWithValues().Count; }
		}

		public WorksheetCell this[ int index ]
		{
			get { return this.row.GetCell( index ); }
		}

		public IEnumerator<WorksheetCell> GetEnumerator()
		{
			foreach ( short columnIndex in this.row.GetColumnIndexesWithValues() )
				yield return this.row.GetCell( columnIndex );
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
