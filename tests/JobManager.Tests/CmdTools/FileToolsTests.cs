/*
 * Runs JobDataExtract_2013_10, JobControl_2018_10, SystemTools_2017_07 and
 * N11NcTo12NcRename_2014_10 on a fresh JobFolder each. Each test then checks the files and job
 * data the tool leaves behind. Results are read back from files in the job folder or through
 * JobFolder.Read and JobFolder.Object. Several tests also check the error paths: missing or bad
 * parameters, and a missing selector or result file.
 */
using System.IO;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.CmdTools
{
    /// <summary>
    /// JobDataExtract_2013_10, JobControl_2018_10, SystemTools_2017_07 and N11NcTo12NcRename_2014_10 on the example job folder.
    /// </summary>
    [Collection("CmdTools")]
    public class FileToolsTests
    {
        [Fact]
        public void JobDataExtractWritesTheFormattedLinesOfTheSelectedClass()
        {
            using (var job = new JobFolder())
            {
                // Each #Name# in -format is filled from an object of class DS, so
                // "#ItemId#;#Rev#;#ObjectName#" gives "4711;A;4711-A"; -HeaderLine is written
                // first.
                var controller = job.Run("-Action", "JobDataExtract_2013_10", "-SubAction", "InputListExtract",
                    "-inputList_DPNE", job.File_DPNE("InputList.txt"), "-format", "#ItemId#;#Rev#;#ObjectName#", "-objectClass", "DS", "-HeaderLine", "ItemId;RevId;Name");

                Assert.Equal(0, controller.ExitCode);
                // Empty lines are filtered out, so only the header and the data lines are
                // compared.
                Assert.Equal(new[] { "ItemId;RevId;Name", "4711;A;4711-A", "4712;A;4712-A" },
                    File.ReadAllLines(job.File_DPNE("InputList.txt")).Where(l => l != "").ToArray());
            }
        }

        [Fact]
        public void JobControlAppendsTheStatusWithTheRuleNameOfThePacket()
        {
            using (var job = new JobFolder())
            {
                // "#Current#" as -Name resolves to the rule name of the running packet, and status
                // OFF is expected to be stored as Inactiv.
                var controller = job.Run("-Action", "JobControl_2018_10", "-SubAction", "ControlActivStatus",
                    "-Type", "JobRule", "-Name", "#Current#", "-Status", "OFF", "-Description", "stop");

                Assert.Equal(0, controller.ExitCode);
                // Single() also checks that exactly one status entry was appended to
                // zzJobProcessInfo.xml.
                var info = JobProcessInfo.LoadFromFile(job.File_DPNE("zzJobProcessInfo.xml"));
                var status = info.JobControlActiveStatusList.Single();
                Assert.Equal("JOBDATAEDIT_EXAMPLE", status.Name);
                Assert.Equal(JobControlActivStatusEnum.Inactiv, status.Status);
                Assert.Equal("tc10_JobDataEdit_Example_01_A1", status.JobPacketName);
            }
        }

        [Fact]
        public void JobControlReportsEveryBadParameterWithTheLastCode()
        {
            using (var job = new JobFolder())
            {
                // "Foo" is not a valid -Type and -Name is missing. Both problems are expected in
                // one ResultMsg, with the code 300 left in ResultCode.
                var controller = job.Run("-Action", "JobControl_2018_10", "-SubAction", "ControlActivStatus", "-Type", "Foo", "-Status", "ON");

                Assert.Equal(1, controller.ExitCode);
                Assert.Equal(300, controller.Result.ResultCode);
                Assert.Contains("Check parameter type", controller.Result.ResultMsg);
                Assert.Contains("Check parameter name", controller.Result.ResultMsg);
            }
        }

        [Fact]
        public void SystemToolsCreatesATemplateForAMissingSelectorAndReadsItNextTime()
        {
            using (var job = new JobFolder())
            {
                // The selector does not exist yet.
                string selector = job.File_DPNE(Path.Combine("ActionSettings", "CleanJobDef.xml"));

                var first = job.Run("-Action", "SystemTools_2017_07", "-SubAction", "CleanJobFiles", "-CleanJobSettings_DPNE", selector);
                // The first run fails with "ERR:fnf:" but writes a template containing a *.syslog
                // mask at the selector path. The second run reads that template and ends with 0.
                Assert.Equal(1, first.ExitCode);
                Assert.Contains("ERR:fnf:", first.Result.ErrMsg);
                Assert.Contains("*.syslog", File.ReadAllText(selector));

                var second = job.Run("-Action", "SystemTools_2017_07", "-SubAction", "CleanJobFiles", "-CleanJobSettings_DPNE", selector);
                Assert.Equal(0, second.ExitCode);

                // Without -CleanJobSettings_DPNE, the message reports the setting as
                // "-CleanJobDef_xml_DPNE = ''".
                var empty = job.Run("-Action", "SystemTools_2017_07", "-SubAction", "CleanJobFiles");
                Assert.Equal(1, empty.ExitCode);
                Assert.Contains("-CleanJobDef_xml_DPNE = ''", empty.Result.ErrMsg);
            }
        }

        [Fact]
        public void SystemToolsDeletesTheSelectedFilesOverTheSizeAndKeepsTheOthers()
        {
            using (var job = new JobFolder())
            {
                string selector = job.File_DPNE("CleanJobDef.xml");
                // One rule: delete files matching *.syslog under the job root (#JobRoot_DP#) that
                // are larger than 100 bytes.
                File.WriteAllText(selector, "<FileCleanSelector_cls><FileIdentifications><fileSearchMasks><FileIdentification_cls>" +
                    "<FiAction>FiAc01_Delete</FiAction><DirRoot>#JobRoot_DP#</DirRoot><fileNE_SearchMasks>*.syslog</fileNE_SearchMasks>" +
                    "<SizeGreaterThenByte>100</SizeGreaterThenByte></FileIdentification_cls></fileSearchMasks></FileIdentifications></FileCleanSelector_cls>");
                // Three cases. sub\big.syslog (500 bytes) matches the mask and the size, and lies
                // in a subfolder, so the search must recurse; it is deleted. small.syslog (1 byte)
                // is under the size and is kept. big.log (500 bytes) misses the mask and is kept.
                Directory.CreateDirectory(job.File_DPNE("sub"));
                File.WriteAllText(job.File_DPNE(Path.Combine("sub", "big.syslog")), new string('x', 500));
                File.WriteAllText(job.File_DPNE("small.syslog"), "x");
                File.WriteAllText(job.File_DPNE("big.log"), new string('x', 500));

                var controller = job.Run("-Action", "SystemTools_2017_07", "-SubAction", "CleanJobFiles", "-CleanJobSettings_DPNE", selector);

                Assert.Equal(0, controller.ExitCode);
                Assert.False(File.Exists(job.File_DPNE(Path.Combine("sub", "big.syslog"))));
                Assert.True(File.Exists(job.File_DPNE("small.syslog")));
                Assert.True(File.Exists(job.File_DPNE("big.log")));
            }
        }

        [Fact]
        public void N11NcInputListGenListsTheItemsAndMarksAllObjectsUnknown()
        {
            using (var job = new JobFolder())
            {
                // Every object in JobData2Result.xml is expected to get result code "JM-999001".
                var controller = job.Run("-Action", "N11NcTo12NcRename_2014_10", "-SubAction", "InputListGen", "-InputList_DPNE", job.File_DPNE("InputList.txt"));

                Assert.Equal(0, controller.ExitCode);
                // One line per item: the item id, then "i" plus the id.
                Assert.Equal(new[] { "4711;i4711", "4712;i4712" }, File.ReadAllLines(job.File_DPNE("InputList.txt")));
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.All(result.ObjectDataSet_Obj.Values, o => Assert.Equal("JM-999001", o.ProcessData_Obj.ProcessResultCode));
            }
        }

        [Fact]
        public void N11NcResultEvalCopiesTheItemsResultToItsRevisionsAndDatasets()
        {
            using (var job = new JobFolder())
            {
                // The rename result and log come from the example job's 11NcTo12Nc folder, not
                // from the temp job folder.
                string dir = Path.Combine(JobFolder.ExampleJob_DP, "11NcTo12Nc");
                var controller = job.Run("-Action", "N11NcTo12NcRename_2014_10", "-SubAction", "ResultEval",
                    "-ResultXml_DPNE", Path.Combine(dir, "RenameResult.xml"), "-LogFile_DPNE", Path.Combine(dir, "RenameLog.txt"));

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                // The dataset of item 4711 is expected to get code "0", its rename recorded as
                // extended data, and state D.OK. Item 4712 gets "100".
                var renamedDs = job.Object(result, "@DB/4711/A/master/4711-A");
                Assert.Equal("0", renamedDs.ProcessData_Obj.ProcessResultCode);
                Assert.Equal("[Item:4711 -> 12-4711][Rev:A -> 01]", renamedDs.ProcessData_Obj.ProcessResultExtendedData);
                Assert.Equal("D.OK", renamedDs.ObjectProcStateColStatusCur);
                Assert.Equal("100", job.Object(result, "@DB/4712/A").ProcessData_Obj.ProcessResultCode);
                // The post actions carry the new names of item 4711, its revision and its dataset,
                // in that order.
                var postActions = JobData4PostAction_cls.ReadFromXml(job.File_DPNE("JobData4PostAction.xml"));
                Assert.Equal(new[] { "@DB/12-4711", "@DB/12-4711/01", "@DB/12-4711/01/master/12-4711-01" },
                    postActions.PostActions.Select(p => (string)p.ObjectDataToUpdate.Single(u => u.SQLColumnName == "ObjectCliName").Value).ToArray());
            }
        }

        [Fact]
        public void N11NcResultEvalWithoutAResultFileMarksTheItemsNotFound()
        {
            using (var job = new JobFolder())
            {
                // Missing result and log files still give exit code 0; every object is instead
                // marked as not found.
                var controller = job.Run("-Action", "N11NcTo12NcRename_2014_10", "-SubAction", "ResultEval",
                    "-ResultXml_DPNE", job.File_DPNE("Missing.xml"), "-LogFile_DPNE", job.File_DPNE("Missing.txt"));

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.All(result.ObjectDataSet_Obj.Values, o => Assert.Equal("[11NcTo12Nc:ERR:not found in result file]", o.ProcessData_Obj.ProcessResultMsg));
            }
        }

        [Fact]
        public void N11NcInputListGenWithoutAListPathEndsInError()
        {
            using (var job = new JobFolder())
            {
                // Without -InputList_DPNE the run ends with 1, and every object gets result code
                // "100".
                var controller = job.Run("-Action", "N11NcTo12NcRename_2014_10", "-SubAction", "InputListGen");

                Assert.Equal(1, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.All(result.ObjectDataSet_Obj.Values, o => Assert.Equal("100", o.ProcessData_Obj.ProcessResultCode));
            }
        }
    }
}
