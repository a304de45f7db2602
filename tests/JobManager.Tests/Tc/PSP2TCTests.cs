using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using JobManager.Tests.Lotar;
using Xunit;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// PSP2TC_2019_04's evaluations through the program's start, with the job server's settings.
    /// </summary>
    [Collection("CmdTools")]
    public class PSP2TCTests
    {
        [Fact]
        public void EvalExportMetaDataWithoutTheExportFolderEndsWithItsException()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                // The run gets no export folder, so it must fail with exit code 1 and carry the
                // DirectoryNotFoundException as its result.
                var controller = job.Run(new[] { "-Action", "PSP2TC_2019_04", "-SubAction", "EVAL_ExportMetaData" }.Concat(LotarJob.ServerSettings(root)).ToArray());

                Assert.Equal(1, controller.ExitCode);
                Assert.IsType<DirectoryNotFoundException>(controller.Result.Ex);
                // Even a failed run writes the result file.
                Assert.True(File.Exists(job.File_DPNE("JobData2Result.xml")));
            }
        }
    }
}
