/*
 * Checks a process's memory use in MB through an IProcessStateProvider, comparing each reading
 * with a configured value in one of three modes: below it, above it, or staying within plus or
 * minus that value around a starting reading. Each call to GetCurrentMonitorAbortConditionState
 * gives only the present true or false state. GetAbortReason describes the mode and the timespan
 * it gets from GetAbortConditionTrueTimespan in the base class.
 */
using System;
using NLog;

using VALSALOR.Tools.ProcessMonitoring;
using VALSALOR.Tools;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    public class MemoryUsageAbsoluteAbortConditionMonitor : ProcessAbortConditionMonitorBase
    { 
        public enum MemorySet
        {
            privateWorkingSet=0,
            totalWorkingSet=1
        }

        public enum MeasureMode
        { 
            lowerThen=0,
            higherThen=1,
            percentWindow=2
        }

        #region constructors
       
        /// <summary>
        /// maximumTimespan and averagingTimespan go to the base class; averagingTimespan is also
        /// kept here and passed along with every memory reading.
        /// </summary>
        public MemoryUsageAbsoluteAbortConditionMonitor(
            IProcessStateProvider processToMonitor,
            MemoryUsageAbsoluteAbortConditionMonitor.MeasureMode measureMode,
            MemoryUsageAbsoluteAbortConditionMonitor.MemorySet memorySet,
            Double usageMb,             
            TimeSpan maximumTimespan,
            TimeSpan averagingTimespan)
            : base(processToMonitor,maximumTimespan, averagingTimespan)
        { 
            this.measureMode_lp = measureMode;
            this.memorySet_lp = memorySet;
            this.usageMb_lp = usageMb; 
            this.memoryUsageAveragingTimespan = averagingTimespan;

            // The reading method is bound once, so the memory set cannot change after
            // construction; any value other than privateWorkingSet reads total memory.
            switch (memorySet)
            {
                case MemorySet.privateWorkingSet:
                    this.GetMemoryUsageMb = processToMonitor.GetPrivateMemoryUsageMb;
                    break;
                case MemorySet.totalWorkingSet:  
                default:
                    this.GetMemoryUsageMb = processToMonitor.GetTotalMemoryUsageMb;
                    break;
            }
        }
        #endregion

        #region private variables
        MemoryUsageAbsoluteAbortConditionMonitor.MeasureMode measureMode_lp;
        MemoryUsageAbsoluteAbortConditionMonitor.MemorySet memorySet_lp;
        Double usageMb_lp;
        GetMemoryUsageMbDelegate GetMemoryUsageMb;
        private TimeSpan memoryUsageAveragingTimespan;

        delegate Double GetMemoryUsageMbDelegate(TimeSpan averagingTimespan);

        #endregion

        #region methods

        protected override String GetFriendlyName()
        {
            return "Memory Usage";
        }

        protected override String GetParamsString()
        {
            return string.Format("{0} {1} {2}MB", memorySet_lp, measureMode_lp, usageMb_lp);
        }

        /// <summary>
        /// Reference reading for percentWindow mode; NaN means no reference has been taken yet.
        /// </summary>
        private Double startValue = Double.NaN;
        protected override Boolean GetCurrentMonitorAbortConditionState()
        {
            Double memoryUsageMb = GetMemoryUsageMb(this.memoryUsageAveragingTimespan);

            switch (measureMode_lp)
            {
                // Both comparisons are strict, so a reading equal to usageMb_lp gives false in
                // either mode.
                case MeasureMode.lowerThen:
                    return memoryUsageMb < usageMb_lp;

                case MeasureMode.higherThen:
                    return memoryUsageMb > usageMb_lp;

                // With usageMb_lp 20 and a first reading of 500, the window is 480 to 520: a
                // reading of 510 gives true, while 530 gives false and clears the reference, so
                // the next reading becomes the new start.
                case MeasureMode.percentWindow:
                    if (Double.IsNaN(startValue))
                        startValue = memoryUsageMb;
                    
                    if (memoryUsageMb >= (startValue - usageMb_lp)
                        & memoryUsageMb <= (startValue + usageMb_lp))
                        return true;
                    else
                    {
                        startValue = Double.NaN;
                        return false;
                    }
                    
                default:
                    return false;
            }
        }

        /// <summary>
        /// Text chosen by the same mode switch as the condition check; an unrecognised mode gets a
        /// fixed message.
        /// </summary>
        protected override string GetAbortReason()
        {
            switch (measureMode_lp)
            {
                case MeasureMode.lowerThen:
                    return string.Format("process memory usage was lower then {0}% for more then {1} seconds", usageMb_lp, GetAbortConditionTrueTimespan().TotalSeconds);

                case MeasureMode.higherThen:
                    return string.Format("process memory usage was higher then {0}% for more then {1} seconds", usageMb_lp, GetAbortConditionTrueTimespan().TotalSeconds);

                case MeasureMode.percentWindow:
                    return string.Format("process memory usage was within a static percentage window of +/- {0}% for more then {1} seconds", usageMb_lp, GetAbortConditionTrueTimespan().TotalSeconds);

                default:
                    return "unknown memoryUsage compare mode";
            }
        }
        #endregion
    }       
}
