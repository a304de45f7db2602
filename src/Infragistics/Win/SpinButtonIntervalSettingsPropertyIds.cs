using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes SpinButtonIntervalSettings reports in its PropChangeInfo.
	/// </summary>
	public enum SpinButtonIntervalSettingsPropertyIds
	{
		AcceleratedInterval,
		AccelerationEnabled,
		AccelerationThreshold,
		InitialDelay,
		Interval
	}
}
