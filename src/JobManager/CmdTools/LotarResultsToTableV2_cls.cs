/*
 * Writes one result row into a SQL Server table. The constructor builds ten named input
 * SqlParameter objects and exposes them as public properties. InsertDataIntoTable fills their
 * values from a ResultToTable_cls, the global job data and its own arguments, then binds them to
 * an INSERT command by reflecting over those properties. Connection strings are logged only
 * through MaskConnectionString, which hides the password. A SqlException is logged and recorded as
 * a warning on the passed ObjectData_cls instead of being thrown.
 */
using System;
using System.Data.SqlClient;
using JobManager.CmdTools.Controller;
using static JobManager.CmdTools.Controller.Tools;

namespace JobManager.CmdTools
{
    public class LotarResultsToTableV2_cls
    {
        #region Properties

        private SqlParameter _Id;
        private SqlParameter _PUID;
        private SqlParameter _LT_Settings_Version;
        private SqlParameter _PacketName;
        private SqlParameter _RT;
        private SqlParameter _Type;
        private SqlParameter _Check;
        private SqlParameter _Status;
        private SqlParameter _ErrCount;
        private SqlParameter _MaxErr;

        /// <summary>
        /// Every public property must stay a SqlParameter, because InsertDataIntoTable casts each
        /// public property to SqlParameter through reflection; any other public property would make
        /// that cast throw InvalidCastException.
        /// </summary>
        public SqlParameter Id { get => _Id; set => _Id = value; }
        public SqlParameter PUID { get => _PUID; set => _PUID = value; }
        public SqlParameter LT_Settings_Version { get => _LT_Settings_Version; set => _LT_Settings_Version = value; }
        public SqlParameter PacketName { get => _PacketName; set => _PacketName = value; }
        public SqlParameter RT { get => _RT; set => _RT = value; }
        public SqlParameter Type { get => _Type; set => _Type = value; }
        public SqlParameter Check { get => _Check; set => _Check = value; }
        public SqlParameter Status { get => _Status; set => _Status = value; }
        public SqlParameter ErrCount { get => _ErrCount; set => _ErrCount = value; }
        public SqlParameter MaxErr { get => _MaxErr; set => _MaxErr = value; }

        #endregion

        /// <summary>
        /// Each parameter name created here must match a placeholder in queryValues inside
        /// InsertDataIntoTable, since the command binds them by name; all start as DBNull with
        /// input direction.
        /// </summary>
        public LotarResultsToTableV2_cls()
        {
            #region Sql-Parameter-Definition

            Id = new SqlParameter("@Id", System.Data.SqlDbType.UniqueIdentifier)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = false,
                Value = System.DBNull.Value
            };

            PUID = new SqlParameter("@PUID", System.Data.SqlDbType.NVarChar)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = false,
                Value = System.DBNull.Value
            };

