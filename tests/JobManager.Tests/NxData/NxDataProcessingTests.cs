/*
 * Tests the sub-actions of the NxDataProcessing_2013_09 action from end to end. Each test builds a
 * job folder (RefileJob or JobFolder), adds objects, and writes the input files those objects
 * need: part files, logs, templates, metadata. It points the helper programs at folders through
 * environment variables, then runs the controller with "-Action" and "-SubAction" arguments.
 * Afterwards it checks the exit code, each object's result code, message and link, and the files
 * written. Environment variables belong to the whole process, so every test that sets one clears
 * it again in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using JobManager.CmdTools.Controller;
using JobManager.Tests.CmdTools;
using JobManager.Tests.Refile;
using JobManager.Tests.Tc;
using JobManagerResultSections;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.NxData
{
    /// <summary>
    /// Placing every test in the "CmdTools" collection makes xUnit run them one after another
    /// instead of in parallel. That matters because the tests set process-wide environment
    /// variables that another test running at the same time would see.
    /// </summary>
    [Collection("CmdTools")]
    public class NxDataProcessingTests
    {
        /// <summary>
        /// Passed as "-Action" in every run below; only the "-SubAction" argument differs between
        /// tests.
        /// </summary>
        const string Action = "NxDataProcessing_2013_09";

        static string Master(string item) => string.Format("@DB/{0}/A/master/{0}-A", item);

        /// <summary>
        /// Runs the controller on the job as the job server hands it over: JobData1ToProcess.xml with no result codes
        /// yet (writing a package marks objects without one "UNK-01").
        /// </summary>
        static MainController RunOnNewJob(RefileJob job, params string[] args)
        {
            // The package is written first, so that the file exists on disk before its result
            // codes are blanked.
            job.WriteJobData1();
            string jobData1 = job.File_DPNE("JobData1ToProcess.xml");
            // Replaces each "UNK-01" result code with an empty element, so the controller reads
            // the objects as not yet processed. Without this, the codes written by WriteJobData1
            // would stay in the input.
            File.WriteAllText(jobData1, File.ReadAllText(jobData1).Replace("<ProcessResultCode>UNK-01</ProcessResultCode>", "<ProcessResultCode />"));
            // Calls ProcessStateKeeper.Run directly rather than job.Run, appending "-JobRoot_DP"
            // with the job root to the caller's arguments.
            return ProcessStateKeeper.Run(args.Concat(new[] { "-JobRoot_DP", job.Root_DP }).ToList());
        }

        /// <summary>
        /// Writes the lines to the file, replacing any earlier content. It creates the parent
        /// folders first, because File.WriteAllLines throws when the directory is missing.
        /// </summary>
        internal static void Write(string file_DPNE, params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file_DPNE));
            File.WriteAllLines(file_DPNE, lines);
        }

        /// <summary>
        /// JTInputListGen sorts the job's objects into three lists. UGMASTER datasets of type "SP"
        /// go to the SP list and those of type "AP" go to the AP list, each as item/revision. Any
        /// other dataset goes to the NP list as one line of semicolon-separated fields.
        /// </summary>
        [Fact]
        public void JTInputListGenWritesTheSingleAssemblyAndOtherPartsLists()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A").ObjectUgMaster_Type = "SP";
                job.AddTcObject("4712", "A", "DS", "UGMASTER", "4712-A").ObjectUgMaster_Type = "AP";
                // A UGPART dataset with type "SP" still lands in the NP list, not the SP list, as
                // the assertion on list_np.txt shows. So the dataset type decides the list before
                // the SP/AP type does.
                job.AddTcObject("4713", "A", "DS", "UGPART", "4713-dwg").ObjectUgMaster_Type = "SP";

                // The "#JobRoot_DP#" prefix in the list paths is resolved to the job root. That is
                // why the assertions read the files back through job.File_DPNE("JT", ...).
                var run = job.Run("-Action", Action, "-SubAction", "JTInputListGen",
                    "-ObjectList_SP_DPNE", "#JobRoot_DP#/JT/list_sp.txt", "-ObjectList_AP_DPNE", "#JobRoot_DP#/JT/list_ap.txt",
                    "-ObjectList_NP_DPNE", "#JobRoot_DP#/JT/list_np.txt");

                Assert.Equal(0, run.ExitCode);
                Assert.Equal(new[] { "@DB/4711/A" }, File.ReadAllLines(job.File_DPNE("JT", "list_sp.txt")));
                Assert.Equal(new[] { "@DB/4712/A" }, File.ReadAllLines(job.File_DPNE("JT", "list_ap.txt")));
                // The NP line holds item, revision, client name, SP/AP type, dataset type and
                // dataset name, in that order.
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
                // Logs and JT files live in separate folders, passed as "-LogFilesDir" and
                // "-JT_DP". Logs are named item_x_rev.log and JT files item_rev.jt.
                string logs = job.File_DPNE("JT", "Logs"), jts = job.File_DPNE("JT", "Files");
                // The separator line; the assertions show the verdict is taken from the line after
                // it. In the 4711 log, a header line comes before the separator and does not
                // count.
                const string table = "//////////////////////////////////////////";
                // Five masters cover five cases. 4711 succeeds and has a JT file; 4712 needed no
                // JT; 4713 failed to load; 4714 reports success but has no JT file; 4715 has no
                // log at all.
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
                // A good JT file is renamed to item.rev.jt ("4711.A.jt") under the folder given as
                // "-JobMgrDataOrg_Root_DP". Its new path becomes the result link.
                Assert.Equal(job.File_DPNE("Archive", "4711.A.jt"), ok.ProcessResultLink);
                Assert.True(File.Exists(ok.ProcessResultLink));
                // The source JT file is gone, so the file was moved, not copied.
                Assert.False(File.Exists(Path.Combine(jts, "4711_A.jt")));
                var noGeometry = job.Result(Master("4712")).ProcessData_Obj;
                Assert.Equal("0", noGeometry.ProcessResultCode);
                // "Did not need to generate" still counts as success (code "0"), but it is flagged
                // with a warning.
                Assert.True(noGeometry.ProcessResultHasWarning);
                var failed = job.Result(Master("4713")).ProcessData_Obj;
                Assert.Equal("5", failed.ProcessResultCode);
                Assert.Contains("Failed to load part", failed.ProcessResultMsg);
                var noJtFile = job.Result(Master("4714")).ProcessData_Obj;
                // A success line in the log is not enough: without the matching item_rev.jt file,
                // the result is code "5".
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
                // The TcDb folder holds one item_rev.prt per part. Each line "solid <name>" stands
                // for a solid body, and a trailing "bad" marks a body the translator writes with
                // an error. 4714 gets no file, so it is not in the database.
                string db = job.File_DPNE("TcDb");
                Write(Path.Combine(db, "4711_A.prt"), "solid housing", "solid cover");
                Write(Path.Combine(db, "4712_A.prt"), "solid housing", "solid rib bad");
                Write(Path.Combine(db, "4713_A.prt"), "sketch outline");
                // NXSTUB_TC_DB_DP tells the translator program given as "-ShellExecProg_DPNE"
                // where to find the part files. It is cleared in the finally block so that later
                // tests start without it.
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    var run = job.Run("-Action", Action, "-SubAction", "StepExport", "-JobTemp_DP", "#JobRoot_DP#/JobTemp",
                        "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("NxTranslators", "NxTranslators.exe"),
                        "-CustomMoveToArchive_DP", "#JobRoot_DP#/Step");

                    Assert.Equal(0, run.ExitCode);
                    var ok = job.Result(Master("4711")).ProcessData_Obj;
                    Assert.Equal("0", ok.ProcessResultCode);
                    // The message collects one tag per step. The STEP export and the move to the
                    // archive ("MtA") both report OK.
                    Assert.Equal("[STEP:OK][MtA:OK]", ok.ProcessResultMsg);
                    // The STEP file lands in the folder given as "-CustomMoveToArchive_DP", named
                    // item_rev.stp. It holds a MANIFOLD_SOLID_BREP entry for each solid, here the
                    // one named "cover".
                    Assert.Contains("MANIFOLD_SOLID_BREP('cover'", File.ReadAllText(job.File_DPNE("Step", "4711_A.stp")));
                    var sheet = job.Result(Master("4712")).ProcessData_Obj;
                    Assert.Equal("0", sheet.ProcessResultCode);
                    // The "solid rib bad" line makes 4712's export succeed with code "0" and a
                    // warning, not an error.
                    Assert.True(sheet.ProcessResultHasWarning);
                    Assert.Equal("STE-0005", job.Result(Master("4713")).ProcessData_Obj.ProcessResultCode);
                    // 4713's part has only a sketch and no solid, so no STEP file is written and
                    // the code is STE-0005. 4714, which has no part file at all, gets STE-0004.
                    Assert.False(File.Exists(job.File_DPNE("Step", "4713_A.stp")));
                    Assert.Equal("STE-0004", job.Result(Master("4714")).ProcessData_Obj.ProcessResultCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        /// <summary>
        /// ParaSolidExport: each solid of the part becomes a "BODY &lt;name&gt;" line in
        /// item_rev.x_t, which is moved under the archive root. A part with no file in TcDb gets
        /// PSE-0004.
        /// </summary>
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
                    // The result link points to the moved .x_t file, and the next assertion reads
                    // the bodies from that link.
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

        /// <summary>
        /// JTUpdate runs in two sub-actions. JTUpdateInputListGen writes the SP and AP lists, then
        /// JTUpdateLogFileEval grades each master by its item_rev_jt_update_log file.
        /// </summary>
        [Fact]
        public void JTUpdateListsTheMastersAndGradesTheUpdateLogs()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A").ObjectUgMaster_Type = "SP";
                job.AddTcObject("4712", "A", "DS", "UGMASTER", "4712-A").ObjectUgMaster_Type = "AP";

                var lists = job.Run("-Action", Action, "-SubAction", "JTUpdateInputListGen",
                    "-ObjectList_SP_DPNE", "#JobRoot_DP#/JT/sp.txt", "-ObjectList_AP_DPNE", "#JobRoot_DP#/JT/ap.txt");
                Assert.Equal(0, lists.ExitCode);
                Assert.Equal(new[] { "@DB/4711/A" }, File.ReadAllLines(job.File_DPNE("JT", "sp.txt")));
                Assert.Equal(new[] { "@DB/4712/A" }, File.ReadAllLines(job.File_DPNE("JT", "ap.txt")));

                // the update writes its log without extension; the evaluation gives it one
                Write(job.File_DPNE("JT", "Logs", "4711_A_jt_update_log"), "////////////", "JT file could not be Updated in TC");
                var eval = job.Run("-Action", Action, "-SubAction", "JTUpdateLogFileEval", "-LogFilesDir", "#JobRoot_DP#/JT/Logs");
                Assert.Equal(0, eval.ExitCode);
                // A log saying the JT could not be updated in TC gives code "4". Meanwhile 4712,
                // which has no update log, gets "102".
                Assert.Equal("4", job.Result(Master("4711")).ProcessData_Obj.ProcessResultCode);
                Assert.True(File.Exists(job.File_DPNE("JT", "Logs", "4711_A_jt_update_log.txt")));
                Assert.Equal("102", job.Result(Master("4712")).ProcessData_Obj.ProcessResultCode);
            }
        }

        /// <summary>
        /// NX's 2D conversion of all parts in one run, then the DXF translator per 2D part: a part that cannot be
        /// loaded fails in the 2D step.
        /// </summary>
        [Fact]
        public void DxfDwgExportConvertsThePartsTo2DAndTranslatesThemToDxf()
        {
            // DxfDwgExport takes two programs: "-ShellExecProg_DPNE_UgTo2D" for the 2D conversion
            // and "-ShellExecProg_DPNE" for the DXF translator. Both are the same program here.
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A");
                // 4713 has no part file in TcDb, so it cannot be loaded and fails in the 2D step
                // with code UgTo2D-0003 before any DXF is attempted.
                job.AddTcObject("4713", "A", "DS", "UGMASTER", "4713-A");
                string db = job.File_DPNE("TcDb");
                Write(Path.Combine(db, "4711_A.prt"), "solid housing", "solid cover");
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    string stub = RefileJob.Stub_DPNE("NxTranslators", "NxTranslators.exe");
                    var run = job.Run("-Action", Action, "-SubAction", "DxfDwgExport", "-JobTemp_DP", "#JobRoot_DP#/JobTemp",
                        "-ShellExecProg_DPNE_UgTo2D", stub, "-ShellExecProg_DPNE", stub, "-CustomMoveToArchive_DP", "#JobRoot_DP#/Dxf");

                    Assert.Equal(0, run.ExitCode);
                    var ok = job.Result(Master("4711")).ProcessData_Obj;
                    Assert.Equal("[UgTo2D:OK][DxfDwg:OK][MtA:OK]", ok.ProcessResultMsg);
                    // The DXF is named item_rev_datasettype_datasetname.dxf
                    // ("4711_A_master_4711-A.dxf"). It holds the names of the part's solids.
                    Assert.Contains("cover", File.ReadAllLines(job.File_DPNE("Dxf", "4711_A_master_4711-A.dxf")));
                    Assert.Equal("UgTo2D-0003", job.Result(Master("4713")).ProcessData_Obj.ProcessResultCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        /// <summary>
        /// NXJournalExecute fills the "#ObjectCliName#" placeholder of the journal template with
        /// each part's client name and runs the result once per part.
        /// </summary>
        [Fact]
        public void NXJournalExecuteRunsTheJournalOncePerPart()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A");
                job.AddTcObject("4713", "A", "DS", "UGMASTER", "4713-A");
                string db = job.File_DPNE("TcDb");
                Write(Path.Combine(db, "4711_A.prt"), "solid housing");
                // The template is a Visual Basic NX journal whose only call opens the part named
                // by the placeholder.
                Write(job.File_DPNE("Journal.vb"), "Module M", "  Sub Main()", "    Session.GetSession().Parts.Open(\"#ObjectCliName#\")", "  End Sub", "End Module");
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    var run = job.Run("-Action", Action, "-SubAction", "NXJournalExecute", "-NXJournalTemplate_DPNE", "#JobRoot_DP#/Journal.vb",
                        "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("NxTranslators", "NxTranslators.exe"), "-u", "infodba");

                    Assert.Equal(0, run.ExitCode);
                    var ok = job.Result(Master("4711")).ProcessData_Obj;
                    Assert.Equal("[JournalExec:OK]", ok.ProcessResultMsg);
                    // Each part's journal is written to a folder named from its client name.
                    // "@DB/4711/A" becomes "_DB_4711_A", and in that copy the placeholder holds
                    // "@DB/4711/A".
                    Assert.Contains("Open(\"@DB/4711/A\")", File.ReadAllText(job.File_DPNE("_DB_4711_A", "Journal.vb")));
                    // 4713 has no part file in TcDb, so its journal run fails with code "100".
                    Assert.Equal("100", job.Result(Master("4713")).ProcessData_Obj.ProcessResultCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        /// <summary>
        /// STEP files to NX parts with NX's step214ug, which the tool copies from the NX installation (UGII_BASE_DIR)
        /// beside the job: a file of solids is OK, a file with a surface model is graded from the translator's log,
        /// a missing STEP file is not converted.
        /// </summary>
        [Fact]
        public void StepToNXConvertsEachStepFileAndMovesThePartToTheTarget()
        {
            using (var job = new RefileJob())
            {
                // "UGII" stands in the place of the NX installation folder, named through
                // UGII_BASE_DIR. "StepSettings" holds the translator settings file and the site's
                // mm and inch template parts.
                string nx = job.File_DPNE("UGII"), settings = job.File_DPNE("StepSettings");
                Directory.CreateDirectory(Path.Combine(nx, "STEP214UG"));
                // The translator program is copied in as STEP214UG/step214ug.exe, next to the two
                // NX template parts, so the tool finds it under UGII_BASE_DIR.
                File.Copy(RefileJob.Stub_DPNE("NxTranslators", "NxTranslators.exe"), Path.Combine(nx, "STEP214UG", "step214ug.exe"));
                Write(Path.Combine(nx, "STEP214UG", "step214ugnullnx120_mm.prt"), "NX template mm");
                Write(Path.Combine(nx, "STEP214UG", "step214ugnullnx120_in.prt"), "NX template in");
                Write(Path.Combine(settings, "step214ToNxCustom.def"), "! STEP214 to NX", "FILE_FILTER =", "INDIVIDUAL_LIST =", "LOG_FILE =", "BASE_PART_MM =", "BASE_PART_IN =");
                Write(Path.Combine(settings, "steptoNxCustomTemplate_mm.prt"), "template mm");
                Write(Path.Combine(settings, "steptoNxCustomTemplate_in.prt"), "template in");
                // Three native files are given filesystem client names "@FS/<name>.stp". "missing"
                // gets no file on disk, which makes it the not-converted case.
                foreach (var name in new[] { "bracket", "cover", "missing" })
                {
                    var step = job.AddNativePart(name, null);
                    step.ObjectFs_DPNE = job.File_DPNE("Step", name + ".stp");
                    step.ObjectFs_NE = name + ".stp";
                    step.ObjectCliName = "@FS/" + name + ".stp";
                }
                Write(job.File_DPNE("Step", "bracket.stp"), "ISO-10303-21;", "DATA;", "#1=MANIFOLD_SOLID_BREP('housing',#0);", "ENDSEC;");
                // cover.stp mixes a solid ("lid") with a shell-based surface model ("skin"). The
                // surface model is what the result code "07" and the extended data report.
                Write(job.File_DPNE("Step", "cover.stp"), "ISO-10303-21;", "DATA;", "#1=MANIFOLD_SOLID_BREP('lid',#0);", "#2=SHELL_BASED_SURFACE_MODEL('skin',());", "ENDSEC;");
                Environment.SetEnvironmentVariable("UGII_BASE_DIR", nx);
                try
                {
                    // StepToNX goes through RunOnNewJob, so the objects start without result
                    // codes. The converted parts are moved to the folder given as "-NxTarget_DP".
                    var run = RunOnNewJob(job, "-Action", Action, "-SubAction", "StepToNX", "-JobTemp_DP", "#JobRoot_DP#/JobTemp",
                        "-NxTarget_DP", "#JobRoot_DP#/Nx");

                    Assert.Equal(0, run.ExitCode);
                    var ok = job.Result("@FS/bracket.stp").ProcessData_Obj;
                    Assert.Equal("0", ok.ProcessResultCode);
                    Assert.Equal(new[] { "solid housing" }, File.ReadAllLines(job.File_DPNE("Nx", "bracket.prt")));
                    var sheet = job.Result("@FS/cover.stp").ProcessData_Obj;
                    Assert.Equal("07", sheet.ProcessResultCode);
                    Assert.Contains("skin", sheet.ProcessResultExtendedData);
                    // The surface model is written to the part as a body marked "bad", next to the
                    // solid "lid".
                    Assert.Equal(new[] { "solid lid", "solid skin bad" }, File.ReadAllLines(job.File_DPNE("Nx", "cover.prt")));
                    // Only the prefix "10" of the missing file's code is checked; the rest of the
                    // code is not.
                    Assert.StartsWith("10", job.Result("@FS/missing.stp").ProcessData_Obj.ProcessResultCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("UGII_BASE_DIR", null);
                    // Removes the STEP214UG folder under BinL beside the job root, which is where
                    // the copied translator ends up according to the summary. An IOException is
                    // swallowed so that a failed cleanup does not fail the test.
                    try { Directory.Delete(Path.Combine(job.Root_DP, "..", "BinL", "STEP214UG"), true); } catch (IOException) { }
                }
            }
        }

        /// <summary>
        /// Writes a metadata XML file: a &lt;model&gt;&lt;attributes&gt; block with one
        /// &lt;attribute name="..."&gt; line for each pair in the array. The attributes include the
        /// file name, the codes, the revision given as "PROI_REVISION", and three empty values.
        /// </summary>
        internal static void WriteMetaData(string file_DPNE, string name, string revision)
        {
            // A flat array of name/value pairs. Entry 2i is a name and entry 2i+1 is its value, so
            // its 26 entries give 13 attribute lines.
            var attributes = new[] { "Filename", name + ".stp", "CODE", "OLD-" + name, "DENOM", "part " + name, "MAT", "S235",
                "PROI_REVISION", revision, "MODIFICADO_POR", "jdoe", "MODIFICADO_EL", "2018-07-17", "PROI_LOCATION", "plant 1", "Name", name,
                "DENOM_ING", "part " + name, "ACABADO_SUPERFICIAL", "", "MODELO", "", "TRATAMIENTO_TERMICO", "" };
            // The element lines are stitched together before and after the attribute lines and
            // written in one Write call, which also creates the Meta/<year> folders.
            Write(file_DPNE, new[] { "<model>", "<attributes>" }
                .Concat(Enumerable.Range(0, attributes.Length / 2).Select(i => string.Format("<attribute name=\"{0}\">{1}</attribute>", attributes[2 * i], attributes[2 * i + 1])))
                .Concat(new[] { "</attributes>", "</model>" }).ToArray());
        }

        /// <summary>
        /// NxFileImport: each file goes to Teamcenter (import stand-in) under the item and revision of its metadata file
        /// with the highest revision; a file type without dataset fails the import, a file without metadata is not imported.
        /// </summary>
        [Fact]
        public void NxFileImportImportsEachFileUnderTheRevisionOfItsNewestMetaData()
        {
            using (var job = new RefileJob())
            {
                // Three files under Files. "bracket.pdf" has two metadata files, "cover.stp" has
                // one, and "missing.pdf" has none.
                foreach (var name in new[] { "bracket.pdf", "cover.stp", "missing.pdf" })
                {
                    var file = job.AddNativePart(name, null);
                    file.ObjectFs_DPNE = job.File_DPNE("Files", name);
                    file.ObjectFs_NE = name;
                    file.ObjectCliName = "@FS/" + name;
                    Write(file.ObjectFs_DPNE, "content of " + name);
                }
                WriteMetaData(job.File_DPNE("Meta", "2018", "bracket.xml"), "bracket", "01");
                // The 2019 file carries revision "02". Because the newest revision wins, bracket
                // is imported into BRACKET_B, not the BRACKET_A that "01" would give.
                WriteMetaData(job.File_DPNE("Meta", "2019", "bracket.xml"), "bracket", "02");
                WriteMetaData(job.File_DPNE("Meta", "2019", "cover.xml"), "cover", "01");
                string db = job.File_DPNE("TcDb");
                Directory.CreateDirectory(db);
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    // The import program from TcImportFile writes into NXSTUB_TC_DB_DP.
                    // "-MetaDataSource_DP" is searched for the metadata, and "-Relation" names the
                    // relation recorded for each dataset.
                    var run = RunOnNewJob(job, "-Action", Action, "-SubAction", "NxFileImport", "-JobTemp_DP", "#JobRoot_DP#/JobTemp",
                        "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("TcImportFile", "import_file.exe"), "-MetaDataSource_DP", "#JobRoot_DP#/Meta",
                        "-u", "infodba", "-Relation", "IMAN_specification");

                    Assert.Equal(0, run.ExitCode);
                    Assert.Equal("0", job.Result("@FS/bracket.pdf").ProcessData_Obj.ProcessResultCode);
                    // The imported file is renamed to the upper-cased item name and keeps its
                    // extension, inside an ITEM_REV folder.
                    Assert.Equal("content of bracket.pdf", File.ReadAllText(Path.Combine(db, "BRACKET_B", "BRACKET.pdf")).Trim());
                    // datasets.txt records one line per dataset: file name, dataset type, named
                    // reference, relation, then three IREV fields.
                    Assert.Equal(new[] { "BRACKET.pdf;PDF;PDF_Reference;IMAN_specification;IREV;IREV;IREV" }, File.ReadAllLines(Path.Combine(db, "BRACKET_B", "datasets.txt")));
                    Assert.Equal("1", job.Result("@FS/cover.stp").ProcessData_Obj.ProcessResultCode);
                    // A .stp file has no dataset type. It fails with code "1", and no item folder
                    // is made for it.
                    Assert.False(Directory.Exists(Path.Combine(db, "COVER_A")));
                    // A file with no metadata is not imported. Its code starts with "11,", and
                    // only that prefix is checked.
                    Assert.StartsWith("11,", job.Result("@FS/missing.pdf").ProcessData_Obj.ProcessResultCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        /// <summary>
        /// A job of native parts (Parts/&lt;name&gt;.prt, each with its metadata file beside it where a revision is given)
        /// on the site's Teamcenter database; the NX database folder TcDb.
        /// </summary>
        internal static TcDb NativePartsJob(JobFolder job, params string[][] parts)
        {
            // Each entry of parts is {name} or {name, revision}. Only a revision makes a metadata
            // file next to Parts/<name>.prt. For example, {"cover"} gets a part file but no
            // cover.xml.
            var db = new TcDb(job);
            // The job's existing package is read and its datasets cleared, so that only the parts
            // given here are processed.
            var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            package.ObjectDataSet_Obj.Clear();
            foreach (var part in parts)
            {
                string file = job.File_DPNE(Path.Combine("Parts", part[0] + ".prt"));
                Write(file, "solid " + part[0]);
                if (part.Length > 1)
                {
                    WriteMetaData(job.File_DPNE(Path.Combine("Parts", part[0] + ".xml")), part[0], part[1]);
                }
                package.AddObjectTry(new ObjectData_cls
                {
                    ObjectFromSiteID = "tc10", ObjectCliName = "@FS/" + part[0] + ".prt", ObjectClass = "DS", ObjectType = "UGMASTER",
                    ObjectName = part[0], ObjectPuid = "fs_" + part[0], ObjectFs_DPNE = file, ObjectFs_NE = part[0] + ".prt", ObjectUgMaster_Type = "SP"
                });
            }
            package.WriteToXml(job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            // The TcDb and JobTemp folders are created up front, because RunWithTcDb passes them
            // to the programs as paths.
            Directory.CreateDirectory(job.File_DPNE("TcDb"));
            Directory.CreateDirectory(job.File_DPNE("JobTemp"));
            return db;
        }

        /// <summary>Runs the program on the job with NX's database folder and the site's database named for the stand-ins.</summary>
        internal static int RunWithTcDb(JobFolder job, TcDb db, params string[] args)
        {
            // Three variables are set before the run. NX's database folder is named through
            // NXSTUB_TC_DB_DP, and the site's database through the provider and connection
            // variables, with "Data Source=" followed by the database file path.
            Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", job.File_DPNE("TcDb"));
            Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", TcDb.Provider);
            Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", "Data Source=" + db.Db_DPNE);
            try
            {
                // The fixed arguments come first and the caller's follow. The return value is the
                // program's exit code.
                return TcDb.RunProgram(job, new[] { "-Action", Action, "-JobTemp_DP", job.File_DPNE("JobTemp"), "-TcSQL_DP", TcDb.Sql_DP }.Concat(args).ToArray());
            }
            finally
            {
                // Each variable is cleared even if the run throws, so that none carries over into
                // the next test.
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", null);
                Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", null);
            }
        }

        internal static ResultSecs_cls Sections(JobFolder job, string part)
        {
            // Reads the result package JobData2Result.xml, finds the object "@FS/<part>.prt" and
            // returns its default group of result sections.
            return job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@FS/" + part + ".prt").ProcessData_Obj.ResGroups.Default;
        }

        /// <summary>
        /// The UG clone arguments, shared by both clone tests: ug_clone.exe from NxUgClone,
        /// operation "import", user "infodba", group "dba".
        /// </summary>
        static string[] UgCloneArgs => new[] { "-SubAction", "NxToTc_UG_Clone", "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("NxUgClone", "ug_clone.exe"),
            "-Operation_UG_Clone", "import", "-u", "infodba", "-g", "dba" };

        /// <summary>
        /// NxToTc_UG_Clone: the clone log names each part with the item and revision of its metadata; NX's ug_clone
        /// (stand-in) imports it into Teamcenter under that clone name, its output goes to the job log, and the check
        /// afterwards finds the item revision and its master dataset in the site's database.
        /// </summary>
        [Fact]
        public void NxToTcUgCloneImportsThePartUnderTheCloneNameOfItsMetaDataAndFindsItInTeamcenter()
        {
            // Uses JobFolder with NativePartsJob and RunWithTcDb instead of RefileJob, because
            // this sub-action checks its results against the site's Teamcenter database.
            using (var job = new JobFolder())
            {
                var db = NativePartsJob(job, new[] { "bracket", "01" });

                Assert.Equal(0, RunWithTcDb(job, db, UgCloneArgs));

                // The clone log in JobTemp names the part by its metadata's item and revision.
                // Revision "01" becomes revision A, as in "@DB/BRACKET/A".
                Assert.Contains("Clone_Name: @DB/BRACKET/A", File.ReadAllText(job.File_DPNE(Path.Combine("JobTemp", "ImportProcess.clone"))));
                Assert.Equal("solid bracket", File.ReadAllText(job.File_DPNE(Path.Combine("TcDb", "BRACKET_A.prt"))).Trim());
                Assert.Contains("Imported", File.ReadAllText(job.File_DPNE(Path.Combine("JobTemp", "CMDJobLog.txt"))));
                var imported = Sections(job, "bracket");
                // Two sections are checked: "Nx2Tc.Imp" for the import itself and "Nx2Tc.Res" for
                // the check afterwards. The latter also carries code "0" and message "OK".
                Assert.True(imported.ResSecGet("Nx2Tc.Imp").ResOk);
                Assert.True(imported.ResSecGet("Nx2Tc.Res").ResOk);
                Assert.Equal("0", imported.ResSecGet("Nx2Tc.Res").ResCode);
                Assert.Equal("OK", imported.ResSecGet("Nx2Tc.Res").ResMsg);
                // Follows the chain from the item, to its revision, through a relation, to a
                // workspace object, and returns the type of the object named "BRACKET-A". This
                // shows the master dataset hangs under BRACKET/A in the database.
                Assert.Equal("UGMASTER", NxAttrSyncTests.Query(db, "SELECT w.pobject_type FROM PITEM i JOIN PITEMREVISION r ON r.ritems_tagu = i.puid " +
                    "JOIN PIMANRELATION l ON l.rprimary_objectu = r.puid JOIN PWORKSPACEOBJECT w ON w.puid = l.rsecondary_objectu " +
                    "WHERE i.pitem_id = 'BRACKET' AND r.pitem_revision_id = 'A' AND w.pobject_name = 'BRACKET-A'"));
            }
        }

        /// <summary>
        /// A part without metadata keeps ug_clone from running for the whole job: the other parts' items are not made,
        /// and the check afterwards does not find their item revision in Teamcenter (31).
        /// </summary>
        [Fact]
        public void NxToTcUgCloneWithAPartWithoutMetaDataImportsNothing()
        {
            using (var job = new JobFolder())
            {
                // bracket has metadata with revision "01"; cover has none.
                var db = NativePartsJob(job, new[] { "bracket", "01" }, new[] { "cover" });

                // The exit code is not checked here; the test judges only by the files, the result
                // sections and the database.
                RunWithTcDb(job, db, UgCloneArgs);

                Assert.False(File.Exists(job.File_DPNE(Path.Combine("TcDb", "BRACKET_A.prt"))));
                // The missing metadata is recorded in cover's "Src.MetaData" section with code
                // "11".
                Assert.Equal("11", Sections(job, "cover").ResSecGet("Src.MetaData").ResCode);
                var notImported = Sections(job, "bracket").ResSecGet("Nx2Tc.Res");
                Assert.Equal("31", notImported.ResCode);
                Assert.Equal("ItemRev not found in TCDB", notImported.ResMsg);
                // The item count for BRACKET is "0", which shows that no item was created even for
                // the part that had metadata.
                Assert.Equal("0", NxAttrSyncTests.Query(db, "SELECT COUNT(*) FROM PITEM WHERE pitem_id = 'BRACKET'"));
            }
        }

        /// <summary>
        /// Custom01Export: Parasolid (and STEP for an assembly) of the master, DXF of the drawing, then one zip of the
        /// item revision's exports in the archive.
        /// </summary>
        [Fact]
        public void Custom01ExportExportsMasterAndDrawingAndZipsTheItemRevision()
        {
            using (var job = new RefileJob())
            {
                var master = job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A");
                // An AP master (assembly), so a STEP file is exported besides the Parasolid.
                master.ObjectUgMaster_Type = "AP";
                master.ObjectIr.ir_puid = "ir4711A";
                // The drawing shares the master's item revision puid, so both are exported into
                // the same item revision zip.
                job.AddTcObject("4711", "A", "DS", "UGPART", "4711-dwg").ObjectIr.ir_puid = "ir4711A";
                string db = job.File_DPNE("TcDb");
                Write(Path.Combine(db, "4711_A.prt"), "solid housing", "solid cover");
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    string stub = RefileJob.Stub_DPNE("NxTranslators", "NxTranslators.exe");
                    var run = job.Run("-Action", Action, "-SubAction", "Custom01Export", "-ShellExecProg_DPNE_ParaSolid", stub,
                        "-ShellExecProg_DPNE_Step", stub, "-ShellExecProg_DPNE_DxfDwg", stub, "-ShellExecProg_DPNE_UgTo2D", stub,
                        "-JobMgrDataOrg_Root_DP", "#JobRoot_DP#/Data");

                    Assert.Equal(0, run.ExitCode);
                    var exported = job.Result(Master("4711")).ProcessData_Obj;
                    Assert.Equal("0", exported.ProcessResultCode);
                    // The zip lies at <archive>/<item>/<item>_<rev>.zip and is the master's result
                    // link.
                    Assert.Equal(job.File_DPNE("Data", "4711", "4711_A.zip"), exported.ProcessResultLink);
                    Assert.Equal("0", job.Result("@DB/4711/A/UGPART/4711-dwg").ProcessData_Obj.ProcessResultCode);
                    using (var zip = System.IO.Compression.ZipFile.OpenRead(exported.ProcessResultLink))
                    {
                        // The entry names are sorted before comparing, so the assertion does not
                        // depend on the order of entries in the zip.
                        Assert.Equal(new[] { "4711_A.stp", "4711_A.x_t", "4711_A_UGPART_4711-dwg.dxf" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }

        /// <summary>
        /// NXMacroExecute drives an interactive NX session (see README); without NX's ugraf.exe under UGII_ROOT_DIR every
        /// object gets the job's error code and the run fails.
        /// </summary>
        [Fact]
        public void NXMacroExecuteWithoutNxMarksEveryObject()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A");
                // A macro template with the "#ObjectCliName#" placeholder. It is never run,
                // because no NX session can start.
                Write(job.File_DPNE("Macro.macro"), "NX 12.0.0.27 Macro File", "! load part #ObjectCliName#");
                // UGII exists but holds no ugraf.exe, which is the condition this test depends on.
                Directory.CreateDirectory(job.File_DPNE("UGII"));
                Environment.SetEnvironmentVariable("UGII_ROOT_DIR", job.File_DPNE("UGII"));
                try
                {
                    var run = job.Run("-Action", Action, "-SubAction", "NXMacroExecute", "-NXMacroTemplate_DPNE", "#JobRoot_DP#/Macro.macro",
                        "-JobManagerCmdTools_Resources_DP", "#JobRoot_DP#/Resources");

                    // The whole run fails with exit code 1, and each object gets the error code
                    // JM-999002.
                    Assert.Equal(1, run.ExitCode);
                    Assert.Equal("JM-999002", job.Result(Master("4711")).ProcessData_Obj.ProcessResultCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("UGII_ROOT_DIR", null);
                }
            }
        }

        [Fact]
        public void NXJournalExecuteInTheJobTempFolderWritesEachPartsJournalAnew()
        {
            using (var job = new RefileJob())
            {
                job.AddTcObject("4711", "A", "DS", "UGMASTER", "4711-A");
                job.AddTcObject("4712", "A", "DS", "UGMASTER", "4712-A");
                string db = job.File_DPNE("TcDb");
                Write(Path.Combine(db, "4711_A.prt"), "solid housing");
                Write(Path.Combine(db, "4712_A.prt"), "solid cover");
                Write(job.File_DPNE("Journal.vb"), "Module M", "  Sub Main()", "    Session.GetSession().Parts.Open(\"#ObjectCliName#\")", "  End Sub", "End Module");
                // Unlike the earlier journal test, "-JobTemp_DP" is given, so every part's journal
                // is written to the same JobTemp/Journal.vb.
                Directory.CreateDirectory(job.File_DPNE("JobTemp"));
                Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", db);
                try
                {
                    Assert.Equal(0, job.Run("-Action", Action, "-SubAction", "NXJournalExecute", "-NXJournalTemplate_DPNE", "#JobRoot_DP#/Journal.vb",
                        "-JobTemp_DP", job.File_DPNE("JobTemp"), "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("NxTranslators", "NxTranslators.exe"), "-u", "infodba").ExitCode);
                    // Two parts share one journal file. If 4711's text were kept or appended to,
                    // "4711" would still appear, so its absence shows the last write replaced the
                    // file.
                    Assert.DoesNotContain("4711", File.ReadAllText(job.File_DPNE("JobTemp", "Journal.vb")));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("NXSTUB_TC_DB_DP", null);
                }
            }
        }
    }
}
