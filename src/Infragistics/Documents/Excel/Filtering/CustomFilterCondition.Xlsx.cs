namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel.CalcEngine;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// The values the .xlsx and .xls save managers write the condition with.
	public partial class CustomFilterCondition
	{
		/// <summary>
		/// The operator and the value the customFilter element (or the .xls AUTOFILTER record) is written with (a date as its serial number).
		/// </summary>
		internal void GetSaveValues(WorkbookSaveManager saveManager, out ST_FilterOperator filterOperator, out object value)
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
