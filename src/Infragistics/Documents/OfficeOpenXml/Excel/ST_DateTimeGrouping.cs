namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// ST_DateTimeGrouping (ECMA-376 Part 1, 18.18.21): the part of a date a date group item of a filter matches on.
	/// </summary>
	internal enum ST_DateTimeGrouping
	{
		year,
		month,
		day,
		hour,
		minute,
		second,
	}
}
