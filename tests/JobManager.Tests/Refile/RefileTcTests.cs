/*
 * Drives the RefileTc_2012_01 command tool through its sub-actions, in the order EXTRACT,
 * REFILE_PART, then EVALUATE. Each step reads files that the step before it wrote below the job
 * root, such as the _Rf01_RefileIrList.txt list. The refile program finds its part files through
 * the NXSTUB_TC_DB_DP environment variable, which each test sets before running and clears in
 * finally, because the process environment outlives a test. One test runs TcExtractData_2013_10
 * pre and post extracts around the refile so that the evaluation can compare BOMs. The last two
 * tests drive the volume mapper, which splits the object list by volume into per-volume folders
 * and command files.
 */
using System;
using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.Tc;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Refile
{
    /// <summary>
    /// Tests in one xUnit collection run one after another rather than in parallel, which these
    /// tests need because they change process-wide environment variables.
    /// </summary>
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
            // Each item gets revision A with a UGMASTER dataset named item-A, and the tests later
            // look these up as @DB/<item>/A/master/<item>-A.
            foreach (var item in new[] { "4711", "4712", "4713" })
            {
                job.AddTcObject(item, "A", "DS", "UGMASTER", item + "-A");
            }
            db = job.File_DPNE("TcDb");
            Directory.CreateDirectory(db);
            // Part files are named <item>_<rev>.prt. No file is written for 4713, which is why its
            // refile ends with Rf-DS and its evaluation with 641009.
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
                // REFILE_PART is given %RfPara%, which refers to the RfPara variable set here.
                // NXSTUB_TC_DB_DP points the refile program at the folder holding the part files.
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                Environment.SetEnvironmentVariable("RfPara", "-non_masters=yes");
                try
                {
                    // EXTRACT writes one line per item revision, in item order, into
                    // _Rf01_RefileIrList.txt below JobTemp1_SO. #JobRoot_DP# in the paths refers
                    // to the job's root folder.
                    var extract = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EXTRACT",
                        "-JobTemp1_SO_DP", "#JobRoot_DP#/JobTemp1_SO", "-JobTemp2_RO_DP", "#JobRoot_DP#/JobTemp2_RO");
                    Assert.Equal(0, extract.ExitCode);
                    string list = job.File_DPNE("JobTemp1_SO", "_Rf01_RefileIrList.txt");
                    Assert.Equal(new[] { "@DB/4711/A", "@DB/4712/A", "@DB/4713/A" }, File.ReadAllLines(list));

                    // REFILE_PART feeds that list to the refile program and records a result per
                    // dataset. The tags in ProcessResultMsg come from the refile log and the NX
                    // syslog.
                    var refile = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "REFILE_PART", "-RfInputList_DPNE", list,
                        "-JobTemp_DP", "#JobRoot_DP#/JobTemp", "-RfProg_DPNE", RefileJob.Stub_DPNE("NxRefilePart", "refile_part.exe"),
                        "-RfPara", "%RfPara%", "-u", "infodba", "-g", "dba");
                    Assert.Equal(0, refile.ExitCode);
                    var refiled = job.Result("@DB/4711/A/master/4711-A").ProcessData_Obj;
                    Assert.Equal("0", refiled.ProcessResultCode);
                    Assert.Contains("[Rf:OK]", refiled.ProcessResultMsg);
                    Assert.Contains("[Rf.NX.Syslog:LoadUp:OK,LoadDisp:OK,Save:OK,SecEnd:OK]", refiled.ProcessResultMsg);
                    // The refile program writes 'refiled' into the part file, so this shows that
                    // it found 4711_A.prt under NXSTUB_TC_DB_DP.
                    Assert.Contains("refiled", File.ReadAllText(Path.Combine(db, "4711_A.prt")));
                    // 4713 has no part file, so REFILE_PART marks it Rf-DS already. EVALUATE later
                    // replaces that code with 641009 and the not-found text.
                    Assert.Equal("Rf-DS", job.Result("@DB/4713/A/master/4713-A").ProcessData_Obj.ProcessResultCode);

                    // EVALUATE takes the process monitor log path and sets the final result codes.
                    // 4712, which had no assertions of its own above, must end with code 0.
                    var evaluate = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EVALUATE", "-PMonLog_DPNE", "#JobRoot_DP#/zzJFProcessMonitor_log.xml");
                    Assert.Equal(0, evaluate.ExitCode);
                    Assert.Equal("0", job.Result("@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultCode);
                    var failed = job.Result("@DB/4713/A/master/4713-A").ProcessData_Obj;
                    Assert.Equal("641009", failed.ProcessResultCode);
                    Assert.Contains("Part not found in the database", failed.ProcessResultMsg);
                }
                finally
                {
                    // Clearing the variables in finally keeps later tests from seeing this test's
                    // part folder and parameters, even when an assertion fails.
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                    Environment.SetEnvironmentVariable("RfPara", null);
                }
            }
        }
        /// <summary>
        /// The example job (4711/A an assembly with one BOM line to 4712/A) with its site database: TcExtractData extracts
        /// the BOMs before and after the refile; a BOM line whose quantity changed in between is reported by the
        /// evaluation's BOM comparison (-TCDataCheck ON -BOMCompair ON).
        /// </summary>
        [Fact]
        public void EvaluateWithTheBomComparisonReportsABomLineChangedSinceThePreRefileExtract()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                // This inserts one BOM view revision of 4711/A with a single occurrence to 4712/A
                // at quantity 2, which becomes the pre value of the comparison.
                db.Execute("INSERT INTO PPSBOMVIEWREVISION VALUES ('bvr4711A', 'bv4711', 1, '2014-03-12 10:00:00');" +
                    "INSERT INTO PSTRUCTURE_REVISIONS VALUES ('ir4711A', 'bvr4711A');" +
                    "INSERT INTO PPSOCCURRENCE VALUES ('occ1', 'bvr4711A', 'ir4712A', '10', 2, NULL);");
                string tcData = job.File_DPNE("TcData");
                Directory.CreateDirectory(tcData);
                string parts = job.File_DPNE("TcParts");
                Directory.CreateDirectory(parts);
                File.WriteAllText(Path.Combine(parts, "4711_A.prt"), "assembly 4711/A");
                File.WriteAllText(Path.Combine(parts, "4712_A.prt"), "part 4712/A");
                // The same arguments run the extract twice. The trailing "pre" or "post" word,
                // appended at each call, picks which side of the comparison is written into
                // tcData.
                string[] extract = { "-Action", "TcExtractData_2013_10", "-SubAction", "TCDataExtract", "-NamedRefDataExtract", "OFF",
                    "-TcSQL_DP", TcDb.Sql_DP, "-TcData_eXtract_DP", tcData, "-extract_PrePost" };
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", parts);
                try
                {
                    // The pre extract must run before the refile and the post extract after the
                    // UPDATE, so that the comparison sees 2 before and 3 after.
                    Assert.Equal(0, TcDb.RunProgram(job, extract.Concat(new[] { "pre" }).ToArray()));
                    // The exit codes of EXTRACT and REFILE_PART are not checked here. The
                    // evaluation assertions below cover their results.
                    job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EXTRACT", "-JobTemp1_SO_DP", "#JobRoot_DP#/JobTemp1_SO",
                        "-JobTemp2_RO_DP", "#JobRoot_DP#/JobTemp2_RO");
                    job.Run("-Action", "RefileTc_2012_01", "-SubAction", "REFILE_PART", "-RfInputList_DPNE", job.File_DPNE("JobTemp1_SO/_Rf01_RefileIrList.txt"),
                        "-JobTemp_DP", "#JobRoot_DP#/JobTemp", "-RfProg_DPNE", RefileJob.Stub_DPNE("NxRefilePart", "refile_part.exe"), "-u", "infodba", "-g", "dba");
                    // Changing pqty_value from 2 to 3 between the two extracts is the only
                    // difference. The comparison reports it on the assembly as BOM-125 with
                    // BL-qty_val.
                    db.Execute("UPDATE PPSOCCURRENCE SET pqty_value = 3 WHERE puid = 'occ1'");
                    Assert.Equal(0, TcDb.RunProgram(job, extract.Concat(new[] { "post" }).ToArray()));

                    var evaluate = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EVALUATE", "-PMonLog_DPNE", "#JobRoot_DP#/zzJFProcessMonitor_log.xml",
                        "-TCDataCheck", "ON", "-BOMCompair", "ON", "-TcData_eXtract_DP", tcData);

                    Assert.Equal(0, evaluate.ExitCode);
                    var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                    var assembly = Dataset(result, "@DB/4711/A/master/4711-A");
                    Assert.Equal("BOM-125", assembly.ProcessResultCode);
                    Assert.Contains("[Rf:OK]", assembly.ProcessResultMsg);
                    Assert.Contains("[Tc.BOM.Comp:ERR:125]", assembly.ProcessResultMsg);
                    Assert.Contains("BL-qty_val", assembly.ProcessResultExtendedData);
                    // The comparison also writes <item>_<rev>_#BOM_3result.txt into the extract
                    // folder, holding the pre and post values of each changed line.
                    Assert.Contains("ERR BOM-125 pre:'2' <> post:'3'", File.ReadAllText(Path.Combine(tcData, "4711_A_#BOM_3result.txt")));
                    // 4712/A has no BOM view revision of its own, so its comparison passes and its
                    // code stays 0.
                    var part = Dataset(result, "@DB/4712/A/master/4712-A");
                    Assert.Equal("0", part.ProcessResultCode);
                    Assert.Contains("[Tc.BOM.Comp:OK]", part.ProcessResultMsg);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        /// <summary>
        /// The example job holds items beside their revisions and datasets: the list names each revision once, each
        /// master is refiled once, and the refile's JobTemp goes below the job root.
        /// </summary>
        [Fact]
        public void ExtractListsTheRevisionsOfAJobWithItemsAndRefilePartRefilesEachMasterOnce()
        {
            using (var job = new JobFolder())
            {
                string parts = job.File_DPNE("TcParts");
                Directory.CreateDirectory(parts);
                File.WriteAllText(Path.Combine(parts, "4711_A.prt"), "assembly 4711/A");
                // Paths starting with #JobRoot_DP# would create a folder of that literal name in
                // the working directory if the placeholder were left unreplaced. Any such folder
                // left from an earlier run is deleted first, and its absence is asserted at the
                // end.
                string placeholderDir = Path.Combine(Environment.CurrentDirectory, "#JobRoot_DP#");
                if (Directory.Exists(placeholderDir)) Directory.Delete(placeholderDir, true);
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", parts);
                try
                {
                    job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EXTRACT", "-JobTemp1_SO_DP", "#JobRoot_DP#/JobTemp1_SO",
                        "-JobTemp2_RO_DP", "#JobRoot_DP#/JobTemp2_RO");
                    string list = job.File_DPNE("JobTemp1_SO/_Rf01_RefileIrList.txt");
                    // This job holds items beside their revisions and datasets, yet each revision
                    // appears once, and only revisions are listed.
                    Assert.Equal(new[] { "@DB/4711/A", "@DB/4712/A" }, File.ReadAllLines(list));

                    job.Run("-Action", "RefileTc_2012_01", "-SubAction", "REFILE_PART", "-RfInputList_DPNE", list,
                        "-JobTemp_DP", "#JobRoot_DP#/JobTemp", "-RfProg_DPNE", RefileJob.Stub_DPNE("NxRefilePart", "refile_part.exe"), "-u", "infodba", "-g", "dba");

                    // Exactly one line starting with 'refiled' means the master was refiled once,
                    // not once for each object that refers to it.
                    Assert.Single(File.ReadAllLines(Path.Combine(parts, "4711_A.prt")).Where(l => l.StartsWith("refiled")));
                    Assert.True(Directory.Exists(job.File_DPNE("JobTemp")));
                    Assert.False(Directory.Exists(placeholderDir));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        /// <summary>The job's dataset object (the evaluation adds the refile log's objects of the same name beside it).</summary>
        static ObjectProcessData_cls Dataset(JobDataObjectsPackage_cls result, string cliName)
        {
            // Single throws when no DS object carries the name, or when more than one does, so a
            // duplicated dataset fails the test.
            return result.ObjectDataSet_Obj.Values.Single(o => o.ObjectCliName == cliName && o.ObjectClass == "DS").ProcessData_Obj;
        }

        [Fact]
        public void TheVolumeMapperWritesARefileListAndRunCmdPerVolume()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "IR", "ItemRevision");
                // The CLI name is the fourth field and the volume the last, with the fields
                // between left empty. A header line is written above the data rows.
                string row = "tc10;IR;ItemRevision;{0};;;;;;;;;;;;;;;;;;{1}";
                File.WriteAllLines(job.File_DPNE("Job_ObjectsListAllDetails.txt"), new[]
                {
                    "Site;Class;Type;CliName;...;Volume",
                    string.Format(row, "@DB/4711/A", "vol_old1"),
                    string.Format(row, "@DB/4712/A", "vol_old1"),
                    string.Format(row, "@DB/4713/A", "vol_keep")
                });
                // The single mapping row moves vol_old1 to vol_new1 under user rfuser. vol_keep
                // has no row, so its objects stay on their volume with the job's -u user.
                File.WriteAllLines(job.File_DPNE("Refile_VolumeMapper.csv"), new[] { "VolFrom;VolTo;TcUser;TcPw", "vol_old1;vol_new1;rfuser;*..*" });

                // -Refile_VolumeMapperUse makes EXTRACT group objects by volume. The mapped volume
                // gets a JopTemp_RfVol_<volume> folder holding RfInput_ObjectsList.txt and
                // RfRun.cmd, and RfStart.cmd records each volume's settings.
                var controller = job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EXTRACT", "-Refile_VolumeMapperUse",
                    "-RfStartCmd_DPNE", "#JobRoot_DP#/RfStart.cmd", "-RfExe_DPNE", "ugmanager_refile_program.exe", "-u", "infodba", "-p", "secret",
                    "-JobTemp1_SO_DP", "#JobRoot_DP#/JobTemp1_SO", "-JobTemp2_RO_DP", "#JobRoot_DP#/JobTemp2_RO");

                Assert.Equal(0, controller.ExitCode);
                Assert.Equal(new[] { "@DB/4711/A", "@DB/4712/A" }, File.ReadAllLines(job.File_DPNE("JopTemp_RfVol_vol_old1", "RfInput_ObjectsList.txt")));
                string run = File.ReadAllText(job.File_DPNE("JopTemp_RfVol_vol_old1", "RfRun.cmd"));
                // a mapped volume is refiled by the mapping's user (password "*..*" = the user) into the new volume
                Assert.Contains("Call ugmanager_refile_program.exe -keep_volume=no", run);
                Assert.Contains(" -u=rfuser -p=rfuser -i=", run);
                string start = File.ReadAllText(job.File_DPNE("RfStart.cmd"));
                Assert.Contains("Volume Mapper Volume:[vol_old1] KeepVol:[no] TcUser:[rfuser]", start);
                // an unmapped volume keeps its volume, with the job's user
                Assert.Contains("@DB/4713/A", Directory.GetFiles(job.Root_DP, "RfInput_ObjectsList.txt", SearchOption.AllDirectories)
                    .Select(File.ReadAllText).Single(t => !t.Contains("4711")));
                Assert.Contains("KeepVol:[yes] TcUser:[infodba]", start);
            }
        }

        [Fact]
        public void TheVolumeMapperWritesTheStartCmdWhenTheObjectListEndsWithABlankLine()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "IR", "ItemRevision");
                // The trailing empty string leaves a blank last line in the list, and the mapper
                // must still write RfStart.cmd with the mapped volume.
                File.WriteAllLines(job.File_DPNE("Job_ObjectsListAllDetails.txt"), new[] { "Site;Class;Type;CliName;...;Volume", "tc10;IR;ItemRevision;@DB/4711/A;;;;;;;;;;;;;;;;;;vol_old1", "" });
                File.WriteAllLines(job.File_DPNE("Refile_VolumeMapper.csv"), new[] { "VolFrom;VolTo;TcUser;TcPw", "vol_old1;vol_new1;rfuser;*..*" });

                job.Run("-Action", "RefileTc_2012_01", "-SubAction", "EXTRACT", "-Refile_VolumeMapperUse",
                    "-RfStartCmd_DPNE", "#JobRoot_DP#/RfStart.cmd", "-RfExe_DPNE", "ugmanager_refile_program.exe", "-u", "infodba", "-p", "secret",
                    "-JobTemp1_SO_DP", "#JobRoot_DP#/JobTemp1_SO", "-JobTemp2_RO_DP", "#JobRoot_DP#/JobTemp2_RO");

                Assert.Contains("Volume Mapper Volume:[vol_old1]", File.ReadAllText(job.File_DPNE("RfStart.cmd")));
            }
        }
    }
}
