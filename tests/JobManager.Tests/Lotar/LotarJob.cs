using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;

namespace JobManager.Tests.Lotar
{
    /// <summary>
    /// The logs, reports and settings made for the long-term archiving tests, and the arguments
    /// every LongTermArchivement_2014_02 run of the tests takes.
    /// </summary>
    public static class LotarJob
    {
        public const string Action = "LongTermArchivement_2014_02";

        /// <summary>
        /// No SQL Server is reachable here: 127.0.0.1 port 1 refuses the connection, so the tools
        /// reach their own "not written to table" branch.
        /// </summary>
        public const string NoSqlServer = "Server=127.0.0.1,1;Database=JobManager;User Id=jm;Password=secret;Connect Timeout=2";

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

        /// <summary>A stand-in program of stubs/ as the test project's build left it.</summary>
        public static string Stub_DPNE(string project, string exe_NE)
        {
            string bin_DP = Path.GetFullPath(Path.Combine(JobFolder.ExampleJob_DP, "..", "..", "stubs", project, "bin"));
            return Directory.GetFiles(bin_DP, exe_NE, SearchOption.AllDirectories)[0];
        }
    }
}
