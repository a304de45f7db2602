/*
 * Tests two CADIQ sub-actions of the long-term archiving action. CadiqLogFileEval reads the .iqw
 * files copied into one folder per object. It writes per-check tags, joined result codes and the
 * missing watch files into the result. With no database answering, each results-table row appears
 * only as a "not written" line in the message log. CadiqTools with CreateInputFiles scans the SIP
 * folders and writes model pairs plus a matching part-out line for each.
 */
using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Lotar
{
    [Collection("CmdTools")]
    public class CadiqLogEvaluationTests
    {
        /// <summary>
        /// 4711: STEP compare and NX capture watch files with every level passed. 4712: a failed
        /// verification level (Hot items) in the STEP compare and no NX capture watch file. The rows
        /// meant for the results table reach the message log, since no SQL Server answers.
        /// </summary>
        [Fact]
        public void CadiqLogFileEvalRatesPassedFailedAndMissingChecksAndBuildsTheTableRows()
        {
            using (var server = new JobServerRoot())
            using (var job = LotarJob.Create())
            {
                string cadiq_DP = job.File_DPNE("cadiq");
                foreach (var file in Directory.GetFiles(LotarJob.TestData("Cadiq"), "*.iqw", SearchOption.AllDirectories))
                {
                    // Each copied file keeps its parent folder's name, so the per-object folders
                    // of the test data reappear under cadiq_DP.
                    string target = Path.Combine(cadiq_DP, Path.GetFileName(Path.GetDirectoryName(file)), Path.GetFileName(file));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }

                var controller = job.Run(new[] { "-Action", LotarJob.Action, "-SubAction", "CadiqLogFileEval", "-CadiqJobFolder", cadiq_DP,
                    "-JobMgrDataOrg_Root_DP", job.File_DPNE("archive") }.Concat(LotarJob.ServerSettings(server)).ToArray());

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var passed = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal("0", passed.ProcessResultCode);
                Assert.Equal("[DSCheckStatus:CheckOK][IQVal2_NX-STP:pass][IQVer1_STP:pass][IQVal1_NX-STP:pass][IQVer2_STP:pass][IQVer1_NX:pass][IQVer2_NX:pass]", passed.ProcessResultMsg);
                var failed = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                // 4712 collects several codes, joined by commas without spaces, and the same list
                // is set on its revision object @DB/4712/A as well.
                Assert.Equal("100,103,128", failed.ProcessResultCode);
                // The NX checks of 4712 are tagged np, since it has no NX capture watch file; the
                // extended data names that file as missing.
                Assert.Equal("[DSCheckStatus:CheckError][IQVer1_NX:np][IQVer2_NX:np][IQVal2_NX-STP:pass][IQVer1_STP:fail]", failed.ProcessResultMsg);
                Assert.Equal("[capture_prt.iqw:missing]", failed.ProcessResultExtendedData);
                Assert.Equal("100,103,128", job.Object(result, "@DB/4712/A").ProcessData_Obj.ProcessResultCode);

                string log = LotarJob.MessageLog(job, "CadiqLogFileEval");
                // Each row that could not reach the database is logged with the check name, a
                // check item in brackets, the object path and the table name.
                Assert.Contains("result [IQVer1_NX][Empty Model] for object [4711/A/master/4711-A] was not written to table [Custom_LT_QA_1]", log);
                Assert.Contains("result [IQVer1_STP][VER-TINY-EDGE] for object [4712/A/master/4712-A] was not written", log);
                Assert.Contains("result [IQVer1_NX][AllChecks] for object [4712/A/master/4712-A] was not written", log);
            }
        }

        [Fact]
        public void CadiqToolsCreateInputFilesListsTheModelPairsOfEachDatasetsSipFolder()
        {
            using (var job = LotarJob.Create())
            {
                string sip4711_DP = Directory.CreateDirectory(job.File_DPNE(Path.Combine("archive", "tc10", "4711", "4711", "A", "SIP"))).FullName;
                File.WriteAllText(Path.Combine(sip4711_DP, "DRW4711-001.LT.prt"), "prt");
                File.WriteAllText(Path.Combine(sip4711_DP, "DRW4711-001.LT.stp"), "stp");
                File.WriteAllText(Path.Combine(sip4711_DP, "DRW4711-001_A.jt"), "jt");
                string compare_DPNE = job.File_DPNE(Path.Combine("cadiq", "CompareModelFile.txt"));
                string partOut_DPNE = job.File_DPNE(Path.Combine("cadiq", "PartOutDirnameFile.txt"));

                var controller = job.Run("-Action", LotarJob.Action, "-SubAction", "CadiqTools", "-CadIqTool", "CreateInputFiles",
                    "-CompareModelFile", compare_DPNE, "-PartOutDirnameFile", partOut_DPNE, "-Validate_JT",
                    "-JobMgrDataOrg_Root_DP", job.File_DPNE("archive"), "-SubDir", "SIP");

                Assert.Equal(0, controller.ExitCode);
                string prt = Path.Combine(sip4711_DP, "DRW4711-001.LT.prt");
                // Each line pairs the .prt with one other model of the folder as "prt;other"; with
                // -Validate_JT given the .jt gets its own pair, and each pair adds one "4711_A"
                // line to the part-out file.
                Assert.Equal(new[] { prt + ";" + Path.Combine(sip4711_DP, "DRW4711-001.LT.stp"), prt + ";" + Path.Combine(sip4711_DP, "DRW4711-001_A.jt") },
                    File.ReadAllLines(compare_DPNE));
                // 4712 has no native part in its SIP folder and gets no line
                Assert.Equal(new[] { "4711_A", "4711_A" }, File.ReadAllLines(partOut_DPNE));
            }
        }
    }
}
