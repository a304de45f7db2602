using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// The I-deas to NX migration (MigCmm3D2NX_2013_10, CmdToolName MigIdeas2NX_2013_10) through the program's start.
    /// </summary>
    [Collection("CmdTools")]
    public class MigCmmTests
    {
        /// <summary>The example job with its two master datasets as I-deas parts, as CMM migrates them.</summary>
        private static JobFolder IdeasJob()
        {
            var job = new JobFolder();
            var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            foreach (var dataset in package.ObjectDataSet_Obj.Values.Where(o => o.ObjectClass == "DS"))
            {
                dataset.ObjectType = "IdeasPart";
            }
            package.WriteToXml(job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            return job;
        }

        [Fact]
        public void CmmResultEvalTakesEachPartsSectionOfTheCmmLog()
        {
            using (var job = IdeasJob())
            {
                Directory.CreateDirectory(job.File_DPNE("cmm"));
                File.WriteAllLines(job.File_DPNE(Path.Combine("cmm", "Job1_cmm.log")), new[]
                {
                    "CMM migration",
                    "   * Processing part 1 of 2: 4711/A-4711-A",
                    " *** Failed to create NX part 4711/A-4711-A",
                    "     progress: 4711/A-4711-A 60 %",
                    "   * Processing part 2 of 2: 4712/A-4712-A",
                    "     progress: 4712/A-4712-A 100 %",
                });

                job.Run("-Action", "MigIdeas2NX_2013_10", "-SubAction", "CMM_ResultEval");

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var failed = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal("CMMLog-101", failed.ProcessResultCode);
                Assert.StartsWith("[CMM:DoExecute:YES][CMMLog:ERR:fail.cr.NX.prt//60:%]", failed.ProcessResultMsg);
                Assert.Equal(Path.Combine("#JobLog_lnk#", "cmm", "Job1_cmm.log"), failed.ProcessResultLink.Replace('\\', Path.DirectorySeparatorChar));
                var migrated = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                Assert.StartsWith("[CMM:DoExecute:YES][CMMLog:100:%]", migrated.ProcessResultMsg);
            }
        }
    }
}
