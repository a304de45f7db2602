using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The values of one row of a worksheet of another workbook as the file cached them (sheetData of an external
	/// link part), by column.
	/// </summary>
	internal sealed class WorksheetReferenceExternalRowValues
	{
		#region Member Variables

		private readonly int rowIndex;
		private readonly SortedDictionary<short, object> cachedValues = new SortedDictionary<short, object>();

		#endregion // Member Variables

		#region Constructor

		public WorksheetReferenceExternalRowValues( int rowIndex )
		{
			this.rowIndex = rowIndex;
		}

		#endregion // Constructor

		#region Properties

		public int RowIndex
		{
			get { return this.rowIndex; }
		}

		/// <summary>
		/// Gets the cached values by column, in column order.
		/// </summary>
		public IEnumerable<KeyValuePair<short, object>> CachedValues
		{
			get { return this.cachedValues; }
		}

		#endregion // Properties

		#region Methods

		public void SetCachedValue( short columnIndex, object value )
		{
			this.cachedValues[ columnIndex ] = value;
		}

		/// <summary>
		/// Gets the cached value of the column; null when none was cached.
		/// </summary>
		public object GetCachedValue( short columnIndex )
		{
			object value;
			this.cachedValues.TryGetValue( columnIndex, out value );
			return value;
		}

		#endregion // Methods
	}
}
