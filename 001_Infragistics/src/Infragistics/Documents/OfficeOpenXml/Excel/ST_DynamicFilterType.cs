namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type DynamicFilterType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_DynamicFilterType
	{
		_null,
		aboveAverage,
		belowAverage,
		tomorrow,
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
