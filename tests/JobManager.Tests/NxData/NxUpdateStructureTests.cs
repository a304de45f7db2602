using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JobManager.Tests.CheckBox;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using JobManager.Tests.Lotar;
using JobManager.Tests.Tc;
using JobManagerResultSections;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;
using JobManager.Tests.Refile;

namespace JobManager.Tests.NxData
{
    [Collection("CmdTools")]
    public class NxUpdateStructureTests
    {
        /// <summary>
        /// A job of NXUpdateStructure_2018_12 on the example job (items 4711 and 4712, revision A, each with its UGMASTER
        /// dataset; the one of 4711 checked out to smith): the site's Teamcenter database, the job server's settings with the check-out utility stand-in in its
        /// scripts folder (Tools/) and the NX CheckBox stand-in in CheckBox/Bin, the part NX CheckBox reads, the
        /// SubActionSettings of the BOM extract, the two CheckBox runs and the mail, and the SMTP stand-in.
        /// </summary>
        sealed class UpdateJob : IDisposable
        {
            public readonly JobServerRoot Server = new JobServerRoot();
            public readonly JobFolder Job = new JobFolder();
            public readonly TcDb Db;
            public readonly Process Receiver;

            public UpdateJob()
            {
                Db = new TcDb(Job);
                Db.Execute("CREATE TABLE PIMANRESERVATION (puid TEXT PRIMARY KEY, rreserved_objectu TEXT, ruseru TEXT, preason TEXT);" +
                    "INSERT INTO PIMANRESERVATION VALUES ('res1', 'ds4711A', 'u_smith', 'rework')");
                string scripts = Server.Path_DPNE("90-DATA", "ACME_SettingsGlobal", "10-JobScripts");
                Directory.CreateDirectory(Path.Combine(scripts, "Tools"));
                File.Copy(RefileJob.Stub_DPNE("TcCheckOutState", "tc_co_state.exe"), Path.Combine(scripts, "Tools", "tc_co_state.exe"));
                Directory.CreateDirectory(Path.Combine(scripts, "CheckBox", "Bin"));
                File.Copy(RefileJob.Stub_DPNE("NxCheckBox", "NxCheckBox.exe"), Path.Combine(scripts, "CheckBox", "Bin", "NxCheckBox_64_11.exe"));
                Directory.CreateDirectory(Job.File_DPNE("parts"));
                File.WriteAllLines(Job.File_DPNE(Path.Combine("parts", "4711_A.prt")), new[] { "Units=MM", "Bodies=1" });
                File.WriteAllLines(Job.File_DPNE(Path.Combine("parts", "4712_A.prt")), new[] { "Units=MM", "Bodies=2" });
                File.WriteAllText(Job.File_DPNE("CBMgrConfig.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<CBConfig_Settings_cls>\n" +
                    "<CBExtractionSuffix1>CB1</CBExtractionSuffix1><CBExtractionSuffix2>CB2</CBExtractionSuffix2>\n" +
                    "<JobMgrDataOrg_Root_DP>" + Job.File_DPNE("JobMgrData") + "</JobMgrDataOrg_Root_DP><JobMgrDataOrg_Root_DP_Unix>" + Job.File_DPNE("JobMgrData") + "</JobMgrDataOrg_Root_DP_Unix>\n</CBConfig_Settings_cls>\n");
                File.WriteAllText(Job.File_DPNE("CBSettings.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls />\n");
                string cb = "NXCB_JobParaBase:''-partsdir=" + Job.File_DPNE("parts") + "''\n";
                SubActionSettings("TcBom.xml", "TcExtractData_2013_10", "SubAction:I_IR_BOM_DS_extract\nNamedRefDataExtract:ON\n");
                SubActionSettings("CB1.xml", "CBTools_2012_05", "SubAction:CBExtractExecute\n" + cb + "NXCB_CBDataAndProcessSubDir_pp:11-NXCB1Extract\nCBMgrConfigXml_usesCBVer:VER1\n");
                SubActionSettings("CB2.xml", "CBTools_2012_05", "SubAction:CBExtractExecute\n" + cb + "NXCB_CBDataAndProcessSubDir_pp:12-NXCB2Extract\nCBMgrConfigXml_usesCBVer:VER2\n");
                Directory.CreateDirectory(Job.File_DPNE("mails"));
                Receiver = Integrations.Stubs.Start("SmtpReceiver", "\"" + Job.File_DPNE("mails") + "\" 2 0");
                SubActionSettings("Mail.xml", "MailCmd", "SubAction:SendMail\nSmtpServer:127.0.0.1\nSmtpPort:" + Receiver.StandardOutput.ReadLine().Split(' ')[1] +
                    "\nSmtpUser:jobmgr\nSmtpPassword:secret\nSender:Job Manager##jobmgr@example.com\nRecToAdd:cad@example.com##CAD Support\n");
            }

            void SubActionSettings(string name, string action, string parameters)
            {
                Directory.CreateDirectory(Job.File_DPNE("SubActionSettings"));
                File.WriteAllText(Job.File_DPNE(Path.Combine("SubActionSettings", name)),
                    "<?xml version=\"1.0\"?>\n<SubActionSettings_cls><Name>" + name + "</Name><Action>" + action + "</Action>" +
                    "<SerializedParameters>" + System.Security.SecurityElement.Escape(parameters) + "</SerializedParameters></SubActionSettings_cls>");
            }

            /// <summary>Runs UpdateStructure as the Teamcenter user given (the job's -u), as the job server does.</summary>
            public int Run(string user)
            {
                Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", TcDb.Provider);
                Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", "Data Source=" + Db.Db_DPNE);
                Environment.SetEnvironmentVariable("TC_ROOT", Job.File_DPNE("tc"));
                try
                {
                    return TcDb.RunProgram(Job, new[] { "-Action", "NXUpdateStructure_2018_12", "-SubAction", "UpdateStructure",
                        "-ShellExecProg_DPNE", "Tools/tc_co_state.exe", "-u", user, "-p", "secret", "-TCGroup", "dba",
                        "-TcBOMExtract_SubActionSettingsXml", "TcBom.xml", "-NXCB1Extract_SubActionSettingsXml", "CB1.xml",
                        "-NXCB2Extract_SubActionSettingsXml", "CB2.xml", "-SendMail_SubActionSettingsXml_DPNE_p", "Mail.xml",
                        "-CBConfigXml", Job.File_DPNE("CBMgrConfig.xml"), "-CB_Setting_DPNE", Job.File_DPNE("CBSettings.xml"),
                        "-TcSQL_DP", TcDb.Sql_DP, "-JobMgrDataOrg_Root_DP", Job.File_DPNE("DataOrg") }.Concat(LotarJob.ServerSettings(Server)).ToArray());
                }
                finally
                {
                    Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", null);
                    Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", null);
                    Environment.SetEnvironmentVariable("TC_ROOT", null);
                }
            }

            public ResultSecs_cls Sections(string item = "4711")
            {
                return Job.Object(Job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), string.Format("@DB/{0}/A/master/{0}-A", item)).ProcessData_Obj.ResGroups.Default;
            }

            /// <summary>Who holds the dataset's check-out, and why ("user;reason").</summary>
            public string CheckOut(string item = "4711")
            {
                using (var connection = DbProviderFactories.GetFactory(TcDb.Provider).CreateConnection())
                {
                    connection.ConnectionString = "Data Source=" + Db.Db_DPNE;
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT u.puser_id || ';' || r.preason FROM PIMANRESERVATION r JOIN PPOM_USER u ON u.puid = r.ruseru WHERE r.rreserved_objectu = 'ds" + item + "A'";
                        return Convert.ToString(command.ExecuteScalar());
                    }
                }
            }

