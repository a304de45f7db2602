// ReSharper disable CheckNamespace
namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
// ReSharper restore CheckNamespace
{
	using System;
	using ProcessMonitoring;

	/// <summary>
	/// Evaluates one CPU sample from the state provider per state check against the configured
	/// percentage, using the mode chosen at construction.
	/// </summary>
	public class CpuUsageAbsoluteAbortConditionMonitor : ProcessAbortConditionMonitorBase
	{
		public enum MeasureMode
		{
			lowerThen = 0,
			higherThen = 1,
			percentWindow = 2,
		};

		private MeasureMode measureMode_lp;

		private double usagePercent_lp;

		public CpuUsageAbsoluteAbortConditionMonitor(IProcessStateProvider processToMonitor, MeasureMode measureMode, double usagePercent, TimeSpan maximumTimespan, TimeSpan averagingTimespan)
			: base(processToMonitor, maximumTimespan, averagingTimespan)
		{
			this.measureMode_lp = measureMode;
			this.usagePercent_lp = usagePercent;
		}

		protected override string GetFriendlyName()
		{
			return "CPU Usage";
		}

		protected override string GetParamsString()
		{
			// The mode prints by its enum name, for example "higherThen 90%".
			return string.Format("{0} {1}%", this.measureMode_lp, this.usagePercent_lp);
		}

		/// <summary>
		/// Centre of the percentWindow band; NaN means no centre yet, so the next sample becomes
		/// the centre. Only percentWindow mode reads or writes this field.
		/// </summary>
		private double staticPercentLimit = double.NaN;

		protected override bool GetCurrentMonitorAbortConditionState()
		{
			double cpuUsagePercent = this.processToMonitor.GetCpuUsagePercent();
			switch (this.measureMode_lp)
			{
				case MeasureMode.lowerThen:
					return cpuUsagePercent < this.usagePercent_lp;
				case MeasureMode.higherThen:
					return cpuUsagePercent > this.usagePercent_lp;
				case MeasureMode.percentWindow:
					if (double.IsNaN(staticPercentLimit))
					{
						// first measurement: set window center by setting the static percent = current percent
						staticPercentLimit = cpuUsagePercent;
					}
					// Example with usagePercent 5: a first sample of 40 sets the centre, and
					// samples from 35 to 45 inclusive return true. A sample of 47 returns false
					// and clears the centre, so the following sample starts a new window around
					// itself.
					if (cpuUsagePercent >= (staticPercentLimit - this.usagePercent_lp) &&
						cpuUsagePercent <= (staticPercentLimit + this.usagePercent_lp))
					{
						// within window
						return true;
					}
					else
					{
						// outside window
						staticPercentLimit = double.NaN;
						return false;
					}
				// A mode value outside the three defined ones never counts as an abort state.
				default:
					return false;
			}
		}

		protected override string GetAbortReason()
		{
			switch (this.measureMode_lp)
			{
				case MeasureMode.lowerThen:
					return string.Format("process cpu usage was lower then {0}% for more then {1} seconds", this.usagePercent_lp, base.GetAbortConditionTrueTimespan().TotalSeconds);
				case MeasureMode.higherThen:
					return string.Format("process cpu usage was higher then {0}% for more then {1} seconds", this.usagePercent_lp, base.GetAbortConditionTrueTimespan().TotalSeconds);
				case MeasureMode.percentWindow:
					return string.Format("process cpu usage was within a static percentage window of +/- {0}% for more then {1} seconds", this.usagePercent_lp, base.GetAbortConditionTrueTimespan().TotalSeconds);
				default:
					return "unknown cpuUsage compare mode";
			}
		}
	}
}
