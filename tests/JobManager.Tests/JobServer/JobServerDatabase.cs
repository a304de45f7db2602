using System;
using System.Data.Common;
using System.IO;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;

namespace JobManager.Tests.JobServer
{
    /// <summary>
    /// A job server database in an SQLite file, made from the table file that ships beside the library
    /// (JobManagerDB_Tables.sql), and server settings that name it: the provider Mono's DbProviderFactories
    /// registers (Mono.Data.Sqlite) and the file as the server.
    /// </summary>
    internal sealed class JobServerDatabase : IDisposable
    {
        public const string Provider = "Mono.Data.Sqlite";

        public JobServerDatabase(JobServerRoot root_p)
        {
            Database_DPNE = root_p.Path_DPNE("JobMgr.sqlite");
            Settings = new MyAppl_ServerSettings_cls(true);
            Settings.MyAppl_DBProvider = Provider;
            Settings.MSSQL_DB_Server = Database_DPNE;
            Settings.MSSQL_DB_Instance = ".";
            Settings.MSSQL_DB_User = "";
            Settings.MSSQL_DB_Name = "JobMgr";

            var factory = DbProviderFactories.GetFactory(Provider);
            using (var connection = factory.CreateConnection())
            {
                connection.ConnectionString = Settings.MyAppl_DBConnectionString;
                connection.Open();
                string tables = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JobManagerDB_Tables.sql"));
                foreach (string statement in tables.Split(';'))
                {
                    if (statement.Replace("\n", "").Trim().Length == 0 || !statement.Contains("CREATE")) continue;
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = statement;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        public string Database_DPNE { get; }

        public MyAppl_ServerSettings_cls Settings { get; }

        private readonly System.Collections.Generic.List<MyAppl_DataSource_cls> dataSources = new System.Collections.Generic.List<MyAppl_DataSource_cls>();

        public MyAppl_DataSource_cls DataSource(string instanceName_p)
        {
            var dataSource = new MyAppl_DataSource_cls(instanceName_p, Settings);
            dataSources.Add(dataSource);
            return dataSource;
        }

        /// <summary>
        /// Closes the connections the data sources opened (SQLite handles are not left to the finalizer).
        /// </summary>
        public void Dispose()
        {
            foreach (var dataSource in dataSources)
            {
                dataSource.Dispose();
                dataSource.DbConnection_Obj.Dispose();
            }
        }
    }
}
