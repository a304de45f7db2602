namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// This class holds info about the cell's format. This will also be used as
	/// context in callback methods from the enumeration.
	/// </summary>
	internal class CellFormatContext
	{
		private WorksheetCellFormatData[] cellFormatBlock;
		private WorksheetCellFormatData cellFormatData;
		private short columnIndex;

		/// <summary>
		/// Create a new instance of this class.
		/// </summary>
		public CellFormatContext(short columnIndex, WorksheetCellFormatData cellFormatData, WorksheetCellFormatData[] cellFormatBlock)
		{
			this.columnIndex = columnIndex;
			this.cellFormatData = cellFormatData;
			this.cellFormatBlock = cellFormatBlock;
		}

		/// <summary>
		/// Gets the cell format proxy for the cell.
		/// </summary>
		public WorksheetCellFormatProxy GetProxy(WorksheetRow row)
		{
			// When either the data or the block is missing, the row resolves the cell's format
			// itself instead of building the proxy from the given data.
			if (null == this.cellFormatData || null == this.cellFormatBlock)
				return row.GetCellFormatInternal(this.columnIndex);

			return row.GetCellFormatProxyFromData(this.columnIndex, this.cellFormatData, this.cellFormatBlock, true);
		}

			/// <summary>
		/// Gets the column index of the cell.
		/// </summary>
		public short ColumnIndex
		{
			get { return this.columnIndex; }
		}
	}
}
