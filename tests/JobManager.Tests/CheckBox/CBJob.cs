using System;
using System.IO;
using System.Linq;
using JobManager.CmdTools.Controller;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using JobManager.Tests.Refile;

namespace JobManager.Tests.CheckBox
{
    /// <summary>
    /// A job of CBTools_2012_05 on a copy of the example job folder (items 4711 and 4712, each with its UGMASTER
    /// dataset): the CheckBox configuration (extractions CB1 and CB2, the JobMgrData archive in the job folder, the
    /// image converter stand-in), the extraction's result classification, the compare settings, the job server's
    /// settings file with the NX CheckBox stand-in in its CheckBox bin folder, and the parts NX CheckBox reads (one
    /// folder per extraction).
    /// </summary>
    public sealed class CBJob : IDisposable
    {
        readonly JobFolder job_m = new JobFolder();
        readonly JobServerRoot server_m = new JobServerRoot();

        public CBJob(string configElements = "")
        {
            // the server settings the tool loads (-JM_Setting_DPNE); the drawing index's database is 127.0.0.1 port 1,
            // where no SQL Server answers
            var settings_l = new Settings_cls();
            settings_l.ServerSettings.Licence_Customer_NameShort = "ACME";
            settings_l.ServerSettings.MSSQL_DB_Server = "127.0.0.1,1";
            settings_l.ServerSettings.MSSQL_DB_ConnectionTimeout = 2;
            settings_l.ServerSettings.MSSQL_DB_Dir = server_m.Path_DPNE("MSSQL");
            settings_l.ServerSettings_Save();
            // and the licence file beside it, which the load reads (the tools do not check its key)
            var licence_l = new Licence_cls { Licence_Customer_NameShort = "ACME", Licence_Key = "ACME-000000-000000-000000-000000" };
            new VALSALOR.Tools.JF_ObjectSerialization_cls().WriteToXML_DPNE(licence_l, server_m.Path_DPNE("01-BinServer.Custom", "JobMangerV3_Licence-ACME.xml"), System.Text.Encoding.GetEncoding(1252));
            // ..\90-DATA\<customer>_SettingsGlobal\10-JobScripts\CheckBox\Bin, where the tool looks for NxCheckBox_*64*_*11*.exe
            string bin_l = server_m.Path_DPNE("90-DATA", "ACME_SettingsGlobal", "10-JobScripts", "CheckBox", "Bin");
            Directory.CreateDirectory(bin_l);
            File.Copy(RefileJob.Stub_DPNE("NxCheckBox", "NxCheckBox.exe"), Path.Combine(bin_l, "NxCheckBox_64_11.exe"));
            Directory.CreateDirectory(Archive_DP);
            File.WriteAllText(File_DPNE("CBMgrConfig.xml"),
$@"<?xml version=""1.0"" encoding=""utf-8""?>
<CBConfig_Settings_cls>
  <CBExtractionSuffix1>CB1</CBExtractionSuffix1>
  <CBExtractionSuffix2>CB2</CBExtractionSuffix2>
  <CBExtractionResultClassification_DPNE>{File_DPNE("CBExtract_ResultClassification.xml")}</CBExtractionResultClassification_DPNE>
  <JobMgrDataOrg_Root_DP>{Archive_DP}</JobMgrDataOrg_Root_DP>
  <JobMgrDataOrg_Root_DP_Unix>{Archive_DP}</JobMgrDataOrg_Root_DP_Unix>
  <CgmToTif_cmdProg>{RefileJob.Stub_DPNE("Cgm2Tiff", "cgm2tiff.exe")}</CgmToTif_cmdProg>
  {configElements}
</CBConfig_Settings_cls>
");
            File.WriteAllText(File_DPNE("CBExtract_ResultClassification.xml"),
@"<?xml version=""1.0"" encoding=""utf-8""?>
<ResultClassiRules_cls>
  <ResultClassiRules_Obj>
    <ResultClassiRule_cls Activ=""true"" ResultCode=""CB-MD-01"" ResultStatus=""4"" ResultHasWaring=""false"" ResultMsg=""body not solid"">
      <ConditionTextContainsKey>not solid</ConditionTextContainsKey>
    </ResultClassiRule_cls>
  </ResultClassiRules_Obj>
</ResultClassiRules_cls>
");
            File.WriteAllText(File_DPNE("CBSettings.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls />\n");
        }

        public string Root_DP => job_m.Root_DP;

        public string Archive_DP => File_DPNE("JobMgrData");

        public string File_DPNE(string name) => job_m.File_DPNE(name);

        /// <summary>The object's folder in the archive (site tc10, first 5 characters of the item, item, revision).</summary>
        public string ArchiveDir_DP(string item) => Path.Combine(Archive_DP, "tc10", item, item, "A");

        /// <summary>A part NX CheckBox reads in extraction n: "key=value" lines (see stubs/NxCheckBox).</summary>
        public void Part(int n, string item, params string[] lines)
        {
            string dir_l = File_DPNE("parts" + n);
            Directory.CreateDirectory(dir_l);
            File.WriteAllLines(Path.Combine(dir_l, item + "_A.prt"), lines);
        }

        public string ExtractDir_DP(int n) => File_DPNE(string.Format("1{0}-NXCB{0}Extract", n));

        /// <summary>Runs -Action CBTools_2012_05 -SubAction ... with this job's configuration.</summary>
        public MainController Run(string subAction, params string[] args)
        {
            return job_m.Run(new[] { "-Action", "CBTools_2012_05", "-SubAction", subAction, "-CBConfigXml", File_DPNE("CBMgrConfig.xml"),
                "-CB_Setting_DPNE", File_DPNE("CBSettings.xml"), "-JM_Setting_DPNE", server_m.ServerSettingsXML_DPNE,
                "-JobMgr_Setting_UNIX_DPNE", server_m.ServerSettingsXML_DPNE }.Concat(args).ToArray());
        }

        /// <summary>Extraction n of the job's parts with NX CheckBox, then its move to the archive.</summary>
        public void ExtractAndArchive(int n)
        {
            Run("CBExtractExecute", "-NXCB_JobParaBase", "''-partsdir=" + File_DPNE("parts" + n) + "''",
                "-NXCB_CBDataAndProcessSubDir_pp", Path.GetFileName(ExtractDir_DP(n)));
            string dir_l = ExtractDir_DP(n);
            Run("CBMoveCBFilesToCBArchiv", "-CBPara_result", Path.Combine(dir_l, "03-NXCBResult.csv"), "-CBPara_outdir", dir_l,
                "-CBPara_ExtractCGM_toDir", dir_l, "-CBPara_log", Path.Combine(dir_l, "02-NXCBLog.txt"), "-CBMgrConfigXml_usesCBVer", "VER" + n);
        }

        /// <summary>
        /// Edits the job's JobData1ToProcess.xml: keeps only the objects of the given class and sets the release state
        /// of the objects named.
        /// </summary>
        public void JobObjects(string objectClass, string releaseState, params string[] cliNames)
        {
            string file_l = File_DPNE("JobData1ToProcess.xml");
            var doc_l = System.Xml.Linq.XDocument.Load(file_l);
            foreach (var item_l in doc_l.Descendants("item").ToList())
            {
                var data_l = item_l.Descendants("ObjectData_cls").First();
                if ((string)data_l.Element("ObjectClass") != objectClass)
                {
                    item_l.Remove();
                }
                else if (cliNames.Contains((string)data_l.Element("ObjectCliName")))
                {
                    data_l.Element("ObjectReleaseState").Value = releaseState;
                }
            }
            doc_l.Save(file_l);
        }

        public ObjectProcessData_cls Result(string cliName)
        {
            var result_l = job_m.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
            return job_m.Object(result_l, cliName).ProcessData_Obj;
        }

        public void Dispose()
        {
            job_m.Dispose();
            server_m.Dispose();
        }
    }
}
