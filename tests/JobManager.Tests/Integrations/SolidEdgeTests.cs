using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using JobManager.Tests.Lotar;
using Xunit;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// SolidEdge2TC_2019_11 through the program's start, with the job server's settings whose database does not answer.
    /// </summary>
    [Collection("CmdTools")]
    public class SolidEdgeTests
    {
        [Fact]
        public void SolidEdgeTCImportGoesOnToReadEachObjectsPropertiesFromTheJobServersDatabase()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                job.Run(new[] { "-Action", "SolidEdge2TC_2019_11", "-SubAction", "SolidEdgeTCImport" }.Concat(LotarJob.ServerSettings(root)).ToArray());

                // the result sections of each object start OK, so the first object reaches the read (which stops at the
                // database: no SQL Server answers here)
                string log = File.ReadAllText(Directory.GetFiles(job.Root_DP, "zzJCTMsg*_SolidEdge2TC_2019_11_SolidEdgeTCImport.txt").Single());
                Assert.Contains("Get Properties from JobMgr DB.", log);
            }
        }
    }
}
