/*
 * Builds a cell address string from a row number, a column number and optional absolute-mode,
 * reference-style and sheet-name arguments. The numbers are checked against the row and column
 * limits of the workbook's format, and the text is produced by CellAddress.GetCellReferenceString,
 * prefixed by the sheet name when one is given.
 */
using System;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionAddress : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Optional arguments are popped last first and only when that many were passed, so
			// column and row are always the bottom two.
			ExcelCalcValue sheetTextValue = null;
			if (argumentCount == 5)
				sheetTextValue = numberStack.Pop();

			ExcelCalcValue a1Value = null;
			if (argumentCount >= 4)
				a1Value = numberStack.Pop();

			ExcelCalcValue absNumValue = null;
			if (argumentCount >= 3)
				absNumValue = numberStack.Pop();

			ExcelCalcValue columnValue = numberStack.Pop();
			ExcelCalcValue rowValue = numberStack.Pop();

			// Errors are returned in argument order, row first.
			if (rowValue.IsError)
				return rowValue;
			if (columnValue.IsError)
				return columnValue;
			if (null != absNumValue && absNumValue.IsError)
				return absNumValue;
			if (null != a1Value && a1Value.IsError)
				return a1Value;
			if (null != sheetTextValue && sheetTextValue.IsError)
				return sheetTextValue;

			int rowNumber = rowValue.ToInt32();
			int columnNumber = columnValue.ToInt32();
			// Omitted arguments default to absolute mode 1, A1 style and no sheet name.
			int absNum = absNumValue != null ? absNumValue.ToInt32() : 1;

			bool a1RefStyle = a1Value != null ? a1Value.ToBoolean() : true;
			string sheetNameCalcValue = sheetTextValue != null ? sheetTextValue.ToString() : null;

			WorkbookFormat currentFormat = this.GetWorkbookFormat(numberStack);
			int maxRowCount = Workbook.GetMaxRowCount(currentFormat);
			int maxColumnCount = Workbook.GetMaxColumnCount(currentFormat);

			// Row and column are one-based and must lie within the current format's limits, else
			// #VALUE!.
			if (rowNumber < 1 || maxRowCount < rowNumber)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			if (columnNumber < 1 || maxColumnCount < columnNumber)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			bool absRow;
			bool absColumn;
			// Mode 1 leaves both flags false, 2 sets only absColumn, 3 only absRow, and 4 sets
			// both; any other number is #VALUE!.
			switch (absNum)
			{
				case 1:
					absRow = false;
					absColumn = false;
					break;

				case 2:
					absRow = false;
					absColumn = true;
					break;

				case 3:
					absRow = true;
					absColumn = false;
					break;

				case 4:
					absRow = true;
					absColumn = true;
					break;

				default:
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			String result = String.Empty;

			CellReferenceMode refMode = a1RefStyle ? CellReferenceMode.A1 : CellReferenceMode.R1C1;

			// Add worksheet name if specified
			if (sheetNameCalcValue != null)
				result += Utilities.CreateReferenceString(null, sheetNameCalcValue);

			// calculate ref
			if (refMode == CellReferenceMode.R1C1)
			{
				// In R1C1 style, a flagged row or column is raised by one before the conversion to
				// zero-based below, so GetCellReferenceString receives the number itself: row 5
				// with absRow passes index 5, and without it index 4.
				if (absRow) 
					rowNumber++;

				if (absColumn) 
					columnNumber++;
			}

			result += CellAddress.GetCellReferenceString(rowNumber - 1, columnNumber - 1,
				currentFormat, absRow, absColumn,
				-1, -1, false,
				refMode);

			return new ExcelCalcValue(result);
		}


		/// <summary>
		/// Falls back to the Excel 2007 limits when the stack has no workbook.
		/// </summary>
		WorkbookFormat GetWorkbookFormat( ExcelCalcNumberStack numberStack )
		{
			Workbook workbook = numberStack.Workbook;
			if (workbook != null)
				return workbook.CurrentFormat;

			return WorkbookFormat.Excel2007;
		}

		public override string Name
		{
			get { return "address"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}


		public override int MaxArgs
		{
			get { return 5; }
		}

		protected internal override bool DoesParameterAllowIntermediateResultArray(
			int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Only parameter 3, the reference-style flag, may not take an intermediate result
			// array.
			if (parameterIndex == 3)
				return false;

			return true;
		}
	}
}
