using System.IO;
using System.Linq;
using JobManager.CmdTools.AppUid_2012_02;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// AppUid_2012_02's flow (it has no Main_cls, so no -Action starts it): the results file of the application-uid
    /// upgrade, grouped by upgrade sets, marks the job's master datasets of each revision it names and the dataset it
    /// upgraded, and adds a master dataset for a revision the job does not hold.
    /// </summary>
    [Collection("CmdTools")]
    public class AppUidTests
    {
        [Fact]
        public void TheResultsFileMarksTheUpgradedDatasetAndAddsTheRevisionsTheJobLacks()
        {
            using (var job = new JobFolder())
            {
                string results = job.File_DPNE("appuid_results.log");
                File.WriteAllLines(results, new[]
                {
                    "appuid started",
                    "Processing upgrade-set #1",
                    "  Processing Item 4711",
                    "    Process 4711-A[UGMASTER/A] for AUID objects",
                    "Processing upgrade-set #2",
                    "  Processing Item 4713",
                    "    Process 4713-B[UGMASTER/B] for AUID objects",
                });

                // Process is called directly, with the results file, the job's input data and the
                // result file to write.
                ParseAppUidResultsFileFlow.Process(new FileInfo(results), new FileInfo(job.File_DPNE("JobData1ToProcess.xml")),
                    new FileInfo(job.File_DPNE("JobData2Result.xml")), "(test)");

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                // "Upgraded" marks the dataset the results file names; the other job masters get
                // plain "AppUid:OK".
                Assert.Equal("AppUid:OK:Upgraded", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                Assert.Equal("AppUid:OK", job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultMsg);
                // The named dataset is marked in place, not added a second time.
                Assert.Single(result.ObjectDataSet_Obj.Values, o => o.ObjectCliName.StartsWith("@DB/4711/A/master"));
                // 4713/B is not in the job, so a master dataset is added for it with code 0.
                var added = result.ObjectDataSet_Obj.Values.Single(o => o.ObjectCliName.StartsWith("@DB/4713/B/master"));
                Assert.Equal("DS", added.ObjectClass);
                Assert.Equal("0", added.ProcessData_Obj.ProcessResultCode);
            }
        }

        [Fact]
        public void AnItemWithoutDatasetLinesThatTheJobLacksLeavesTheOtherObjectsMarked()
        {
            using (var job = new JobFolder())
            {
                string results = job.File_DPNE("appuid_results.log");
                // Item 4799 has no dataset lines and is not in the job. It must be passed over
                // without stopping the parse of 4711 after it.
                File.WriteAllLines(results, new[]
                {
                    "Processing upgrade-set #1",
                    "  Processing Item 4799",
                    "  Processing Item 4711",
                    "    Process 4711-A[UGMASTER/A] for AUID objects",
                });

                ParseAppUidResultsFileFlow.Process(new FileInfo(results), new FileInfo(job.File_DPNE("JobData1ToProcess.xml")),
                    new FileInfo(job.File_DPNE("JobData2Result.xml")), "(test)");

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("AppUid:OK:Upgraded", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                Assert.Equal("AppUid:OK", job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultMsg);
                Assert.DoesNotContain(result.ObjectDataSet_Obj.Values, o => o.ObjectCliName.Contains("4799"));
            }
        }
    }
}
