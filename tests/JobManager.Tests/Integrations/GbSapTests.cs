/*
 * Runs the connector integration action of the job controller end to end in a temporary job
 * folder. GbJob builds the job, Run starts a sub-action against the connector program, and each
 * test reads the result package to check every object's code and message. The document vault is a
 * plain folder, and the connector acts on its part files and their '.lock' files, so tests prepare
 * and inspect that folder directly. The last test also builds a job server installation under
 * JobServerRoot. It points the JobMgr_Root_DP environment variable at that installation for the
 * run and restores the old value in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// GB_SAPIntegration_2017_01: the job file for the SAP connector, the connector run (its stand-in works on a
    /// document store named in the logon file) and the evaluation of its answer per object. The job holds the NX
    /// parts 4711-A and 4712-A (UGMASTER objects with their own object table ids).
    /// </summary>
    [Collection("CmdTools")]
    public class GbSapTests
    {
        /// <summary>
        /// Copies the job data file from the test data and creates the vault with one file per name
        /// in partsInSap. Each file holds "NX part " plus its name, which the export test reads
        /// back. It then writes the logon file. A part left out of partsInSap has no vault file,
        /// which is how a test gets the not-found case.
        /// </summary>
        static JobFolder GbJob(params string[] partsInSap)
        {
            var job = new JobFolder();
            File.Copy(Path.Combine(Stubs.TestData_DP("Job_GB_SAP"), "JobData1ToProcess.xml"), job.File_DPNE("JobData1ToProcess.xml"), true);
            Directory.CreateDirectory(job.File_DPNE("SAPVault"));
            foreach (var part in partsInSap)
            {
                File.WriteAllText(job.File_DPNE("SAPVault/" + part), "NX part " + part);
            }
            // The vault path lives only in the logon file, so the connector reaches the vault
            // through -logon_to_sap_DPNE.
            File.WriteAllText(job.File_DPNE("logon_to_SAP.xml"),
                "<logon_to_SAP><System>GBP</System><DocumentVault_DP>" + job.File_DPNE("SAPVault") + "</DocumentVault_DP></logon_to_SAP>");
            return job;
        }

        /// <summary>
        /// Runs one sub-action with the connector and the logon file, requires exit code 0 and
        /// returns the JobData2Result package of the run.
        /// </summary>
        static JobDataObjectsPackage_cls Run(JobFolder job, string subAction)
        {
            var controller = job.Run("-Action", "GB_SAPIntegration_2017_01", "-SubAction", subAction,
                "-GB_SAPJobMgr_Connector_exe_DPNE", Stubs.Exe_DPNE("GB_SAPConnector"), "-logon_to_sap_DPNE", job.File_DPNE("logon_to_SAP.xml"));
            Assert.Equal(0, controller.ExitCode);
            return job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
        }

        [Fact]
        public void UnlockFreesTheLockedDocumentAndReportsTheOneSapDoesNotKnow()
        {
            using (var job = GbJob("4711-a.prt"))
            {
                // A '.lock' file next to the document marks it as locked, and the unlock
                // sub-action must remove it.
                File.WriteAllText(job.File_DPNE("SAPVault/4711-a.prt.lock"), "ws01");

                var result = Run(job, "GB_SAPUnlock");

                Assert.False(File.Exists(job.File_DPNE("SAPVault/4711-a.prt.lock")));
                var part1 = job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj;
                // Code and message are compared as one pair, so a failing run shows both values.
                Assert.Equal(new[] { "0", "[SAPBack:UL:OK]" }, new[] { part1.ProcessResultCode, part1.ProcessResultMsg });
                // 4712-A has no vault file, so it gets code 1 and the connector's not-found text,
                // while the run as a whole still exits 0.
                var part2 = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                Assert.Equal(new[] { "1", "[SAPBack:UL:ERR:document not found: 4712-A]" }, new[] { part2.ProcessResultCode, part2.ProcessResultMsg });
            }
        }

        [Fact]
        public void ExportBringsThePartFilesIntoTheProcessFolder()
        {
            using (var job = GbJob("4711-a.prt", "4712-a.prt"))
            {
                var result = Run(job, "GB_SAPExpo");

                // Export copies each vault file, unchanged and under its own name, into
                // 01-NxDataToProcess.
                Assert.Equal("NX part 4712-a.prt", File.ReadAllText(job.File_DPNE("01-NxDataToProcess/4712-a.prt")));
                // Every object of the package, both parts here, must report code 0 with the export
                // OK tag.
                foreach (var part in result.ObjectDataSet_Obj.Values)
                {
                    Assert.Equal(new[] { "0", "[SAPExpo:OK]" }, new[] { part.ProcessData_Obj.ProcessResultCode, part.ProcessData_Obj.ProcessResultMsg });
                }
            }
        }

        [Fact]
        public void TheRefileVariantChecksThePartsOutAndRefilesTheWholeFolder()
        {
            using (var job = GbJob("4711-a.prt"))
            {
                // Vari6: check-out with lock, NX's refile over the check-out folder (-d/-o/-ll), evaluation of its log
                var controller = job.Run("-Action", "GB_SAPIntegration_2017_01", "-SubAction", "GB_SAPRefileProcessVari6",
                    "-GB_SAPJobMgr_Connector_exe_DPNE", Stubs.Exe_DPNE("GB_SAPConnector"), "-logon_to_sap_DPNE", job.File_DPNE("logon_to_SAP.xml"),
                    "-RfProg_DPNE", Stubs.Exe_DPNE("NxPartUtility", "part_utility"), "-COLocCiMode", "ActiveMode");

                Assert.Equal(0, controller.ExitCode);
                // In this variant the lock file is still there after the run, so the part stays
                // checked out.
                Assert.True(File.Exists(job.File_DPNE("SAPVault/4711-a.prt.lock")));
                // The refile program's output lands in 02-NxDataProcessed: the vault content
                // followed by a line starting with "updated ".
                Assert.StartsWith("NX part 4711-a.prt" + System.Environment.NewLine + "updated ", File.ReadAllText(job.File_DPNE("02-NxDataProcessed/4711-a.prt")));
                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                // The message chains one tag per step. The CheckBox steps CB1, CB2 and CBC1-2 are
                // np in this variant, and the refile step ends OK.
                Assert.StartsWith("[CO:OK][CB1:np][CB2:np][CBC1-2:np][RF:OK]", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                var part2 = job.Object(result, "@DB/4712/A/master/4712-A").ProcessData_Obj;
                // The part missing from the vault fails at check-out with code CO-1, and its later
                // steps are np.
                Assert.Equal("CO-1", part2.ProcessResultCode);
                Assert.StartsWith("[CO:document not found: 4712-A][CB1:np]", part2.ProcessResultMsg);
            }
        }

        /// <summary>
        /// Reads the result package that one step left in its own subfolder, rather than the job's
        /// top-level result.
        /// </summary>
        static JobDataObjectsPackage_cls StepResult(JobFolder job, string stepFolder)
        {
            return JobDataObjectsPackage_cls.ReadFromXml(job.File_DPNE(stepFolder), JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
        }

        [Fact]
        public void TheRefileVariantWithCheckBoxRunsItsCheckBoxStepsThroughTheCheckBoxScript()
        {
            using (var job = GbJob("4711-a.prt"))
            using (var server = new JobServerRoot())
            {
                // the vault's document is the part NX CheckBox reads ("key=value" lines, see stubs/NxCheckBox)
                File.WriteAllText(job.File_DPNE("SAPVault/4711-a.prt"), "ATTR.MATERIAL=STEEL\nVolume=1000\n");
                // the installation: the job server's settings with NX CheckBox in its CheckBox bin folder, the tools in
                // 03-BinPublic.ClientServer (this test's output folder), and the CheckBox configuration in 02-BinClient.Custom
                var settings = new Settings_cls();
                // The customer short name set here is also used in the licence file name and the
                // settings folder below. The database directory is placed inside the temporary
                // installation before saving.
                settings.ServerSettings.Licence_Customer_NameShort = "ACME";
                settings.ServerSettings.MSSQL_DB_Server = "127.0.0.1,1";
                settings.ServerSettings.MSSQL_DB_Dir = server.Path_DPNE("MSSQL");
                settings.ServerSettings_Save();
                // The licence file is written for the same customer short name, in code page 1252,
                // into 01-BinServer.Custom.
                new VALSALOR.Tools.JF_ObjectSerialization_cls().WriteToXML_DPNE(new Licence_cls { Licence_Customer_NameShort = "ACME", Licence_Key = "ACME-000000-000000-000000-000000" },
                    server.Path_DPNE("01-BinServer.Custom", "JobMangerV3_Licence-ACME.xml"), System.Text.Encoding.GetEncoding(1252));
                string bin = server.Path_DPNE("90-DATA", "ACME_SettingsGlobal", "10-JobScripts", "CheckBox", "Bin");
                Directory.CreateDirectory(bin);
                File.Copy(Stubs.Exe_DPNE("NxCheckBox"), Path.Combine(bin, "NxCheckBox_64_11.exe"));
                // A symbolic link made with ln shows this test's output folder as
                // 03-BinPublic.ClientServer inside the installation.
                Process.Start("ln", "-s \"" + AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "\" \"" + server.Path_DPNE("03-BinPublic.ClientServer") + "\"").WaitForExit();
                Directory.CreateDirectory(server.Path_DPNE("02-BinClient.Custom"));
                File.WriteAllText(server.Path_DPNE("02-BinClient.Custom", "CheckBoxSettings.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls />\n");
                string cbConfig = server.Path_DPNE("02-BinClient.Custom", "CBMgrConfig.xml");
                // The config names the server settings file and the CheckBox settings file. It
                // sets the extraction suffixes CB1 and CB2, which match the step tags checked
                // below. It also makes the job's JobMgrData folder the archive root for both the
                // Windows and the Unix path.
                File.WriteAllText(cbConfig, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<CBConfig_Settings_cls>"
                    + "<JobServerSettingsXml>" + server.ServerSettingsXML_DPNE + "</JobServerSettingsXml><CheckBoxSettingsXml>CheckBoxSettings.xml</CheckBoxSettingsXml>"
                    + "<CBExtractionSuffix1>CB1</CBExtractionSuffix1><CBExtractionSuffix2>CB2</CBExtractionSuffix2><JobMgrDataOrg_FileNameSchema>SAP</JobMgrDataOrg_FileNameSchema>"
                    + "<JobMgrDataOrg_Root_DP>" + job.File_DPNE("JobMgrData") + "</JobMgrDataOrg_Root_DP><JobMgrDataOrg_Root_DP_Unix>" + job.File_DPNE("JobMgrData") + "</JobMgrDataOrg_Root_DP_Unix>"
                    + "</CBConfig_Settings_cls>\n");
                // The current value is kept so that finally can put it back.
                string root = Environment.GetEnvironmentVariable("JobMgr_Root_DP");
                // read once by the job server's library: keep this process's value
                Assert.Equal(root, GlobalInststances.JobMgr_Root_DP);
                // Only the processes that job.Run starts see the new root; this process keeps the
                // value its library already read.
                Environment.SetEnvironmentVariable("JobMgr_Root_DP", server.Root_DP);
                try
                {
                    // Vari4 runs the CheckBox steps through the CheckBoxCustomStart program with
                    // the config file written above, as well as the check-out and the refile.
                    var controller = job.Run("-Action", "GB_SAPIntegration_2017_01", "-SubAction", "GB_SAPRefileWithNxCBProcessVari4",
                        "-GB_SAPJobMgr_Connector_exe_DPNE", Stubs.Exe_DPNE("GB_SAPConnector"), "-logon_to_sap_DPNE", job.File_DPNE("logon_to_SAP.xml"),
                        "-RfProg_DPNE", Stubs.Exe_DPNE("NxPartUtility", "part_utility"), "-COLocCiMode", "ActiveMode",
                        "-CheckBox_CustomStart_DPNE", Stubs.Exe_DPNE("CheckBoxCustomStart"), "-CBConfig12Xml", cbConfig);

                    Assert.Equal(0, controller.ExitCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("JobMgr_Root_DP", root);
                    // the link only, before the installation folder is deleted
                    Process.Start("rm", "\"" + server.Path_DPNE("03-BinPublic.ClientServer") + "\"").WaitForExit();
                }
                // the script's CBTools runs: each extraction's result moved into its step folder, read by the evaluation
                Assert.StartsWith("[PL:OK]", job.Object(StepResult(job, "11-CB1_LoadCompNo"), "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                Assert.StartsWith("[PL:OK]", job.Object(StepResult(job, "12-CB2_LoadCompYes"), "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultMsg);
                // the compare finds no extractions in the archive (CBTools matched no NX CheckBox result to the job's
                // objects: its command line takes no parts folder): the part is not refiled, the document unlocked
                var part = job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711/A/master/4711-A").ProcessData_Obj;
                // CBC1-2 ends UNK with code CBC1-2-CB-104, so refile is skipped with Rf:NO and
                // code RF-21. CB3 and CBC2-3 are np, and the final check-in step unlocks the
                // document.
                Assert.Equal(new[] { "CBC1-2-CB-104,RF-21", "[CO:OK][CB1:OK][CB2:OK][CBC1-2:UNK][RF:Rf:NO][CB3:np][CBC2-3:np][CI:UL:OK]" }, new[] { part.ProcessResultCode, part.ProcessResultMsg });
                // The part that is not refiled is found in 04-RfDoNotRefile.
                Assert.True(File.Exists(job.File_DPNE("04-RfDoNotRefile/4711-a.prt")));
                Assert.False(File.Exists(job.File_DPNE("SAPVault/4711-a.prt.lock")));
            }
        }
    }
}
