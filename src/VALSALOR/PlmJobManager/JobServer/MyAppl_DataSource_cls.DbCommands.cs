/*
 * Provides the database access layer of MyAppl_DataSource_cls over a single shared connection,
 * DbConnection_Obj, and provider factory, DbProviderFactory_Obj. Commands and data adapters come
 * from the factory helpers here and run through the cmdFill/cmdExecute helpers. Those helpers try
 * up to three times and reopen the connection through the DbConnOpen property between attempts.
 * Higher-level methods read an object's short info and the per-site statistics, delete and look up
 * rows in the SolidEdge reference tables, and report outcomes through JF_Return_cls objects. The
 * SolidEdge methods also append their SQL and results to the shared dbCommandsDebug builder.
 */
using System;
using System.Diagnostics;

using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using NLog;
using VALSALOR.Tools;
using System.Text;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls : IDisposable
    {
        /// <summary>
        /// Uses only the first row returned by the stored procedure. It writes the values into the
        /// fields of the object passed as Datasets_and_Irs_Obj_r; the ref itself is never
        /// reassigned. Exceptions are caught and reported in the result rather than thrown.
        /// </summary>
        public JF_Return_cls Objects_tbl_ObjShortInfo(Datasets_and_Irs_cls Datasets_and_Irs_Obj_p, ref Datasets_and_Irs_cls Datasets_and_Irs_Obj_r)
        {

            // ' Reads the shortinfo of an object from JM.DB (Objects_tbl)
            // '
            // ' IN: Datasets_and_Irs_Obj_p....Object whose shortinfo is read
            // '
            // ' OUT: Datasets_and_Irs_Obj_r...Shortinfo of the object
            // '
            // ' RET: jReturn_obj...(.ReturnBol = True on success) 

            DataTable dt;
            // This method creates its own adapter, so the null check below is always true on
            // entry.
            DbDataAdapter dbAdap = null;

            var jReturn_obj = new JF_Return_cls();
            // The result starts out ok; only the not-found branch and the catch block change it to
            // a failure.
            jReturn_obj.ResetResultValuesToOk();
            try
            {
                if (dbAdap is null)
                    dbAdap = CreateDataAdapterNew();
                // The two-argument CreateCommandNew also applies the configured MSSQL command
                // timeout to the stored procedure call.
                dbAdap.SelectCommand = CreateCommandNew(CommandType.StoredProcedure, "Objects_tbl_ObjShortInfo");
                SqlParameter paramObjectPuid = new SqlParameter("@ObjectPuid", SqlDbType.NVarChar) { Value = Datasets_and_Irs_Obj_p.ObjectPuid };
                dbAdap.SelectCommand.Parameters.Add(paramObjectPuid);
                SqlParameter paramObjectFromSiteID = new SqlParameter("@ObjectFromSiteID", SqlDbType.NVarChar) { Value = Datasets_and_Irs_Obj_p.ObjectFromSiteID };
                dbAdap.SelectCommand.Parameters.Add(paramObjectFromSiteID);

                // Fill the dataset.
                jReturn_obj.ReturnDataSet = new DataSet();
                // The result table is named "MyTable"; that name is used again for the lookup and
                // the check below.
                dbAdap.Fill(jReturn_obj.ReturnDataSet, "MyTable");

                // The Tables indexer returns null when no table has that name. The Contains check
                // below short-circuits first, so a null dt is never dereferenced.
                dt = jReturn_obj.ReturnDataSet.Tables["MyTable"];
                if (jReturn_obj.ReturnDataSet.Tables.Contains("MyTable") && dt.Rows.Count >= 1)
                {

                    // Object found in Table
                    DataRow dr;
                    // Set Value of obj fields
                    dr = dt.Rows[0];
                    // Each conversion takes its fallback value by ref, so a local variable is
                    // prepared before every call.
                    var defaultId = JF_Tools.JF_GuidNull();
                    Datasets_and_Irs_Obj_r.Id = JF_Tools.CTypeTryDefault<Guid>(dr["Id"], ref defaultId);
                    Datasets_and_Irs_Obj_r.ObjectOwningSiteID = dr["ObjectOwningSiteID"].ToString();
                    // The Ir fields mirror the Object fields throughout this block, because both
                    // are read from the same row.
                    Datasets_and_Irs_Obj_r.IrOwningSiteID = Datasets_and_Irs_Obj_r.ObjectOwningSiteID;
                    var defaultDate = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
                    Datasets_and_Irs_Obj_r.ObjectLastModDate = JF_Tools.CTypeTryDefault<DateTime>(RuntimeHelpers.GetObjectValue(dr["ObjectLastModDate"]), ref defaultDate);
                    // The two dates use different fallbacks: ObjectLastModDate falls back to
                    // JF_DateReset and ObjectReleaseDate falls back to DateTime.MinValue.
                    defaultDate = DateTime.MinValue;
                    Datasets_and_Irs_Obj_r.ObjectReleaseDate = JF_Tools.CTypeTryDefault<DateTime>(RuntimeHelpers.GetObjectValue(dr["ObjectReleaseDate"]), ref defaultDate);
                    Datasets_and_Irs_Obj_r.ObjectReleaseState = dr["ObjectReleaseState"].ToString();
                    Datasets_and_Irs_Obj_r.IrLastModDate = Datasets_and_Irs_Obj_r.ObjectLastModDate;
                    Datasets_and_Irs_Obj_r.IrReleaseDate = Datasets_and_Irs_Obj_r.ObjectReleaseDate;
                    Datasets_and_Irs_Obj_r.IrReleaseState = Datasets_and_Irs_Obj_r.ObjectReleaseState;
                    Datasets_and_Irs_Obj_r.ObjectUgMaster_Type = dr["ObjectUgMaster_Type"].ToString();
                    int defaultInt = 0;
                    // The count columns are converted from their string form. A DBNull column
                    // becomes an empty string through ToString, and that empty string is what
                    // CTypeTryDefault receives.
                    Datasets_and_Irs_Obj_r.ObjectUgMaster_CompCount = JF_Tools.CTypeTryDefault<int>(dr["ObjectUgMaster_CompCount"].ToString(), ref defaultInt);
                    defaultInt = 0;
                    Datasets_and_Irs_Obj_r.ObjectUgMaster_CompCountUnique = JF_Tools.CTypeTryDefault<int>(dr["ObjectUgMaster_CompCountUnique"].ToString(), ref defaultInt);
                    defaultInt = 0;
                    Datasets_and_Irs_Obj_r.ObjectUgMaster_APLevels = JF_Tools.CTypeTryDefault<int>(dr["ObjectUgMaster_APLevels"].ToString(), ref defaultInt);
                    dr = null;
                    jReturn_obj.ReturnBol = true;
                }
                else
                {
                    // ErrMsg is set here, but ExUp and Ex are left as they are, so callers can
                    // tell "no row found" apart from an exception.
                    jReturn_obj.ErrMsg = "ERR:Dataset in JM.DB not found!.";
                    jReturn_obj.ReturnBol = false;
                }

                dt = null;

            }
            catch (Exception ex)
            {
                // Errors from creating the command, filling or converting values all end up here.
                // The ReturnDataSet may already hold the filled data at this point.
                jReturn_obj.ReturnBol = false;
                jReturn_obj.ExUp = true;
                jReturn_obj.Ex = ex;
            }

            return jReturn_obj;
        }
        /// <summary>
        /// Wraps the backing field Objects_tbl_SiteStatisticGetResultData_lp.
        /// Objects_tbl_SiteStatistic_Get reuses this instance, so the figures from the last call
        /// stay readable here.
        /// </summary>
        public Objects_tbl_SiteStatistic_cls Objects_tbl_SiteStatistic_ResultData
        {
            get
            {
                return Objects_tbl_SiteStatisticGetResultData_lp;
            }

            set
            {
                Objects_tbl_SiteStatisticGetResultData_lp = value;
            }
        }

        /// <summary>
        /// ObjectFromSiteID_p is taken by ref but is not changed here. The returned object is the
        /// same one that is stored in Objects_tbl_SiteStatistic_ResultData.Return_Obj.
        /// </summary>
        public JF_Return_cls Objects_tbl_SiteStatistic_Get(ref string ObjectFromSiteID_p)
        {
            // ' Executes the stored procedure Objects_tbl_Statistic and returns the result
            // '
            // ' IN: (ObjectFromSiteID_p = '')...Finds Statistic-Tupel with Nothing as ObjectFromSiteID
            // '      (ObjectFromSiteID_p = 'Site-Id')...Finds Statistic-Tupel with 'Site-Id' as ObjectFromSiteID
            // '
            // ' RET: ...Objects_tbl_SiteStatistic_ResultData.Return_Obj

            var cmd = CreateCommandNew();
            // This command comes from the argument-less CreateCommandNew, so no command timeout
            // from ServerSettings_Obj is applied to it.
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "Objects_tbl_Statistic";

            var ResultData = Objects_tbl_SiteStatistic_ResultData;

            // The shared result object is reset before the site id is set, so counts from a
            // previous call are cleared before its parameters are added.
            ResultData.ResetToDefaultValue();
            ResultData.ObjectFromSiteID = ObjectFromSiteID_p;
            // The parameter objects are owned by ResultData. The count properties logged after
            // execution are read from that same object.
            cmd.Parameters.Add(ResultData.ObjectFromSiteID_SqlPara);
            cmd.Parameters.Add(ResultData.IrsCount_SqlPara);
            cmd.Parameters.Add(ResultData.DsCount_SqlPara);
            cmd.Parameters.Add(ResultData.NxMasterCount_SqlPara);
            cmd.Parameters.Add(ResultData.NxNonMasterCount_SqlPara);
            Debug_NLog.Debug("Objects_tbl_StatisticGet: ObjectFromSiteID:[{0}] Start:[{1}]", ObjectFromSiteID_p, DateAndTime.Now);
            // cmdExecuteScalar discards the scalar value itself; the result object only reports
            // whether execution succeeded within its three attempts.
            Objects_tbl_SiteStatistic_ResultData.Return_Obj = cmdExecuteScalar(cmd);
            Debug_NLog.Debug("Objects_tbl_StatisticGet: ObjectFromSiteID:[{0}] Ende:[{1}]", ObjectFromSiteID_p, DateAndTime.Now);
            Debug_NLog.Debug("Objects_tbl_StatisticGet: .IrsCount:[{0}] .DsCount:[{1}] .NxMasterCount:[{2}] .NxNonMasterCount:[{3}]", ResultData.IrsCount, ResultData.DsCount, ResultData.NxMasterCount, ResultData.NxNonMasterCount);
            ResultData = null;
            return Objects_tbl_SiteStatistic_ResultData.Return_Obj;
        }
        /// <summary>
        /// A SQL text overload for the DbCommand version below. Its command keeps the default
        /// command type and has no configured timeout.
        /// </summary>
        public bool cmdFillDataTable(string SQLTxt, ref DataTable DataTable_pr)
        {
            var cmd = CreateCommandNew();
            cmd.CommandText = SQLTxt;
            return cmdFillDataTable(cmd, ref DataTable_pr);
        }
        public bool cmdFillDataTable(DbCommand cmd_p, ref DataTable DataTable_pr)
        {
            var dbAdap = CreateDataAdapterNew();
            dbAdap.SelectCommand = cmd_p;
            // A null table is replaced with a new one, and the caller receives that new table
            // through the ref.
            if (DataTable_pr == null)
                DataTable_pr = new DataTable("");
            // An empty name becomes "tbl", so the error log in dbAdapFillDataTable always has a
            // table name to show.
            if ((DataTable_pr.TableName ?? "") == "")
                DataTable_pr.TableName = "tbl";
            return dbAdapFillDataTable(ref dbAdap, ref DataTable_pr);
        }
        /// <summary>
        /// Tries the fill up to three times. Each failure is logged with its attempt number, and
        /// the connection is reopened if it is closed. The third failure is rethrown, so a normal
        /// return always comes after a successful fill and returns true.
        /// </summary>
        private bool dbAdapFillDataTable(ref DbDataAdapter dbAdap_p, ref DataTable DataTable_p)
        {
            bool Return_Bol = false;
            for (byte iTmpSql = 1; iTmpSql <= 3; iTmpSql++)
            {
                try
                {
                    dbAdap_p.Fill(DataTable_p);
                    Return_Bol = true;
                    break;
                }
                catch (Exception ex)
                {
                    Debug_NLog.Error("Try:{0} {1}", iTmpSql, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex, "dbAdapFillDataTable:[" + DataTable_p.TableName + "]"));
                    if (iTmpSql == 3)
                        throw ex;
                    // Only opens the connection when it is not already open; an open connection is
                    // left as it is.
                    DbConnOpen = true;
                }
            }

            return Return_Bol;
        }
        /// <summary>
        /// Tries the command up to three times and stops at the first success. After each failure,
        /// Ex and ExitMsg hold the provider, the connection site and the connection string. After
        /// the final failure these values stay in the returned object.
        /// </summary>
        public JF_Return_cls cmdExecuteScalar(DbCommand cmd_p)
        {
            var Result_Obj = new JF_Return_cls();
            for (byte cmdi = 1; cmdi <= 3; cmdi++)
            {
                try
                {
                    // On the first attempt the connection is opened if needed. Later attempts rely
                    // on the reopen done in the catch block.
                    if (cmdi == 1 && !DbConnOpen)
                        DbConnOpen = true;
                    cmd_p.ExecuteScalar();
                    break;
                }
                catch (Exception ex)
                {
                    Result_Obj.Ex = ex;
                    Result_Obj.ExitMsg = "ERR: in MyAppl_DataSource_cls.cmdExecuteScalar";
                    Result_Obj.ExitMsg += "\r\nDbProviderFactory_Obj: " + (DbProviderFactory_Obj != null ? DbProviderFactory_Obj.ToString() : "Nothing");
                    if (DbConnection_Obj is null)
                    {
                        Result_Obj.ExitMsg += "\r\nDbConnOpenObj: Nothing";
                    }
                    else
                    {
                        Result_Obj.ExitMsg += "\r\nDbConnection_Obj.Site: " + (DbConnection_Obj.Site != null ? DbConnection_Obj.Site.ToString() : "Nothing");
                        Result_Obj.ExitMsg += "\r\nDbConnection_Obj.ConnectionString: " + (DbConnection_Obj.ConnectionString != null ? DbConnection_Obj.ConnectionString.ToString() : "Nothing");
                    }

                    // The reopen and reset happen only when another attempt will follow. After the
                    // third failure, the error details stay in place.
                    if (cmdi < 3)
                    {
                        try
                        {
                            DbConnOpen = true;
                            Result_Obj.ResetResultValuesToOk();
                        }
                        catch (Exception ex2)
                        {
                            // If the reopen fails, the original exception's message is kept in the
                            // result message and Ex becomes the reopen exception. The loop still
                            // goes on to the next attempt.
                            Result_Obj.ResultMsgAdd(ex.Message, "\r\n");
                            Result_Obj.Ex = ex2;
                            Result_Obj.ExitMsg = "ERR: in MyAppl_DataSource_cls.cmdExecuteScalar (Try ...DBConnOpen...)";
                            Result_Obj.ExitMsg += "\r\nDbProviderFactory_Obj: " + (DbProviderFactory_Obj != null ? DbProviderFactory_Obj.ToString() : "Nothing");
                            if (DbConnection_Obj is null)
                            {
                                Result_Obj.ExitMsg += "\r\nDbConnOpenObj: Nothing";
                            }
                            else
                            {
                                Result_Obj.ExitMsg += "\r\nDbConnection_Obj.Site: " + (DbConnection_Obj.Site != null ? DbConnection_Obj.Site.ToString() : "Nothing");
                                Result_Obj.ExitMsg += "\r\nDbConnection_Obj.ConnectionString: " + (DbConnection_Obj.ConnectionString != null ? DbConnection_Obj.ConnectionString.ToString() : "Nothing");
                            }
                        }
                    }
                }
            }

            return Result_Obj;
        }
        /// <summary>
        /// On success, ReturnLong holds the value returned by ExecuteNonQuery. The connection is
        /// not opened before the first attempt, so a closed connection only gets opened after that
        /// attempt fails.
        /// </summary>
        public JF_Return_cls cmdExecuteNonQuery(DbCommand cmd_p)
        {
            var Result_Obj = new JF_Return_cls();
            for (byte cmdi = 1; cmdi <= 3; cmdi++)
            {
                try
                {
                    // Clears the values left by a previous failed attempt before trying again.
                    Result_Obj.ResetToDefaultValues();
                    Result_Obj.ReturnLong = cmd_p.ExecuteNonQuery();
                    break;
                }
                catch (Exception ex)
                {
                    Result_Obj.Ex = ex;
                    try
                    {
                        // Errors from reopening are ignored here; the next attempt simply fails
                        // again and records its own exception.
                        DbConnOpen = true;
                    }
                    catch (Exception ex2)
                    {
                    }
                }
            }

            return Result_Obj;
        }
        /// <summary>
        /// Returns the Result_Obj_r field rather than a new object, so every call shares and
        /// overwrites the same result instance. The opened reader goes back through DataReader_p,
        /// and this method does not close it.
        /// </summary>
        public JF_Return_cls cmdExecuteReader(ref DbDataReader DataReader_p, DbCommand cmd_p)
        {
            for (byte iTmpSql = 1; iTmpSql <= 3; iTmpSql++)
            {
                try
                {
                    // The non-short-circuit & means DbConnection_Obj.State is read on every
                    // attempt, not only the first.
                    if (iTmpSql == 1 & DbConnection_Obj.State == ConnectionState.Closed)
                        DbConnOpen = true;
                    DataReader_p = cmd_p.ExecuteReader();
                    Result_Obj_r.ResetResultValuesToOk();
                    return Result_Obj_r;
                }
                catch (Exception ex)
                {
                    Result_Obj_r.Ex = ex;
                    try
                    {
                        DbConnOpen = true;
                    }
                    catch (Exception ex2)
                    {
                    }
                }
            }

            return Result_Obj_r;
        }

        /// <summary>
        /// Tries to open the connection up to three times. If the result then reports ExUp, ExMsg
        /// is set and the stored exception is thrown instead of returned.
        /// </summary>
        public JF_Return_cls DbOpenTry()
        {
            var jReturn_obj = new JF_Return_cls();
            for (byte iTmpSql = 1; iTmpSql <= 3; iTmpSql++)
            {
                try
                {
                    DbConnOpen = true;
                    jReturn_obj.ResetToDefaultValues();
                    break;
                }
                catch (Exception ex)
                {
                    jReturn_obj.Ex = ex;
                }
            }

            if (jReturn_obj.ExUp)
            {
                jReturn_obj.ExMsg = "ExUp in DbOpenTry JobManagerDb";
                throw jReturn_obj.Ex;
            }

            return jReturn_obj;
        }
        /// <summary>
        /// Reading it reports whether DbConnection_Obj is in the Open state. Setting it to true
        /// opens a connection that is not open; setting it to false closes an open one and ignores
        /// any error from Close.
        /// </summary>
        public bool DbConnOpen
        {
            [DebuggerStepThrough]
            get
            {
                var getDbConnOpen = default(bool);
                getDbConnOpen = DbConnection_Obj.State == ConnectionState.Open;
                return getDbConnOpen;
            }

            [DebuggerStepThrough]
            set
            {
                if (value == true)
                {
                    if (!DbConnOpen)
                        DbConnection_Obj.Open();
                }
                else
                {
                    if (DbConnOpen)
                    {
                        try
                        {
                            DbConnection_Obj.Close();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a command on the shared connection. No command type, text or timeout is set, so
        /// the caller must set them.
        /// </summary>
        public DbCommand CreateCommandNew()
        {
            return DbConnection_Obj.CreateCommand();
        }

        /// <summary>
        /// Unlike the argument-less overload, this one applies
        /// ServerSettings_Obj.MSSQL_DB_CommandTimeout.
        /// </summary>
        public DbCommand CreateCommandNew(CommandType cmdType, string cmdText)
        {
            var cmd = DbConnection_Obj.CreateCommand();
            cmd.CommandType = cmdType;
            cmd.CommandText = cmdText;
            cmd.CommandTimeout = ServerSettings_Obj.MSSQL_DB_CommandTimeout;
            return cmd;
        }

        public DbDataAdapter CreateDataAdapterNew()
        {
            var Obj = DbProviderFactory_Obj.CreateDataAdapter();
            // AddWithKey makes Fill also load primary key information into the tables it creates.
            Obj.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            return Obj;
        }

        public DbCommandBuilder CreateCommmandBuilder()
        {
            return DbProviderFactory_Obj.CreateCommandBuilder();
        }

        // ' IDisposable
        protected virtual void Dispose(bool disposing)
        {
            // disposedValue prevents closing twice. The connection is closed only on an explicit
            // Dispose, not when this is called with disposing false.
            if (!disposedValue)
            {
                if (disposing)
                    DbConnOpen = false;
            }

            disposedValue = true;
        }

        // This code added by Visual Basic to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(ByVal disposing As Boolean) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Deletes all entries of the given object from the SolidEdge_ExternalData_tbl
        private JF_Return_cls SolidEdge_ExternalData_tbl_DeleteEntriesOfObject(Guid ObjectTblID_p)
        {
            var cmd = CreateCommandNew();
            cmd.CommandType = CommandType.Text;
            var SQL = new StringBuilder();
            SQL.Append(string.Format("DELETE FROM SolidEdge_ExternalData_tbl WHERE JobMgrObjectTbl_ID = '{0}'",
                                                ObjectTblID_p.ToString()));
            cmd.CommandText = SQL.ToString();
            // dbCommandsDebug is shared across these SolidEdge methods, so each call adds to the
            // log built up by earlier calls.
            dbCommandsDebug.AppendLine("");
            dbCommandsDebug.AppendLine("SQL to DELETE FROM SolidEdge_ExternalData_tbl:");
            dbCommandsDebug.AppendLine(cmd.CommandText);
            var Return_Obj = cmdExecuteScalar(cmd);
            bool argBol2 = !Return_Obj.ResultIsEverythingOk;
            if (argBol2)
            {
                dbCommandsDebug.AppendLine("Execute: ERR");
                if (Return_Obj.ExitMsgExist)
                {
                    dbCommandsDebug.AppendLine(Return_Obj.ExitMsg);
                }

                if (Return_Obj.Ex is object)
                {
                    dbCommandsDebug.AppendLine(Return_Obj.Ex.ToString());
                }

                // On failure the result code becomes "401" and ExitMsg is replaced by the whole
                // accumulated log, which also contains the details appended just above.
                Return_Obj.ResultCodeAsString = "401"; // Error in DB Command process
                Return_Obj.ExitMsg = dbCommandsDebug.ToString();
                return Return_Obj;
            }
            else
            {
                dbCommandsDebug.AppendLine("Execute: OK");
                cmd = null;
                return Return_Obj;
            }
        }

        // Deletes all entries of the given object from the SolidEdge_AssebmlyReferences_tbl
        private JF_Return_cls SolidEdge_AssebmlyReferences_tbl_DeleteEntriesOfObject(Guid ObjectTblID_p)
        {
            var Return_Obj = new JF_Return_cls();
            var cmd = CreateCommandNew();
            cmd.CommandType = CommandType.Text;
            var SQL = new StringBuilder();
            SQL.Append(string.Format("DELETE FROM SolidEdge_AssebmlyReferences_tbl WHERE ParentJMObjectTbl_ID = '{0}'",
                                                ObjectTblID_p.ToString()));
            cmd.CommandText = SQL.ToString();
            dbCommandsDebug.AppendLine("");
            dbCommandsDebug.AppendLine("SQL to deletes all entries of the given object from the SolidEdge_AssebmlyReferences_tbl:");
            dbCommandsDebug.AppendLine(cmd.CommandText);
            Return_Obj = cmdExecuteScalar(cmd);
            bool argBol2 = !Return_Obj.ResultIsEverythingOk;
            if (argBol2)
            {
                dbCommandsDebug.AppendLine("Execute: ERR");
                if (Return_Obj.ExitMsgExist)
                {
                    dbCommandsDebug.AppendLine(Return_Obj.ExitMsg);
                }

                if (Return_Obj.Ex is object)
                {
                    dbCommandsDebug.AppendLine(Return_Obj.Ex.ToString());
                }

                Return_Obj.ResultCodeAsString = "403"; // Error in DB Command process
                Return_Obj.ExitMsg = dbCommandsDebug.ToString();
                return Return_Obj;
            }
            else
            {
                dbCommandsDebug.AppendLine("Execute: OK");
                cmd = null;
                return Return_Obj;
            }
        }

        // Finds all assembly references and gets their JobManager database child ids from the JobManager database if avilable and updates then the SolidEdge model
        private JF_Return_cls SolidEdge_AssebmlyReferences_GetJobMgrChild_IDs(ref SolidEdge_cls SolidEdge_obj_p)
        {
            var Return_Obj = new JF_Return_cls();
            // The Where lambda captures the Return_Obj variable itself, so it checks ErrUp on the
            // result of the latest iteration each time it moves to the next element.
            foreach (var SolidEdgeReference in SolidEdge_obj_p.SolidEdgeReferences.Where(v => Return_Obj.ErrUp == false))
            {
                Return_Obj = new JF_Return_cls();
                var cmd = CreateCommandNew();
                cmd.CommandType = CommandType.Text;
                var SQL = new StringBuilder();
                // The file name is passed as a parameter, and TOP(1) keeps only one Id when
                // several rows match.
                SQL.Append("SELECT TOP(1) Id FROM Objects_tbl WHERE ObjectFs_DPNE = @ChildFile_DPNE");
                cmd.CommandText = SQL.ToString();
                var paramChildFile = cmd.CreateParameter();
                paramChildFile.ParameterName = "@ChildFile_DPNE";
                // A null ChildFile_DPNE is sent as an empty string.
                paramChildFile.Value = SolidEdgeReference.ChildFile_DPNE ?? "";
                cmd.Parameters.Add(paramChildFile);
                dbCommandsDebug.AppendLine("");
                dbCommandsDebug.AppendLine(string.Format("SQL to get JobManager Child ID's for refference [{0}]:", SolidEdgeReference.ChildFile_DPNE));
                dbCommandsDebug.AppendLine(cmd.CommandText);
                var ReturnDataTable = Return_Obj.ReturnDataTable;
                // Return_Obj is new, so ReturnDataTable is passed in as it starts out; when it is
                // null, cmdFillDataTable creates a table named "tbl". A fill that fails three
                // times throws out of this method instead of reaching the 404 path.
                bool fillOk = cmdFillDataTable(cmd, ref ReturnDataTable);
                Return_Obj.ReturnDataTable = ReturnDataTable;
                // ErrUp is derived from fillOk by JF_Tools.BooleanTrueFalseToggle and controls the
                // logging and the checks below.
                Return_Obj.ErrUp = JF_Tools.BooleanTrueFalseToggle(fillOk);
                if (Return_Obj.ErrUp != true)
                {
                    dbCommandsDebug.AppendLine("Execute: OK");
                }
                else
                {
                    dbCommandsDebug.AppendLine("Execute: ERR");
                }

                // The Id is taken only when the fill counts as ok, a row exists and its first cell
                // is not DBNull. When no file matches, ChildJMObjectTbl_ID is left as it is.
                if (Return_Obj.ErrUp != true && Return_Obj.ReturnDataTable != null && Return_Obj.ReturnDataTable.Rows.Count > 0 && !Information.IsDBNull(RuntimeHelpers.GetObjectValue(Return_Obj.ReturnDataTable.Rows[0][0])))
                {
                    // Guid.Parse throws a FormatException if the cell text is not a valid Guid.
                    SolidEdgeReference.ChildJMObjectTbl_ID = Guid.Parse(Return_Obj.ReturnDataTable.Rows[0][0].ToString());
                    dbCommandsDebug.AppendLine("Child ID: " + SolidEdgeReference.ChildJMObjectTbl_ID.ToString());
                }

                // The non-short-circuit | evaluates both flags. Either one stops the loop with
                // code "404" and the full debug log as ExitMsg.
                if (Return_Obj.ErrUp | !Return_Obj.ResultIsEverythingOk)
                {
                    Return_Obj.ResultCodeAsString = "404"; // Error in DB Command process
                    Return_Obj.ExitMsg = dbCommandsDebug.ToString();
                    return Return_Obj;
                }

                cmd = null;
            }

            return Return_Obj;
        }
    }
}
