using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.JobServer;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using VALSALOR.Tools;

namespace JobManager.Tests.Lotar
{
    /// <summary>
    /// The logs, reports and settings made for the long-term archiving tests, and the arguments
    /// every LongTermArchivement_2014_02 run of the tests takes.
    /// </summary>
    internal static class LotarJob
    {
        public const string Action = "LongTermArchivement_2014_02";

        /// <summary>
        /// Saves the job server's settings file in the installation tree and gives the arguments that
        /// name it to the tools. Its database is 127.0.0.1 port 1, where no SQL Server answers: the
        /// result-table writers reach their own "not written to table" branch.
        /// </summary>
        public static string[] ServerSettings(JobServerRoot root)
        {
            var settings = new Settings_cls();
            settings.ServerSettings.Licence_Customer_NameShort = "ACME";
            settings.ServerSettings.MSSQL_DB_Server = "127.0.0.1,1";
            settings.ServerSettings.MSSQL_DB_Name = "JobManager";
            settings.ServerSettings.MSSQL_DB_User = "jm";
            settings.ServerSettings.MSSQL_DB_Password = "secret";
            settings.ServerSettings.MSSQL_DB_ConnectionTimeout = 2;
            settings.ServerSettings.MSSQL_DB_Dir = root.Path_DPNE("MSSQL");
            settings.ServerSettings_Save();
            // the tools load the licence file beside the settings (the same as the job server's tests: its key is
            // not a valid one; the tools do not check it)
            var licence = new Licence_cls
            {
                Licence_Customer_NameShort = "ACME",
                Licence_Customer_NameFull = "Acme Engineering",
                Licence_ConCurrentJobClients = 1,
                Licence_validUntil_Date = new System.DateTime(2030, 12, 31),
                Licence_Key = "ACME-000000-000000-000000-000000"
            };
            new JF_ObjectSerialization_cls().WriteToXML_DPNE(licence, root.Path_DPNE("01-BinServer.Custom", "JobMangerV3_Licence-ACME.xml"), System.Text.Encoding.GetEncoding(1252));
            return new[] { "-JM_Setting_DPNE", root.ServerSettingsXML_DPNE, "-JobMgr_Setting_UNIX_DPNE", root.ServerSettingsXML_DPNE };
        }

        public static string TestData_DP
        {
            get
            {
                return Path.GetFullPath(Path.Combine(JobFolder.ExampleJob_DP, "..", "..", "tests", "JobManager.Tests", "Lotar", "TestData"));
            }
        }

        public static string TestData(string name)
        {
            return Path.Combine(TestData_DP, name);
        }

        /// <summary>
        /// A copy of the example job whose datasets are STEP files with a drawing id (ObjectAttr04),
        /// the datasets long-term archiving works on.
        /// </summary>
        public static JobFolder Create()
        {
            var job = new JobFolder();
            File.Copy(TestData(Path.Combine("Job_LT", "JobData1ToProcess.xml")), job.File_DPNE("JobData1ToProcess.xml"), true);
            return job;
        }

        /// <summary>The message log of the job's last run (zzJCTMsgNN_LongTermArchivement_2014_02_SubAction.txt).</summary>
        public static string MessageLog(JobFolder job, string subAction)
        {
            var logs = Directory.GetFiles(job.Root_DP, "zzJCTMsg*_" + Action + "_" + subAction + ".txt");
            System.Array.Sort(logs);
            return File.ReadAllText(logs[logs.Length - 1]);
        }
    }
}
