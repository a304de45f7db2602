namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type TimePeriod of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_TimePeriod
	{
		today,
		yesterday,
		tomorrow,
		last7Days,
		thisMonth,
		lastMonth,
		nextMonth,
		thisWeek,
		lastWeek,
		nextWeek,
	}
}