            /// <summary>The mails, one a dataset, in the order sent.</summary>
            public string[] Mails()
            {
                Assert.True(Receiver.WaitForExit(30000));
                return new[] { "mail1.eml", "mail2.eml" }.Select(m => File.ReadAllText(Path.Combine(Job.File_DPNE("mails"), m))).ToArray();
            }

            public void Dispose()
            {
                if (!Receiver.HasExited) Receiver.Kill();
                Receiver.Dispose();
                Job.Dispose();
                Server.Dispose();
            }
        }

        /// <summary>
        /// UpdateStructure of a dataset checked out to another user (and of one not checked out): Teamcenter BOM before (TcExtractData), NX CheckBox
        /// extraction (CBTools and its stand-in), the check-out state listed and transferred to the job's user (check-out
        /// utility stand-in), NX CheckBox update and extraction, Teamcenter BOM after, the check-out given back, both BOMs
        /// and the part's named references compared, and the result mail (MailCmd) to the SMTP stand-in.
        /// </summary>
        [Fact]
        public void UpdateStructureRunsEveryStepOnTheCheckedOutDatasetAndMailsTheResult()
        {
            using (var update = new UpdateJob())
            {
                Assert.Equal(0, update.Run("infodba"));

                var sections = update.Sections();
                foreach (string step in new[] { "TCData.Pre", "NXData.ExPre", "CoSt.GetPre", "CoSt.Set", "NXData.UpdStrExPost", "TCData.Post", "CoSt.Restore", "TC.BOMComp" })
                {
                    Assert.True(sections.ResSecGet(step).ResOk, step);
                }
                Assert.Contains("<ItemName>4711</ItemName>", File.ReadAllText(update.Job.File_DPNE(Path.Combine("4711-A", "4711_A_#BOM_1pre.xml"))));
                Assert.True(File.Exists(update.Job.File_DPNE(Path.Combine("4711-A", "4711_A_#BOM_3result.txt"))));
                // the dataset was checked out to infodba for the update, then given back to smith with his reason
                Assert.Contains("transferred from smith to infodba", File.ReadAllText(update.Job.File_DPNE(Path.Combine("4711-A", "CO2_TransUser_Log.txt"))));
                Assert.Equal("smith;rework", update.CheckOut());
                // NX (the CheckBox stand-in) does not save the part, so its named reference shows no update: the mail says ERR
                Assert.Equal("WRN:Not in Pre/Post", sections.ResSecGet("NXPrt.Saved").ResMsg);
                // the dataset of 4712 was not checked out: checked out to infodba for the update, checked in afterwards
                Assert.True(update.Sections("4712").ResSecGet("CoSt.Restore").ResOk);
                Assert.Contains("checked in (was checked out to infodba)", File.ReadAllText(update.Job.File_DPNE(Path.Combine("4712-A", "CO3_RestoreState_Log.txt"))));
                Assert.Equal("", update.CheckOut("4712"));
                string[] mails = update.Mails();
                Assert.Contains("\r\nTo: \"CAD Support\" <cad@example.com>\r\n", mails[0]);
                Assert.Contains("\r\nSubject: Autom. Strukturakt. tc10 - 4711/A - 4711-A - ERR\r\n", mails[0]);
                Assert.Contains("\r\nSubject: Autom. Strukturakt. tc10 - 4712/A - 4712-A - ERR\r\n", mails[1]);
                Assert.Contains("Update Strukture.: ERR", File.ReadAllText(update.Job.File_DPNE("MailSendContent.txt")));
            }
        }

