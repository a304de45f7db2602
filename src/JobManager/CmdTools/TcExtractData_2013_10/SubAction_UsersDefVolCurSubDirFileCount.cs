/*
 * Reads per-user file counts of default volume subdirectories from the Tc database and, for users
 * over a configured limit, runs an external revoke-grant command. UsersDefVolCurSubDirFileCount
 * loads the SQL text from a file, binds CLAs_Obj.para_like_PUSER_ID, and maps each reader row to a
 * UserDefVolCurSubDirFileCount_Row held in UserDefVolCurSubDirFileCount_Rows_r.
 * RunCheckRevokeGrand uses that reader and prints a report line for every row. It then launches
 * RevokeGrand_cmd_DPNE once per row whose NFiles exceeds the limit. Errors are logged through
 * Tools.PrintMsg, and the static entry points catch what escapes and hand it back in
 * JF_Return_cls.Ex.
 */
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic;

// ReSharper disable InconsistentNaming
namespace JobManager.CmdTools.TcExtractData_2013_10
{
    using System;

    /// <summary>
    /// Holds the last rows read and the JF_Return_cls that SQLFileRead updates. Each read replaces
    /// the rows property rather than refilling it.
    /// </summary>
    public class UsersDefVolCurSubDirFileCount
    {
        #region Public Fields

        private readonly CLAs_cls CLAs_Obj;
        private JF_Return_cls _Return_Obj_r;

        public JF_Return_cls Return_Obj_r
        {
            get { return _Return_Obj_r; }
            set { _Return_Obj_r = value; }
        }

        private UserDefVolCurSubDirFileCount_Rows _UserDefVolCurSubDirFileCount_Rows_r;