            LT_Settings_Version = new SqlParameter("@LT_Settings_Version", System.Data.SqlDbType.NVarChar)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = true,
                Value = System.DBNull.Value
            };

            PacketName = new SqlParameter("@PacketName", System.Data.SqlDbType.NVarChar)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = true,
                Value = System.DBNull.Value
            };

            RT = new SqlParameter("@RT", System.Data.SqlDbType.Float)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = true,
                Value = System.DBNull.Value
            };

            Type = new SqlParameter("@Type", System.Data.SqlDbType.NVarChar)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = true,
                Value = System.DBNull.Value
            };

            Check = new SqlParameter("@Check", System.Data.SqlDbType.NVarChar)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = true,
                Value = System.DBNull.Value
            };

            Status = new SqlParameter("@Status", System.Data.SqlDbType.NVarChar)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = true,
                Value = System.DBNull.Value
            };

            ErrCount = new SqlParameter("@ErrCount", System.Data.SqlDbType.Int)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = true,
                Value = System.DBNull.Value
            };

            MaxErr = new SqlParameter("@MaxErr", System.Data.SqlDbType.Float)
            {
                Direction = System.Data.ParameterDirection.Input,
                IsNullable = true,
                Value = System.DBNull.Value
            };

            #endregion
        }

        /// <summary>
        /// Runs one INSERT per call on its own connection, which the using block disposes even when
        /// an exception escapes; runtime_p and LTSettingsVersion_p feed the RT and
        /// LT-Settings-Version columns, the rest comes from resultToTable_obj_p and global job
        /// data.
        /// </summary>
        public void InsertDataIntoTable(ResultToTable_cls resultToTable_obj_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataSet_Obj_p, string LTSettingsVersion_p, double? runtime_p)
        {
            using (SqlConnection sqlConn = new SqlConnection())
            {
                // Database connection (from class var)
                if (!CLAGlobal.Instance.SQLConnectionString.Equals(""))
                {
                    // A non-empty global connection string takes precedence; only an empty one
                    // falls back to the application database string from the server settings.
                    sqlConn.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
                }
                else
                {
                    sqlConn.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString;
                }

                // Generate query
                #region Query-Generation

                string queryFields = "[Id],[PUID],[LT-Settings-Version],[PacketName],[RT],[Type],[Check],[Status],[ErrCount],[MaxErr]";
                // Columns and placeholders pair up by position; the hyphenated column
                // [LT-Settings-Version] is fed by @LT_Settings_Version, which uses underscores
                // instead.
                string queryValues = "@Id,@PUID,@LT_Settings_Version,@PacketName,@RT,@Type,@Check,@Status,@ErrCount,@MaxErr";

                // A fresh Guid on every call gives each inserted row its own Id.
                Id.Value = Guid.NewGuid();
                PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("Id", 20, ".")}: [{Id.Value.ToString()}]");

                PUID.Value = "check quellcode";
                PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("PUID", 20, ".")}: [{PUID.Value.ToString()}]");

                // Null or empty input is stored as the text N/A, so "" becomes "N/A" while "2.1"
                // is stored unchanged.
                if (LTSettingsVersion_p == null || LTSettingsVersion_p.Equals(""))
                {
                    LT_Settings_Version.Value = "N/A";
                }
                else
                {
                    LT_Settings_Version.Value = LTSettingsVersion_p;
                }
                PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("LT-Settings-Version", 20, ".")}: [{LT_Settings_Version.Value.ToString()}]");

                // The packet name comes from the job currently being processed in the global
                // state, not from a method argument.
                PacketName.Value = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName;
                PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("PacketName", 20, ".")}: [{PacketName.Value.ToString()}]");

                // A null runtime becomes SQL NULL: runtime_p = 12.5 stores 12.5 in RT, while null
                // stores NULL and logs empty brackets, because DBNull converts to an empty string.
                if (runtime_p != null)
                {
                    RT.Value = runtime_p;
                }
                else
                {
                    RT.Value = System.DBNull.Value;
                }
                PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("RT", 20, ".")}: [{RT.Value.ToString()}]");

                Type.Value = resultToTable_obj_p.Type;
                PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("Type", 20, ".")}: [{Type.Value.ToString()}]");

                Check.Value = resultToTable_obj_p.Check;
                PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("Check", 20, ".")}: [{Check.Value.ToString()}]");

                Status.Value = resultToTable_obj_p.Status;
                PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("Status", 20, ".")}: [{Status.Value.ToString()}]");

                // Like RT, a null ErrCount becomes SQL NULL, but this branch logs the word Null
                // instead of empty brackets.
                if (resultToTable_obj_p.ErrCount != null)
                {
                    ErrCount.Value = resultToTable_obj_p.ErrCount;
                    PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("ErrCount", 20, ".")}: [{ErrCount.Value.ToString()}]");
                }
                else
                {
                    ErrCount.Value = System.DBNull.Value;
                    PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("ErrCount", 20, ".")}: [{"Null"}]");
                }

                if (resultToTable_obj_p.MaxErr != null)
                {
                    MaxErr.Value = resultToTable_obj_p.MaxErr;
                    PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("MaxErr", 20, ".")}: [{MaxErr.Value.ToString()}]");
                }
                else
                {
                    MaxErr.Value = System.DBNull.Value;
                    PrintMsg(PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft("MaxErr", 20, ".")}: [{"Null"}]");
                }
                #endregion

                // The target table is fixed here; only this name is interpolated into the SQL
                // text, every value travels as a parameter.
                string tableName = "Custom_LT_QA_02";

                PrintMsg(PrintType_enum.DoPrint, "table name.......: " + tableName);

                PrintMsg(PrintType_enum.Verbose, "Connection String: [" + MaskConnectionString(sqlConn.ConnectionString) + "]");

                string insertQuery = $"INSERT INTO {tableName} ({queryFields}) VALUES ({queryValues})";

                SqlCommand insertCommand = new SqlCommand();
                insertCommand.Connection = sqlConn;
                insertCommand.CommandText = insertQuery;

                try
                {
                    // open db-conn
                    sqlConn.Open();

                    // Adds every public property, all ten parameters, to the command; binding is
                    // by name, so the order in which GetProperties returns them does not matter.
                    foreach (System.Reflection.PropertyInfo prop in this.GetType().GetProperties())
                    {
                        SqlParameter sqlPara = (SqlParameter)prop.GetValue(this, null);
                        insertCommand.Parameters.Add(sqlPara);
                    }

                    // The row count returned is not checked; success is judged only by the absence
                    // of an exception.
                    insertCommand.ExecuteNonQuery();

                    PrintMsg(PrintType_enum.DoPrintOK, "OK: Results written into db table '" + tableName + "' successfully.");
                }
                catch (SqlException exc)
                {
                    PrintMsg(PrintType_enum.DoPrintERR, "Error on getting DB connection.");
                    PrintMsg(PrintType_enum.DoPrintERR, "DB table: " + tableName);
                    PrintMsg(PrintType_enum.Verbose, "Connection String: " + MaskConnectionString(sqlConn.ConnectionString));
                    PrintMsg(PrintType_enum.DoPrintEXC, exc.Message);

                    // Because the exception is swallowed, this warning flag and the appended
                    // message are the only way the caller learns the insert failed.
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += "[WRN: Exeption on writing Results into db table " + tableName + "]";
                }
                finally
                {
                    // close db-conn
                    sqlConn.Close();
                }

            }

            // Runs only when no exception escaped the using block.
            PrintMsg(PrintType_enum.DoPrint);
        }

        /// <summary>
        /// Parses the string so only the password is replaced: "Data Source=srv;Password=abc" comes
        /// back as "Data Source=srv;Password=*****", and a string without a password is rebuilt
        /// unchanged.
        /// </summary>
        private static string MaskConnectionString(string connectionString_p)
        {
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString_p);
                if (!string.IsNullOrEmpty(builder.Password))
                {
                    builder.Password = "*****";
                }
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                // A string that SqlConnectionStringBuilder cannot parse is hidden completely
                // rather than logged raw.
                return "*****";
            }
        }
    }
}
