namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type DynamicFilterType of ECMA-376 (Office Open XML), named as in the schema. Their
	/// numbers are the filter types (cft) of an .xls AUTOFILTER12 record ([MS-XLS]), which leave 3 to 7 unused.
	/// </summary>
	internal enum ST_DynamicFilterType
	{
		_null,
		aboveAverage,
		belowAverage,
		tomorrow = 8,
		today,
		yesterday,
		nextWeek,
		thisWeek,
		lastWeek,
		nextMonth,
		thisMonth,
		lastMonth,
		nextQuarter,
		thisQuarter,
		lastQuarter,
		nextYear,
		thisYear,
		lastYear,
		yearToDate,
		Q1,
		Q2,
		Q3,
		Q4,
		M1,
		M2,
		M3,
		M4,
		M5,
		M6,
		M7,
		M8,
		M9,
		M10,
		M11,
		M12,
	}
}
