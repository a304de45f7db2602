/*
 * Tests for the server settings and licence. Settings saved by the server are read back by the
 * command-line tools, and open-file rules edited through a copy are saved and reloaded. A licence
 * with a wrong key is refused, a work instance gets its folder tree and the job client copies, and
 * the database password is stored encrypted with the key from the environment. Settings paths come
 * from the command-line argument list JobServerRoot sets, so each test works inside its own
 * temporary tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using JobManager.CmdTools;
using JobManager.CmdTools.DomainModel;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.JobServer
{
    /// <summary>
    /// Disabling parallelization makes the classes in this collection run alone. They change
    /// process-wide state: the static argument list, environment variables, the current directory
    /// and the settings set through SetToUnity.
    /// </summary>
    [CollectionDefinition("JobServer", DisableParallelization = true)]
    public class JobServerCollection { }

    [Collection("JobServer")]
    public class SettingsTests
    {
        /// <summary>
        /// Saves settings with a known database server, name, timeout and work instance to the
        /// ServerSettings.xml path the root put on the command line. It returns the object so a
        /// test can change it and save again.
        /// </summary>
        private static Settings_cls SaveServerSettings(JobServerRoot root_p)
        {
            var settings = new Settings_cls();
            settings.ServerSettings.Licence_Customer_NameShort = "ACME";
            settings.ServerSettings.JobServer_WorkInstanceNameCurr = "Test";
            settings.ServerSettings.MSSQL_DB_Server = "dbhost";
            settings.ServerSettings.MSSQL_DB_Name = "JobMgrAcme";
            settings.ServerSettings.MSSQL_DB_CommandTimeout = 120;
            // its default looks at the Windows drives C: and D:
            settings.ServerSettings.MSSQL_DB_Dir = root_p.Path_DPNE("MSSQL");
            settings.ServerSettings_Save();
            return settings;
        }

        private static void WriteLicence(JobServerRoot root_p, string key_p)
        {
            var licence = new Licence_cls
            {
                Licence_Customer_NameShort = "ACME",
                Licence_Customer_NameFull = "Acme Engineering",
                Licence_ConCurrentJobClients = 4,
                Licence_validUntil_Date = new DateTime(2030, 12, 31),
                Licence_Key = key_p
            };
            // The licence is written in code page 1252 to 01-BinServer.Custom, with the customer
            // short name in the file name. The loaded settings report that same path as
            // LicenceXML_DPNE.
            new JF_ObjectSerialization_cls().WriteToXML_DPNE(licence, root_p.Path_DPNE("01-BinServer.Custom", "JobMangerV3_Licence-ACME.xml"), System.Text.Encoding.GetEncoding(1252));
        }

        [Fact]
        public void TheToolsLoadTheServerSettingsTheServerSaved()
        {
            using (var root = new JobServerRoot())
            {
                SaveServerSettings(root);
                WriteLicence(root, "ACME-000000-000000-000000-000000");

                // CLAGlobal reads the settings file named by -JM_Setting_DPNE, and the same file
                // is passed as the UNIX path. The full customer name and client count are not in
                // the saved settings, so they come from the licence file.
                var cla = new CLAGlobal(new CommandLineArguments(new[] { "-JM_Setting_DPNE", root.ServerSettingsXML_DPNE, "-JobMgr_Setting_UNIX_DPNE", root.ServerSettingsXML_DPNE }));
                var loaded = cla.JobMgr_Settings_Obj;

                Assert.Equal("dbhost", loaded.ServerSettings.MSSQL_DB_Server);
                Assert.Equal("JobMgrAcme", loaded.ServerSettings.MSSQL_DB_Name);
                Assert.Equal(120, loaded.ServerSettings.MSSQL_DB_CommandTimeout);
                Assert.Equal("Test", loaded.ServerSettings.JobServer_WorkInstanceNameCurr);
                Assert.Equal(root.Path_DPNE("01-BinServer.Custom", "JobMangerV3_Licence-ACME.xml"), loaded.LicenceXML_DPNE);
                Assert.Equal("Acme Engineering", loaded.ServerSettings.Licence_Customer_NameFull);
                Assert.Equal(4, loaded.ServerSettings.Licence_ConCurrentJobClients);
            }
        }

        [Fact]
        public void TheCollectionEditorIsRefusedTheRulesEditedInItsListAreSavedWithTheSettings()
        {
            using (var root = new JobServerRoot())
            {
                var settings = SaveServerSettings(root);
                settings.ServerSettings.OpenFileRules.Rules.Add(new OpenFileRule { RuleName = "A viewer" });
                settings.ServerSettings.OpenFileRules.Rules.Add(new OpenFileRule { RuleName = "B viewer" });

                // the dialog's control holds the toolbars manager, UltraPanel and UltraSplitter, which the licence refuses
                Assert.Throws<LicenseException>(() => new OpenFileRulesEditor().EditValue(null, null, settings.ServerSettings.OpenFileRules));

                // the editor hands the dialog a copy; the dialog's list box edits it through a binding list
                var copy = (OpenFileRules)JF_Tools.CloneObject(settings.ServerSettings.OpenFileRules);
                // Trace with the copy holding A, B. Inserting the new rule at 2 gives A, B, new.
                // Removing A gives B, new. Inserting items[1], the new rule, at 0 gives new, B,
                // new. RemoveAt(2) drops the second reference, leaving new, B.
                var items = new BindingList<OpenFileRule>(copy.Rules);
                // The new rule is created from its type through the parameterless constructor.
                var added = (OpenFileRule)Activator.CreateInstance(typeof(OpenFileRule));
                items.Insert(2, added);
                items.Remove(items[0]);
                items.Insert(0, items[1]);
                items.RemoveAt(2);
                // The name and program are set after the moves; the list still holds this same
                // object, so they show up in the saved rules.
                added.RuleName = "C viewer";
                added.Program_DPNE = "/bin/cp";
                // The settings' own list is still A, B, so the edits touched only the clone.
                Assert.Equal(new[] { "A viewer", "B viewer" }, settings.ServerSettings.OpenFileRules.Rules.Select(r => r.RuleName));

                // on OK the editor writes a new collection with the edited rules back to the settings object
                var edited = new OpenFileRules { Rules = new List<OpenFileRule>() };
                edited.Rules.AddRange(copy.Rules);
                settings.ServerSettings.OpenFileRules = edited;
                settings.ServerSettings_Save();
                var loaded = new Settings_cls();
                // A fresh Settings_cls reads the file again through the path on the command line.
                loaded.ServerSettings_Load();

                Assert.Equal(new[] { "C viewer", "B viewer" }, loaded.ServerSettings.OpenFileRules.Rules.Select(r => r.RuleName));
                Assert.Equal("/bin/cp", loaded.ServerSettings.OpenFileRules.Rules[0].Program_DPNE);
            }
        }

        [Fact]
        public void ALicenceFileWithAWrongKeyIsRefused()
        {
            using (var root = new JobServerRoot())
            {
                SaveServerSettings(root);
                WriteLicence(root, "ACME-000000-000000-000000-000000");

                var settings = new Settings_cls();
                // AllSettings_Load reads the settings and the licence file. The key loads as
                // written, but Licence_Check rejects it and its message starts by saying the
                // licence is not valid.
                settings.AllSettings_Load();

                Assert.Equal("ACME-000000-000000-000000-000000", settings.CustomerLicence.Licence_Key);
                Assert.False(settings.CustomerLicence.Licence_Check());
                Assert.StartsWith("your license is not valid", settings.CustomerLicence.Licence_Check_MSG);
            }
        }
    

        [Fact]
        public void AWorkInstanceGetsItsDirectoryTreeAndTheJobClientCopies()
        {
            using (var root = new JobServerRoot())
            {
                var settings = SaveServerSettings(root);
                WriteLicence(root, "ACME-000000-000000-000000-000000");
                // The settings are set through SetToUnity before the check. The job script
                // template folder is given a file so its copy into the instance can be checked.
                Settings_cls.SetToUnity(settings);
                Directory.CreateDirectory(settings.ServerSettings.Dir_04_Templates_10JobScripts);
                File.WriteAllText(Path.Combine(settings.ServerSettings.Dir_04_Templates_10JobScripts, "TcPrompt_Custom.cmd"), "rem prompt");
                Directory.CreateDirectory(settings.ServerSettings.Dir_04_Templates_20JobComputerScripts);

                JF_Return_cls result = null;
                JobServerRoot.ClosedMessages.Clear();
                // DataRoot_PathCheckCreate ends with a message box. WithMessageBoxesClosed closes
                // it on a timer and records its texts, which must name the instance.
                JobServerRoot.WithMessageBoxesClosed(() => result = settings.ServerSettings.DataRoot_PathCheckCreate());

                Assert.True(result.ResultIsEverythingOk, result.ResultMsgEvaluate);
                Assert.Contains(JobServerRoot.ClosedMessages, m => m.Contains("Settings for instance: \"ACME_WorkInst_Test\""));
                // The instance folder under 90-DATA joins the customer short name and the work
                // instance: ACME and Test give ACME_WorkInst_Test.
                Assert.Equal(root.Path_DPNE("90-DATA", "ACME_WorkInst_Test"), settings.ServerSettings.Dir_DataRoot_DP_CustomWorkInst);
                Assert.True(Directory.Exists(settings.ServerSettings.Dir_DataRoot_DP_CustomWorkInst));
                Assert.True(Directory.Exists(settings.ServerSettings.Dir_DataRoot_DP_10JobLogArchiv));
                Assert.True(File.Exists(Path.Combine(settings.ServerSettings.Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts, "TcPrompt_Custom.cmd")));
                // The settings file and licence are also copied into 02-BinClient.Custom for the
                // job clients.
                Assert.True(File.Exists(root.Path_DPNE("02-BinClient.Custom", "ServerSettings.xml")));
                Assert.True(File.Exists(root.Path_DPNE("02-BinClient.Custom", "JobMangerV3_Licence-ACME.xml")));
            }
        }
    

        [Fact]
        public void ThePasswordIsStoredEncryptedWithTheInstallationsKey()
        {
            using (var root = new JobServerRoot())
            {
                var settings = new Settings_cls();
                settings.ServerSettings.MSSQL_DB_Dir = root.Path_DPNE("MSSQL");
                settings.ServerSettings.MSSQL_DB_Password = "s3cret";
                // MSSQL_DB_Dir is set to a folder in the root so the save does not use its default
                // folder.
                settings.ServerSettings_Save();

                string stored = File.ReadAllText(root.ServerSettingsXML_DPNE);
                Assert.DoesNotContain("s3cret", stored);
                // The saved XML holds the password only in encrypted form, under the prefix
                // checked here, using the key and IV the root put in the environment.
                Assert.Contains("<MSSQL_DB_Password>JFCRYPT:v01:", stored);

                var loaded = new Settings_cls();
                Assert.True(loaded.ServerSettings_Load());
                // Loading decrypts with the same environment key, and the connection string
                // carries the plain password.
                Assert.Equal("s3cret", loaded.ServerSettings.MSSQL_DB_Password_Plaintext);
                Assert.Contains("Password=s3cret;", loaded.ServerSettings.MyAppl_DBConnectionString);
            }
        }

        [Fact]
        public void WithoutAKeyInTheEnvironmentNothingIsEncrypted()
        {
            // This test creates no JobServerRoot, and the Dispose of every earlier one clears the
            // key variables, so no key is set here.
            Assert.Null(Environment.GetEnvironmentVariable("JobMgr_EncryptionKey"));

            // With no key in the environment, Encrypt throws FormatException.
            Assert.Throws<FormatException>(() => JF_Encryption.Encrypt("s3cret"));
        }
    }
}
