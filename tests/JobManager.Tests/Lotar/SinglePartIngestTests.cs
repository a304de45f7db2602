/*
 * Checks that LTIngestU starts long-term archiving only for datasets the filter settings under
 * Y_LT_SETTINGS let through. The test rewrites the job input so both datasets carry a full drawing
 * id, are not checked and have an empty ProcStateCol03. It then sets two environment variables for
 * the run. The started dataset gets code 0, a message ending in the supplement and a link to its
 * revision folder; the other gets LT_no_start.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Lotar
{
    /// <summary>
    /// Environment variables are process-wide; xUnit runs the tests of one collection one after
    /// another, so no other CmdTools test runs while they are set.
    /// </summary>
    [Collection("CmdTools")]
    public class SinglePartIngestTests
    {
        /// <summary>
        /// Both STEP datasets are not checked yet and carry a drawing id (document.type.sheet.issue.
        /// revision.usage.language.participant); the filter settings (Y_LT_SETTINGS) let only the
        /// participant ACME start, bar the type SKETCH and give the supplement LTS1.
        /// </summary>
        [Fact]
        public void LTIngestUStartsOnlyTheDatasetsTheFilterSettingsLetThrough()
        {
            using (var server = new JobServerRoot())
            using (var job = LotarJob.Create())
            {
                // Reading and writing with code page 1252 keeps the input's characters outside
                // ASCII unchanged through the Replace calls.
                var encoding = Encoding.GetEncoding(1252);
                // 4711's id ends in the participant the filter accepts and 4712's in another; the
                // last two replacements mark both unchecked and clear the P.Run state.
                File.WriteAllText(job.File_DPNE("JobData1ToProcess.xml"), File.ReadAllText(job.File_DPNE("JobData1ToProcess.xml"), encoding)
                    .Replace("<ObjectAttr04>DRW4711-001</ObjectAttr04>", "<ObjectAttr04>DRW4711.PRT.001.A.A.P.DE.ACME</ObjectAttr04>")
                    .Replace("<ObjectAttr04>DRW4712-001</ObjectAttr04>", "<ObjectAttr04>DRW4712.PRT.001.A.A.P.DE.OTHER</ObjectAttr04>")
                    .Replace("<ObjectReleaseState />", "<ObjectReleaseState>NotChecked</ObjectReleaseState>")
                    .Replace("<ProcStateCol03>P.Run</ProcStateCol03>", "<ProcStateCol03 />"), encoding);
                Environment.SetEnvironmentVariable("Y_LT_SETTINGS", LotarJob.TestData("LtSettings"));
                Environment.SetEnvironmentVariable("ValidCheckStatusList", "CheckOK,MCheckOK,Checking,Empty,CheckError,CheckWarning,LTArchiveOK,LTArchiveERR");
                try
                {
                    var controller = job.Run(new[] { "-Action", LotarJob.Action, "-SubAction", "LTIngestU", "-JobMgrDataOrg_Root_DP", job.File_DPNE("archive") }
                        .Concat(LotarJob.ServerSettings(server)).ToArray());

                    Assert.Equal(0, controller.ExitCode);
                    var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                    var started = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                    Assert.Equal("0", started.ProcessResultCode);
                    // The message ends in LTS1, the supplement given by the filter settings.
                    Assert.Equal("RUN.STEP.start.LTS1", started.ProcessResultMsg);
                    Assert.Equal(job.File_DPNE(Path.Combine("archive", "tc10", "4711", "4711", "A")), started.ProcessResultLink);
                    Assert.Equal("LT_no_start", job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultMsg);
                }
                finally
                {
                    // Both variables are cleared in finally, so later tests see them unset even
                    // when an assert fails.
                    Environment.SetEnvironmentVariable("Y_LT_SETTINGS", null);
                    Environment.SetEnvironmentVariable("ValidCheckStatusList", null);
                }
            }
        }
    }
}
