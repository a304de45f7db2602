/*
 * Runs ControllerTools.ShellExecute on real /bin/sh and /bin/sleep programs. The wait flag and
 * both output strings go in by ref and come back filled, and the last argument is the longest
 * allowed run in milliseconds. The result carries the exit code and an error message.
 */
using ControllerTools = JobManager.CmdTools.Controller.Tools;
using Xunit;

namespace JobManager.Tests.CmdTools
{
    [Collection("CmdTools")]
    public class ShellExecuteTests
    {
        [Fact]
        public void TheCallWaitsForTheEndTheExitCodeIsTheResultCodeAndTheOutputIsReturned()
        {
            // The flag goes in false and must come back true, so the call reports through it
            // whether the program ran to its end.
            bool wait = false;
            string stdOut = "", errOut = "";

            var result = ControllerTools.ShellExecute("exit 3", "/bin/sh", "-c \"echo out; echo err 1>&2; exit 3\"", ref wait, ref stdOut, ref errOut, 10000);

            Assert.True(wait);
            Assert.Equal(3, result.ResultCode);
            Assert.False(result.ResultIsEverythingOk);
            Assert.Equal("out", stdOut.Trim());
            Assert.Equal("err", errOut.Trim());
        }

        [Fact]
        public void AProgramRunningLongerThanTheMaxDurationIsStopped()
        {
            bool wait = true;
            string stdOut = "", errOut = "";
            var watch = System.Diagnostics.Stopwatch.StartNew();

            var result = ControllerTools.ShellExecute("sleep", "/bin/sleep", "30", ref wait, ref stdOut, ref errOut, 500);

            // A limit of 500 ms against a 30 s sleep: finishing well under 20 s shows the program
            // was stopped, not waited for.
            Assert.True(watch.Elapsed.TotalSeconds < 20);
            Assert.False(wait);
            Assert.False(result.ResultIsEverythingOk);
            Assert.Contains("max duration", result.ErrMsg);
        }
    }
}
