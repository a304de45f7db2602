/*
 * Date periods a time-period condition matches, each named relative to the current day.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum FormatConditionTimePeriod
	{
		Today,
		Tomorrow,
		Yesterday,
		ThisWeek,
		NextWeek,
		LastWeek,
		LastSevenDays,
		ThisMonth,
		NextMonth,
		LastMonth,
	}
}