        [Fact]
        public void UpdateStructureReadsTheCheckOutStateOfADatasetWhoseRevisionIsNotInTheJob()
        {
            using (var update = new UpdateJob())
            {
                var package = update.Job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
                foreach (var key in package.ObjectDataSet_Obj.Where(o => o.Value.ObjectClass != "DS").Select(o => o.Key).ToList())
                {
                    package.ObjectDataSet_Obj.Remove(key);
                }
                package.WriteToXml(update.Job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);

                update.Run("infodba");

                Assert.True(update.Sections().ResSecGet("CoSt.GetPre").ResOk);
                Assert.Equal("smith;rework", update.CheckOut());
            }
        }

        /// <summary>
        /// The NX update cannot load the part (its parts folder is missing), so reading its CheckBox result throws after the
        /// check-out was transferred: the check-out is still given back.
        /// </summary>
        [Fact]
        public void UpdateStructureGivesTheCheckOutBackWhenAStepAfterTheTransferThrows()
        {
            using (var update = new UpdateJob())
            {
                string cb2 = update.Job.File_DPNE(Path.Combine("SubActionSettings", "CB2.xml"));
                File.WriteAllText(cb2, File.ReadAllText(cb2).Replace(update.Job.File_DPNE("parts"), update.Job.File_DPNE("noparts")));

                update.Run("infodba");

                Assert.True(update.Sections().ResSecGet("CoSt.Set").ResOk);
                Assert.True(update.Sections().ResSecGet("CoSt.Restore").ResOk);
                Assert.Equal("smith;rework", update.CheckOut());
                Assert.Equal("", update.CheckOut("4712"));
            }
        }

        /// <summary>
        /// A check-out the job's user cannot take over (a user Teamcenter does not know): the transfer fails (0012), so
        /// neither the NX update nor the restore runs, the dataset stays checked out as it was and the mail still goes.
        /// </summary>
        [Fact]
        public void UpdateStructureDoesNotUpdateADatasetWhoseCheckOutCannotBeTransferred()
        {
            using (var update = new UpdateJob())
            {
                Assert.Equal(0, update.Run("jobmgr"));

                var sections = update.Sections();
                Assert.True(sections.ResSecGet("CoSt.GetPre").ResOk);
                Assert.Equal("0012", sections.ResSecGet("CoSt.Set").ResCode);
                Assert.Contains("ERROR: user jobmgr not found", File.ReadAllText(update.Job.File_DPNE(Path.Combine("4711-A", "CO2_TransUser_Log.txt"))));
                Assert.False(sections.ResSecGet("NXData.UpdStrExPost").ResOk);
                Assert.False(sections.ResSecGet("CoSt.Restore").ResOk);
                Assert.Equal("smith;rework", update.CheckOut());
                Assert.Contains("\r\nSubject: Autom. Strukturakt. tc10 - 4711/A - 4711-A - ERR\r\n", update.Mails()[0]);
            }
        }
    }
}
