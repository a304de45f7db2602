using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using JobManager.Tests.CheckBox;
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
        static void SubActionSettings(JobFolder job, string name, string action, string parameters)
        {
            Directory.CreateDirectory(job.File_DPNE("SubActionSettings"));
            File.WriteAllText(job.File_DPNE(Path.Combine("SubActionSettings", name)),
                "<?xml version=\"1.0\"?>\n<SubActionSettings_cls><Name>" + name + "</Name><Action>" + action + "</Action>" +
                "<SerializedParameters>" + System.Security.SecurityElement.Escape(parameters) + "</SerializedParameters></SubActionSettings_cls>");
        }

        static string Query(TcDb db, string sql)
        {
            using (var connection = DbProviderFactories.GetFactory(TcDb.Provider).CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + db.Db_DPNE;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return Convert.ToString(command.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// UpdateStructure of a dataset checked out to another user: Teamcenter BOM before (TcExtractData), NX CheckBox
        /// extraction (CBTools and its stand-in), the check-out state listed and transferred to the job's user (check-out
        /// utility stand-in), NX CheckBox update and extraction, Teamcenter BOM after, the check-out given back, both BOMs
        /// and the part's named references compared, and the result mail (MailCmd) to the SMTP stand-in.
        /// </summary>
        [Fact]
        public void UpdateStructureRunsEveryStepOnTheCheckedOutDatasetAndMailsTheResult()
        {
            using (var server = new JobServerRoot())
            using (var job = new JobFolder())
            {
                string jobData1 = job.File_DPNE("JobData1ToProcess.xml");
                var doc = System.Xml.Linq.XDocument.Load(jobData1);
                doc.Descendants("item").Where(i => !((string)i.Descendants("ObjectCliName").First()).StartsWith("@DB/4711")).ToList().ForEach(i => i.Remove());
                doc.Save(jobData1);
                var db = new TcDb(job);
                db.Execute("CREATE TABLE PIMANRESERVATION (puid TEXT PRIMARY KEY, rreserved_objectu TEXT, ruseru TEXT, preason TEXT);" +
                    "INSERT INTO PIMANRESERVATION VALUES ('res1', 'ds4711A', 'u_smith', 'rework')");
                string[] serverArgs = LotarJob.ServerSettings(server);
                string scripts = server.Path_DPNE("90-DATA", "ACME_SettingsGlobal", "10-JobScripts");
                Directory.CreateDirectory(Path.Combine(scripts, "Tools"));
                File.Copy(CBJob.Stub_DPNE("TcCheckOutState", "tc_co_state.exe"), Path.Combine(scripts, "Tools", "tc_co_state.exe"));
                Directory.CreateDirectory(Path.Combine(scripts, "CheckBox", "Bin"));
                File.Copy(CBJob.Stub_DPNE("NxCheckBox", "NxCheckBox.exe"), Path.Combine(scripts, "CheckBox", "Bin", "NxCheckBox_64_11.exe"));
                Directory.CreateDirectory(job.File_DPNE("parts"));
                File.WriteAllLines(job.File_DPNE(Path.Combine("parts", "4711_A.prt")), new[] { "Units=MM", "Bodies=1" });
                File.WriteAllText(job.File_DPNE("CBMgrConfig.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<CBConfig_Settings_cls>\n" +
                    "<CBExtractionSuffix1>CB1</CBExtractionSuffix1><CBExtractionSuffix2>CB2</CBExtractionSuffix2>\n" +
                    "<JobMgrDataOrg_Root_DP>" + job.File_DPNE("JobMgrData") + "</JobMgrDataOrg_Root_DP><JobMgrDataOrg_Root_DP_Unix>" + job.File_DPNE("JobMgrData") + "</JobMgrDataOrg_Root_DP_Unix>\n</CBConfig_Settings_cls>\n");
                File.WriteAllText(job.File_DPNE("CBSettings.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls />\n");
                string cb = "NXCB_JobParaBase:''-partsdir=" + job.File_DPNE("parts") + "''\n";
                SubActionSettings(job, "TcBom.xml", "TcExtractData_2013_10", "SubAction:I_IR_BOM_DS_extract\nNamedRefDataExtract:ON\n");
                SubActionSettings(job, "CB1.xml", "CBTools_2012_05", "SubAction:CBExtractExecute\n" + cb + "NXCB_CBDataAndProcessSubDir_pp:11-NXCB1Extract\nCBMgrConfigXml_usesCBVer:VER1\n");
                SubActionSettings(job, "CB2.xml", "CBTools_2012_05", "SubAction:CBExtractExecute\n" + cb + "NXCB_CBDataAndProcessSubDir_pp:12-NXCB2Extract\nCBMgrConfigXml_usesCBVer:VER2\n");
                Directory.CreateDirectory(job.File_DPNE("mails"));
                using (var receiver = Integrations.Stubs.Start("SmtpReceiver", "\"" + job.File_DPNE("mails") + "\" 1 0"))
                {
                    string port = receiver.StandardOutput.ReadLine().Split(' ')[1];
                    SubActionSettings(job, "Mail.xml", "Mail", "SubAction:SendMail\nSmtpServer:127.0.0.1\nSmtpPort:" + port +
                        "\nSmtpUser:jobmgr\nSmtpPassword:secret\nSender:Job Manager##jobmgr@example.com\nRecToAdd:cad@example.com##CAD Support\n");
                    Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", TcDb.Provider);
                    Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", "Data Source=" + db.Db_DPNE);
                    Environment.SetEnvironmentVariable("TC_ROOT", job.File_DPNE("tc"));
                    try
                    {
                        int exitCode = TcDb.RunProgram(job, new[] { "-Action", "NXUpdateStructure_2018_12", "-SubAction", "UpdateStructure",
                            "-ShellExecProg_DPNE", "Tools/tc_co_state.exe", "-u", "infodba", "-p", "infodba", "-TCGroup", "dba",
                            "-TcBOMExtract_SubActionSettingsXml", "TcBom.xml", "-NXCB1Extract_SubActionSettingsXml", "CB1.xml",
                            "-NXCB2Extract_SubActionSettingsXml", "CB2.xml", "-SendMail_SubActionSettingsXml_DPNE_p", "Mail.xml",
                            "-TcSQL_DP", TcDb.Sql_DP, "-CBConfigXml", job.File_DPNE("CBMgrConfig.xml"), "-CB_Setting_DPNE", job.File_DPNE("CBSettings.xml"), "-JobMgrDataOrg_Root_DP", job.File_DPNE("DataOrg") }.Concat(serverArgs).ToArray());
                        Assert.Equal(0, exitCode);
                        var sections = job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711/A/master/4711-A")
                            .ProcessData_Obj.ResGroups.Default;
                        foreach (string step in new[] { "TCData.Pre", "NXData.ExPre", "CoSt.GetPre", "CoSt.Set", "NXData.UpdStrExPost", "TCData.Post", "CoSt.Restore", "TC.BOMComp" })
                        {
                            Assert.True(sections.ResSecGet(step).ResOk, step);
                        }
                        Assert.Contains("<ItemName>4711</ItemName>", File.ReadAllText(job.File_DPNE(Path.Combine("4711-A", "4711_A_#BOM_1pre.xml"))));
                        Assert.True(File.Exists(job.File_DPNE(Path.Combine("4711-A", "4711_A_#BOM_3result.txt"))));
                        // the dataset was checked out to infodba for the update, then given back to smith with his reason
                        Assert.Contains("transferred from smith to infodba", File.ReadAllText(job.File_DPNE(Path.Combine("4711-A", "CO2_TransUser_Log.txt"))));
                        Assert.Equal("smith;rework", Query(db, "SELECT u.puser_id || ';' || r.preason FROM PIMANRESERVATION r JOIN PPOM_USER u ON u.puid = r.ruseru WHERE r.rreserved_objectu = 'ds4711A'"));
                        // NX (the CheckBox stand-in) does not save the part, so its named reference shows no update: the mail says ERR
                        Assert.Equal("WRN:Not in Pre/Post", sections.ResSecGet("NXPrt.Saved").ResMsg);
                        Assert.True(receiver.WaitForExit(30000));
                        string mail = File.ReadAllText(Path.Combine(job.File_DPNE("mails"), "mail1.eml"));
                        Assert.Contains("\r\nTo: \"CAD Support\" <cad@example.com>\r\n", mail);
                        Assert.Contains("\r\nSubject: Autom. Strukturakt. tc10 - 4711/A - 4711-A - ERR\r\n", mail);
                        Assert.Contains("Update Strukture.: ERR", File.ReadAllText(job.File_DPNE("MailSendContent.txt")));
                    }
                    finally
                    {
                        Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", null);
                        Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", null);
                        Environment.SetEnvironmentVariable("TC_ROOT", null);
                        if (!receiver.HasExited) receiver.Kill();
                    }
                }
            }
        }
    }
}
