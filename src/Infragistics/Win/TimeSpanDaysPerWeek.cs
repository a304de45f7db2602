using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The number of days a week counts when a time span is shown in weeks.
	/// </summary>
	public enum TimeSpanDaysPerWeek
	{
		None,
		Five,
		Seven
	}
}
