using System.IO;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// GB_SAPIntegration_2017_01: the job file for the SAP connector, the connector run (its stand-in works on a
    /// document store named in the logon file) and the evaluation of its answer per object. The job holds the NX
    /// parts 4711-A and 4712-A (UGMASTER objects with their own object table ids).
    /// </summary>
    [Collection("CmdTools")]
    public class GbSapTests
    {
        static JobFolder GbJob(params string[] partsInSap)
        {
            var job = new JobFolder();
            File.Copy(Path.Combine(Stubs.TestData_DP("Job_GB_SAP"), "JobData1ToProcess.xml"), job.File_DPNE("JobData1ToProcess.xml"), true);
            Directory.CreateDirectory(job.File_DPNE("SAPVault"));
            foreach (var part in partsInSap)
            {
                File.WriteAllText(job.File_DPNE("SAPVault/" + part), "NX part " + part);
            }
            File.WriteAllText(job.File_DPNE("logon_to_SAP.xml"),
                "<logon_to_SAP><System>GBP</System><DocumentVault_DP>" + job.File_DPNE("SAPVault") + "</DocumentVault_DP></logon_to_SAP>");
            return job;
        }

        static JobDataObjectsPackage_cls Run(JobFolder job, string subAction)
        {
            var controller = job.Run("-Action", "GB_SAPIntegration_2017_01", "-SubAction", subAction,
                "-GB_SAPJobMgr_Connector_exe_DPNE", Stubs.Exe_DPNE("GB_SAPConnector"), "-logon_to_sap_DPNE", job.File_DPNE("logon_to_SAP.xml"));
            Assert.Equal(0, controller.ExitCode);
            return job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
        }

        [Fact]
        public void UnlockFreesTheLockedDocumentAndReportsTheOneSapDoesNotKnow()
        {
            using (var job = GbJob("4711-a.prt"))
            {
                File.WriteAllText(job.File_DPNE("SAPVault/4711-a.prt.lock"), "ws01");

                var result = Run(job, "GB_SAPUnlock");

                Assert.False(File.Exists(job.File_DPNE("SAPVault/4711-a.prt.lock")));
                var part1 = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal(new[] { "0", "[SAPBack:UL:OK]" }, new[] { part1.ProcessResultCode, part1.ProcessResultMsg });
                var part2 = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                Assert.Equal(new[] { "1", "[SAPBack:UL:ERR:document not found: 4712-A]" }, new[] { part2.ProcessResultCode, part2.ProcessResultMsg });
            }
        }

        [Fact]
        public void ExportBringsThePartFilesIntoTheProcessFolder()
        {
            using (var job = GbJob("4711-a.prt", "4712-a.prt"))
            {
                var result = Run(job, "GB_SAPExpo");

                Assert.Equal("NX part 4712-a.prt", File.ReadAllText(job.File_DPNE("01-NxDataToProcess/4712-a.prt")));
                foreach (var part in result.ObjectDataSet_Obj.Values)
                {
                    Assert.Equal(new[] { "0", "[SAPExpo:OK]" }, new[] { part.ProcessData_Obj.ProcessResultCode, part.ProcessData_Obj.ProcessResultMsg });
                }
            }
        }

        [Fact]
        public void TheRefileVariantChecksThePartsOutAndRefilesTheWholeFolder()
        {
            using (var job = GbJob("4711-a.prt"))
            {
                // Vari6: check-out with lock, NX's refile over the check-out folder (-d/-o/-ll), evaluation of its log
                var controller = job.Run("-Action", "GB_SAPIntegration_2017_01", "-SubAction", "GB_SAPRefileProcessVari6",
                    "-GB_SAPJobMgr_Connector_exe_DPNE", Stubs.Exe_DPNE("GB_SAPConnector"), "-logon_to_sap_DPNE", job.File_DPNE("logon_to_SAP.xml"),
                    "-RfProg_DPNE", Stubs.Exe_DPNE("NxPartUtility", "part_utility"), "-COLocCiMode", "ActiveMode");

                Assert.Equal(0, controller.ExitCode);
                Assert.True(File.Exists(job.File_DPNE("SAPVault/4711-a.prt.lock")));
                Assert.StartsWith("NX part 4711-a.prt" + System.Environment.NewLine + "updated ", File.ReadAllText(job.File_DPNE("02-NxDataProcessed/4711-a.prt")));
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.StartsWith("[CO:OK][CB1:np][CB2:np][CBC1-2:np][RF:OK]", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                var part2 = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                Assert.Equal("CO-1", part2.ProcessResultCode);
                Assert.StartsWith("[CO:document not found: 4712-A][CB1:np]", part2.ProcessResultMsg);
            }
        }
    }
}
