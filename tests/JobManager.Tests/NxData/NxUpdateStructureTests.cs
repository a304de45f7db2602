using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using JobManager.Tests.Lotar;
using JobManager.Tests.Tc;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.NxData
{
    [Collection("CmdTools")]
    public class NxUpdateStructureTests
    {
        /// <summary>
        /// UpdateStructure in test mode (-Test: the NX, check-out and post steps are skipped): its first step extracts the
        /// Teamcenter BOM before the update through TcExtractData with the settings its SubActionSettings XML names.
        /// </summary>
        [Fact]
        public void UpdateStructureExtractsTheTeamcenterBomBeforeTheUpdate()
        {
            using (var server = new JobServerRoot())
            using (var job = new JobFolder())
            {
                new TcDb(job);
                Directory.CreateDirectory(job.File_DPNE("SubActionSettings"));
                File.WriteAllText(job.File_DPNE(Path.Combine("SubActionSettings", "TcBom.xml")),
                    "<?xml version=\"1.0\"?>\n<SubActionSettings_cls><Name>TcBom</Name><Action>TcExtractData_2013_10</Action><Subaction>I_IR_BOM_DS_extract</Subaction>" +
                    "<SerializedParameters>SubAction:I_IR_BOM_DS_extract\n</SerializedParameters></SubActionSettings_cls>");

                int exitCode = TcDb.RunProgram(job, new[] { "-Action", "NXUpdateStructure_2018_12", "-SubAction", "UpdateStructure", "-Test",
                    "-TcBOMExtract_SubActionSettingsXml", "TcBom.xml", "-TcSQL_DP", TcDb.Sql_DP, "-JobMgrDataOrg_Root_DP", job.File_DPNE("DataOrg") }
                    .Concat(LotarJob.ServerSettings(server)).ToArray());

                Assert.Equal(0, exitCode);
                var sections = job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711/A/master/4711-A")
                    .ProcessData_Obj.ResGroups.Default;
                Assert.True(sections.ResSecGet("TCData.Pre").ResOk);
                // the pre extract of the dataset's item revision, in the dataset's folder of the job
                Assert.Contains("<ItemName>4711</ItemName>", File.ReadAllText(job.File_DPNE(Path.Combine("4711-A", "4711_A_#BOM_1pre.xml"))));
            }
        }
    }
}
