namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel.CalcEngine;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// The values the .xlsx save manager writes the condition with.
	public partial class CustomFilterCondition
	{
		/// <summary>
		/// The operator and the value the customFilter element is written with (a date as its serial number).
		/// </summary>
		internal void GetSaveValues(WorkbookSaveManagerExcel2007 saveManager, out ST_FilterOperator filterOperator, out object value)
		{
			filterOperator = _operator;
			value = _value;
			if (_value is DateTime)
			{
				double? serial = ExcelCalcValue.DateTimeToExcelDate(saveManager != null ? saveManager.Workbook : null, (DateTime)_value);
				if (serial.HasValue)
					value = serial.Value;
			}
		}
	}
}
