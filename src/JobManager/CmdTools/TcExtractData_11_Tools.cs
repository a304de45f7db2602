/*
 * Reads single columns from data readers with a fallback value, and loads SQL command text for a
 * site. SQLCommandTextGet builds a cache key from the site ID and the SQL file enum. It asks
 * SQL_DPNE_Get for a local path, trying a "_TCUA.sql" variant first for TCUA sites and then the
 * plain ".sql" name. It then reads the text and keeps it in the static sqlTextDict. SQL_DPNE_Get
 * keeps a per-site copy of each file under "SQLFilesTemp" in the parent directory of the job root,
 * and refreshes that copy when the network file is newer.
 */
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;

using JobManager.CmdTools.Controller;
using JobManager.CmdTools.TcExtractData_2013_10;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Linq;

using Microsoft.VisualBasic;

using Convert = System.Convert;

namespace JobManager.CmdTools
{
    public class TcExtractData_11_Tools
    {
        /// <summary>
        /// SQL text cache keyed "SiteID_EnumName", so site "A" and enum member X give key "A_X".
        /// This class only adds entries, so once a file has been read, later edits to it are not
        /// picked up by this class's lookups.
        /// </summary>
        public static Dictionary<string, string> sqlTextDict = new Dictionary<string, string>();

        /// <summary>
        /// The date taken for a date column that is empty or missing: 1900-01-01, the "no date" of the
        /// extracted data classes.
        /// </summary>
        public static readonly DateTime TcDefaultDateTime = new DateTime(1900, 1, 1);

        /// <summary>
        /// Returns defaultValue_p (null becomes empty) when the value is DBNull, or when GetOrdinal
        /// or GetString throws, for example for an unknown column name. Failures are logged as
        /// exceptions and not rethrown.
        /// </summary>
        public static string GetStringFrom(IDataReader dataReader_p, string columnName_p, string defaultValue_p = null)
        {
            defaultValue_p = defaultValue_p ?? string.Empty;
            try
            {
                int ordinalKey = dataReader_p.GetOrdinal(columnName_p);
                if (!dataReader_p.IsDBNull(ordinalKey))
                {
                    return dataReader_p.GetString(ordinalKey);
                }

                return defaultValue_p;
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, string.Format("Cannot get string value from column [{0}], returning default value: {1}.", columnName_p, ex.Message));
                return defaultValue_p;
            }
        }

        /// <summary>
        /// Same pattern for dates. With no default given, the fallback is DateTime.MinValue rather
        /// than TcDefaultDateTime, so callers wanting 1900-01-01 must pass it.
        /// </summary>
        public static DateTime GetDateTimeFrom(IDataReader dataReader_p, string columnName_p, DateTime? defaultValue_p = default(DateTime?))

