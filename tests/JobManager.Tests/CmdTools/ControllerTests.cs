/*
 * Checks how MainController finds and runs a tool from -Action. It covers an unknown action, the
 * lookup by tool name, a tool's own error, and arguments taken from a -SubActionSettingsXML file.
 * Each test runs the controller through a JobFolder, then looks at ExitCode, Result and the job's
 * JobData2Result.xml.
 */
using System.IO;
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.CmdTools
{
    /// <summary>
    /// Turns off parallel runs for every class in the "CmdTools" collection, so these test classes
    /// run one at a time.
    /// </summary>
    [CollectionDefinition("CmdTools", DisableParallelization = true)]
    public class CmdToolsCollection { }

    [Collection("CmdTools")]
    public class ControllerTests
    {
        [Fact]
        public void AnUnknownActionRunsNoToolAndEndsNonZero()
        {
            using (var job = new JobFolder())
            {
                // NoSuchTool_2000_01 matches no tool, so the run is expected to end nonzero with
                // Result null and no JobData2Result.xml written.
                var controller = job.Run("-Action", "NoSuchTool_2000_01", "-SubAction", "EditObjects");

                Assert.NotEqual(0, controller.ExitCode);
                Assert.Null(controller.Result);
                Assert.False(File.Exists(job.File_DPNE("JobData2Result.xml")));
            }
        }

        [Fact]
        public void TheActionIsFoundByTheToolsCmdToolName()
        {
            var tools = MainController.CmdToolsGet();

            // The dictionary key is the lower-case tool name, while the -Action in other tests is
            // given as "JobDataEdit_2012_09".
            Assert.Equal(typeof(JobManager.CmdTools.JobDataEdit_2012_09.Main_cls), tools["jobdataedit_2012_09"]);
        }

        [Fact]
        public void AToolsErrorEndsNonZero()
        {
            using (var job = new JobFolder())
            {
                // Here the tool itself is found but rejects the sub-action, so the error comes
                // from the tool: exit code 1, with the bad "-SubAction" named in ErrMsg.
                var controller = job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "NoSuchSubAction");

                Assert.Equal(1, controller.ExitCode);
                Assert.Contains("-SubAction NoSuchSubAction", controller.Result.ErrMsg);
            }
        }

        [Fact]
        public void SubActionSettingsXmlGivesTheToolsArguments()
        {
            using (var job = new JobFolder())
            {
                Directory.CreateDirectory(job.File_DPNE("SubActionSettings"));
                // SerializedParameters holds one name:value pair per line. Because the run passes
                // only -Action and the file name, the result code, state and message can come only
                // from this file.
                File.WriteAllText(job.File_DPNE(Path.Combine("SubActionSettings", "SetOk.xml")),
                    "<?xml version=\"1.0\"?>\n<SubActionSettings_cls><Name>SetOk</Name><Action>JobDataEdit_2012_09</Action><Subaction>JobData2ResultsSetProcessValue</Subaction>" +
                    "<SerializedParameters>SubAction:JobData2ResultsSetProcessValue\nObjProcessResultCode:0\nObjProcessState:D.OK\nObjProcessResultMsg:from settings\n</SerializedParameters></SubActionSettings_cls>");

                // Only the bare file name is passed; the file is placed under the job's
                // SubActionSettings folder.
                var controller = job.Run("-Action", "JobDataEdit_2012_09", "-SubActionSettingsXML", "SetOk.xml");

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("from settings", job.Object(result, "@DB/4711/A").ProcessData_Obj.ProcessResultMsg);
            }
        }
    }
}
