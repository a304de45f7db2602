/*
 * Tests how the job manager's command-line program starts. One test calls its Main in-process on a
 * temporary job folder and checks the result file. The other two start the built program through
 * the TcDb helpers and read the one program-output file it leaves in the job root. Being in the
 * xUnit "CmdTools" collection, these tests do not run in parallel with the others in that
 * collection.
 */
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
                // The count of six comes from the objects the JobFolder starts with; each one must
                // carry the "done" message passed in -ObjProcessResultMsg.
                Assert.Equal(6, result.ObjectDataSet_Obj.Count);
                Assert.All(result.ObjectDataSet_Obj.Values, o => Assert.Equal("done", o.ProcessData_Obj.ProcessResultMsg));
            }
        }

        [Fact]
        public void TheProgramsOwnBuildHoldsTheAssembliesItLoads()
        {
            // the program's own build folder, where the README starts it
            string program_DP = Path.GetDirectoryName(JobManager.Tests.Refile.RefileJob.Built_DPNE(Path.Combine("build", "JobManagerCmdTools"), "JobManagerCmdTools.exe"));
            using (var job = new JobFolder())
            {
                // Starts the program from its own build folder, not the test's, so a missing
                // assembly shows up there.
                Assert.Equal(0, JobManager.Tests.Tc.TcDb.RunProgramIn(program_DP, job, "-Action", "JobDataEdit_2012_09", "-SubAction", "JobData2ResultsSetProcessValue",
                    "-ObjProcessResultCode", "0", "-ObjProcessState", "D.OK", "-ObjProcessResultMsg", "done"));

                // Single() fails the test unless exactly one output file was written.
                string output = File.ReadAllText(Directory.GetFiles(job.Root_DP, "program-output-*.txt").Single());
                Assert.DoesNotContain("Could not load", output);
            }
        }

        [Fact]
        public void TheProgramRunsItsToolsOnASingleThreadedApartment()
        {
            using (var job = new JobFolder())
            {
                // the Solid Edge reading registers its COM message filter first, which needs an STA thread
                JobManager.Tests.Tc.TcDb.RunProgram(job, "-Action", "SolidEdge2TC_2019_11", "-SubAction", "SolidEdgeAttributeExtract");

                string output = File.ReadAllText(Directory.GetFiles(job.Root_DP, "program-output-*.txt").Single());
                Assert.Contains("Tool [SolidEdge2TC_2019_11]", output);
                // This text in the output would mean the message filter was registered off an STA
                // thread.
                Assert.DoesNotContain("apartment state is not STA", output);
            }
        }
    }
}
