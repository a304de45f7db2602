/*
 * Drives the PartUtility_2018_04 action through RefileJob in its EXTRACT, PROCESSDATASETS and
 * EVALUATE sub-actions, in that order, on one job. Each step reads what the step before it wrote,
 * namely the list file and the job's result data. A second test checks that several sub-actions
 * joined by semicolons end the controller with exit code 1 and result code -100.
 */
using System;
using System.IO;
using Xunit;

namespace JobManager.Tests.Refile
{
    [Collection("CmdTools")]
    public class PartUtilityTests
    {
        [Fact]
        public void ExtractProcessDataSetsAndEvaluateGradeEachDatasetFromThePartUtilityLogAndTheNxSyslog()
        {
            using (var job = new RefileJob())
            {
                // Each item gets revision A and a UGMASTER dataset named item-A, so its CliName
                // becomes @DB/<item>/A/master/<item>-A, the key Result looks up later.
                foreach (var item in new[] { "4711", "4712", "4713" })
                {
                    job.AddTcObject(item, "A", "DS", "UGMASTER", item + "-A");
                }
                // the part utility stand-in's Teamcenter database holds 4711/A and 4712/A, not 4713/A
                string db = job.File_DPNE("TcDb");
                Directory.CreateDirectory(db);
                File.WriteAllText(Path.Combine(db, "4711_A.prt"), "part 4711/A");
                File.WriteAllText(Path.Combine(db, "4712_A.prt"), "part 4712/A");
                // This process-wide variable is read by the program under stubs/NxPartUtility. It
                // is cleared in finally so later tests in the collection do not see this folder.
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    var extract = job.Run("-Action", "PartUtility_2018_04", "-SubAction", "EXTRACT",
                        "-JobTemp1_SO_DP", "#JobRoot_DP#/JobTempSO", "-JobTemp2_RO_DP", "#JobRoot_DP#/JobTempRO");
                    Assert.Equal(0, extract.ExitCode);
                    string list = job.File_DPNE("JobTempSO", "_PU01_NxPartUtilList.txt");
                    // The list holds all three items, 4713/A too, although no file for it was
                    // written to the database folder.
                    Assert.Equal(new[] { "@DB/4711/A", "@DB/4712/A", "@DB/4713/A" }, File.ReadAllLines(list));

                    var process = job.Run("-Action", "PartUtility_2018_04", "-SubAction", "PROCESSDATASETS", "-RfInputList_DPNE", list,
                        "-JobTemp_DP", "#JobRoot_DP#/JobTemp", "-RfProg_DPNE", RefileJob.Stub_DPNE("NxPartUtility", "part_utility.exe"),
                        "-u", "infodba", "-g", "dba");
                    Assert.Equal(0, process.ExitCode);
                    var processed = job.Result("@DB/4711/A/master/4711-A").ProcessData_Obj;
                    Assert.Equal("0", processed.ProcessResultCode);
                    Assert.Contains("[PU:OK]", processed.ProcessResultMsg);
                    Assert.Contains("Save:OK", processed.ProcessResultMsg);
                    // 4713/A ends PROCESSDATASETS with Rf-DS, and the EVALUATE run below replaces
                    // that code with 641009.
                    Assert.Equal("Rf-DS", job.Result("@DB/4713/A/master/4713-A").ProcessData_Obj.ProcessResultCode);

                    var evaluate = job.Run("-Action", "PartUtility_2018_04", "-SubAction", "EVALUATE", "-PULogFile_NE", "Rf20_RefileJob.log",
                        "-PMonLog_DPNE", "#JobRoot_DP#/zzJFProcessMonitor_log.xml");
                    Assert.Equal(0, evaluate.ExitCode);
                    Assert.Equal("0", job.Result("@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultCode);
                    var failed = job.Result("@DB/4713/A/master/4713-A").ProcessData_Obj;
                    Assert.Equal("641009", failed.ProcessResultCode);
                    Assert.Contains("Part not found in the database", failed.ProcessResultMsg);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        [Fact]
        public void ACombinedSubActionEndsWithCodeMinus100()
        {
            using (var job = new RefileJob())
            {
                // No objects are added, but Run still writes JobData1ToProcess.xml, with an empty
                // object set.
                var controller = job.Run("-Action", "PartUtility_2018_04", "-SubAction", "EXTRACT;EVALUATE;PROCESSDATASETS");

                Assert.Equal(1, controller.ExitCode);
                Assert.Equal(-100, controller.Result.ResultCode);
            }
        }
    }
}
