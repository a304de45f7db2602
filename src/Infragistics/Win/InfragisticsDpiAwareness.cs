using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The DPI awareness of the process.
	/// </summary>
	public enum InfragisticsDpiAwareness
	{
		DpiUnaware,
		SystemDpiAware,
		PerMonitorDpiAware
	}
}
