/*
 * Runs ProcessMonitor against real child processes started from a "sleep" program and checks how
 * each monitoring run ends. The cases are a runtime limit that kills the process, a simulated
 * kill, a normal exit, an error text found in a watched log file, and no matching process. Other
 * tests call KillProcessTree on a process that has already exited, and drive
 * FileContentAbortConditionMonitor directly while its folder is removed or its file is locked.
 * Every test that starts a 60-second sleeper kills it in finally if it is still running, so no
 * child process outlives the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using VALSALOR.Tools.ProcessMonitoring;
using VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring;
using VALSALOR.Tools.ProcessMonitoring.Configuration;
using VALSALOR.Tools.ProcessMonitoring.Results;
using Xunit;

namespace JobManager.Tests.Tools
{
    /// <summary>
    /// ProcessMonitor watching a running program and ending it on its abort conditions.
    /// </summary>
    public class ProcessMonitoringTests
    {
        private static Process StartSleeping(int seconds)
        {
            // With UseShellExecute false the program starts directly, and the returned Process
            // carries the Id the monitor is pointed at. A "sleep" executable must be on the path.
            var psi = new ProcessStartInfo("sleep", seconds.ToString()) { UseShellExecute = false };
            return Process.Start(psi);
        }

        private static MonitoringSettings SettingsFor(Process process)
        {
            var settings = new MonitoringSettings();
            // The process is picked by its Id. NoProcessFoundIsReported picks by ProcessName
            // instead.
            settings.ProcessSpecification.ProcessId = process.Id;
            return settings;
        }

        [Fact]
        public void AProcessOverItsRuntimeLimitIsKilled()
        {
            Process sleeper = StartSleeping(60);
            try
            {
                MonitoringSettings settings = SettingsFor(sleeper);
                settings.TerminationTriggerRules.runtimeLimit = TimeSpan.FromSeconds(1);
                bool killingRaised = false;
                var monitor = new ProcessMonitor();
                // The handler records that KillingProcess was raised during the run.
                monitor.KillingProcess += (s, e) => killingRaised = true;

                // Run blocks until monitoring ends. With a 1-second limit on a 60-second sleep,
                // the limit trips first.
                ProcessMonitoringResults results = monitor.Run(settings);

                Assert.Equal(ProcessEndType.Terminated, results.EndType);
                Assert.StartsWith("runtime limit of", results.TerminateReason);
                Assert.True(killingRaised);
                // The process must really exit within 10 seconds, which shows the kill took place.
                Assert.True(sleeper.WaitForExit(10000));
            }
            finally
            {
                if (!sleeper.HasExited) sleeper.Kill();
            }
        }

        [Fact]
        public void ASimulatedTerminationLeavesTheProcessRunning()
        {
            Process sleeper = StartSleeping(60);
            try
            {
                MonitoringSettings settings = SettingsFor(sleeper);
                settings.TerminationTriggerRules.runtimeLimit = TimeSpan.FromSeconds(1);
                // With simulation on, the result reports a termination but the process is left
                // alive.
                settings.simulateProcessTermination = true;

                ProcessMonitoringResults results = new ProcessMonitor().Run(settings);

                Assert.Equal(ProcessEndType.Terminated, results.EndType);
                Assert.False(sleeper.HasExited);
            }
            finally
            {
                if (!sleeper.HasExited) sleeper.Kill();
            }
        }

        [Fact]
        public void AProcessThatEndsByItselfEndsNormally()
        {
            Process sleeper = StartSleeping(1);
            MonitoringSettings settings = SettingsFor(sleeper);
            // The 30-second limit is well above the 1-second sleep, so the process exits by itself
            // first.
            settings.TerminationTriggerRules.runtimeLimit = TimeSpan.FromSeconds(30);

            ProcessMonitoringResults results = new ProcessMonitor().Run(settings);

            Assert.Equal(ProcessEndType.Normal, results.EndType);
        }

        [Fact]
        public void AFileThatShowsAnErrorTextEndsTheProcess()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            Process sleeper = StartSleeping(60);
            try
            {
                MonitoringSettings settings = SettingsFor(sleeper);
                settings.TerminationTriggerRules.FileMonitoring.ContainingText.pathWithFileMask = Path.Combine(dir, "*.syslog");
                // If any of these texts appears in a file that matches the mask, monitoring ends.
                settings.TerminationTriggerRules.FileMonitoring.ContainingText.TriggerData = new[] { "Fatal error" };
                var monitor = new ProcessMonitor();
                // The log file is written only once monitoring has started, so the monitor must
                // notice a file that appears during the run.
                monitor.ProcessMonitoringStarted += (s, e) =>
                    File.WriteAllText(Path.Combine(dir, "nx.syslog"), "loading part\nFatal error detected\n");

                ProcessMonitoringResults results = monitor.Run(settings);

                Assert.Equal(ProcessEndType.Terminated, results.EndType);
                Assert.Contains("Fatal error", results.TerminateReason);
            }
            finally
            {
                if (!sleeper.HasExited) sleeper.Kill();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void NoProcessFoundIsReported()
        {
            var settings = new MonitoringSettings();
            // The GUID suffix makes sure no running process has this name.
            settings.ProcessSpecification.ProcessName = "no-such-program-" + Guid.NewGuid().ToString("N");

            ProcessMonitoringResults results = new ProcessMonitor().Run(settings);

            Assert.Equal(ProcessEndType.NoProcessFound, results.EndType);
        }

        [Fact]
        public void KillingTheTreeOfAnEndedProcessDoesNotThrow()
        {
            // A zero-second sleep exits at once; the wait makes sure it has exited before the tree
            // kill is tried.
            Process ended = StartSleeping(0);
            Assert.True(ended.WaitForExit(10000));

            // Record.Exception returns null when the call throws nothing.
            Assert.Null(Record.Exception(() => ProcessExtensions.KillProcessTree(ended)));
        }

        [Fact]
        public void AFileMonitorGoesOnWhenItsFolderIsRemovedForAWhile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            var monitor = new FileContentAbortConditionMonitor(Path.Combine(dir, "*.syslog"), new DirectoryInfo(dir), "*.syslog", true, new[] { "Fatal error" });
            try
            {
                // StartMonitoringAsync returns at once. The sleeps give the watcher time to start,
                // then leave the folder missing for 1.5 seconds before it is recreated.
                monitor.StartMonitoringAsync();
                Thread.Sleep(300);
                Directory.Delete(dir, true);
                Thread.Sleep(1500);
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "nx.syslog"), "Fatal error detected\n");
                // Polls for up to 30 × 100 ms, about 3 seconds, and stops early once the condition
                // has triggered.
                for (int i = 0; i < 30 && !monitor.AbortConditionTriggered; i++)
                    Thread.Sleep(100);

                Assert.True(monitor.AbortConditionTriggered);
            }
            finally
            {
                monitor.Dispose();
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AnErrorTextInAFileThatWasBrieflyLockedIsFound()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "nx.syslog");
            File.WriteAllText(file, "loading part\nFatal error detected\n");
            var monitor = new FileContentAbortConditionMonitor(Path.Combine(dir, "*.syslog"), new DirectoryInfo(dir), "*.syslog", true, new[] { "Fatal error" });
            try
            {
                // FileShare.None blocks every other open while monitoring starts, so the monitor's
                // first read fails. Once the stream is disposed, the monitor must read the file
                // again and find the text.
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    monitor.StartMonitoringAsync();
                    Thread.Sleep(1500);
                }
                // The same 3-second polling window as above, counted after the lock is released.
                for (int i = 0; i < 30 && !monitor.AbortConditionTriggered; i++)
                    Thread.Sleep(100);

                Assert.True(monitor.AbortConditionTriggered);
                Assert.Contains("Fatal error", monitor.AbortReason);
            }
            finally
            {
                monitor.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