        public UserDefVolCurSubDirFileCount_Rows UserDefVolCurSubDirFileCount_Rows_r
        {
            get { return _UserDefVolCurSubDirFileCount_Rows_r; }
            set { _UserDefVolCurSubDirFileCount_Rows_r = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with an empty row set, so UserDefVolCurSubDirFileCount_Rows_r is not null before
        /// the first read.
        /// </summary>
        public UsersDefVolCurSubDirFileCount(CLAs_cls CLAs_Obj_p)
        {
            this.Return_Obj_r = new JF_Return_cls();
            UserDefVolCurSubDirFileCount_Rows_r = new UserDefVolCurSubDirFileCount_Rows();
            CLAs_Obj = CLAs_Obj_p;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Opens a connection, runs the SQL with the user filter parameter and returns the rows,
        /// also storing them in UserDefVolCurSubDirFileCount_Rows_r. Failures in getting the
        /// connection or reading the SQL file happen before the try blocks and propagate unwrapped.
        /// Failures in opening the connection or reading rows are logged and rethrown wrapped.
        /// SiteDef_Obj_p is passed as-is to both GetConnection and GetProviderFactory.
        /// </summary>
        public UserDefVolCurSubDirFileCount_Rows UserDefVolCurSubDirFileCount_Rows_ReadFromTcDB(SiteDef_cls SiteDef_Obj_p = null)
        {

            //Set Connection
            using (var connection = TcDatabase.GetConnection(CLAs_Obj, SiteDef_Obj_p))
            {
                //Set command
                using (var command = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Connection = connection;
                    // Properties cannot be passed by ref, so the return object goes through a
                    // local and is written back after SQLFileRead.
                    JF_Return_cls return_l = Return_Obj_r;
                    string commandText_l = TcDatabase.SQLFileRead(TcDatabase.SqlFileNames_Enum.UserDefVolCurSubDirFileCount_SqlFile, ref return_l);
                    Return_Obj_r = return_l;
                    command.CommandText = commandText_l;

                    var inputPara = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateParameter();
                    inputPara.ParameterName = "para_like_PUSER_ID";
                    inputPara.Value = CLAs_Obj.para_like_PUSER_ID;
                    command.Parameters.Add(inputPara);
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("para_like_PUSER_ID:[{0}]", CLAs_Obj.para_like_PUSER_ID), true, "");

                    try
                    {
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("Open Database..: "), false, "");
                        connection.Open();
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("DONE.OK"), true, "");
                        try
                        {
                            // Clearing first means that if ExecuteReader throws, the stored set is
                            // left empty rather than holding the previous read's rows.
                            UserDefVolCurSubDirFileCount_Rows_r.Data.Clear();
                            using (var reader = command.ExecuteReader())
                            {
                                // All rows are read into a new set before the reader is disposed,
                                // and the property then points to that new set.
                                UserDefVolCurSubDirFileCount_Rows_r = GetObjectDataSetFromReader(reader);
                            }
                            return UserDefVolCurSubDirFileCount_Rows_r;
                        }
                        catch (Exception ExReader)
                        {
                            string ExMessage = string.Format("Cannot execute command to get datareader: {0}", ExReader.Message);
                            //Print Message to console and to logfile
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ExMessage, true, "");
                            throw new Exception("For details see inner exception. " + ExMessage, ExReader);
                        }
                    }
                    catch (Exception ex)
                    {
                        string ExMessage = string.Format("Cannot open database connection: {0}", ex.Message);
                        //Print Message to console and to logfile
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ExMessage, true, "");
                        throw new Exception("For details see inner exception. " + ExMessage, ex);
                    }
                }
            }

        }

        #endregion
        #region FromReader
        /// <summary>
        /// Reads every row. A row that throws while being mapped is logged and skipped, so the
        /// result may hold fewer rows than the query returned. A closed reader gives an empty set.
        /// </summary>
        private UserDefVolCurSubDirFileCount_Rows GetObjectDataSetFromReader(System.Data.IDataReader objectDataReader_p)
        {
            var objectData = new UserDefVolCurSubDirFileCount_Rows();

            if (!objectDataReader_p.IsClosed)
            {
                while (objectDataReader_p.Read())
                {
                    try
                    {
                        var objectData_l = this.GetObjectDataFromReader(objectDataReader_p);
                        objectData.Data.Add(objectData_l);
                    }
                    catch (Exception Ex)
                    {
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, string.Format("Cannot get object data from reader row: {0}.", Ex.Message), true, "");
                    }
                }
            }



            return objectData;
        }

        /// <summary>
        /// Maps one row by column name, and a closed reader yields a row with only the class
        /// defaults. String columns that are NULL, missing or not strings come back as empty
        /// strings through GetStringFrom.
        /// </summary>
        private UserDefVolCurSubDirFileCount_Row GetObjectDataFromReader(System.Data.IDataReader DataReader_p)
        {

            var objectData_l = new JobManager.CmdTools.TcExtractData_2013_10.UserDefVolCurSubDirFileCount_Row();
            if (!DataReader_p.IsClosed)
            {
                objectData_l.TcUserID = this.GetStringFrom(DataReader_p, "TcUserID");
                objectData_l.UserDefVol = this.GetStringFrom(DataReader_p, "UserDefVol");
                objectData_l.VolRoot_DP = this.GetStringFrom(DataReader_p, "VolRoot_DP");
                objectData_l.UsersVolCurSubDir = this.GetStringFrom(DataReader_p, "UsersVolCurSubDir");

                // -1 is the fallback handed to CTypeTryDefault for NFiles, the same value a new
                // row starts with. If NFiles comes back as -1, it is not above any non-negative
                // limit, so that user is reported as not requiring a revoke-grant.
                long nFilesDefault_l = -1;
                objectData_l.NFiles = JF_Tools.CTypeTryDefault<long>(GetValueFrom(DataReader_p, "NFiles"), ref nFilesDefault_l);
            }

            return objectData_l;
        }

        /// <summary>
        /// Returns the column's string, or defaultValue_p (an empty string when null is given) when
        /// the value is NULL. GetOrdinal on an unknown column and GetString on a non-string value
        /// both throw; those cases are logged and also return the default.
        /// </summary>
        private string GetStringFrom(System.Data.IDataReader dataReader_p, string columnName_p, string defaultValue_p = null)
        {
            defaultValue_p = defaultValue_p ?? string.Empty;

            try
            {
                int columnIndex_l = dataReader_p.GetOrdinal(columnName_p);
                if (!dataReader_p.IsDBNull(columnIndex_l))
                {
                    return dataReader_p.GetString(columnIndex_l);
                }
                else
                {
                    return defaultValue_p;
                }
            }
            catch (Exception Ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, string.Format("Cannot get string value from column [{0}], returning default value: {1}.", columnName_p, Ex.Message), true, "");
                return defaultValue_p;
            }
        }

        /// <summary>
        /// Works like GetStringFrom but returns the raw value, so the result is either the column's
        /// own type or the default string. Callers must convert it, as GetObjectDataFromReader does
        /// for NFiles.
        /// </summary>
        private object GetValueFrom(System.Data.IDataReader dataReader_p, string columnName_p, string defaultValue_p = null)
        {
            defaultValue_p = defaultValue_p ?? string.Empty;

            try
            {
                int columnIndex_l = dataReader_p.GetOrdinal(columnName_p);
                if (!dataReader_p.IsDBNull(columnIndex_l))
                {
                    return dataReader_p.GetValue(columnIndex_l);
                }
                else
                {
                    return defaultValue_p;
                }
            }
            catch (Exception Ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, string.Format("Cannot get string value from column [{0}], returning default value: {1}.", columnName_p, Ex.Message), true, "");
                return defaultValue_p;
            }
        }
        #endregion
    }

    public class SubAction_UsersDefVolCurSubDirFileCount
    {
        private readonly CLAs_cls CLAs_Obj;

        /// <summary>
        /// Private, so instances are made only through the static Run.
        /// </summary>
        private SubAction_UsersDefVolCurSubDirFileCount(CLAs_cls clAsObj_p)
        {
            CLAs_Obj = clAsObj_p;
        }

        public static JF_Return_cls Run(CLAs_cls clAsObj_p)
        {
            return new SubAction_UsersDefVolCurSubDirFileCount(clAsObj_p).Run();
        }

        /// <summary>
        /// Prints a report line for every row, then, in a second pass, launches the external
        /// command for each row over the limit. The comparison is strict: with a limit of 500, a
        /// row with 500 files is reported as not required and a row with 501 triggers a run. Any
        /// exception, including a database failure before the report, ends the whole method and is
        /// returned in Ex.
        /// </summary>
        public static JF_Return_cls RunCheckRevokeGrand(CLAs_cls CLAs_Obj_p)
        {
            JF_Return_cls Return_Obj_r = new JF_Return_cls();

            try
            {
                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.', "");
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Revoke Grand Report for users:[{0}] with file limit:[{1}]", CLAs_Obj_p.para_like_PUSER_ID, CLAs_Obj_p.RevokeGrand_RunIfMoreThenMaxFilesInDir), true, "");

                var fileCount_Obj = new UsersDefVolCurSubDirFileCount(CLAs_Obj_p);
                // The returned set is the same object stored in the property, which both loops
                // below read.
                fileCount_Obj.UserDefVolCurSubDirFileCount_Rows_ReadFromTcDB(null);

                long maxFilesDefault_l = long.MaxValue;
                // A limit that cannot be converted becomes long.MaxValue, so no row is then over
                // the limit.
                long maxFiles_l = JF_Tools.CTypeTryDefault<long>(CLAs_Obj_p.RevokeGrand_RunIfMoreThenMaxFilesInDir, ref maxFilesDefault_l);

                foreach (var row_l in fileCount_Obj.UserDefVolCurSubDirFileCount_Rows_r.Data)
                {
                    if (row_l.NFiles > maxFiles_l)
                    {
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("RG required.......: {0}", row_l.ToString()), true, "");
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("                    because: User's defVol\\SubDir contains:{0} files that are more than the maximum number of {1} files!.", row_l.NFiles, maxFiles_l), true, "");
                    }
                    else
                    {
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("RG NOT required...: {0}", row_l.ToString()), true, "");
                    }
                }

                // The process header is printed once, just before the first launch, and not at all
                // when no row exceeds the limit.
                bool headerPrinted_l = false;
                foreach (var row_l in fileCount_Obj.UserDefVolCurSubDirFileCount_Rows_r.Data)
                {
                    if (row_l.NFiles > maxFiles_l)
                    {
                        if (!headerPrinted_l)
                        {
                            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, '.', "");
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Revoke Grand Process for users:[{0}] with file limit:[{1}]", CLAs_Obj_p.para_like_PUSER_ID, CLAs_Obj_p.RevokeGrand_RunIfMoreThenMaxFilesInDir), true, "");
                            headerPrinted_l = true;
                        }

                        // Passes five arguments, each in double quotes: the four text values have
                        // any embedded quotes removed so they cannot end the quoting early, and
                        // NFiles is a number. Example: a user ID ab"c is passed as "abc".
                        string arguments_l = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\"", QuotedArgValue(row_l.TcUserID), QuotedArgValue(row_l.UserDefVol), QuotedArgValue(row_l.VolRoot_DP), QuotedArgValue(row_l.UsersVolCurSubDir), row_l.NFiles);
                        bool runFlag_l = true;
                        string stdOut_l = "";
                        string stdErr_l = "";
                        // runFlag_l, stdOut_l and stdErr_l are not read after the call, so the
                        // outcome of one launch does not affect the next row.
                        JobManager.CmdTools.Controller.Tools.ShellExecute(string.Format("Run Revoke Grant:"), CLAs_Obj_p.RevokeGrand_cmd_DPNE, arguments_l, ref runFlag_l, ref stdOut_l, ref stdErr_l, CLAs_Obj_p.RevokeGrand_RunMaxDuration_mSec, null, null, "", "", "");
                    }
                }
            }
            catch (Exception ExMain)
            {
                Return_Obj_r.Ex = ExMain;
            }
            return Return_Obj_r;
        }

        /// <summary>
        /// Null becomes an empty string and every double quote is dropped, so ab"c gives abc. Only
        /// double quotes are removed.
        /// </summary>
        private static string QuotedArgValue(string value_p)
        {
            return (value_p ?? string.Empty).Replace("\"", string.Empty);
        }

        private JF_Return_cls Run()
        {
            JF_Return_cls Return_Obj_r = new JF_Return_cls();
            try
            {
                new UsersDefVolCurSubDirFileCount(CLAs_Obj);
                new TcExtractedData_cls();
            }
            catch (Exception ExMain)
            {
                Return_Obj_r.Ex = ExMain;
            }
            return Return_Obj_r;
        }
    }
}
