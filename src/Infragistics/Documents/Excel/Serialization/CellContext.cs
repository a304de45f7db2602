namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The cell whose record is being written to an .xls file: its row and column, the value written (a shared
	/// string's index, a number, a boolean or error, a formula), the last result of a formula and the index of the
	/// cell's extended format.
	/// </summary>
	internal class CellContext
	{
		public CellContext( WorksheetRow row, short columnIndex, object value, object calculatedValue, ushort formatIndex )
		{
			this.Row = row;
			this.ColumnIndex = columnIndex;
			this.Value = value;
			this.CalculatedValue = calculatedValue;
			this.FormatIndex = formatIndex;
		}

		public WorksheetRow Row { get; private set; }

		public short ColumnIndex { get; private set; }

		public object Value { get; private set; }

		public object CalculatedValue { get; private set; }

		public ushort FormatIndex { get; private set; }
	}
}
