/*
 * Every test builds its own evaluated job through EvaluatedJob and disposes it with using. That
 * job holds three objects and a copy of the prepared logs. Each test then reads the result of one
 * object key, or of the extra drawing dataset, from the evaluated job.
 */
using System.IO;
using Xunit;

namespace JobManager.Tests.Refile
{
    /// <summary>
    /// RefileTc_2012_01 EVALUATE on logs made for the purpose (EvaluateLogs): the refile log lists 5001/A refiled with
    /// its drawing dataset 5001-dwg (a constraint conversion warning in its report), 5002/A failed (its error in the failed log, its exception in the NX syslog);
    /// 5003/A, also an object of the job, appears in neither.
    /// </summary>
    [Collection("CmdTools")]
    public class RefileEvaluateTests
    {
        /// <summary>
        /// The returned job is not disposed here, so the caller owns it. Passing an empty
        /// pMonLog_DPNE runs the evaluation without a process monitor log.
        /// </summary>
        static RefileJob EvaluatedJob(string pMonLog_DPNE = "#JobRoot_DP#/zzJFProcessMonitor_log.xml")
        {
            var job = new RefileJob();
            foreach (var item in new[] { "5001", "5002", "5003" })
            {
                // Each item gets a UGMASTER dataset named item-A under revision A, which produces
                // the "@DB/{item}/A/master/{item}-A" keys the tests look up.
                job.AddTcObject(item, "A", "DS", "UGMASTER", item + "-A");
            }
            string logs = Path.Combine(RefileJob.TestsFolder_DP("Refile"), "EvaluateLogs", "JobTemp1_SO");
            // The prepared logs land in the job's JobTemp1_SO folder, with the same folder name
            // they have under the test data.
            Directory.CreateDirectory(job.File_DPNE("JobTemp1_SO"));
            foreach (var file in Directory.GetFiles(logs))
            {
                File.Copy(file, job.File_DPNE("JobTemp1_SO", Path.GetFileName(file)));
            }
            var controller = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EVALUATE", "-PMonLog_DPNE", pMonLog_DPNE);
            // Checking the exit code here makes every test fail at once if the evaluation run
            // itself fails.
            Assert.Equal(0, controller.ExitCode);
            return job;
        }

        [Fact]
        public void TheConstraintConversionWarningsOfARefiledPartAreAddedToItsMessageOnce()
        {
            using (var job = EvaluatedJob())
            {
                var part = job.Result("@DB/5001/A/master/5001-A").ProcessData_Obj;
                Assert.Equal("0", part.ProcessResultCode);
                Assert.True(part.ProcessResultHasWarning);
                // Line endings are normalised so that the StartsWith check does not depend on
                // whether the message uses CRLF.
                string msg = part.ProcessResultMsg.Replace("\r\n", "\n");
                Assert.StartsWith("[Rf:OK][Rf.BRANELOR:WRN:04:constraint could not be solved]\nAssembly Constraint: Touch Align 1\n |-> Warning: constraint could not be solved[Rf.NX.Syslog:", msg);
            }
        }

        [Fact]
        public void ADatasetSavedExtraByTheRefileIsAddedToTheResults()
        {
            using (var job = EvaluatedJob())
            {
                // AddTcObject never created 5001-dwg, so its result can only come from the
                // evaluation adding it.
                var extra = job.Result("@DB/5001/A/specification/5001-dwg");
                Assert.Equal("UGPART", extra.ObjectType);
                Assert.Equal("0", extra.ProcessData_Obj.ProcessResultCode);
                Assert.Equal("[Rf:OK]", extra.ProcessData_Obj.ProcessResultMsg);
            }
        }

        [Fact]
        public void AFailedPartTakesItsErrorFromTheFailedLog()
        {
            using (var job = EvaluatedJob())
            {
                var part = job.Result("@DB/5002/A/master/5002-A").ProcessData_Obj;
                Assert.Equal("641018", part.ProcessResultCode);
                Assert.StartsWith("[Rf:Part is checked out by another user]", part.ProcessResultMsg);
                Assert.Contains("Save:NO,SecEnd:WRN]", part.ProcessResultMsg);
            }
        }

        [Fact]
        public void APartTheRefileDidNotProcessIsAnError()
        {
            using (var job = EvaluatedJob())
            {
                var part = job.Result("@DB/5003/A/master/5003-A").ProcessData_Obj;
                // 5003 appears in no log, so it gets the error code JM-999004 instead of a refile
                // result.
                Assert.Equal("JM-999004", part.ProcessResultCode);
                Assert.Equal("[Rf:ERR:No refile results in RefileJobLogFile found!][Rf.NX.Syslog:INFO Sec:Not found]", part.ProcessResultMsg);
            }
        }

        [Fact]
        public void WithoutAProcessMonitorLogTheWholeRefileLogIsStillEvaluated()
        {
            // The empty string replaces the default #JobRoot_DP# monitor log path.
            using (var job = EvaluatedJob(""))
            {
                var extra = job.Result("@DB/5001/A/specification/5001-dwg");
                Assert.Equal("[Rf:OK]", extra.ProcessData_Obj.ProcessResultMsg);
            }
        }
    }
}
