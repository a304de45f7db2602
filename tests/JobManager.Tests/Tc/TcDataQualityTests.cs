using System.IO;
using System.Linq;
using JobManager.CmdTools.DataQuality.ConfigSettings;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// TCDataQuality's check of the job's items, revisions and datasets against the site's database (SQLite through
    /// DbProviderFactories) and the quality settings, through the program's start.
    /// </summary>
    [Collection("CmdTools")]
    public class TcDataQualityTests
    {
        [Fact]
        public void ADatasetVersionHeldByAFolderFailsTheCheckOfItsDataset()
        {
            using (var job = new JobFolder())
            {
                // The instance is not kept; only its construction for this job is needed.
                new TcDb(job);
                // Only the check of dataset versions referenced by folders runs.
                var settings = new DataQuality_Settings_cls();
                // Every property of the check behaviour type is switched off by reflection, so the
                // result rests on the one check set below, whatever checks the settings class
                // holds.
                foreach (var property in typeof(DataQuality_Settings_cls).GetProperties().Where(p => p.PropertyType == typeof(DataQuality_Settings_cls.CheckBehaviorEnum)))
                {
                    property.SetValue(settings, DataQuality_Settings_cls.CheckBehaviorEnum.OFF_Disabled);
                }
                settings.CheckDataSetVerRefferencedByFolder = DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR;
                settings.WriteSettingsFile(job.File_DPNE("TCDataQualitySettings.xml"));

                TcDb.RunProgram(job, "-Action", "TCDataQuality_2016_09", "-SubAction", "TCDataQualityCheckVer1",
                    "-TCDataQualitySettingsXML", job.File_DPNE("TCDataQualitySettings.xml"), "-TcSQL_DP", TcDb.Sql_DP,
                    "-JobMgrDataOrg_Root_DP", job.File_DPNE("DataOrg"));

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var clean = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                Assert.Equal("0", clean.ProcessResultCode);
                var held = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                // A dataset version held by the folder Home gives 230 and the message
                // [DSVerRefByFolder:ERR] under ON_Dif_asERR.
                Assert.Equal("230", held.ProcessResultCode);
                Assert.Equal("[DSVerRefByFolder:ERR]", held.ProcessResultMsg);
                Assert.Contains("DS-Ver-Puid [ds4712A_1] -> Refferenced by [Home]", File.ReadAllText(held.ProcessResultLink));
                // The revision above the failing dataset keeps code 0: the error stays on the
                // dataset object.
                Assert.Equal("0", job.Object(result, "@DB/4712/A").ProcessData_Obj.ProcessResultCode);
            }
        }
    }
}
