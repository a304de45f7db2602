using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The unit a time span is shown in.
	/// </summary>
	public enum TimeSpanFormat
	{
		Standard,
		Weeks,
		Days,
		Hours,
		Minutes
	}
}
