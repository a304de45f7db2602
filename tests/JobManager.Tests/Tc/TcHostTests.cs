/*
 * Runs the host program through JobFolder.Run with a tool action and sub-action, then reads the
 * job's JobData2Result_xml and checks each object's result code, message and link, along with the
 * files the stubbed utilities leave in the job folder. Tests that need the site's database create
 * a TcDb on the job and delete item 4712 where a refusal is wanted. They also wrap the run in
 * db.ForStandIns(). The MasterModelGen tests instead give the stub its vault folder through the
 * MXSTUB_VAULT_DP environment variable, which is cleared in finally so later tests in the process
 * do not inherit it.
 */
using System;
using System.IO;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;
using JobManager.Tests.Refile;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// The Teamcenter tools that drive a host program, run through the program's start on the example job folder
    /// with the stand-ins of stubs/ in the host's place.
    /// </summary>
    [Collection("CmdTools")]
    public class TcHostTests
    {
        [Fact]
        public void PlmxmlExportExportsEachObjectTheSiteHoldsAndMovesTheXmlToTheArchive()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                // With 4712 removed from PITEM the site no longer holds it, so the export of
                // @DB/4712/A is expected to be refused while 4711/A succeeds.
                db.Execute("DELETE FROM PITEM WHERE pitem_id = '4712'");
                string archive = job.File_DPNE("archive");
                using (db.ForStandIns())
                {
                    // -CustomMoveToArchive_DP points at archive under the job folder; the
                    // assertions below expect the exported XML there as archive\4711_A.xml, named
                    // item_revision.
                    job.Run("-Action", "TcPLMxml_Export_2016_02", "-SubAction", "EXPORT",
                        "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("TcPlmxmlExport", "plmxml_export.exe"),
                        "-CustomMoveToArchive_DP", archive, "-u", "infodba", "-p", "secret", "-g", "dba");
                }

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                // An item the site does not hold is refused by the utility.
                Assert.Contains("PLMxml_Expo-0004", job.Object(result, "@DB/4712/A").ProcessData_Obj.ProcessResultCode);
                var revision = job.Object(result, "@DB/4711/A").ProcessData_Obj;
                // The result link is the archived path, so the file was moved after the export
                // rather than left where the utility wrote it.
                Assert.Equal(Path.Combine(archive, "4711_A.xml"), revision.ProcessResultLink);
                Assert.DoesNotContain("ERR", revision.ProcessResultMsg);
                string xml = File.ReadAllText(Path.Combine(archive, "4711_A.xml"));
                Assert.Contains("productId=\"4711\"", xml);
                Assert.Contains("revision=\"A\"", xml);
                Assert.Contains("transferContext=\"ConfiguredDataExportDefault\"", xml);
            }
        }

        [Fact]
        public void AFailedPlmxmlExportGivesTheExitCodeAndTheMissingXmlAsErrors()
        {
            using (var job = new JobFolder())
            {
                // With no TcDb, no ForStandIns and no -u or -p, the stub logs Login failed; the
                // object gets both 0004 and 0005, matching the exit code and the missing XML of
                // the test name.
                job.Run("-Action", "TcPLMxml_Export_2016_02", "-SubAction", "EXPORT",
                    "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("TcPlmxmlExport", "plmxml_export.exe"),
                    "-CustomMoveToArchive_DP", job.File_DPNE("archive"), "-g", "dba");

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var revision = job.Object(result, "@DB/4711/A").ProcessData_Obj;
                Assert.Contains("PLMxml_Expo-0004", revision.ProcessResultCode);
                Assert.Contains("PLMxml_Expo-0005", revision.ProcessResultCode);
                // Each object gets a working folder named item_revision_ plus a suffix; [0] takes
                // the first match and throws if there is none, which fails the test.
                string objectDir = Directory.GetDirectories(job.Root_DP, "4711_A_*")[0];
                Assert.Contains("Login failed", File.ReadAllText(Path.Combine(objectDir, "01_ExpoXML_Log.txt")));
                Assert.False(File.Exists(job.File_DPNE(Path.Combine("archive", "4711_A.xml"))));
            }
        }

        [Fact]
        public void SetStatusSetsTheStatusOfEachRevisionTheSiteHoldsAndTakesTheUtilitysExitCode()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                db.Execute("DELETE FROM PITEM WHERE pitem_id = '4712'");
                using (db.ForStandIns())
                {
                    job.Run("-Action", "TCTools_2019_07", "-SubAction", "SetStatus",
                        "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("TcSetStatus", "tc_set_status.exe"),
                        "-ShellExecArguments", " -status=\"Frozen\"", "-u", "infodba", "-p", "secret", "-g", "dba");
                }

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var revision = job.Object(result, "@DB/4711/A");
                // ResCode 0 in the default group's KEY1 section is the utility's exit code for the
                // revision that was set.
                Assert.Equal("0", revision.ProcessData_Obj.ResGroups.Default.ResSecGet("KEY1").ResCode);
                // Set once for the revision and once for its dataset, which names the same item revision.
                Assert.Equal("2", db.Scalar("SELECT COUNT(*) FROM PRELEASE_STATUS_LIST l JOIN PRELEASESTATUS s ON s.puid = l.pvalu_0 WHERE l.puid = 'ir4711A' AND s.pname = $p", "Frozen"));
                string objectDir = Directory.GetDirectories(job.Root_DP, "4711_A_*")[0];
                // The stub's log line holds item/revision, status, user and group, so the -u and
                // -g values reached the utility.
                Assert.Contains("4711/A;Frozen;infodba;dba", File.ReadAllText(Path.Combine(objectDir, "set_status.log")));
                // A revision the site does not hold is refused.
                Assert.Equal("ERR:1", job.Object(result, "@DB/4712/A").ProcessData_Obj.ResGroups.Default.ResSecGet("KEY1").ResMsg);
                // The item itself has no revision: the utility refuses it with exit code 1.
                var item = job.Object(result, "@DB/4711").ProcessData_Obj.ResGroups.Default.ResSecGet("KEY1");
                // Exit code 1 shows up as ResCode 0001, four digits wide, and as ResMsg ERR:1.
                Assert.Equal("0001", item.ResCode);
                Assert.Equal("ERR:1", item.ResMsg);
            }
        }

        [Fact]
        public void SetStatusPassesTheObjectsItemAndRevisionAndNoPlaceholderText()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                using (db.ForStandIns())
                {
                    // The run is -Verbose, and the test then reads the zzJCTMsg…_SetStatus.txt
                    // message file for the command line that was built.
                    job.Run("-Action", "TCTools_2019_07", "-SubAction", "SetStatus", "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("TcSetStatus", "tc_set_status.exe"),
                        "-u", "infodba", "-p", "secret", "-g", "dba", "-Verbose");
                }

                string log = File.ReadAllText(Directory.GetFiles(job.Root_DP, "zzJCTMsg*_TCTools_2019_07_SetStatus.txt")[0]);
                // The logged command line must hold the object's item and revision filled in, and
                // the next check makes sure no {ObjectData token is left unreplaced.
                Assert.Contains("-item=\"4711\" -rev=\"A\" -transfermode=\"4711\" -rev=\"A\"", log);
                Assert.DoesNotContain("{ObjectData", log);
            }
        }

        [Fact]
        public void MasterModelGenRunsMqlPerObjectAndTakesTheResultLogLine()
        {
            using (var job = new JobFolder())
            {
                // Matrix's vault holds the part 4712-A only.
                string vault = job.File_DPNE("vault");
                Directory.CreateDirectory(vault);
                // Only 4712-A.prt is put in the vault, so 4712/A's master succeeds and 4711/A's is
                // reported as not found.
                File.WriteAllText(Path.Combine(vault, "4712-A.prt"), "part 4712-A");
                // The stub finds the vault through this variable; the environment is process-wide,
                // so it is reset in finally even when the run throws.
                Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", vault);
                try
                {
                    job.Run("-Action", "MasterModelGen_2014_03", "-SubAction", "PROCESS_and_EVALUATE",
                        "-mql_exe_DPNE", RefileJob.Stub_DPNE("MatrixMql", "mql.exe"), "-MatrixSiteId", "MATRIX-R.test",
                        "-JobTemp_DP", job.File_DPNE("temp"));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", null);
                }

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var master = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                Assert.Equal("0", master.ProcessResultCode);
                Assert.StartsWith("Master model generated:", master.ProcessResultMsg);
                // The generated master is written under -JobTemp_DP in a folder named after the
                // part, as <part>_master.prt, and holds the vault file's content.
                Assert.Contains("part 4712-A", File.ReadAllText(job.File_DPNE(Path.Combine("temp", "4712-A", "4712-A_master.prt"))));
                var unknown = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                // The part that is missing from the vault gives result code 1 and a not found
                // message taken from the result log line.
                Assert.Equal("1", unknown.ProcessResultCode);
                Assert.Contains("not found", unknown.ProcessResultMsg);
            }
        }

        [Fact]
        public void MasterModelGenPassesAWorkFolderWithASpaceAsOneArgument()
        {
            using (var job = new JobFolder())
            {
                string vault = job.File_DPNE("vault");
                Directory.CreateDirectory(vault);
                File.WriteAllText(Path.Combine(vault, "4712-A.prt"), "part 4712-A");
                Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", vault);
                try
                {
                    job.Run("-Action", "MasterModelGen_2014_03", "-SubAction", "PROCESS_and_EVALUATE",
                        "-mql_exe_DPNE", RefileJob.Stub_DPNE("MatrixMql", "mql.exe"), "-MatrixSiteId", "MATRIX-R.test",
                        "-JobTemp_DP", job.File_DPNE("job temp"));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", null);
                }

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("0", job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultCode);
                string workDir = job.File_DPNE(Path.Combine("job temp", "4712-A"));
                Assert.Contains("part 4712-A", File.ReadAllText(Path.Combine(workDir, "4712-A_master.prt")));
                // The stub's standard output is logged to 01-MQLRun_stdOut_log.txt in the per-part
                // work folder.
                Assert.Contains("OK", File.ReadAllText(Path.Combine(workDir, "01-MQLRun_stdOut_log.txt")));
            }
        }

        [Fact]
        public void MasterModelGenWithoutAResultLineReportsNoProcessResults()
        {
            using (var job = new JobFolder())
            {
                // Neither -MatrixSiteId nor MXSTUB_VAULT_DP is given, so the stub writes no result
                // line; the object gets JM-999001, and the reason lands in the stderr log.
                job.Run("-Action", "MasterModelGen_2014_03", "-SubAction", "PROCESS_and_EVALUATE",
                    "-mql_exe_DPNE", RefileJob.Stub_DPNE("MatrixMql", "mql.exe"), "-JobTemp_DP", job.File_DPNE("temp"));

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var master = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                Assert.Equal("JM-999001", master.ProcessResultCode);
                Assert.Contains("no bootstrap/site", File.ReadAllText(job.File_DPNE(Path.Combine("temp", "4712-A", "02-MQLRun_stdErr_log.txt"))));
            }
        }
    }
}
