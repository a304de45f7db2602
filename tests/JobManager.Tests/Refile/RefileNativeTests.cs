using System.IO;
using System.Linq;
using Xunit;

namespace JobManager.Tests.Refile
{
    /// <summary>
    /// Shares the CmdTools collection, so xUnit runs these tests one after another and never
    /// alongside tests in this collection that set process-wide environment variables.
    /// </summary>
    [Collection("CmdTools")]
    public class RefileNativeTests
    {
        [Fact]
        public void PartByPartRefilesEachPartIntoTheTargetAndGradesItFromTheRefileLog()
        {
            using (var job = new RefileJob())
            {
                job.AddNativePart("bracket");
                job.AddNativePart("housing");
                // With null content no part file is written, so the refile log grades this part 64
                // with "Refiled Part File not found".
                job.AddNativePart("missing", null);
                string target = job.File_DPNE("Refiled");
                Directory.CreateDirectory(target);
                // A file of the same name already stands in the target, so the refile has to move
                // it aside rather than overwrite it.
                File.WriteAllText(Path.Combine(target, "bracket.prt"), "older refile");

                var controller = job.Run("-Action", "RefileNative_2016_02", "-SubAction", "PartByPart",
                    "-RfProg_DPNE", RefileJob.Stub_DPNE("NxRefilePart", "refile_part.exe"), "-RfTarget_DP", target);

                Assert.Equal(0, controller.ExitCode);
                var bracket = job.Result("@FS/bracket.prt").ProcessData_Obj;
                Assert.Equal("0", bracket.ProcessResultCode);
                Assert.Contains("[nRfLog:OK]", bracket.ProcessResultMsg);
                Assert.StartsWith("NX part", File.ReadAllText(Path.Combine(target, "bracket.prt")));
                // the older refile in the target is kept under a dated name
                Assert.Single(Directory.GetFiles(target, "bracket*.prt").Where(f => File.ReadAllText(f) == "older refile"));
                Assert.Equal("0", job.Result("@FS/housing.prt").ProcessData_Obj.ProcessResultCode);
                var missing = job.Result("@FS/missing.prt").ProcessData_Obj;
                Assert.Equal("64,RUN-0002", missing.ProcessResultCode);
                Assert.Contains("[nRfLog:64:Refiled Part File not found]", missing.ProcessResultMsg);
            }
        }

        [Fact]
        public void PartByPartRefilesThePartsAfterAFailingOne()
        {
            using (var job = new RefileJob())
            {
                // The failing part comes first, so the run must go on to the parts after a
                // failure.
                job.AddNativePart("missing", null);
                job.AddNativePart("bracket");
                string target = job.File_DPNE("Refiled");
                Directory.CreateDirectory(target);

                job.Run("-Action", "RefileNative_2016_02", "-SubAction", "PartByPart",
                    "-RfProg_DPNE", RefileJob.Stub_DPNE("NxRefilePart", "refile_part.exe"), "-RfTarget_DP", target);

                Assert.Equal("64,RUN-0002", job.Result("@FS/missing.prt").ProcessData_Obj.ProcessResultCode);
                Assert.Equal("0", job.Result("@FS/bracket.prt").ProcessData_Obj.ProcessResultCode);
                Assert.True(File.Exists(Path.Combine(target, "bracket.prt")));
            }
        }
    }
}
