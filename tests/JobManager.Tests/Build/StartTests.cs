using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Build
{
    [Collection("CmdTools")]
    public class StartTests
    {
        [Fact]
        public void MainRunsTheActionOnTheJobFolderAndExitsZero()
        {
            using (var job = new JobFolder())
            {
                int exitCode = JobManager.CmdTools.Program.Main(new[] {
                    "-Action", "JobDataEdit_2012_09", "-SubAction", "JobData2ResultsSetProcessValue", "-JobRoot_DP", job.Root_DP,
                    "-ObjProcessResultCode", "0", "-ObjProcessState", "D.OK", "-ObjProcessResultMsg", "done" });

                Assert.Equal(0, exitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal(6, result.ObjectDataSet_Obj.Count);
                Assert.All(result.ObjectDataSet_Obj.Values, o => Assert.Equal("done", o.ProcessData_Obj.ProcessResultMsg));
            }
        }
    }
}