        {
            defaultValue_p = defaultValue_p ?? DateTime.MinValue;
            try
            {

                int ordinal = dataReader_p.GetOrdinal(columnName_p);
                if (!dataReader_p.IsDBNull(ordinal))
                {
                    return dataReader_p.GetDateTime(ordinal);
                }
                else
                {
                    return defaultValue_p.Value;
                }
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, string.Format("Cannot get datetime value from column [{0}], returning default value: {1}.", columnName_p, ex.Message));
                return defaultValue_p.Value;
            }
        }


        /// <summary>
        /// Returns the SQL text, or an empty string when no file path is found or any step throws.
        /// A not-found case also appends an "fnf:" message to JF_Return_Obj_p, naming the SQL
        /// directory and the last file name tried. Failed lookups are not cached, so every later
        /// call searches again.
        /// </summary>
        public static string SQLCommandTextGet(TcDatabase.SqlFileNames_Enum SQLFileNames_Enum_p, ref SiteDef_cls SiteDef_Obj_p, ref JF_Return_cls JF_Return_Obj_p)
        {
            var key = string.Format("{0}_{1}", SiteDef_Obj_p.SiteID, SQLFileNames_Enum_p.ToString());
            string Result = "";

            try
            {
                if (!sqlTextDict.ContainsKey(key))
                {
                    string fileExtNE_download = "";
                    string fileDPNE_download = "";

                    if (SiteDef_Obj_p != null)
                    {
                        // Only TCUA sites try the architecture-specific file. For other sites
                        // fileDPNE_download stays empty, File.Exists fails and the plain name is
                        // used.
                        if (SiteDef_Obj_p.TCArchitecture_enum == TCArchitecture_enum.TCUA)
                        {
                            fileExtNE_download = SQLFileNames_Enum_p.ToString() + "_TCUA.sql";
                            fileDPNE_download = SQL_DPNE_Get(fileExtNE_download, CLAGlobal.Instance.TcSQL_DP, SiteDef_Obj_p.SiteID);
                        }
                    }


                    // Fallback order for enum member X on a TCUA site: "X_TCUA.sql", then "X.sql".
                    if (!File.Exists(fileDPNE_download))
                    {
                        fileExtNE_download = SQLFileNames_Enum_p.ToString() + ".sql";
                        fileDPNE_download = SQL_DPNE_Get(fileExtNE_download, CLAGlobal.Instance.TcSQL_DP, SiteDef_Obj_p.SiteID);
                    }

                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"SQLFile" ,fileDPNE_download);

                    if (string.IsNullOrEmpty(fileDPNE_download))
                    {
                        JF_Return_Obj_p.ResultMsgAdd(string.Format("fnf:{0}..{1}", CLAGlobal.Instance.TcSQL_DP, fileExtNE_download), "\r\n");
                    }
                    else
                    {
                        Result = File.ReadAllText(fileDPNE_download);
                        // Text is cached only after a successful read.
                        sqlTextDict.Add(key, Result);
                    }
                }
                else
                {
                    Result = sqlTextDict[key];
                }
            }
            catch (Exception ex)
            {
                Result = "";
                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Exp on getting sql file '{0}' for site '{1}'", SQLFileNames_Enum_p.ToString(), SiteDef_Obj_p.SiteID));
                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex));

            }

            return Result;
        }


        /// <summary>
        /// Returns the path of the local copy in SQLFilesTemp\&lt;site&gt;, looking for the network
        /// file in SqlFile_DP_p via JF_ToolsFile.FileFindFirstFileInSubDir. Returns empty when
        /// neither a local copy nor a network file is found, and returns the network path itself
        /// when copying fails.
        /// </summary>
        public static string SQL_DPNE_Get(string SqlFile_NE_p, string SqlFile_DP_p, string SiteIDCurrent_p)
        {
            string tempDp = "";
            string Result = "";

            tempDp = Path.Combine(new DirectoryInfo(CLAGlobal.Instance.JobRoot_DP).Parent.FullName, "SQLFilesTemp", SiteIDCurrent_p);

            // A failed creation is only logged. The copy below then throws, and the network path
            // is returned instead.
            if (!Directory.Exists(tempDp))
            {
                try
                {
                    Directory.CreateDirectory(tempDp);
                }
                catch (Exception ex)
                {
                    Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on creating dir: " + tempDp);
                    Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }
            }

            //Prüfe ob sql-datei im Tempverzeichnis existiert
            string tempSql = Path.Combine(tempDp, SqlFile_NE_p);

            if (File.Exists(tempSql))
            {
                //Prüfe ob Datei im netzwerk existiert und Datum ist neuer als in Temp, dann kopiere
                string networkSql = JF_ToolsFile.FileFindFirstFileInSubDir(SqlFile_DP_p, SqlFile_NE_p);

                // The local copy is replaced only when the network file's last write time is
                // strictly later. An existing local copy is used even when no network file is
                // found, and copy errors here propagate to the caller.
                if (File.Exists(networkSql) && System.DateTime.Compare(File.GetLastWriteTime(networkSql), File.GetLastWriteTime(tempSql)) > 0)
                {
                    File.Copy(networkSql, tempSql, true);
                }

                Result = tempSql;
            }
            else
            {
                string networkSql = JF_ToolsFile.FileFindFirstFileInSubDir(SqlFile_DP_p, SqlFile_NE_p);
                try
                {
                    if (!string.IsNullOrEmpty(networkSql))
                    {
                        File.Copy(networkSql, tempSql, true);
                        Result = tempSql;
                    }
                }
                catch (Exception e)
                {
                    Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on copying file from  " + networkSql + " to " + tempSql);
                    Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, e.Message);
                    // Fall back to the network location so the SQL can still be read.
                    Result = networkSql;
                }
            }

            return Result;
        }



    }
}
