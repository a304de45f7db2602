/*
 * Runs the DSC_SAPIntegration_2017_12 action end to end, one sub-action per test. Each test saves
 * job server settings and a licence file into a temporary root, then fills a file store with one
 * folder per document key. It starts the PlmWebFunctionHandlerStandIn service on a free loopback
 * port over that store and writes a job whose site names the service URL. Only then does it call
 * JobFolder.Run. The order is required because the job file embeds the URL of a service that must
 * already be running. The assertions check the exit code, the part files and lock files left in
 * the store, and the result tags each dataset gets in JobData2Result_xml.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using Stubs.SAPWebService;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// DSC_SAPIntegration_2017_12 against the stand-in of the SAP PLM web service: the job's site names the service,
    /// the job's two NX datasets carry their SAP document keys as Puid. The tools load the job server's settings
    /// (a settings file saved in a job server tree, with its licence file).
    /// </summary>
    [Collection("JobServer")]
    public class DscSapTests
    {
        /// <summary>
        /// Document keys used in three places: the service's document table, the job datasets'
        /// Puid, and the store. In the store, a key names a document's folder, and the key plus
        /// ".lock" names its lock file.
        /// </summary>
        const string Key4711 = "D4711 A 01";
        const string Key4712 = "D4712 A 01";

        /// <summary>
        /// Binding to port 0 makes the OS assign a free ephemeral port. The listener is stopped at
        /// once, so the service can bind that port next.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // LocalEndpoint holds the assigned port only after Start; before that the endpoint
            // still reads port 0.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Saves the settings the tools load through -JM_Setting_DPNE: a customer short name, a
        /// work instance name and an MSSQL_DB_Dir inside the root. Alongside them it writes a
        /// licence object into 01-BinServer.Custom, under a file name that repeats the same
        /// customer short name.
        /// </summary>
        static void ServerSettingsSave(JobServerRoot root)
        {
            var settings = new Settings_cls();
            settings.ServerSettings.Licence_Customer_NameShort = "ACME";
            settings.ServerSettings.JobServer_WorkInstanceNameCurr = "Test";
            settings.ServerSettings.MSSQL_DB_Dir = root.Path_DPNE("MSSQL");
            settings.ServerSettings_Save();
            // The licence goes through the shared object serialization with code page 1252, giving
            // the settings a licence that stays valid for the tests' runs.
            new JF_ObjectSerialization_cls().WriteToXML_DPNE(new Licence_cls { Licence_Customer_NameShort = "ACME", Licence_validUntil_Date = new DateTime(2030, 12, 31) },
                root.Path_DPNE("01-BinServer.Custom", "JobMangerV3_Licence-ACME.xml"), System.Text.Encoding.GetEncoding(1252));
        }

        /// <summary>
        /// Builds the job's input file by taking the template from test data and adding a site that
        /// points at the service. It also gives both NX datasets the document keys the service
        /// knows.
        /// </summary>
        static void DscJobWrite(JobFolder job, string serviceUrl)
        {
            // Overwrite is on, so the template replaces any JobData1ToProcess.xml already in the
            // job folder.
            File.Copy(Path.Combine(Stubs.TestData_DP("Job_GB_SAP"), "JobData1ToProcess.xml"), job.File_DPNE("JobData1ToProcess.xml"), true);
            var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            // The site is marked both active and found; SiteID tc10 is the site name the datasets
            // are matched against here.
            var site = new SiteDef_cls { SiteID = "tc10", SiteAktive_bol = true, SiteDefFound_bol = true };
            site.SAPSystemSettings.URL = serviceUrl;
            package.SiteDefs_Obj.Add(site);
            // The Puid is the dataset's document key at the service. Dataset 4711-A gets Key4711
            // and 4712-A gets Key4712.
            job.Object(package, "@DB/4711/A/master/4711-A").ObjectPuid = Key4711;
            job.Object(package, "@DB/4712/A/master/4712-A").ObjectPuid = Key4712;
            package.WriteToXml(job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
        }

        [Fact]
        public void TheCustomProcessWorksOnTheCheckedOutFilesWhichGoBackToSap()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                ServerSettingsSave(root);
                // The store lives inside the job folder, so it is removed together with the job.
                string store_DP = job.File_DPNE("SAPStore");
                Directory.CreateDirectory(Path.Combine(store_DP, Key4711));
                File.WriteAllText(Path.Combine(store_DP, Key4711, "4711-a.prt"), "NX part 4711-A");
                // SAP knows 4712 too, but holds no file for it: its check-out fails, so it is only unlocked
                var documents = new Dictionary<string, DateTime> { { Key4711, new DateTime(2024, 5, 17, 8, 30, 0) }, { Key4712, new DateTime(2024, 5, 17, 8, 31, 0) } };
                // The service serves the documents from store_DP, so check-out and check-in read
                // and write the files the assertions inspect.
                using (var sap = new PlmWebFunctionHandlerStandIn(FreePort(), documents, store_DP))
                {
                    DscJobWrite(job, sap.Url);
                    // 01-DataToProcess is the job folder where checked-out files are placed for
                    // processing. The custom process gets its part path from there.
                    string data_DP = job.File_DPNE("01-DataToProcess");
                    // the customer's process: updates the part it is given
                    File.WriteAllText(job.File_DPNE("PartUpdate.sh"), "echo processed >> \"$1\"\n");

                    // -CustomProcessProgram_Args passes the script and the path of 4711-a.prt in
                    // 01-DataToProcess, so /bin/sh appends "processed" to the checked-out copy.
                    var controller = job.Run("-Action", "DSC_SAPIntegration_2017_12", "-SubAction", "DSC_SAPCustomProcess",
                        "-JM_Setting_DPNE", root.ServerSettingsXML_DPNE, "-JobMgr_Setting_UNIX_DPNE", root.ServerSettingsXML_DPNE,
                        "-CheckOutStatusSet", "ON", "-TryRun", "OFF", "-Verbose", "-CustomProcessProgram_DPNE", "/bin/sh",
                        "-CustomProcessProgram_Args", job.File_DPNE("PartUpdate.sh") + " " + Path.Combine(data_DP, "4711-a.prt"));

                    Assert.Equal(0, controller.ExitCode);
                    // Worked result: the store file held "NX part 4711-A" with no newline, and
                    // echo appends "processed\n". The file checked back in therefore reads "NX
                    // part 4711-Aprocessed\n", which shows the data folder's copy went back to the
                    // store.
                    Assert.Equal("NX part 4711-Aprocessed\n", File.ReadAllText(Path.Combine(store_DP, Key4711, "4711-a.prt")));
                    // After check-in, no lock file remains beside the document folder.
                    Assert.False(File.Exists(Path.Combine(store_DP, Key4711 + ".lock")));
                    var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                    // The tags follow the step order: process control, get from the service,
                    // custom process result, then back to the service as check-in (CI).
                    Assert.Equal("[PContr:OK][SAPget:OK][CPRes:OK][SAPback:CI:OK]", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                    // 4712 has no file, so the get fails with DSC010. The custom process result is
                    // then UNK, and the document is only unlocked (UL) instead of checked in.
                    Assert.Equal("[PContr:OK][SAPget:DSC010][CPRes:UNK][SAPback:UL:OK]", job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultMsg);
                    // The unlock of 4712 reaches the service as its last request,
                    // PlmServiceFunctionDocCheckoutCancel.
                    Assert.Contains("PlmServiceFunctionDocCheckoutCancel", sap.Requests.Last());
                }
            }
        }

        /// <summary>
        /// With PUV1 the part utility (-RfProg_DPNE) runs instead of a custom program, and the
        /// updated part is checked in.
        /// </summary>
        [Fact]
        public void ThePartUpdateRunsThePartUtilityOverTheCheckedOutFolderAndChecksTheUpdatedPartIn()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                ServerSettingsSave(root);
                string store_DP = job.File_DPNE("SAPStore");
                Directory.CreateDirectory(Path.Combine(store_DP, Key4711));
                File.WriteAllText(Path.Combine(store_DP, Key4711, "4711-a.prt"), "NX part 4711-A");
                var documents = new Dictionary<string, DateTime> { { Key4711, new DateTime(2024, 5, 17, 8, 30, 0) }, { Key4712, new DateTime(2024, 5, 17, 8, 31, 0) } };
                using (var sap = new PlmWebFunctionHandlerStandIn(FreePort(), documents, store_DP))
                {
                    DscJobWrite(job, sap.Url);
                    // The compiled NxPartUtility stub's part_utility executable, which appends an
                    // "updated" line to the part.
                    string partUtility_DPNE = Stubs.Exe_DPNE("NxPartUtility", "part_utility");

                    // PUV1 'Part Update only': check-out, the part utility over the check-out folder, check-in
                    var controller = job.Run("-Action", "DSC_SAPIntegration_2017_12", "-SubAction", "DSC_SAPNxPartProcess",
                        "-JM_Setting_DPNE", root.ServerSettingsXML_DPNE, "-JobMgr_Setting_UNIX_DPNE", root.ServerSettingsXML_DPNE,
                        "-PartProcessMethode", "PUV1", "-CheckOutStatusSet", "ON", "-TryRun", "OFF", "-RfProg_DPNE", partUtility_DPNE);

                    Assert.Equal(0, controller.ExitCode);
                    // The stored part now begins with its old text, a platform newline and
                    // "updated ", so the stub's output is what was checked in.
                    Assert.StartsWith("NX part 4711-A" + Environment.NewLine + "updated ", File.ReadAllText(Path.Combine(store_DP, Key4711, "4711-a.prt")));
                    Assert.False(File.Exists(Path.Combine(store_DP, Key4711 + ".lock")));
                    var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                    // [Rf:OK] is the part utility's step result; [SAPback:CI:OK] follows it in the
                    // same message.
                    Assert.Contains("[Rf:OK]", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                    Assert.Contains("[SAPback:CI:OK]", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                }
            }
        }

        /// <summary>
        /// Checks that the NX syslog section the part utility's log points to is matched against
        /// custom result classification rules, and that the matching rule's message lands at the
        /// end of the result.
        /// </summary>
        [Fact]
        public void ThePartUpdateClassifiesThePartsSyslogSectionByTheCustomRules()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                ServerSettingsSave(root);
                string store_DP = job.File_DPNE("SAPStore");
                Directory.CreateDirectory(Path.Combine(store_DP, Key4711));
                File.WriteAllText(Path.Combine(store_DP, Key4711, "4711-a.prt"), "NX part 4711-A");
                var documents = new Dictionary<string, DateTime> { { Key4711, new DateTime(2024, 5, 17, 8, 30, 0) }, { Key4712, new DateTime(2024, 5, 17, 8, 31, 0) } };
                using (var sap = new PlmWebFunctionHandlerStandIn(FreePort(), documents, store_DP))
                {
                    DscJobWrite(job, sap.Url);
                    // the dataset's NX version info, which the evaluation fills from the syslog
                    var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
                    // The dataset gets an empty NXVersionInfo_Obj before the run, and the package
                    // is written back. The evaluation fills this object from the syslog.
                    job.Object(package, "@DB/4711/A/master/4711-A").NXVersionInfo_Obj = new NXVersionInfo_cls();
                    package.WriteToXml(job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
                    // the part utility over the check-out folder (-d ... -o ... -ll <log>), whose log names the NX syslog
                    // with the part's section
                    string syslog = job.File_DPNE("part_utility.syslog");
                    // A shell script stands in for the part utility. Per the argument layout "-d
                    // dir -o dir -ll log", $2 is the check-out folder, $4 the output folder and $6
                    // the log file.
                    string partUtility = job.File_DPNE("part_utility.sh");
                    // The script copies the parts to the output folder. Its log names the syslog
                    // file, the output copy of 4711-a.prt and a PASS status.
                    File.WriteAllText(partUtility, "#!/bin/sh\ncp \"$2\"/*.prt \"$4\"/\nprintf 'SYSTEM LOG: %s\\n  File Name: %s\\n  Status: PASS\\n' '" + syslog + "' \"$4/4711-a.prt\" > \"$6\"\n");
                    // The syslog holds the part's section from its load to its save, with one
                    // warning line inside it.
                    File.WriteAllText(syslog, "Loading C:\\parts\\4711-a.prt\nWarning: 2 faces lost\nSaved Basic C:\\parts\\4711-a.prt\n");
                    // The script is run directly as the program, so it needs execute permission
                    // first; WaitForExit makes sure chmod is done before the run.
                    Process.Start("chmod", "+x " + partUtility).WaitForExit();
                    string rules = job.File_DPNE("PU_ResClRules.xml");
                    // One active rule: any text containing "faces lost" gives code PU-01, status 2
                    // and a warning, with the message "faces lost".
                    File.WriteAllText(rules, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ResultClassiRules_cls><ResultClassiRules_Obj>" +
                        "<ResultClassiRule_cls Activ=\"true\" ResultCode=\"PU-01\" ResultStatus=\"2\" ResultHasWaring=\"true\" ResultMsg=\"faces lost\">" +
                        "<ConditionTextContainsKey>faces lost</ConditionTextContainsKey></ResultClassiRule_cls></ResultClassiRules_Obj></ResultClassiRules_cls>\n");

                    // No exit code is checked here; only the classification's mark on the message
                    // is.
                    job.Run("-Action", "DSC_SAPIntegration_2017_12", "-SubAction", "DSC_SAPNxPartProcess",
                        "-JM_Setting_DPNE", root.ServerSettingsXML_DPNE, "-JobMgr_Setting_UNIX_DPNE", root.ServerSettingsXML_DPNE,
                        "-PartProcessMethode", "PUV1", "-CheckOutStatusSet", "ON", "-TryRun", "OFF", "-RfProg_DPNE", partUtility,
                        "-ResultClassificationCustom_DPNE", rules);

                    var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                    // Worked match: the syslog line "Warning: 2 faces lost" contains the rule's
                    // key, so the message ends with "[NX.Syslog:faces lost]".
                    Assert.EndsWith("[NX.Syslog:faces lost]", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                }
            }
        }

        /// <summary>
        /// PUV2 extracts CheckBox data before the update (CB1) and after it (CB2). It compares the
        /// two extractions and then checks the part in.
        /// </summary>
        [Fact]
        public void TheEnhancedPartUpdateExtractsCheckBoxDataBeforeAndAfterTheUpdateComparesItAndChecksThePartIn()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                ServerSettingsSave(root);
                // NX CheckBox in the CheckBox bin folder of the server settings, where CBTools_2012_05 looks for it
                string bin_DP = root.Path_DPNE("90-DATA", "ACME_SettingsGlobal", "10-JobScripts", "CheckBox", "Bin");
                // The CheckBox executable goes under
                // 90-DATA/ACME_SettingsGlobal/10-JobScripts/CheckBox/Bin of the server root, where
                // CBTools_2012_05 looks for it.
                Directory.CreateDirectory(bin_DP);
                File.Copy(Stubs.Exe_DPNE("NxCheckBox"), Path.Combine(bin_DP, "NxCheckBox_64_11.exe"));
                // The CheckBox config sets the extraction suffixes CB1 and CB2. Both its Windows
                // and Unix data roots point at the same JobMgrData folder in the job.
                File.WriteAllText(job.File_DPNE("CBMgrConfig.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<CBConfig_Settings_cls><CBExtractionSuffix1>CB1</CBExtractionSuffix1>" +
                    "<CBExtractionSuffix2>CB2</CBExtractionSuffix2><JobMgrDataOrg_Root_DP>" + job.File_DPNE("JobMgrData") + "</JobMgrDataOrg_Root_DP><JobMgrDataOrg_Root_DP_Unix>" +
                    job.File_DPNE("JobMgrData") + "</JobMgrDataOrg_Root_DP_Unix></CBConfig_Settings_cls>\n");
                // An empty settings object, so CheckBox runs with its default settings.
                File.WriteAllText(job.File_DPNE("CBSettings.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls />\n");
                // the CheckBox extractions before (CB1) and after (CB2) the update, as sub-action settings of CBTools_2012_05
                foreach (var n in new[] { "1", "2" })
                {
                    // Worked example for n = "2": the sub-action is named CB2, works in sub
                    // directory 12-NXCB2Extract, uses config version VER2 and the shared
                    // CBSettings.xml.
                    File.WriteAllText(job.File_DPNE("CB" + n + "Extract.xml"), "<?xml version=\"1.0\"?>\n<SubActionSettings_cls><Name>CB" + n + "</Name><Action>CBTools_2012_05</Action>" +
                        "<Subaction>CBExtractExecute</Subaction><SerializedParameters>SubAction:CBExtractExecute\nNXCB_CBDataAndProcessSubDir_pp:1" + n + "-NXCB" + n + "Extract\n" +
                        "CBMgrConfigXml_usesCBVer:VER" + n + "\nCB_Setting_DPNE:" + job.File_DPNE("CBSettings.xml") + "\n</SerializedParameters></SubActionSettings_cls>");
                }
                string store_DP = job.File_DPNE("SAPStore");
                Directory.CreateDirectory(Path.Combine(store_DP, Key4711));
                // The part file holds Volume and Bodies lines, and both extractions run over this
                // content.
                File.WriteAllText(Path.Combine(store_DP, Key4711, "4711-a.prt"), "Volume=12.5\nBodies=1\n");
                // SAP knows 4712 too, but holds no file for it: CheckBox cannot load it, so it is only unlocked
                var documents = new Dictionary<string, DateTime> { { Key4711, new DateTime(2024, 5, 17, 8, 30, 0) }, { Key4712, new DateTime(2024, 5, 17, 8, 31, 0) } };
                using (var sap = new PlmWebFunctionHandlerStandIn(FreePort(), documents, store_DP))
                {
                    DscJobWrite(job, sap.Url);

                    // PUV2: check-out, CB1 extract, the part utility over the check-out folder, CB2 extract, CB1/CB2 compare, check-in
                    var controller = job.Run("-Action", "DSC_SAPIntegration_2017_12", "-SubAction", "DSC_SAPNxPartProcess",
                        "-JM_Setting_DPNE", root.ServerSettingsXML_DPNE, "-JobMgr_Setting_UNIX_DPNE", root.ServerSettingsXML_DPNE,
                        "-PartProcessMethode", "PUV2", "-CheckOutStatusSet", "ON", "-TryRun", "OFF", "-RfProg_DPNE", Stubs.Exe_DPNE("NxPartUtility", "part_utility"),
                        "-NXCB12_CBconfigXml", job.File_DPNE("CBMgrConfig.xml"), "-CB_Setting_DPNE", job.File_DPNE("CBSettings.xml"),
                        "-NXCB12_CB1Extract_SubActionSettingsXml", job.File_DPNE("CB1Extract.xml"), "-NXCB12_CB2Extract_SubActionSettingsXml", job.File_DPNE("CB2Extract.xml"));

                    // The run succeeds as a whole even though 4712 fails its first extraction.
                    Assert.Equal(0, controller.ExitCode);
                    Assert.Contains(Environment.NewLine + "updated ", File.ReadAllText(Path.Combine(store_DP, Key4711, "4711-a.prt")));
                    var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                    // Tag order for 4711: get, CB1 extract, part utility and its syslog, CB2
                    // extract, the CB1/CB2 compare, a solid body check (YES), then check-in.
                    Assert.Equal("[PContr:OK][SAPget:OK][CB1:OK][Rf:OK][Rf.NX.Syslog:OK][CB2:OK][CBC1-2:OK][PISolBody:YES][SAPback:CI:OK]",
                        job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                    // 4712 has no file, so its CB1 extraction errs. Its message still ends with an
                    // unlock rather than a check-in.
                    var part2 = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultMsg;
                    Assert.Contains("[CB1:ERR]", part2);
                    Assert.EndsWith("[SAPback:UL:OK]", part2);
                }
            }
        }

        /// <summary>
        /// The DSC_SAPJT sub-action writes a meta info file and a JT for each checked-out part,
        /// evaluates the JT log and checks the part in.
        /// </summary>
        [Fact]
        public void TheJtProcessWritesMetaInfoAndJtForEachCheckedOutPartAndChecksItIn()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                ServerSettingsSave(root);
                string store_DP = job.File_DPNE("SAPStore");
                Directory.CreateDirectory(Path.Combine(store_DP, Key4711));
                // 4711's part has a part name attribute and a solid body line; the meta info
                // assertion looks for that name.
                File.WriteAllText(Path.Combine(store_DP, Key4711, "4711-a.prt"), "ATTR.DB_PART_NAME=Bracket\nsolid BODY1\n");
                // 4712 holds no solid: no JT, which the evaluation takes as a warning
                Directory.CreateDirectory(Path.Combine(store_DP, Key4712));
                // 4712 has a file this time but no solid line, so its get succeeds while its JT
                // evaluation warns.
                File.WriteAllText(Path.Combine(store_DP, Key4712, "4712-a.prt"), "ATTR.DB_PART_NAME=Sketch\n");
                var documents = new Dictionary<string, DateTime> { { Key4711, new DateTime(2024, 5, 17, 8, 30, 0) }, { Key4712, new DateTime(2024, 5, 17, 8, 31, 0) } };
                using (var sap = new PlmWebFunctionHandlerStandIn(FreePort(), documents, store_DP))
                {
                    DscJobWrite(job, sap.Url);

                    // check-out, meta info file and JT per part (in the part's DIS info folder), JT log evaluation, check-in
                    var controller = job.Run("-Action", "DSC_SAPIntegration_2017_12", "-SubAction", "DSC_SAPJT",
                        "-JM_Setting_DPNE", root.ServerSettingsXML_DPNE, "-JobMgr_Setting_UNIX_DPNE", root.ServerSettingsXML_DPNE,
                        "-CheckOutStatusSet", "ON", "-TryRun", "OFF",
                        "-MetaInfoFileGetProg_DPNE", Stubs.Exe_DPNE("NxMetaInfo"), "-MetaInfoFileGetArguments", "''-part=#ObjectFs_DPNE#''",
                        "-JTGenProg_DPNE", Stubs.Exe_DPNE("NxCreate3DViewables", "NX_Create3DViewables"));

                    Assert.Equal(0, controller.ExitCode);
                    // The part's DIS info folder under 01-NxDataToProcess is named "4711-a,prt".
                    string di_DP = job.File_DPNE(Path.Combine("01-NxDataToProcess", "4711-a,prt"));
                    // "Bracket" comes from 4711's own part file, which shows #ObjectFs_DPNE# in
                    // -MetaInfoFileGetArguments was replaced with that part's path.
                    Assert.Contains("Bracket", File.ReadAllText(Path.Combine(di_DP, "plm_metainf-cad.xml")));
                    Assert.True(File.Exists(Path.Combine(di_DP, "4711-a.jt")));
                    var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                    Assert.Equal("[PContr:OK][SAPget:OK][MetaInfGet:OK][JTGen:OK][JTEval:OK][SAPback:CI:OK]", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                    // A JT evaluation warning does not stop the check-in: 4712 still ends with
                    // [SAPback:CI:OK].
                    Assert.Equal("[PContr:OK][SAPget:OK][MetaInfGet:OK][JTGen:OK][JTEval:WRN: no JT generated (no geometry in part)][SAPback:CI:OK]",
                        job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj.ProcessResultMsg);
                    // 4711's lock is gone after check-in, as in the custom process test.
                    Assert.False(File.Exists(Path.Combine(store_DP, Key4711 + ".lock")));
                }
            }
        }

        /// <summary>
        /// A custom program that exits with code 3 makes the custom process step fail; the document
        /// is then unlocked rather than checked in.
        /// </summary>
        [Fact]
        public void AFailedCustomProcessLeavesThePartUncheckedInAndReportsItsError()
        {
            using (var root = new JobServerRoot())
            using (var job = new JobFolder())
            {
                ServerSettingsSave(root);
                string store_DP = job.File_DPNE("SAPStore");
                Directory.CreateDirectory(Path.Combine(store_DP, Key4711));
                File.WriteAllText(Path.Combine(store_DP, Key4711, "4711-a.prt"), "NX part 4711-A");
                var documents = new Dictionary<string, DateTime> { { Key4711, new DateTime(2024, 5, 17, 8, 30, 0) }, { Key4712, new DateTime(2024, 5, 17, 8, 31, 0) } };
                using (var sap = new PlmWebFunctionHandlerStandIn(FreePort(), documents, store_DP))
                {
                    DscJobWrite(job, sap.Url);
                    // The script takes no part argument and ends at once with exit code 3.
                    File.WriteAllText(job.File_DPNE("PartUpdate.sh"), "exit 3\n");

                    job.Run("-Action", "DSC_SAPIntegration_2017_12", "-SubAction", "DSC_SAPCustomProcess",
                        "-JM_Setting_DPNE", root.ServerSettingsXML_DPNE, "-JobMgr_Setting_UNIX_DPNE", root.ServerSettingsXML_DPNE,
                        "-CheckOutStatusSet", "ON", "-TryRun", "OFF", "-CustomProcessProgram_DPNE", "/bin/sh", "-CustomProcessProgram_Args", job.File_DPNE("PartUpdate.sh"));

                    // Only 4711's message is read; 4712 fails earlier at its get, as in the first
                    // test.
                    string message = job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg;
                    // The error tag is followed by detail text, so only its "[CPRes:ERR:" start is
                    // matched.
                    Assert.Contains("[CPRes:ERR:", message);
                    // [SAPback:UL:OK] means the lock was released without writing the part back to
                    // the store.
                    Assert.EndsWith("[SAPback:UL:OK]", message);
                }
            }
        }
    }
}
