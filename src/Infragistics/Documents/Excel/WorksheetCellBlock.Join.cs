using System.Text;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The members of the cell block that the load and save managers, CellDataContext and the hyperlinks call and that
	// need the formula and calculation model and the formatted-string model.
	internal sealed partial class WorksheetCellBlock
	{
		#region Methods

		/// <summary>
		/// True when the cell's value is worked out by the calculation (a formula or a data table).
		/// </summary>
		internal bool DoesCellUseCalculations( DataType dataType, CellValue cellValue )
		{
			return dataType == DataType.Encoded &&
				( cellValue.DataTypeEncoded == DataTypeEncoded.Formula || cellValue.DataTypeEncoded == DataTypeEncoded.DataTable );
		}

		/// <summary>
		/// The calculated value of the cell (an error value for a calculation error); the stored value for a cell that
		/// is not calculated. With ensureCalculated the cell is calculated first when it is dirty.
		/// </summary>
		internal object GetCalculatedValue( WorksheetRow row, short columnIndex, bool ensureCalculated )
		{
			if ( this.DoesCellUseCalculations( this.GetDataType( columnIndex ), this.GetCellValue( columnIndex ) ) == false )
				return this.GetValue( columnIndex );

			var reference = row.GetCellCalcReference( columnIndex );
			if ( ensureCalculated )
				row.Worksheet.Workbook.EnsureCalculated( reference );

			ExcelCalcValue calcValue = reference.Value;
			if ( calcValue == null )
				return null;

			object value = calcValue.GetResolvedValue();

			ExcelCalcErrorValue errorValue = value as ExcelCalcErrorValue;
			if ( errorValue != null )
				return WorksheetCellBlock.ToErrorValue( errorValue.Code );

			return value;
		}

		/// <summary>
		/// The value a data type and cell value of the block stand for (as CellDataContext keeps them).
		/// </summary>
		internal object GetCellValueRaw( WorksheetRow row, short columnIndex, DataType dataType, CellValue cellValue )
		{
			return WorksheetCellBlock.GetValue( dataType, cellValue );
		}

		/// <summary>
		/// The text of the cell when it is kept as a string builder (text the save managers put in the shared strings
		/// once for all the cells that hold it); null for any other value.
		/// </summary>
		internal StringBuilder GetCellValueIfStringBuilder( WorksheetRow row, short columnIndex, DataType dataType, CellValue cellValue )
		{
			return WorksheetCellBlock.GetValue( dataType, cellValue ) as StringBuilder;
		}

		/// <summary>
		/// The text of a cell value as the shared strings hold it (of a string or a formatted string); null for any
		/// other value.
		/// </summary>
		internal static StringElement GetStringElement( object value )
		{
			string text = value as string;
			if ( text != null )
				return new StringElement( text );

			StringElement element = value as StringElement;
			if ( element != null )
				return element;

			FormattedString formattedString = value as FormattedString;
			return formattedString != null ? formattedString.Element : null;
		}

		/// <summary>
		/// Puts the value in the cell as it is stored; null empties it. The cell stays in this block, so newBlock is
		/// null (the block the callers go on with is this one).
		/// </summary>
		internal void SetCellValueRaw( WorksheetRow row, short columnIndex, object value, out WorksheetCellBlock newBlock, bool checkForBlockingValues, bool isLoading )
		{
			newBlock = null;
			row.PutCellData( columnIndex, value );
		}

		/// <summary>
		/// True when the value is text: a string or a string of the formatted-string model.
		/// </summary>
		internal static bool IsStringValue( object value )
		{
			return value is string || value is StringElement || value is FormattedString || value is StringBuilder;
		}

		// The kinds of value of the formula, calculation and formatted-string models.
		static partial void GetDataTypeEncoded( object value, ref DataTypeEncoded encoded )
		{
			if ( value is Formula )
				encoded = DataTypeEncoded.Formula;
			else if ( value is WorksheetDataTable )
				encoded = DataTypeEncoded.DataTable;
			else if ( value is ErrorValue )
				encoded = DataTypeEncoded.ErrorValue;
			else if ( WorksheetCellBlock.IsStringValue( value ) )
				encoded = DataTypeEncoded.String;
		}

		// The public error value of a calculation error code.
		private static ErrorValue ToErrorValue( ExcelCalcErrorCode code )
		{
			switch ( code )
			{
				case ExcelCalcErrorCode.Null:
					return ErrorValue.EmptyCellRangeIntersection;
				case ExcelCalcErrorCode.Div:
					return ErrorValue.DivisionByZero;
				case ExcelCalcErrorCode.Value:
					return ErrorValue.WrongOperandType;
				case ExcelCalcErrorCode.Reference:
					return ErrorValue.InvalidCellReference;
				case ExcelCalcErrorCode.Name:
					return ErrorValue.WrongFunctionName;
				case ExcelCalcErrorCode.Num:
					return ErrorValue.ValueRangeOverflow;
				case ExcelCalcErrorCode.Circularity:
					return ErrorValue.Circularity;
				default:
					return ErrorValue.ArgumentOrFunctionNotAvailable;
			}
		}

		#endregion // Methods
	}
}
