using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using JobManager.Tests.Lotar;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// PSP2TC_2019_04's evaluations through the program's start, with the job server's settings.
    /// </summary>
    [Collection("CmdTools")]
    public class PSP2TCTests
    {
        [Fact]
        public void EvalExportMetaDataWithoutTheExportFolderEndsWithItsException()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                var controller = job.Run(new[] { "-Action", "PSP2TC_2019_04", "-SubAction", "EVAL_ExportMetaData" }.Concat(LotarJob.ServerSettings(root)).ToArray());

                Assert.Equal(1, controller.ExitCode);
                Assert.IsType<DirectoryNotFoundException>(controller.Result.Ex);
                Assert.True(File.Exists(job.File_DPNE("JobData2Result.xml")));
            }
        }

        [Fact]
        public void EvalImportMetaDataTakesTheResultsOfTheDatasetLog()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
                package.ObjectDataSet_Obj.Clear();
                foreach (var puid in new[] { "10519351.25278", "10519351.25279" })
                {
                    package.AddObjectTry(new ObjectData_cls { ObjectFromSiteID = "tc10", ObjectClass = "DS", ObjectPuid = puid, ObjectName = puid, ObjectCliName = "@DB/" + puid });
                }
                package.WriteToXml(job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
                Directory.CreateDirectory(job.File_DPNE("02-PSPExportData"));
                File.WriteAllLines(job.File_DPNE(Path.Combine("02-PSPExportData", "01_doc.eng_main.txt")), new[] { "10519351.25278\tmain", "10519351.25279\tmain" });
                Directory.CreateDirectory(job.File_DPNE("03-TCImport"));
                File.WriteAllText(job.File_DPNE(Path.Combine("03-TCImport", "ant.log")), "BUILD SUCCESSFUL");
                // the main document's result in the import log, the dataset's in the dataset log
                foreach (var log in new[] { new[] { "", "25278", "A100" }, new[] { "_file", "25279", "A101" } })
                {
                    File.WriteAllLines(job.File_DPNE(Path.Combine("03-TCImport", "dataimport_20190423000000" + log[0] + ".log")), new[]
                    {
                        "FOUND ITEM " + log[2] + " via a4_aimkey", "FOUND LATEST ITEMREVISION 01",
                        "Setting ITEM: object_name=x ,a4_aimkey=10519351." + log[1] + ",", "--- Result : success",
                    });
                }

                job.Run(new[] { "-Action", "PSP2TC_2019_04", "-SubAction", "EVAL_ImportMetaData", "-TimeStamp", "20190423000000" }.Concat(LotarJob.ServerSettings(root)).ToArray());

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.True(job.Object(result, "@DB/10519351.25278").ProcessData_Obj.ResGroups.Default.ResSecGet("TC-Imp").ResOk);
                Assert.True(job.Object(result, "@DB/10519351.25279").ProcessData_Obj.ResGroups.Default.ResSecGet("TC-Imp").ResOk);
            }
        }
    }
}
