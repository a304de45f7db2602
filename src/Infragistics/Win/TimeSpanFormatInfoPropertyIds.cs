using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes TimeSpanFormatInfo reports in its PropChangeInfo.
	/// </summary>
	public enum TimeSpanFormatInfoPropertyIds
	{
		DayDisplayStringPlural,
		DayDisplayStringSingular,
		DaysPerWeek,
		HourDisplayStringPlural,
		HourDisplayStringSingular,
		MinuteDisplayStringPlural,
		MinuteDisplayStringSingular,
		TimeSpanFormatInfo,
		WeekDisplayStringPlural,
		WeekDisplayStringSingular
	}
}
