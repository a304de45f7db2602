using System;
using System.IO;
using System.Linq;
using JobManager.Tests.Refile;
using Xunit;

namespace JobManager.Tests.NxData
{
    [Collection("CmdTools")]
    public class NxDataProcessingTests
    {
        const string Action = "NxDataProcessing_2013_09";

        static string Master(string item) => string.Format("@DB/{0}/A/master/{0}-A", item);

        static void Write(string file_DPNE, params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file_DPNE));
            File.WriteAllLines(file_DPNE, lines);
        }

        [Fact]
        public void JTInputListGenWritesTheSingleAssemblyAndOtherPartsLists()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A").ObjectUgMaster_Type = "SP";
                job.AddTcObject("4712", "A", "DS", "UGMASTER", "4712-A").ObjectUgMaster_Type = "AP";
                job.AddTcObject("4713", "A", "DS", "UGPART", "4713-dwg").ObjectUgMaster_Type = "SP";

                var run = job.Run("-Action", Action, "-SubAction", "JTInputListGen",
                    "-ObjectList_SP_DPNE", "#JobRoot_DP#/JT/list_sp.txt", "-ObjectList_AP_DPNE", "#JobRoot_DP#/JT/list_ap.txt",
                    "-ObjectList_NP_DPNE", "#JobRoot_DP#/JT/list_np.txt");

                Assert.Equal(0, run.ExitCode);
                Assert.Equal(new[] { "@DB/4711/A" }, File.ReadAllLines(job.File_DPNE("JT", "list_sp.txt")));
                Assert.Equal(new[] { "@DB/4712/A" }, File.ReadAllLines(job.File_DPNE("JT", "list_ap.txt")));
                Assert.Equal(new[] { "4713;A;@DB/4713/A/UGPART/4713-dwg;SP;UGPART;4713-dwg" }, File.ReadAllLines(job.File_DPNE("JT", "list_np.txt")));
            }
        }

        /// <summary>
        /// The JT log's verdict after its "////" line, then the JT file: found and moved to the archive, or missing.
        /// </summary>
        [Fact]
        public void JTEvaluateResultGradesEachMasterByItsJtLogAndJtFile()
        {
            using (var job = new RefileJob())
            {
                foreach (var item in new[] { "4711", "4712", "4713", "4714", "4715" })
                {
                    job.AddTcObject(item, "A", "DS", "UGMASTER", item + "-A");
                }
                string logs = job.File_DPNE("JT", "Logs"), jts = job.File_DPNE("JT", "Files");
                const string table = "//////////////////////////////////////////";
                Write(Path.Combine(logs, "4711_x_A.log"), "NX JT translator", table, "Successfully generated jt data for @DB/4711/A");
                Write(Path.Combine(jts, "4711_A.jt"), "jt of 4711/A");
                Write(Path.Combine(logs, "4712_x_A.log"), table, "Did not need to generate jt data for @DB/4712/A");
                Write(Path.Combine(logs, "4713_x_A.log"), table, "Failed to load part: @DB/4713/A [4713_A.prt]");
                Write(Path.Combine(logs, "4714_x_A.log"), table, "Successfully generated jt data for @DB/4714/A");

                var run = job.Run("-Action", Action, "-SubAction", "JTEvaluateResult", "-JT_DP", jts, "-LogFilesDir", logs,
                    "-JobMgrDataOrg_Root_DP", "#JobRoot_DP#/Archive");

                Assert.Equal(0, run.ExitCode);
                var ok = job.Result(Master("4711")).ProcessData_Obj;
                Assert.Equal("0", ok.ProcessResultCode);
                Assert.Equal(job.File_DPNE("Archive", "4711.A.jt"), ok.ProcessResultLink);
                Assert.True(File.Exists(ok.ProcessResultLink));
                Assert.False(File.Exists(Path.Combine(jts, "4711_A.jt")));
                var noGeometry = job.Result(Master("4712")).ProcessData_Obj;
                Assert.Equal("0", noGeometry.ProcessResultCode);
                Assert.True(noGeometry.ProcessResultHasWarning);
                var failed = job.Result(Master("4713")).ProcessData_Obj;
                Assert.Equal("5", failed.ProcessResultCode);
                Assert.Contains("Failed to load part", failed.ProcessResultMsg);
                var noJtFile = job.Result(Master("4714")).ProcessData_Obj;
                Assert.Equal("5", noJtFile.ProcessResultCode);
                Assert.Contains("[JT:No jt file found]", noJtFile.ProcessResultMsg);
                var noLog = job.Result(Master("4715")).ProcessData_Obj;
                Assert.Contains("[JTLog:No JT log file found]", noLog.ProcessResultMsg);
            }
        }

        /// <summary>
        /// The STEP translator's log: every solid written is OK, a solid written as sheet with an error line is a warning,
        /// a part with no solid (no STEP file) and a part not in the database are errors.
        /// </summary>
        [Fact]
        public void StepExportRunsTheTranslatorPerPartAndGradesItsLog()
        {
            using (var job = new RefileJob())
            {
                foreach (var item in new[] { "4711", "4712", "4713", "4714" })
                {
                    job.AddTcObject(item, "A", "DS", "UGMASTER", item + "-A");
                }
                string db = job.File_DPNE("TcDb");
                Write(Path.Combine(db, "4711_A.prt"), "solid housing", "solid cover");
                Write(Path.Combine(db, "4712_A.prt"), "solid housing", "solid rib bad");
                Write(Path.Combine(db, "4713_A.prt"), "sketch outline");
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    var run = job.Run("-Action", Action, "-SubAction", "StepExport", "-JobTemp_DP", "#JobRoot_DP#/JobTemp",
                        "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("NxTranslators", "NxTranslators.exe"),
                        "-CustomMoveToArchive_DP", "#JobRoot_DP#/Step");

                    Assert.Equal(0, run.ExitCode);
                    var ok = job.Result(Master("4711")).ProcessData_Obj;
                    Assert.Equal("0", ok.ProcessResultCode);
                    Assert.Equal("[STEP:OK][MtA:OK]", ok.ProcessResultMsg);
                    Assert.Contains("MANIFOLD_SOLID_BREP('cover'", File.ReadAllText(job.File_DPNE("Step", "4711_A.stp")));
                    var sheet = job.Result(Master("4712")).ProcessData_Obj;
                    Assert.Equal("0", sheet.ProcessResultCode);
                    Assert.True(sheet.ProcessResultHasWarning);
                    Assert.Equal("STE-0005", job.Result(Master("4713")).ProcessData_Obj.ProcessResultCode);
                    Assert.False(File.Exists(job.File_DPNE("Step", "4713_A.stp")));
                    Assert.Equal("STE-0004", job.Result(Master("4714")).ProcessData_Obj.ProcessResultCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        [Fact]
        public void ParaSolidExportWritesTheBodiesAndMovesTheFileToTheArchive()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A").ObjectUgMaster_Type = "SP";
                job.AddTcObject("4712", "A", "DS", "UGMASTER", "4712-A").ObjectUgMaster_Type = "SP";
                string db = job.File_DPNE("TcDb");
                Write(Path.Combine(db, "4711_A.prt"), "solid housing", "solid cover");
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    var run = job.Run("-Action", Action, "-SubAction", "ParaSolidExport", "-JobTemp_DP", "#JobRoot_DP#/JobTemp",
                        "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("NxTranslators", "NxTranslators.exe"),
                        "-JobMgrDataOrg_Root_DP", "#JobRoot_DP#/Archive");

                    Assert.Equal(0, run.ExitCode);
                    var ok = job.Result(Master("4711")).ProcessData_Obj;
                    Assert.Equal("[PSE:OK][MtA:OK]", ok.ProcessResultMsg);
                    Assert.EndsWith("4711_A.x_t", ok.ProcessResultLink);
                    Assert.Contains("BODY cover", File.ReadAllLines(ok.ProcessResultLink));
                    Assert.Equal("PSE-0004", job.Result(Master("4712")).ProcessData_Obj.ProcessResultCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }
    }
}
