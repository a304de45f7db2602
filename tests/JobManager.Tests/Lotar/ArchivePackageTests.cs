/*
 * Runs the long-term archiving sub-actions of LotarJob.Action on a copied job and checks their
 * files and result entries. PackageBuild moves three files into per-revision SIP folders and zips
 * them from the PI template. The first test then checks the zip, its PI XML, the SIP log and the
 * error result of a dataset lacking its .icq report. The second test starts LtArchiveService on a
 * local port, hands the zip over with LTIngestTC and fetches it back with LTRetrieveTC. JF_Run
 * adds the archive root and SIP subdirectory that every step takes and keeps the last exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;
using JobManager.Tests.Refile;

namespace JobManager.Tests.Lotar
{
    [Collection("CmdTools")]
    public class ArchivePackageTests
    {
        /// <summary>
        /// Moves 4711's STEP file and CADIQ report and 4712's STEP file into the SIP folders
        /// (archive/tc10/&lt;item&gt;/&lt;item&gt;/A/SIP), then builds the archive packages from the PI template.
        /// </summary>
        static JF_Run PackageBuild(JobFolder job)
        {
            string source_DP = Directory.CreateDirectory(job.File_DPNE("out")).FullName;
            File.WriteAllText(Path.Combine(source_DP, "4711-A.stp"), "ISO-10303-21; 4711");
            File.WriteAllText(Path.Combine(source_DP, "4711_A_prt_stp.icq"), "icq 4711");
            File.WriteAllText(Path.Combine(source_DP, "4712-A.stp"), "ISO-10303-21; 4712");
            File.WriteAllLines(job.File_DPNE("list.txt"), new[] {
                "@DB/4711/A/master/4711-A;" + Path.Combine(source_DP, "4711-A.stp"),
                "@DB/4711/A/master/4711-A;" + Path.Combine(source_DP, "4711_A_prt_stp.icq"),
                "@DB/4712/A/master/4712-A;" + Path.Combine(source_DP, "4712-A.stp") });
            var run = new JF_Run(job);
            run.Step("MoveToArchive", "-InputList", job.File_DPNE("list.txt"));
            // The result of MoveToArchive is removed so that the result read afterwards is the one
            // written by LTIngestTC_ZipGen.
            File.Delete(job.File_DPNE("JobData2Result.xml"));
            run.Step("LTIngestTC_ZipGen", "-LtPiTemplate_DPNE", LotarJob.TestData("LtPiTemplate.txt"),
                "-ZipTool_DPNE", RefileJob.Stub_DPNE("ZipTool", "7za.exe"));
            return run;
        }

        [Fact]
        public void LTIngestTC_ZipGenZipsTheTemplatesFilesWithThePiXmlAndFailsAPackageWithoutItsRequiredFile()
        {
            using (var job = LotarJob.Create())
            {
                var run = PackageBuild(job);

                Assert.Equal(0, run.LastExitCode);
                // The SIP path is archive/tc10/<item>/<item>/<revision>/SIP under the root JF_Run
                // passes, with the -SubDir SIP as its last part.
                string sip_DP = job.File_DPNE(Path.Combine("archive", "tc10", "4711", "4711", "A", "SIP"));
                string zip_DPNE = Path.Combine(sip_DP, "LOTAR-110-STEP-DRW4711-001-ir4711A.zip");
                using (var zip = ZipFile.OpenRead(zip_DPNE))
                {
                    // Ordinal ordering makes the check independent of the order entries were
                    // added: the two moved files plus the PI XML made for the package.
                    Assert.Equal(new[] { "4711-A.stp", "4711_A_prt_stp.icq", "LOTAR-110-STEP-DRW4711-001-ir4711A-PI.xml" },
                        zip.Entries.Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal));
                }
                var pi = XDocument.Load(Path.Combine(sip_DP, "LOTAR-110-STEP-DRW4711-001-ir4711A-PI.xml")).Root;
                Assert.Equal("4711-A.stp", (string)pi.Element("Content").Element("Model").Element("StepFile"));
                Assert.Equal("4711_A_prt_stp.icq", (string)pi.Element("Quality").Element("Cadiq").Element("CadiqReport"));
                // The part id is traced as item/revision, a space, then the drawing id: "4711/A
                // DRW4711-001".
                Assert.Equal("4711/A DRW4711-001", (string)pi.Element("Descriptive").Element("Part").Element("PartId"));
                // the zip itself is logged with its hash for the check after retrieval
                Assert.Contains(File.ReadAllLines(Path.Combine(sip_DP, "zzMoveToArchive_SIP.log")), l => l.EndsWith("-> " + zip_DPNE));

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var packed = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal("0", packed.ProcessResultCode);
                Assert.Equal("[LtZipGen:OK]", packed.ProcessResultMsg);
                var notPacked = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                // 4712 has no .icq file, so its package fails with 119 and its link points at the
                // error log, whose text names the search pattern that found nothing.
                Assert.Equal("119", notPacked.ProcessResultCode);
                Assert.EndsWith("zzLTZipGenError.log", notPacked.ProcessResultLink);
                Assert.Contains("Searchpattern: *.icq", File.ReadAllText(notPacked.ProcessResultLink));
            }
        }

        [Fact]
        public void LTIngestTCHandsThePackageToTheArchiveAndLTRetrieveTCGetsItBackWithTheSameHash()
        {
            using (var job = LotarJob.Create())
            {
                var run = PackageBuild(job);
                string ingest_DP = Directory.CreateDirectory(job.File_DPNE("ingest")).FullName;
                string retrieval_DP = Directory.CreateDirectory(job.File_DPNE("retrieval")).FullName;
                string store_DP = Directory.CreateDirectory(job.File_DPNE("store")).FullName;

                // LTIngestTC and LTRetrieveTC must both run inside this block, while the service
                // process lives; the asserts after it only read files.
                using (var service = new ArchiveService(ingest_DP, retrieval_DP, store_DP))
                {
                    run.Step("LTIngestTC", "-TC_ENT_WEB_CONNECTION", service.Url, "-HTTP_REQUEST_BASE_STRG", "ingest?puid=",
                        "-TC_LT_IngestFileList", "LOTAR*.zip;*-PI.xml", "-LtTcAipIngest_DP", ingest_DP, "-TimeForCheckingUploadState_min", "0");

                    Assert.Equal(0, run.LastExitCode);
                    // After ingest the zip lies in the store under ir4711A, and that folder no
                    // longer exists in the ingest folder.
                    Assert.True(File.Exists(Path.Combine(store_DP, "ir4711A", "LOTAR-110-STEP-DRW4711-001-ir4711A.zip")));
                    Assert.False(Directory.Exists(Path.Combine(ingest_DP, "ir4711A")));
                    var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                    Assert.Equal("[LtZipGen:OK][LtCopy:OK][AIP2TC:OK]", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                    // 4712, which never got a package, ends the ingest with code 1200.
                    Assert.Equal("1200", job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultCode);

                    run.Step("LTRetrieveTC", "-TC_ENT_WEB_CONNECTION", service.Url, "-HTTP_REQUEST_BASE_STRG_RETRIEVE", "retrieve?puid=",
                        "-TC_LT_IngestCheckFileList", "LOTAR*.zip", "-LtTcAipRetrieval_DP", retrieval_DP, "-TimeForCheckingDownloadState_min", "0");
                }

                Assert.Equal(0, run.LastExitCode);
                // the download folder is removed once its files are checked
                Assert.False(Directory.Exists(Path.Combine(retrieval_DP, "ir4711A")));
                var retrieved = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var ds4711 = job.Object(retrieved, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal("0", ds4711.ProcessResultCode);
                // Each step appends its tag to the message, so the fourth tag, a second AIP2TC:OK,
                // comes from the retrieval.
                Assert.Equal("[LtZipGen:OK][LtCopy:OK][AIP2TC:OK][AIP2TC:OK]", ds4711.ProcessResultMsg);
                Assert.Contains("Hash Value check of file [LOTAR-110-STEP-DRW4711-001-ir4711A.zip] before upload and after download: OK",
                    LotarJob.MessageLog(job, "LTRetrieveTC"));
            }
        }

        /// <summary>Runs the sub-actions of one job folder one after the other, with the SIP settings they share.</summary>
        sealed class JF_Run
        {
            readonly JobFolder job;
            public int LastExitCode { get; private set; }

            public JF_Run(JobFolder job_p)
            {
                job = job_p;
            }

            /// <summary>
            /// The shared arguments come first, then the step's own; LastExitCode is overwritten by
            /// every call, so a test checks it right after the step it means.
            /// </summary>
            public void Step(string subAction, params string[] args)
            {
                var all = new[] { "-Action", LotarJob.Action, "-SubAction", subAction, "-JobMgrDataOrg_Root_DP", job.File_DPNE("archive"), "-SubDir", "SIP" };
                LastExitCode = job.Run(all.Concat(args).ToArray()).ExitCode;
            }
        }

        /// <summary>The archive's web service stand-in (stubs/LtArchiveService) on a free port of 127.0.0.1.</summary>
        sealed class ArchiveService : IDisposable
        {
            readonly Process process;
            public string Url { get; }

            public ArchiveService(string ingest_DP, string retrieval_DP, string store_DP)
            {
                // Port 0 lets the system pick a free port; the listener is stopped at once so the
                // service can bind the same port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = string.Format("http://127.0.0.1:{0}/httpconnector/", port);

                var start = new ProcessStartInfo(RefileJob.Stub_DPNE("LtArchiveService", "LtArchiveService.exe"),
                    string.Format("-Url {0} -Ingest_DP \"{1}\" -Retrieval_DP \"{2}\" -Store_DP \"{3}\"", Url, ingest_DP, retrieval_DP, store_DP))
                { UseShellExecute = false, RedirectStandardOutput = true };
                process = Process.Start(start);
                // The constructor blocks until the service prints its first line, which must start
                // with "Listening on", so no step sends a request before it listens.
                string line = process.StandardOutput.ReadLine();
                Assert.StartsWith("Listening on", line);
            }

            public void Dispose()
            {
                // Kill throws InvalidOperationException when the process has already exited, which
                // is ignored; the wait of up to 5000 ms lets it end before its handle is disposed.
                try { process.Kill(); } catch (InvalidOperationException) { }
                process.WaitForExit(5000);
                process.Dispose();
            }
        }
    }
}
