using System;
using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using JobManager.Tests.Lotar;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// SolidEdge2TC_2019_11 through the program's start, with the job server's settings whose database does not answer.
    /// </summary>
    [Collection("CmdTools")]
    public class SolidEdgeTests
    {
        [Theory]
        [InlineData("SolidEdgeTCImport", true, typeof(NullReferenceException))]
        [InlineData("SolidEdgeTCBOMImport", false, typeof(FormatException))]
        public void AnImportStoppedByAnExceptionEndsWithItAndNoObjectOK(string subAction_p, bool keySet_p, Type exception_p)
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                var args = new[] { "-Action", "SolidEdge2TC_2019_11", "-SubAction", subAction_p }.Concat(LotarJob.ServerSettings(root)).ToArray();
                if (!keySet_p)
                {
                    // the stored database password cannot be decrypted: the data source is not made, before any object
                    Environment.SetEnvironmentVariable("JobMgr_EncryptionKey", null);
                }
                var controller = job.Run(args);

                // with the key, the result sections of each object start OK, so the first object reaches the read of its
                // properties, which stops at the database (no SQL Server answers here: a null reader)
                string log = File.ReadAllText(Directory.GetFiles(job.Root_DP, "zzJCTMsg*_SolidEdge2TC_2019_11_" + subAction_p + ".txt").Single());
                Assert.Equal(keySet_p, log.Contains("Get Properties from JobMgr DB."));
                Assert.Equal(1, controller.ExitCode);
                Assert.IsType(exception_p, controller.Result.Ex);
                var results = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml).ObjectDataSet_Obj.Values;
                Assert.Equal(6, results.Count);
                Assert.All(results, o => Assert.StartsWith("[PropsGet:" + controller.Result.Ex.Message + "]", o.ProcessData_Obj.ProcessResultMsg));
            }
        }
    }
}
