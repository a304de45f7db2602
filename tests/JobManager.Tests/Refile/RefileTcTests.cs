using System;
using System.IO;
using Xunit;

namespace JobManager.Tests.Refile
{
    [Collection("CmdTools")]
    public class RefileTcTests
    {
        /// <summary>
        /// Items 4711 (with a drawing dataset beside its master) and 4712 stand in the Teamcenter stand-in's
        /// database; 4713 does not.
        /// </summary>
        static RefileJob JobWithThreeParts(out string db)
        {
            var job = new RefileJob();
            foreach (var item in new[] { "4711", "4712", "4713" })
            {
                job.AddTcObject(item, "A", "DS", "UGMASTER", item + "-A");
            }
            db = job.File_DPNE("TcDb");
            Directory.CreateDirectory(db);
            File.WriteAllText(Path.Combine(db, "4711_A.prt"), "assembly 4711/A");
            File.WriteAllText(Path.Combine(db, "4711_A#dwg1.prt"), "drawing of 4711/A");
            File.WriteAllText(Path.Combine(db, "4712_A.prt"), "part 4712/A");
            return job;
        }

        [Fact]
        public void ExtractRefilePartAndEvaluateGradeEachDatasetFromTheRefileLogAndTheNxSyslog()
        {
            string db;
            using (var job = JobWithThreeParts(out db))
            {
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                Environment.SetEnvironmentVariable("RfPara", "-non_masters=yes");
                try
                {
                    var extract = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EXTRACT",
                        "-JobTemp1_SO_DP", "#JobRoot_DP#/JobTemp1_SO", "-JobTemp2_RO_DP", "#JobRoot_DP#/JobTemp2_RO");
                    Assert.Equal(0, extract.ExitCode);
                    string list = job.File_DPNE("JobTemp1_SO", "_Rf01_RefileIrList.txt");
                    Assert.Equal(new[] { "@DB/4711/A", "@DB/4712/A", "@DB/4713/A" }, File.ReadAllLines(list));

                    var refile = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "REFILE_PART", "-RfInputList_DPNE", list,
                        "-JobTemp_DP", "#JobRoot_DP#/JobTemp", "-RfProg_DPNE", RefileJob.Stub_DPNE("NxRefilePart", "refile_part.exe"),
                        "-RfPara", "%RfPara%", "-u", "infodba", "-g", "dba");
                    Assert.Equal(0, refile.ExitCode);
                    var refiled = job.Result("@DB/4711/A/master/4711-A").ProcessData_Obj;
                    Assert.Equal("0", refiled.ProcessResultCode);
                    Assert.Contains("[Rf:OK]", refiled.ProcessResultMsg);
                    Assert.Contains("[Rf.NX.Syslog:LoadUp:OK,LoadDisp:OK,Save:OK,SecEnd:OK]", refiled.ProcessResultMsg);
                    Assert.Contains("refiled", File.ReadAllText(Path.Combine(db, "4711_A.prt")));
                    Assert.Equal("Rf-DS", job.Result("@DB/4713/A/master/4713-A").ProcessData_Obj.ProcessResultCode);

                    var evaluate = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EVALUATE", "-PMonLog_DPNE", "#JobRoot_DP#/zzJFProcessMonitor_log.xml");
                    Assert.Equal(0, evaluate.ExitCode);
                    Assert.Equal("0", job.Result("@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultCode);
                    var failed = job.Result("@DB/4713/A/master/4713-A").ProcessData_Obj;
                    Assert.Equal("641009", failed.ProcessResultCode);
                    Assert.Contains("Part not found in the database", failed.ProcessResultMsg);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                    Environment.SetEnvironmentVariable("RfPara", null);
                }
            }
        }
    }
}
