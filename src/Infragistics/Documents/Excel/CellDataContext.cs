using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// This class holds info about the cell's data. It also has a reference to the WorksheetCellBlock instead 
	/// allowing the CellDataContext to get potentially useful information about the cell like whether it has
	/// an assigned cell format and what columns and rows it is in. This class will also be used as
	/// context in callback methods from the enumeration.
	/// </summary>
	internal class CellDataContext
	{
		private WorksheetCellBlock cellBlock;
		private WorksheetCellFormatData cellFormatData;
		/// <summary>
		/// Once set, this flag stays set until the instance is reused by GetOrCreate.
		/// </summary>
		bool cellFormatDataWasCleared;
		private short columnIndex;
		private bool hasFormat;

		private WorksheetCellBlock.DataType dataType;
		private WorksheetCellBlock.CellValue cellValue;

		/// <summary>
		/// Create a new instance of this class.
		/// </summary>
		public CellDataContext(short columnIndex, WorksheetCellBlock cellBlock, WorksheetCellFormatData cellFormatData, bool hasFormat, WorksheetCellBlock.DataType dataType, WorksheetCellBlock.CellValue cellValue)
		{
			this.columnIndex = columnIndex;
			this.cellBlock = cellBlock;
			this.cellFormatData = cellFormatData;
			this.hasFormat = hasFormat;
			this.dataType = dataType;
			this.cellValue = cellValue;
		}


		public WorksheetCellBlock CellBlock
		{
			get { return this.cellBlock; }
		}

		/// <summary>
		/// Gets/Sets the cell format data for the cell. If the CellFormatData is set to null it will invalidate
		/// attempts to access the CellFormatData property during the rest of the enumeration.
		/// </summary>
		public WorksheetCellFormatData CellFormatData
		{
			get { return this.cellFormatData; }
			set
			{
				if (value == null)
					this.cellFormatDataWasCleared = true;

				this.cellFormatData = value;
			}
		}

		public bool CellFormatDataWasCleared
		{
			get { return this.cellFormatDataWasCleared; }
		}

		/// <summary>
		/// Gets the column index of the cell.
		/// </summary>
		public short ColumnIndex
		{
			get { return this.columnIndex; }
		}

		/// <summary>
		/// Gets whether the cell has a cell format.
		/// </summary>
		public bool HasFormat
		{
			get { return hasFormat; }
		}

		/// <summary>
		/// Gets whether the cell has a value assigned to it.
		/// </summary>
		public bool HasValue
		{
			get { return WorksheetCellBlock.DataType.None != this.dataType; }
		}

		/// <summary>
		/// Gets the type of data a cell has.
		/// </summary>
		public WorksheetCellBlock.DataType DataType
		{
			get { return this.dataType; }
		}

		/// <summary>
		/// Gets the actual value of a cell.
		/// </summary>
		public WorksheetCellBlock.CellValue CellValue
		{
			get { return this.cellValue; }
		}

		internal bool IsFormula
		{
			get 
			{
				// Only an encoded value can be a formula; every other data type reports false.
				if (this.dataType == WorksheetCellBlock.DataType.Encoded)
					return cellValue.DataTypeEncoded == WorksheetCellBlock.DataTypeEncoded.Formula;

				return false;
			}
		}

		/// <summary>
		/// Return the calculated value of the cell with the specified row.
		/// </summary>
		public object GetCellValue(WorksheetRow row)
		{
			WorksheetCellBlock.DataType dataType = this.DataType;
			
			// Empty cells and contexts without a block give null; a freed context has no block.
			if (WorksheetCellBlock.DataType.None == dataType || this.cellBlock == null)
				return null;

			// A cell that uses calculations returns its calculated value instead of the stored raw
			// value.
			if (this.cellBlock.DoesCellUseCalculations(dataType, this.cellValue))
				return this.cellBlock.GetCalculatedValue(row, this.columnIndex, true);

			object val = this.cellBlock.GetCellValueRaw(row, this.columnIndex, dataType, cellValue);

			// Stored string wrappers are unwrapped to plain string values.
			StringElement se = val as StringElement;
			if (null != se)
				return se.UnformattedString;

			FormattedStringValueReference fsvr = val as FormattedStringValueReference;
			if (null != fsvr)
				return fsvr.Value;

			return val;
		}


		/// <summary>
		/// Return the raw value of the cell with the specified row.
		/// </summary>
		public object GetCellValueRaw(WorksheetRow row)
		{
			WorksheetCellBlock.DataType dataType = this.DataType;

			if (WorksheetCellBlock.DataType.None == dataType || this.cellBlock == null)
				return null;

			return this.cellBlock.GetCellValueRaw(row, this.columnIndex, dataType, cellValue);
		}

		#region Caching

		/// <summary>
		/// Each thread keeps one spare instance. Free parks this instance there, and the next
		/// GetOrCreate on the same thread reuses it.
		/// </summary>
		[System.ThreadStatic]
		private static CellDataContext _cachedItem;

		/// <summary>
		/// The references are cleared so a parked instance does not keep the block or format alive.
		/// The caller must not use this instance after freeing it.
		/// </summary>
		internal void Free()
		{
			this.cellBlock = null;
			this.cellFormatData = null;

			_cachedItem = this;
		}

		internal static CellDataContext GetOrCreate(short columnIndex, WorksheetCellBlock cellBlock, WorksheetCellFormatData cellFormatData, bool hasFormat,WorksheetCellBlock.DataType dataType, WorksheetCellBlock.CellValue cellValue)
		{
			// The spare is taken out before it is reused, so two callers never share it. A second
			// GetOrCreate made before Free allocates a new instance.
			var value = _cachedItem;
			if (value != null)
			{
				_cachedItem = null;
				value.columnIndex = columnIndex;
				value.cellBlock = cellBlock;
				value.cellFormatData = cellFormatData;
				value.cellFormatDataWasCleared = false;
				value.hasFormat = hasFormat;
				value.cellValue = cellValue;
				value.dataType = dataType;
			}
			else
				value = new CellDataContext(columnIndex,cellBlock, cellFormatData, hasFormat, dataType, cellValue);

			return value;
		}
		#endregion //Caching
	}
}
