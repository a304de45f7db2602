/*
 * Runs the StepLogFileEval and CheckMateLogFileEval sub-actions of LongTermArchivement_2014_02 on
 * a job folder, and reads the codes and messages they leave in JobData2Result.xml. The CheckMate
 * runs take the arguments from LotarJob.ServerSettings, which writes the settings and licence
 * files into a JobServerRoot. The last test builds the CheckMate report reader directly and checks
 * the rows it parses.
 */
using System.IO;
using System.Linq;
using JobManager.CmdTools;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Lotar
{
    [Collection("CmdTools")]
    public class LogEvaluationTests
    {
        /// <summary>
        /// The OK log gives code 0 and no link to the log. The not-processed log gives 101, the ERR
        /// marker, and a link to the log file.
        /// </summary>
        [Theory]
        [InlineData("StepOk.log", "0", "[StepLogFile:OK]", false)]
        [InlineData("StepNotProcessed.log", "101", "[StepLogFile:ERR]", true)]
        public void StepLogFileEvalRatesTheTranslatorLog(string log, string code, string marker, bool linksTheLog)
        {
            using (var job = new JobFolder())
            {
                var controller = job.Run("-Action", LotarJob.Action, "-SubAction", "StepLogFileEval", "-StepLogFile", LotarJob.TestData(log));

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                // Objects are looked up by their CLI name; the dataset name ends in
                // "/master/4711-A".
                var dataset = job.Object(result, "@DB/4711/A/master/4711-A");
                Assert.Equal(code, dataset.ProcessData_Obj.ProcessResultCode);
                Assert.Equal(marker, dataset.ProcessData_Obj.ProcessResultExtendedData);
                // In the OK case this only proves that the link is not the log path.
                Assert.Equal(linksTheLog, dataset.ProcessData_Obj.ProcessResultLink == LotarJob.TestData(log));
                // the revision takes its dataset's result
                Assert.Equal(code, job.Object(result, "@DB/4711/A").ProcessData_Obj.ProcessResultCode);
            }
        }

        [Fact]
        public void StepLogFileEvalWithoutTheLogStopsBeforeTheObjects()
        {
            using (var job = new JobFolder())
            {
                // The log path names a file that is never created.
                var controller = job.Run("-Action", LotarJob.Action, "-SubAction", "StepLogFileEval", "-StepLogFile", job.File_DPNE("missing.log"));

                Assert.Equal(1, controller.ExitCode);
                // The error names the parameter, and the run stops before it writes any results.
                Assert.Contains("-StepLogFile", controller.Result.ErrMsg);
                Assert.False(File.Exists(job.File_DPNE("JobData2Result.xml")));
            }
        }

        [Fact]
        public void CheckMateLogFileEvalSetsTheLevelsOnEveryDatasetAndItsRevision()
        {
            using (var server = new JobServerRoot())
            using (var job = new JobFolder())
            {
                // ServerSettings' arguments are appended to the action's own arguments, so the
                // tools find the settings file.
                var controller = job.Run(new[] { "-Action", LotarJob.Action, "-SubAction", "CheckMateLogFileEval",
                    "-CheckMateLogFile", LotarJob.TestData("CheckMate.xml"), "-Convert_Report_Settings", LotarJob.TestData("CheckMateConvertReport.csv") }
                    .Concat(LotarJob.ServerSettings(server)).ToArray());

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                foreach (var cliName in new[] { "@DB/4711/A/master/4711-A", "@DB/4712/A/master/4712-A", "@DB/4712/A" })
                {
                    var data = job.Object(result, cliName).ProcessData_Obj;
                    // Both datasets and the 4712/A revision get 103. The message has one
                    // "[name:status]" entry per profile, in the report's order.
                    Assert.Equal("103", data.ProcessResultCode);
                    Assert.Equal("[CMVer1_NX:fail][CMVer2_NX:warning]", data.ProcessResultMsg);
                }
            }
        }

        [Fact]
        public void CheckMateLogFileEvalOfAReportWithoutLevelsEndsInItsError()
        {
            using (var server = new JobServerRoot())
            using (var job = new JobFolder())
            {
                // A report holding only its root element, with no levels.
                File.WriteAllText(job.File_DPNE("CheckMate.xml"), "<chk:CheckMateReport xmlns:chk=\"urn:checkmate:report\"/>");
                var controller = job.Run(new[] { "-Action", LotarJob.Action, "-SubAction", "CheckMateLogFileEval",
                    "-CheckMateLogFile", job.File_DPNE("CheckMate.xml"), "-Convert_Report_Settings", LotarJob.TestData("CheckMateConvertReport.csv") }
                    .Concat(LotarJob.ServerSettings(server)).ToArray());

                // The run still exits with 0, and the error stays on the object.
                Assert.Equal(0, controller.ExitCode);
                var data = job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal("103", data.ProcessResultCode);
                Assert.Contains("No CheckMate Levels", data.ProcessResultMsg);
            }
        }

        /// <summary>
        /// The rows CheckMateLogFileEval writes to the results table, one per checker: a passed
        /// check, a failed one with its count and largest deviation, and one that did not run.
        /// </summary>
        [Fact]
        public void CheckMateReportGivesTheRowsOfPassedFailedAndMissingChecks()
        {
            // Built directly from the report and the convert settings. The "tc10" argument shows
            // up in the definition file path checked below.
            var report = new LOTAR_2014_02_01_CheckMate_cls(LotarJob.TestData("CheckMate.xml"), LotarJob.TestData("CheckMateConvertReport.csv"), "tc10");

            Assert.Equal(new[] { "CMVer1_NX:fail", "CMVer2_NX:warning" }, report.CheckMateProfiles.Select(p => p.name + ":" + p.status));
            // Flattens the checkers of all profiles into one dictionary keyed by name;
            // ToDictionary would throw on a name used twice.
            var rows = report.CheckMateProfiles.SelectMany(p => p.checkMateCheckers).ToDictionary(c => c.name);
            Assert.Equal("pass", rows["L-GEO-SOLID"].status);
            Assert.Equal(0, rows["L-GEO-SOLID"].totalSetCount);
            Assert.Equal("fail", rows["L-GEO-GAP"].status);
            Assert.Equal(3, rows["L-GEO-GAP"].totalSetCount);
            // The failed check has 3 sets and a largest deviation of 7, and its table name is the
            // checker name plus "_Max".
            Assert.Equal(7, rows["L-GEO-GAP"].maxErrorValue);
            Assert.Equal("L-GEO-GAP_Max", rows["L-GEO-GAP"].maxError_tableName);
            // The check that did not run has the status "empty".
            Assert.Equal("empty", rows["L-DRALERIA-EM"].status);
            Assert.Equal("/yaprod/plmjobmanager/LT_Settings/tc10/lotar_level1.dfa", report.CheckMateDefFile_DPNE);
        }
    }
}
