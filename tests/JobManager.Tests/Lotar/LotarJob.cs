using System.IO;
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
    }
}
