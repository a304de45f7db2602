/*
 * Runs MoveToArchive with an input list and checks where each file ends up under the archive root:
 * the folder under "tc10" that the test builds for each dataset, plus -SubDir. It also checks the
 * archive log with its SHA-256 lines and the result codes. Other tests cover a copy that fails and
 * an input list that does not exist.
 */
using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Lotar
{
    [Collection("CmdTools")]
    public class MoveToArchiveTests
    {
        /// <summary>
        /// -CopyOnly leaves the source files where they were.
        /// </summary>
        [Fact]
        public void MoveToArchiveMovesTheListedFilesIntoEachDatasetsArchiveFolderAndLogsTheirHash()
        {
            using (var job = new JobFolder())
            {
                string source_DP = Directory.CreateDirectory(job.File_DPNE("out")).FullName;
                File.WriteAllText(Path.Combine(source_DP, "4711_A_prt_stp.icq"), "compare 4711");
                File.WriteAllText(Path.Combine(source_DP, "report.txt"), "report");
                // A line is either "cliName;path" or a bare path. 4712's file is never written,
                // and report.txt has no dataset in front of it.
                File.WriteAllLines(job.File_DPNE("list.txt"), new[] {
                    "@DB/4711/A/master/4711-A;" + Path.Combine(source_DP, "4711_A_prt_stp.icq"),
                    "@DB/4712/A/master/4712-A;" + Path.Combine(source_DP, "4712_A_prt_stp.icq"),
                    Path.Combine(source_DP, "report.txt") });
                string archive_DP = job.File_DPNE("archive");

                var controller = job.Run("-Action", LotarJob.Action, "-SubAction", "MoveToArchive", "-InputList", job.File_DPNE("list.txt"),
                    "-JobMgrDataOrg_Root_DP", archive_DP, "-SubDir", "LOTAR", "-ResultLinkSearchPattern", "prt_stp", "-CopyOnly");

                Assert.Equal(0, controller.ExitCode);
                // The folder of dataset 4711 with SubDir LOTAR; the 4712 folder below is built the
                // same way.
                string dir4711_DP = Path.Combine(archive_DP, "tc10", "4711", "4711", "A", "LOTAR");
                Assert.Equal("compare 4711", File.ReadAllText(Path.Combine(dir4711_DP, "4711_A_prt_stp.icq")));
                Assert.True(File.Exists(Path.Combine(source_DP, "4711_A_prt_stp.icq")));
                var log = File.ReadAllLines(Path.Combine(dir4711_DP, "zzMoveToArchive_LOTAR.log"));
                // Three log lines for the one folder of dataset 4711.
                Assert.Equal(3, log.Length);
                string hash;
                using (var sha = System.Security.Cryptography.SHA256.Create())
                {
                    // SHA-256 of the file's UTF-8 text, written as uppercase hex with two
                    // characters per byte (64 in all), as the log holds it.
                    hash = string.Concat(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("compare 4711")).Select(b => b.ToString("X2")));
                }
                Assert.Contains(log, l => l.Contains("FileToArchive:OK") && l.Contains("SHA-256:" + hash) && l.Contains("4711_A_prt_stp.icq ->"));

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var ds4711 = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal("0", ds4711.ProcessResultCode);
                Assert.Equal("[MoveToArchive:OK]", ds4711.ProcessResultExtendedData);
                // The link is the archived file that matches -ResultLinkSearchPattern "prt_stp".
                // report.txt does not match it.
                Assert.Equal(Path.Combine(dir4711_DP, "4711_A_prt_stp.icq"), ds4711.ProcessResultLink);
                // 4712's own file is missing: the step fails for it, the common file is still archived
                var ds4712 = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                // Only 4712 fails, with code 100, and the bare-path report.txt is still archived
                // in 4712's folder.
                Assert.Equal("100", ds4712.ProcessResultCode);
                Assert.Equal("[MoveToArchive:ERR]", ds4712.ProcessResultExtendedData);
                Assert.True(File.Exists(Path.Combine(archive_DP, "tc10", "4712", "4712", "A", "LOTAR", "report.txt")));
            }
        }

        [Fact]
        public void MoveToArchiveKeepsAFileItCouldNotCopy()
        {
            using (var job = new JobFolder())
            {
                string file_DPNE = job.File_DPNE("4711-A.stp");
                File.WriteAllText(file_DPNE, "ISO-10303-21");
                File.WriteAllLines(job.File_DPNE("list.txt"), new[] { "@DB/4711/A/master/4711-A;" + file_DPNE });
                string archive_DP = job.File_DPNE("archive");
                // the file's sub folder in the archive is taken by a file: the copy fails
                Directory.CreateDirectory(Path.Combine(archive_DP, "tc10", "4711", "4711", "A", "LOTAR"));
                // A file named DM sits where -FileSubDir's folder has to go, so the copy into it
                // fails.
                File.WriteAllText(Path.Combine(archive_DP, "tc10", "4711", "4711", "A", "LOTAR", "DM"), "");

                // The exit code is not checked. Without -CopyOnly, the source file must stay when
                // the copy fails.
                job.Run("-Action", LotarJob.Action, "-SubAction", "MoveToArchive", "-InputList", job.File_DPNE("list.txt"),
                    "-JobMgrDataOrg_Root_DP", archive_DP, "-SubDir", "LOTAR", "-FileSubDir", "DM");

                Assert.True(File.Exists(file_DPNE));
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("100", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultCode);
            }
        }

        [Fact]
        public void MoveToArchiveWithAnInputListThatDoesNotExistEndsWithItsError()
        {
            using (var job = new JobFolder())
            {
                var controller = job.Run("-Action", LotarJob.Action, "-SubAction", "MoveToArchive", "-InputList", job.File_DPNE("list.txt"),
                    "-JobMgrDataOrg_Root_DP", job.File_DPNE("archive"), "-SubDir", "LOTAR");

                // The missing list ends the whole run with exit code 1, and the message quotes the
                // path it was given.
                Assert.Equal(1, controller.ExitCode);
                Assert.StartsWith("Parameter -InputList '" + job.File_DPNE("list.txt") + "' does not exist.", controller.Result.ErrMsg);
            }
        }
    }
}
