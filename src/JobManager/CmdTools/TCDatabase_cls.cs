/*
 * Holds one process-wide database connection and one command, both created lazily from the site
 * definition, and supplies SQL statement text read from files. SiteDef_Obj must be set before
 * ConnectToDB, and SQLCommandTextGet reads it to pick the file variant and the cache folder. SQL
 * files are copied from the configured source folder into a per-site temp folder, read from there
 * and then cached by file name for the rest of the process. DisconnectFromDB closes the
 * connection, and the two reader helpers pull typed column values, returning a default instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using JobManager.CmdTools.TcExtractData_2013_10;

namespace JobManager.CmdTools
{
    public class TCDatabase_cls
    {
        private static DbConnection _dbConnection;
        public static DbConnection dbConnection
        {
            set { _dbConnection = value; }
            get { return _dbConnection; }
        }
        private static DbCommand _cmd;
        public static DbCommand cmd
        {
            set { _cmd = value; }
            get { return _cmd; }
        }
        private static VALSALOR.PlmJobManager.JobServer.SiteDef_cls _SiteDef_Obj;
        public static VALSALOR.PlmJobManager.JobServer.SiteDef_cls SiteDef_Obj
        {
            set { _SiteDef_Obj = value; }
            get { return _SiteDef_Obj; }
        }
        /// <summary>
        /// Maps each file name to its text, so once a file has been read it is not read again, even
        /// if it changes on disk.
        /// </summary>
        private static Dictionary<string, string> sqlTextDict;

        static TCDatabase_cls()
        {
            dbConnection = null;
            cmd = null;
            sqlTextDict = new Dictionary<string, string>();
        }

        /// <summary>
        /// Open failures are not thrown; they mark the given result section as ERR with code
        /// Extract-0010 and are logged.
        /// </summary>
        public static void ConnectToDB(ref JobManagerResultSections.ResultSec_cls ResSec_obj_p)
        {
            // db global connection only once per app start needed
            if (dbConnection == null)
            {
                // The connection is built from SiteDef_Obj, so that property must be assigned
                // before the first call.
                dbConnection = TcDatabase.GetConnection(null, SiteDef_Obj);
            }
            // only once per app start new command is creeated
            if (cmd == null)
            {
                cmd = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateCommand();
                cmd.Connection = dbConnection;
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "DB-Provider: " + TcDatabase.GetProviderFactory(SiteDef_Obj).ToString());
                // Logs the connection string after removing only the Password and Pwd keys.
                var v_logConnStr = new DbConnectionStringBuilder();
                v_logConnStr.ConnectionString = dbConnection.ConnectionString;
                v_logConnStr.Remove("Password");
                v_logConnStr.Remove("Pwd");
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Connection string: " + v_logConnStr.ConnectionString);
            }

            // if connection is closed then connect and open to db
            if (cmd.Connection.State != ConnectionState.Open)
            {
                try
                {
                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Before open database");
                    dbConnection.Open();
                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, "After open database");
                }
                catch (Exception ex)
                {
                    ResSec_obj_p.ResMsg = "ERR";
                    ResSec_obj_p.ResCode = "Extract-0010";
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "EXP: open tc db conn., command:", cmd.ToString());
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex:", VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex));
                }


            }
        }

        /// <summary>
        /// Returns empty text when no file is found or when reading fails; errors are only logged.
        /// </summary>
        public static string SQLCommandTextGet(TcDatabase.SqlFileNames_Enum SQLFileNames_Enum_p)
        {
            string retVal_p = "";
            string SqlFile_NE = "";
            string SqlFile_DP = "";
            // For the TCUA architecture, an enum value X is first looked up as X_TCUA.sql. In
            // other cases, or when that lookup finds no existing file, X.sql is used.
            if (SiteDef_Obj != null && SiteDef_Obj.TCArchitecture_enum == VALSALOR.PlmJobManager.JobServer.TCArchitecture_enum.TCUA)
            {
                SqlFile_NE = SQLFileNames_Enum_p.ToString() + "_TCUA.sql";
                SqlFile_DP = SQL_DPNE_Get(SqlFile_NE, CLAGlobal.Instance.TcSQL_DP);
            }
            // File.Exists is false for an empty path, so a failed TCUA lookup also falls through
            // to this branch.
            if (!File.Exists(SqlFile_DP))
            {
                SqlFile_NE = SQLFileNames_Enum_p.ToString() + ".sql";
                SqlFile_DP = SQL_DPNE_Get(SqlFile_NE, CLAGlobal.Instance.TcSQL_DP);
            }

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "SQLFile", SqlFile_DP);
            // An empty path means neither file name was found in the source folder.
            if (SqlFile_DP.Equals(""))
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "sql file not found", string.Format("{0}...{1}", CLAGlobal.Instance.TcSQL_DP, SqlFile_NE));
            }
            else
            {
                try
                {
                    // The cache key is the file name, so the TCUA and plain variants are stored
                    // separately.
                    if (!sqlTextDict.ContainsKey(SqlFile_NE))
                    {
                        retVal_p = File.ReadAllText(SqlFile_DP);

                        sqlTextDict.Add(SqlFile_NE, retVal_p);
                    }
                    else
                    {
                        retVal_p = sqlTextDict[SqlFile_NE];
                    }
                }
                catch (Exception ex)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "err on reading file: ", SqlFile_DP);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ex: ", ex.ToString());
                }
            }
            return retVal_p;
        }

        /// <summary>
        /// Resolves SqlFile_NE_p to a local copy in a per-site temp folder beside the job root.
        /// With JobRoot_DP D:\Jobs\Run and site S1, the copy is D:\Jobs\SQLFilesTemp\S1\name;
        /// without a site definition the last folder is "nothing". The source file is looked up
        /// under SqlFile_DP_p. Returns the temp path, or the source path if the first copy fails,
        /// or empty text if the source is not found.
        /// </summary>
        private static string SQL_DPNE_Get(string SqlFile_NE_p, string SqlFile_DP_p)
        {
            string retVal_p = "";

            string SqlFilesTempRootDp = Path.Combine(new DirectoryInfo(CLAGlobal.Instance.JobRoot_DP).Parent.FullName,
                "SQLFilesTemp",
                SiteDef_Obj == null ? "nothing" : SiteDef_Obj.SiteID);

            // local temp dir
            if (!Directory.Exists(SqlFilesTempRootDp))
            {
                try
                {
                    Directory.CreateDirectory(SqlFilesTempRootDp);
                }
                catch (Exception exOnCreate)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on creating dir: " + SqlFilesTempRootDp);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exOnCreate.Message);
                }
            }
            string SqlFile_Temp_DP = Path.Combine(SqlFilesTempRootDp, SqlFile_NE_p);
            // if file is there copy only when the source file is newer
            if (File.Exists(SqlFile_Temp_DP))
            {
                string SqlFile_dae_DP = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(SqlFile_DP_p, SqlFile_NE_p);
                if (File.Exists(SqlFile_dae_DP) && (DateTime.Compare(File.GetLastWriteTime(SqlFile_dae_DP), File.GetLastWriteTime(SqlFile_Temp_DP)) > 0))
                {
                    File.Copy(SqlFile_dae_DP, SqlFile_Temp_DP, true);
                }
                retVal_p = SqlFile_Temp_DP;
            }
            // if not copy once
            else
            {
                string SqlFile_dae_DP = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(SqlFile_DP_p, SqlFile_NE_p);
                try
                {
                    // When no source is found, the result stays empty, and the caller treats that
                    // as not found.
                    if (!string.IsNullOrEmpty(SqlFile_dae_DP))
                    {
                        File.Copy(SqlFile_dae_DP, SqlFile_Temp_DP, true);
                        retVal_p = SqlFile_Temp_DP;
                    }
                }
                catch (Exception exOnCopy)
                {
                    // exit not ok!
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on copying file from  " + SqlFile_dae_DP + " to " + SqlFile_Temp_DP);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exOnCopy.Message);
                    // Falls back to reading the source file directly when the local copy cannot be
                    // made.
                    retVal_p = SqlFile_dae_DP;
                }
            }
            return retVal_p;
        }

        /// <summary>
        /// Closes and disposes only when the connection is open; exceptions are caught and ignored.
        /// The static fields keep their references afterwards.
        /// </summary>
        public static void DisconnectFromDB()
        {
            try
            {
                if (dbConnection != null && cmd.Connection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                    dbConnection.Dispose();
                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A null default becomes empty text. SQL NULL returns the default, and a missing column or
        /// a value that GetString rejects is logged and also returns the default.
        /// </summary>
        public static string GetStringFrom(IDataReader dataReader_p, string columnName_p, string defaultValue_p = null)
        {
            defaultValue_p = defaultValue_p == null ? string.Empty : defaultValue_p;
            try
            {
                var v_columnNumber = dataReader_p.GetOrdinal(columnName_p);
                return dataReader_p.IsDBNull(v_columnNumber) ? defaultValue_p : dataReader_p.GetString(v_columnNumber);
            }
            catch (Exception exGet)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, string.Format("Cannot get string value from column [{0}], returning default value: {1}.", columnName_p, exGet.Message));
                return defaultValue_p;
            }

        }

        /// <summary>
        /// Gets a DateTime value from given column in the data reader.
        /// </summary>			
        public static DateTime GetDateTimeFrom(IDataReader dataReader_p, string columnName_p, DateTime? defaultValue_p = null)
        {
            // With no default given, both SQL NULL and read errors return DateTime.MinValue.
            defaultValue_p = defaultValue_p.HasValue ? defaultValue_p : DateTime.MinValue;
            try
            {
                var v_columnNumber = dataReader_p.GetOrdinal(columnName_p);
                return dataReader_p.IsDBNull(v_columnNumber) ? defaultValue_p.Value : dataReader_p.GetDateTime(v_columnNumber);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, string.Format("Cannot get datetime value from column [{0}], returning default value: {1}.", columnName_p, ex.Message));
                return defaultValue_p.Value;
            }

        }
    }
}
