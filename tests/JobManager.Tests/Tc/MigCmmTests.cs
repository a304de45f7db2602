/*
 * Tests the MigIdeas2NX_2013_10 command tool. IdeasJob rewrites the example job's
 * JobData1ToProcess_xml so that every DS object has type IdeasPart; each test then runs one
 * sub-action and reads the per-dataset results from JobData2Result_xml. CMM_ResultEval parses a
 * Job*_cmm.log in the job's cmm folder. Status_initial_ResultEval checks the job's datasets
 * against an extract file saved from TcExtractedData_cls. One test calls
 * VerificationAndEvalTools_cls directly, without a job, using bare ObjectData_cls values built by
 * Dataset.
 */
using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// The I-deas to NX migration (MigCmm3D2NX_2013_10, CmdToolName MigIdeas2NX_2013_10) through the program's start.
    /// </summary>
    [Collection("CmdTools")]
    public class MigCmmTests
    {
        /// <summary>The example job with its two master datasets as I-deas parts, as CMM migrates them (datasets only, if asked).</summary>
        private static JobFolder IdeasJob(bool datasetsOnly = false)
        {
            var job = new JobFolder();
            var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            foreach (var dataset in package.ObjectDataSet_Obj.Values.Where(o => o.ObjectClass == "DS"))
            {
                dataset.ObjectType = "IdeasPart";
            }
            // With datasetsOnly, every non-DS key is first copied into a list and only then
            // removed, since removing entries while enumerating the dictionary would throw.
            // Without datasetsOnly, the Where yields nothing.
            foreach (var key in package.ObjectDataSet_Obj.Where(o => datasetsOnly && o.Value.ObjectClass != "DS").Select(o => o.Key).ToList())
            {
                package.ObjectDataSet_Obj.Remove(key);
            }
            package.WriteToXml(job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            return job;
        }

        [Fact]
        public void CmmResultEvalTakesEachPartsSectionOfTheCmmLog()
        {
            using (var job = IdeasJob())
            {
                // The log goes into the job's cmm folder under a Job*_cmm.log name, the pattern
                // the next test's error message names.
                Directory.CreateDirectory(job.File_DPNE("cmm"));
                // Each part's section starts at its '* Processing part' line. 4711 has a failure
                // line and stops at 60 %, so it gets CMMLog-101 with that failure and percentage
                // in its message. 4712 reaches 100 %.
                File.WriteAllLines(job.File_DPNE(Path.Combine("cmm", "Job1_cmm.log")), new[]
                {
                    "CMM migration",
                    "   * Processing part 1 of 2: 4711/A-4711-A",
                    " *** Failed to create NX part 4711/A-4711-A",
                    "     progress: 4711/A-4711-A 60 %",
                    "   * Processing part 2 of 2: 4712/A-4712-A",
                    "     progress: 4712/A-4712-A 100 %",
                });

                job.Run("-Action", "MigIdeas2NX_2013_10", "-SubAction", "CMM_ResultEval");

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var failed = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal("CMMLog-101", failed.ProcessResultCode);
                Assert.StartsWith("[CMM:DoExecute:YES][CMMLog:ERR:fail.cr.NX.prt//60:%]", failed.ProcessResultMsg);
                // The link starts with #JobLog_lnk# in place of the job folder. Backslashes are
                // replaced so that the comparison holds with either directory separator.
                Assert.Equal(Path.Combine("#JobLog_lnk#", "cmm", "Job1_cmm.log"), failed.ProcessResultLink.Replace('\\', Path.DirectorySeparatorChar));
                var migrated = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                Assert.StartsWith("[CMM:DoExecute:YES][CMMLog:100:%]", migrated.ProcessResultMsg);
            }
        }

        [Fact]
        public void CmmResultEvalWithoutACmmLogEndsWithThatError()
        {
            using (var job = IdeasJob())
            {
                // No cmm log was written, so the run exits with 1 and its error message starts
                // with the pattern it searched for.
                var controller = job.Run("-Action", "MigIdeas2NX_2013_10", "-SubAction", "CMM_ResultEval");

                Assert.Equal(1, controller.ExitCode);
                Assert.StartsWith("NO Job*_cmm.log", controller.Result.ErrMsg);
            }
        }

        /// <summary>
        /// Only the puid, type, name and release state are set; every other field keeps its
        /// ObjectData_cls default.
        /// </summary>
        private static ObjectData_cls Dataset(string puid, string type, string name, string state)
        {
            var dataset = new ObjectData_cls();
            dataset.ObjectPuid = puid;
            dataset.ObjectType = type;
            dataset.ObjectName = name;
            dataset.ObjectReleaseState = state;
            return dataset;
        }

        [Fact]
        public void ADrawingIsOkOnlyWithAnNxMasterNamedAfterItsRevision()
        {
            // The drawing's name /Bracket/Bracket-A fits item Bracket at revision A. The only
            // master, Housing-B, does not match, so the check gives WRN; once a UGMASTER named
            // Bracket-A is added, it gives OK.
            var drawing = Dataset("drw4711A", "IdeasDrawing", "/Bracket/Bracket-A", "S4_CMMInitial");
            drawing.ObjectIr.ItemName = "Bracket";
            drawing.ObjectIr.Rev = "A";
            var ir = new JobManager.CmdTools.TcExtractData_2013_10.ObjectDataSetOfItemRevision { ObjectDataSets = new System.Collections.Generic.List<ObjectData_cls> { Dataset("nx4711A", "UGMASTER", "Housing-B", "") } };
            var drawings = new System.Collections.Generic.List<ObjectData_cls> { drawing };

            Assert.Equal(ProcessResult_enum.WRN, new JobManager.CmdTools.MigCmm3D2NX_2013_10.VerificationAndEvalTools_cls(ir).Cmm2DDrawHasMatchingNxMaster(drawing, drawings));
            ir.ObjectDataSets.Add(Dataset("nx4711A2", "UGMASTER", "Bracket-A", ""));
            Assert.Equal(ProcessResult_enum.OK, new JobManager.CmdTools.MigCmm3D2NX_2013_10.VerificationAndEvalTools_cls(ir).Cmm2DDrawHasMatchingNxMaster(drawing, drawings));
        }

        [Fact]
        public void StatusInitialResultEvalWarnsWhereTheNxMasterExistsAlready()
        {
            // datasetsOnly drops the items and revisions, so only the two master datasets are
            // evaluated against the extract.
            using (var job = IdeasJob(datasetsOnly: true))
            {
                // The extract of Teamcenter's datasets: 4711/A has the I-deas part and its NX master, 4712/A the part only.
                var extract = new JobManager.CmdTools.TcExtractData_2013_10.TcExtractedData_cls();
                var ir4711 = new JobManager.CmdTools.TcExtractData_2013_10.ObjectDataSetOfItemRevision { IR_Puid = "ir4711A", ItemRevision = "4711/A", IrReleaseState = "S4_CMMInitial", ObjectDataSets = new System.Collections.Generic.List<ObjectData_cls>() };
                ir4711.ObjectDataSets.Add(Dataset("ds4711A", "IdeasPart", "/Bracket/Bracket-A", "S4_CMMInitial"));
                ir4711.ObjectDataSets.Add(Dataset("nx4711A", "UGMASTER", "/Bracket-Bracket-A", ""));
                var ir4712 = new JobManager.CmdTools.TcExtractData_2013_10.ObjectDataSetOfItemRevision { IR_Puid = "ir4712A", ItemRevision = "4712/A", IrReleaseState = "S4_CMMInitial", ObjectDataSets = new System.Collections.Generic.List<ObjectData_cls>() };
                ir4712.ObjectDataSets.Add(Dataset("ds4712A", "IdeasPart", "/Housing/Housing-A", "S4_CMMInitial"));
                extract.ObjectDataSetOfItemRevisions.Add(ir4711);
                extract.ObjectDataSetOfItemRevisions.Add(ir4712);
                // The extract is saved as XML and handed to the sub-action by its path through
                // -TcDataSetExtract_DPNE.
                extract.SaveAsXml(job.File_DPNE("TcExtract.xml"));

                job.Run("-Action", "MigIdeas2NX_2013_10", "-SubAction", "Status_initial_ResultEval", "-TcDataSetExtract_DPNE", job.File_DPNE("TcExtract.xml"));

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var withMaster = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                // 4711/A already has a UGMASTER dataset, so its message ends with CMM:Skip and
                // carries a warning, with both release states shown under Case1.
                Assert.Equal("[initial:WRN][Status:OK:Case1:DSrelStat:S4_CMMInitial/IRrelStat:S4_CMMInitial][NxObj:WRN: because NX.Dataset(UgMaster) do already exist][CMM:Skip]", withMaster.ProcessResultMsg);
                Assert.True(withMaster.ProcessResultHasWarning);
                var withoutMaster = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                Assert.Equal("0", withoutMaster.ProcessResultCode);
                // 4712/A holds only the IdeasPart dataset, so it gets code 0 and CMM:DoRun.
                Assert.Equal("[initial:OK][Status:OK:S4_CMMInitial][NxObj:OK: because NX.Dataset(UgMaster) do not exist][CMM:DoRun]", withoutMaster.ProcessResultMsg);
            }
        }

        [Fact]
        public void StatusInitialResultEvalMarksTheRevisionMissingFromTheExtractAndEvaluatesTheOther()
        {
            using (var job = IdeasJob(datasetsOnly: true))
            {
                // the extract holds 4711/A only
                var extract = new JobManager.CmdTools.TcExtractData_2013_10.TcExtractedData_cls();
                var ir4711 = new JobManager.CmdTools.TcExtractData_2013_10.ObjectDataSetOfItemRevision { IR_Puid = "ir4711A", ItemRevision = "4711/A", IrReleaseState = "S4_CMMInitial", ObjectDataSets = new System.Collections.Generic.List<ObjectData_cls>() };
                ir4711.ObjectDataSets.Add(Dataset("ds4711A", "IdeasPart", "/Bracket/Bracket-A", "S4_CMMInitial"));
                extract.ObjectDataSetOfItemRevisions.Add(ir4711);
                extract.SaveAsXml(job.File_DPNE("TcExtract.xml"));

                job.Run("-Action", "MigIdeas2NX_2013_10", "-SubAction", "Status_initial_ResultEval", "-TcDataSetExtract_DPNE", job.File_DPNE("TcExtract.xml"));

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("0", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultCode);
                var missing = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                // A dataset whose revision is absent from the extract gets code 200 and only this
                // error message, while the other dataset still evaluates to 0.
                Assert.Equal(new[] { "200", "ERR:Tc.Extractdata nf." }, new[] { missing.ProcessResultCode, missing.ProcessResultMsg });
            }
        }
    }
}
