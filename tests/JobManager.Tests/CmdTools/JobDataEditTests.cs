/*
 * Checks the JobDataEdit_2012_09 sub-actions on a fresh JobFolder. JobData2ResultsSetProcessValue
 * writes a value to every object, EditObjects changes only the selected objects, and
 * JobData4ResultsReadFromFile takes results from a CSV. Most tests first set a known value on all
 * objects, then edit, then read JobData2Result.xml back to see which objects changed and which
 * kept the first value. The theory ties the written state to the result code and the warning flag.
 */
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.CmdTools
{
    [Collection("CmdTools")]
    public class JobDataEditTests
    {
        [Fact]
        public void EditObjectsEditsOnlyTheNamedObjectsInJobData2Result()
        {
            using (var job = new JobFolder())
            {
                // Gives every object code "0", state D.OK and message "first", so any later change
                // is visible.
                job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "JobData2ResultsSetProcessValue",
                        "-ObjProcessResultCode", "0", "-ObjProcessState", "D.OK", "-ObjProcessResultMsg", "first");

                // Only @DB/4712/A is edited. -ResultMessageAppend joins the old and new messages
                // with "; ", giving "first; second". -UpdateProcessState then derives D.ERR from
                // code "17".
                var controller = job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "EditObjects", "-EditResults",
                        "-ObjectCliNames", "@DB/4712/A", "-ResultCode", "17", "-ResultMessage", "second",
                        "-ResultMessageAppend", "-ResultMessageAppendSeparator", "; ", "-UpdateProcessState");

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var edited = job.Object(result, "@DB/4712/A");
                Assert.Equal("17", edited.ProcessData_Obj.ProcessResultCode);
                Assert.Equal("first; second", edited.ProcessData_Obj.ProcessResultMsg);
                Assert.Equal("D.ERR", edited.ObjectProcStateColStatusCur);
                // The object not named keeps the values from the first run.
                var other = job.Object(result, "@DB/4711/A");
                Assert.Equal("0", other.ProcessData_Obj.ProcessResultCode);
                Assert.Equal("first", other.ProcessData_Obj.ProcessResultMsg);
            }
        }

        [Fact]
        public void EditObjectsWithoutAJobDataFileGivesTheToolsErrorAndExitsNonZero()
        {
            using (var job = new JobFolder())
            {
                job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "JobData2ResultsSetProcessValue", "-ObjProcessResultCode", "17");

                // -JobDataXml points to a file that does not exist. The run ends with 1, and
                // JobData2Result.xml keeps the "17" set before.
                var controller = job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "EditObjects", "-EditResults",
                        "-JobDataXml", "Missing.xml");

                Assert.Equal(1, controller.ExitCode);
                Assert.Contains("does not exist", controller.Result.ErrMsg);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.All(result.ObjectDataSet_Obj.Values, o => Assert.Equal("17", o.ProcessData_Obj.ProcessResultCode));
            }
        }

        [Fact]
        public void EditObjectsWithResultCodeIncreaseOnlyKeepsAHigherCode()
        {
            using (var job = new JobFolder())
            {
                job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "JobData2ResultsSetProcessValue", "-ObjProcessResultCode", "17");

                // PUID ds4711A selects the dataset @DB/4711/A/master/4711-A. With
                // -ResultCodeIncreaseOnly, 5 does not replace the existing 17.
                job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "EditObjects", "-EditResults",
                        "-ObjectPUIDs", "ds4711A", "-ResultCode", "5", "-ResultCodeIncreaseOnly");

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("17", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultCode);
            }
        }

        /// <summary>
        /// The state comes from the code already set: "0" gives D.OK, "0" with -ResultHasWarning
        /// gives D.WRN, and "E-1" gives D.ERR.
        /// </summary>
        [Theory]
        [InlineData("0", false, "D.OK")]
        [InlineData("0", true, "D.WRN")]
        [InlineData("E-1", false, "D.ERR")]
        public void TheWrittenStateFollowsResultCodeAndWarning(string code, bool warning, string state)
        {
            using (var job = new JobFolder())
            {
                job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "JobData2ResultsSetProcessValue", "-ObjProcessResultCode", code);
                // No -ResultCode is passed, so the state is derived from the code written in the
                // step before.
                var args = new System.Collections.Generic.List<string> { "-Action", "JobDataEdit_2012_09", "-SubAction", "EditObjects", "-EditResults", "-ObjectPUIDs", "ds4711A", "-UpdateProcessState" };
                if (warning) args.Add("-ResultHasWarning");
                job.Run(args.ToArray());

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal(state, job.Object(result, "@DB/4711/A/master/4711-A").ObjectProcStateColStatusCur);
            }
        }
            [Fact]
        public void JobData4ResultsReadFromFileTakesTheResultsByPuidFromTheCsvColumnsItsHeaderNames()
        {
            using (var job = new JobFolder())
            {
                System.IO.File.WriteAllText(job.File_DPNE("ResultFile.csv"),
                    "#ResultMsg#;#PUID#;#ResultCode#\nchecked;ds4711A;0\nfailed;ir4712A;E-7\nx;nosuch;1\n");

                var controller = job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "JobData4ResultsReadFromFile",
                        "-JobDataResultFile_DPNE", job.File_DPNE("ResultFile.csv"));

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("checked", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                Assert.Equal("E-7", job.Object(result, "@DB/4712/A").ProcessData_Obj.ProcessResultCode);
                Assert.Equal("UNK-01", job.Object(result, "@DB/4711").ProcessData_Obj.ProcessResultCode);
            }
        }

        [Fact]
        public void JobData4ResultsReadFromFileWithAMissingFileEndsInError()
        {
            using (var job = new JobFolder())
            {
                // The missing CSV surfaces as a FileNotFoundException in Result.Ex, with exit code
                // 1.
                var controller = job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "JobData4ResultsReadFromFile",
                        "-JobDataResultFile_DPNE", job.File_DPNE("Missing.csv"));

                Assert.Equal(1, controller.ExitCode);
                Assert.IsType<System.IO.FileNotFoundException>(controller.Result.Ex);
            }
        }

        [Fact]
        public void JobData4ResultsReadFromFileSkipsARowTooShortToReachThePuid()
        {
            using (var job = new JobFolder())
            {
                // The row "short" has a single field and never reaches the PUID in column two, so
                // it is skipped. The next row is still applied and the exit code stays 0.
                System.IO.File.WriteAllText(job.File_DPNE("ResultFile.csv"), "#ResultMsg#;#PUID#;#ResultCode#\nshort\nchecked;ds4711A;0\n");

                var controller = job.Run("-Action", "JobDataEdit_2012_09", "-SubAction", "JobData4ResultsReadFromFile",
                        "-JobDataResultFile_DPNE", job.File_DPNE("ResultFile.csv"));

                Assert.Equal(0, controller.ExitCode);
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("checked", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
            }
        }
    }
}
