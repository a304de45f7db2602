/*
 * Builds one composite abort-condition monitor for a process from a TerminationTriggerRules
 * configuration. A single process state provider is created and initialized with the process and
 * the configured core count. Every monitor that samples the process shares that provider; the
 * runtime-limit and file monitors do not receive it. Each rule is switched off by a sentinel:
 * TimeSpan.MinValue for the time-based rules, a units value not above -1 for CPU and memory rules,
 * and a null Directory for file rules. Every enabled rule adds one monitor to an
 * AbortConditionMonitorGroup, which is returned as the result.
 */
using System;
using System.Diagnostics;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    using VALSALOR.Tools.ProcessMonitoring.Configuration;

    public class AbortConditionMonitorFactory : IAbortConditionMonitorFactory
    {
        public AbortConditionMonitorFactory()
        {
        }

        /// <summary>
        /// Reads the rule groups of triggerRules in a fixed order and adds one monitor per enabled
        /// rule. The group's AbortReason reports the first triggered monitor in insertion order, so
        /// when several fire together it favours runtime, then GUI, then CPU, memory and file
        /// rules.
        /// </summary>
        public IAbortConditionMonitor GetAbortConditionMonitor(Process process, TerminationTriggerRules triggerRules)
        {
            AbortConditionMonitorGroup newGroup = new AbortConditionMonitorGroup();
            // Only one provider is created per call, so all process-based monitors in the returned
            // group read the process through this one object.
            IProcessStateProvider processToMonitor = new ProcessStateProvider();

            // Initialization happens here, before any monitor receives the provider. It takes the
            // CPU core count from the rules whether or not any CPU rule is enabled.
            processToMonitor.Initialize(process, triggerRules.CpuUsage.Cores);
            // create monitors

            // timespan limited
            if (triggerRules.runtimeLimit > TimeSpan.MinValue)
            {
                // TimeSpan.MinValue marks the limit as unset, so any larger value, including
                // TimeSpan.Zero, adds a runtime monitor. This monitor is built without the state
                // provider, taking just the limit and a fixed 100 ms second time argument.
                newGroup.Add(new RuntimeLimitAbortConditionMonitor(triggerRules.runtimeLimit,
                                                                   TimeSpan.FromMilliseconds(100)));
            }

            // no responding gui
            if (triggerRules.noRespondingGuiTimespan > TimeSpan.MinValue)
            {
                // Uses the same MinValue sentinel as the runtime limit, but this monitor takes the
                // shared provider, the configured timespan and the same fixed 100 ms value.
                newGroup.Add(new NoRespondingGuiAbortConditionMonitor(processToMonitor,
                                                                      triggerRules.noRespondingGuiTimespan,
                                                                      TimeSpan.FromMilliseconds(100)));
            }

            // lower cpu usage
            if (triggerRules.CpuUsage.LowPercent.units > -1)
            {
                // A units value above -1 enables the rule, so 0 is a valid threshold. In lowerThen
                // mode with units 5, a CPU sample of 4% is a true state for the monitor and 5% is
                // not.
                newGroup.Add(new CpuUsageAbsoluteAbortConditionMonitor(processToMonitor,
                                                                       CpuUsageAbsoluteAbortConditionMonitor.MeasureMode.
                                                                           lowerThen,
                                                                       triggerRules.CpuUsage.LowPercent.units,
                                                                       triggerRules.CpuUsage.LowPercent.timespan,
                                                                       triggerRules.CpuUsage.LowPercent.
                                                                           averagingTimespan));
            }

            // higher cpu usage
            if (triggerRules.CpuUsage.HighPercent.units > -1)
            {
                // In higherThen mode with units 90, a sample of 95% is a true state, while exactly
                // 90% is not because the comparison is strict.
                newGroup.Add(new CpuUsageAbsoluteAbortConditionMonitor(processToMonitor,
                                                                       CpuUsageAbsoluteAbortConditionMonitor.MeasureMode.
                                                                           higherThen,
                                                                       triggerRules.CpuUsage.HighPercent.units,
                                                                       triggerRules.CpuUsage.HighPercent.timespan,
                                                                       triggerRules.CpuUsage.HighPercent.
                                                                           averagingTimespan));
            }

            // cpu usage in static percent window
            if (triggerRules.CpuUsage.StaticPercentOffset.units > -1)
            {
                // In percentWindow mode, units is a half-width around a centre taken from the
                // first sample, not an absolute percentage. The centre is dropped and retaken
                // whenever a sample falls outside the window.
                newGroup.Add(new CpuUsageAbsoluteAbortConditionMonitor(processToMonitor,
                                                                       CpuUsageAbsoluteAbortConditionMonitor.MeasureMode.
                                                                           percentWindow,
                                                                       triggerRules.CpuUsage.StaticPercentOffset.units,
                                                                       triggerRules.CpuUsage.StaticPercentOffset.
                                                                           timespan,
                                                                       triggerRules.CpuUsage.StaticPercentOffset.
                                                                           averagingTimespan));
            }

            // cpu usage of single thread in relation to number of cpu cores
            if (triggerRules.CpuUsage.ThreadCpuCoreHighPercent.units > -1)
            {
                // Uses a separate monitor type that takes no measure mode, only the threshold,
                // timespan and averaging timespan of the ThreadCpuCoreHighPercent rule.
                newGroup.Add(new ThreadCpuCoreUsageAbortConditionMonitor(processToMonitor,
                                                                         triggerRules.CpuUsage.ThreadCpuCoreHighPercent.
                                                                             units,
                                                                         triggerRules.CpuUsage.ThreadCpuCoreHighPercent.
                                                                             timespan,
                                                                         triggerRules.CpuUsage.ThreadCpuCoreHighPercent.
                                                                             averagingTimespan));
            }

            // memory usage lower limit
            MemoryUsageAbsoluteAbortConditionMonitor.MemorySet memorySetToUse =
                MemoryUsageAbsoluteAbortConditionMonitor.MemorySet.totalWorkingSet;
            // The working-set choice is made once and shared by all three memory rules below.
            // Total working set is used unless UsePrivateWorkingSet is set.
            if (triggerRules.MemoryUsage.UsePrivateWorkingSet)
            {
                memorySetToUse = MemoryUsageAbsoluteAbortConditionMonitor.MemorySet.privateWorkingSet;
            }

            if (triggerRules.MemoryUsage.LowMb.units > -1)
            {
                // Memory rules reuse the -1 sentinel and mirror the CPU rules, applying lowerThen,
                // higherThen or percentWindow to the chosen memory set.
                newGroup.Add(new MemoryUsageAbsoluteAbortConditionMonitor(processToMonitor,
                                                                          MemoryUsageAbsoluteAbortConditionMonitor.
                                                                              MeasureMode.lowerThen,
                                                                          memorySetToUse,
                                                                          triggerRules.MemoryUsage.LowMb.units,
                                                                          triggerRules.MemoryUsage.LowMb.timespan,
                                                                          triggerRules.MemoryUsage.LowMb.
                                                                              averagingTimespan));
            }

            // memory usage upper limit
            if (triggerRules.MemoryUsage.HighMb.units > -1)
            {
                newGroup.Add(new MemoryUsageAbsoluteAbortConditionMonitor(processToMonitor,
                                                                          MemoryUsageAbsoluteAbortConditionMonitor.
                                                                              MeasureMode.higherThen,
                                                                          memorySetToUse,
                                                                          triggerRules.MemoryUsage.HighMb.units,
                                                                          triggerRules.MemoryUsage.HighMb.timespan,
                                                                          triggerRules.MemoryUsage.HighMb.
                                                                              averagingTimespan));
            }

            // memory usage static window
            if (triggerRules.MemoryUsage.StaticMbOffset.units > -1)
            {
                // StaticMbOffset is passed with the memory monitor's percentWindow mode, so its
                // units serve as that monitor's window offset.
                newGroup.Add(new MemoryUsageAbsoluteAbortConditionMonitor(processToMonitor,
                                                                          MemoryUsageAbsoluteAbortConditionMonitor.
                                                                              MeasureMode.percentWindow,
                                                                          memorySetToUse,
                                                                          triggerRules.MemoryUsage.StaticMbOffset.
                                                                              units,
                                                                          triggerRules.MemoryUsage.StaticMbOffset.
                                                                              timespan,
                                                                          triggerRules.MemoryUsage.StaticMbOffset.
                                                                              averagingTimespan));
            }

            // file last modified date changes


            if (triggerRules.FileMonitoring.LastModifiedDateChanges.Directory != null)
            // if a path is given, there is a monitor to create
            {
                // A non-null Directory is the only condition checked. pathWithFileMask, Directory
                // and FileMask are all passed, and IncludingExistingFiles is one setting shared
                // with the text-content rule.
                newGroup.Add(new FileLastWriteTimeAbortConditionMonitor(triggerRules.FileMonitoring.LastModifiedDateChanges.pathWithFileMask,
                                                                        triggerRules.FileMonitoring.LastModifiedDateChanges.Directory,
                                                                        triggerRules.FileMonitoring.LastModifiedDateChanges.FileMask,
                                                                        triggerRules.FileMonitoring.IncludingExistingFiles,
                                                                        triggerRules.FileMonitoring.LastModifiedDateChanges.TriggerData));
            }

            // file containing text
            if (triggerRules.FileMonitoring.ContainingText.Directory != null)
            {
                // Built the same way as the last-write-time rule, but with the ContainingText
                // settings and their own TriggerData.
                newGroup.Add(new FileContentAbortConditionMonitor(triggerRules.FileMonitoring.ContainingText.pathWithFileMask,
                                                                  triggerRules.FileMonitoring.ContainingText.Directory,
                                                                  triggerRules.FileMonitoring.ContainingText.FileMask,
                                                                  triggerRules.FileMonitoring.IncludingExistingFiles,
                                                                  triggerRules.FileMonitoring.ContainingText.
                                                                      TriggerData));
            }

            // The group is returned even when no rule was enabled, in which case it contains no
            // monitors.
            return newGroup;
        }
    }
}
