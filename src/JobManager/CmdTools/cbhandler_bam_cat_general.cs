/*
 * Writes check results as rows of a SQL Server table and keeps a semicolon-separated text trace of
 * each attempt for later console output. A ResultToTable_cls carries one result's type, check,
 * status, error count and maximum error. LotarResultsToTableV1_cls pairs it with object,
 * item-revision and process-result identifiers, fills a fixed set of reusable command parameters,
 * and runs a parameterized INSERT over a caller-supplied connection that it opens if it is not
 * already open. The static JMProcessResultIdGet looks up the process-result ID that
 * InsertDataIntoTable needs; with an empty ID no row is written. Trace text builds up in one
 * buffer until PrintResultsToConsole emits it as a single message.
 */
namespace JobManager.CmdTools
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Data;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using VALSALOR.PlmJobManager.JobServer;
    using System.Diagnostics;
    using JManager = JobManager.CmdTools.Controller;
    using JFMGR = VALSALOR.PlmJobManager.JobServer;
    using System.Data.SqlClient;
    using VALSALOR.Tools;

    /// <summary>
    /// Holds one connection, one command and twelve parameter objects for the life of the instance
    /// and reuses them for every insert, so one instance should serve one sequence of inserts at a
    /// time.
    /// </summary>
    public class LotarResultsToTableV1_cls
    {

        /// <summary>
        /// When true, every traced insert is preceded by header lines naming the item revision, the
        /// object, the parsed file and the column layout of the trace line.
        /// </summary>
        private bool _printHeader = false;

        /// <summary>
        /// Supplied by the caller and shared with it; no method here closes it.
        /// </summary>
        private SqlConnection _myconnect;

        private SqlCommand _mycommand;

        /// <summary>
        /// Kept only so MaskPassword can hide it in connection strings that are logged.
        /// </summary>
        private string _dbPassword;

        /// <summary>
        /// Collects trace and error text across all inserts; no method here clears it, so each
        /// PrintResultsToConsole call prints everything gathered so far.
        /// </summary>
        private System.Text.StringBuilder _ResultsForPrint;

        private SqlParameter _Id;

        private SqlParameter _PUID;

        private SqlParameter _LT_Settings_Version;

        private SqlParameter _JMProcessResultId;

        private SqlParameter _RT;

        private SqlParameter _Type;

        private SqlParameter _Check;

        private SqlParameter _Status;

        private SqlParameter _ErrCount;

        private SqlParameter _MaxErr;

        private SqlParameter _JMObjDsId;

        private SqlParameter _JMObjIrId;
        public bool printHeader
        {
            get
            {
                return _printHeader;
            }
            set
            {
                _printHeader = value;
            }
        }

        // Constructor
        public LotarResultsToTableV1_cls(ref SqlConnection myconnect_p, string dbPassword_p)
        {
            // Each parameter name must match a placeholder in parameterList inside
            // InsertDataIntoTable, and each SqlDbType must suit its column, for the INSERT to
            // bind.
            this.printHeader = false;
            // Id is the only parameter marked not nullable; ResetParamsToDefault and
            // InsertDataIntoTable always give it a fresh Guid before use.
            this.Id = new SqlParameter("@Id", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Input, IsNullable = false, Value = DBNull.Value };
            this.PUID = new SqlParameter("@PUID", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = false, Value = DBNull.Value };
            this.LT_Settings_Version = new SqlParameter("@LT_Settings_Version", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.JMProcessResultId = new SqlParameter("@JMProcessResultId", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.RT = new SqlParameter("@RT", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.Type = new SqlParameter("@Type", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.Check = new SqlParameter("@Check", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.Status = new SqlParameter("@Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.ErrCount = new SqlParameter("@ErrCount", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.MaxErr = new SqlParameter("@MaxErr", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.JMObjDsId = new SqlParameter("@JMObjDsId", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            this.JMObjIrId = new SqlParameter("@JMObjIrId", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            this.myconnect = myconnect_p;
            // One command object is bound to the shared connection here and reused; only its text
            // and parameter list change per insert.
            this.mycommand = new SqlCommand();
            this.mycommand.Connection = this.myconnect;

            this.ResultsForPrint = new StringBuilder();

            this.dbPassword = dbPassword_p;
        }
        ///Resest SQL server parameters to its DB NULL values for the reusse
        ///
        private void ResetParamsToDefault()
        {
            // Clearing the collection matters because the same twelve parameter objects are added
            // again on every insert, and without it they would pile up across calls.
            this.mycommand.CommandText = "";
            this.mycommand.Parameters.Clear();
            // Id never returns to DBNull; it always holds a new Guid, so each row gets its own
            // key.
            this.Id.Value = Guid.NewGuid();
            this.PUID.Value = DBNull.Value;
            this.LT_Settings_Version.Value = DBNull.Value;
            this.JMProcessResultId.Value = DBNull.Value;
            this.RT.Value = DBNull.Value;
            this.Type.Value = DBNull.Value;
            this.Check.Value = DBNull.Value;
            this.Status.Value = DBNull.Value;
            this.ErrCount.Value = DBNull.Value;
            this.MaxErr.Value = DBNull.Value;
            this.JMObjDsId.Value = DBNull.Value;
            this.JMObjIrId.Value = DBNull.Value;
        }
        private SqlConnection myconnect
        {
            get { return _myconnect; }
            set { _myconnect = value; }
        }
        private SqlCommand mycommand
        {
            get { return _mycommand; }
            set { _mycommand = value; }
        }
        private string dbPassword
        {
            get { return _dbPassword; }
            set { _dbPassword = value; }
        }
        private System.Text.StringBuilder ResultsForPrint
        {
            get { return _ResultsForPrint; }
            set { _ResultsForPrint = value; }
        }
        public SqlParameter Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public SqlParameter PUID
        {
            get { return _PUID; }
            set { _PUID = value; }
        }

        public SqlParameter LT_Settings_Version
        {
            get { return _LT_Settings_Version; }
            set { _LT_Settings_Version = value; }
        }

        public SqlParameter JMProcessResultId
        {
            get { return _JMProcessResultId; }
            set { _JMProcessResultId = value; }
        }
        public SqlParameter RT
        {
            get { return _RT; }
            set { _RT = value; }
        }

        public SqlParameter Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public SqlParameter Check
        {
            get { return _Check; }
            set { _Check = value; }
        }

        public SqlParameter Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public SqlParameter ErrCount
        {
            get { return _ErrCount; }
            set { _ErrCount = value; }
        }

        public SqlParameter MaxErr
        {
            get { return _MaxErr; }
            set { _MaxErr = value; }
        }

        public SqlParameter JMObjDsId
        {
            get { return _JMObjDsId; }
            set { _JMObjDsId = value; }
        }

        public SqlParameter JMObjIrId
        {
            get { return _JMObjIrId; }
            set { _JMObjIrId = value; }
        }

        // Hides the password in a connection string before it is logged
        private static string MaskPassword(string connectionString_p, string dbPassword_p)
        {
            // Returns the input unchanged when either argument is null or empty; the
            // empty-password check also keeps Replace from throwing, since it rejects an empty
            // search string.
            if (string.IsNullOrEmpty(connectionString_p) || string.IsNullOrEmpty(dbPassword_p))
            {
                return connectionString_p;
            }
            // Masks every occurrence, e.g. "Server=s;Password=abc" with password "abc" becomes
            // "Server=s;Password=****".
            return connectionString_p.Replace(dbPassword_p, "****");
        }

        public void InsertDataIntoTable(ResultToTable_cls resultToTable_obj_p, ref ObjectData_cls objectDataSet_Obj_p, string LTSettingsVersion_p,
            double? runtime_p, string ItemRevJMTableId_p, string IrPuid_p, string JFProcessResultId_p, string FileDPNE_P)
        {
            // The table name is a constant joined into the SQL text; all row values travel as
            // parameters.
            const string dbTableName = "Custom_LT_QA_1";
            // Without a process-result ID nothing is bound or sent; a notice is buffered and the
            // method returns.
            if (string.IsNullOrEmpty(JFProcessResultId_p))
            {
                this.ResultsForPrint.AppendLine("");
                this.ResultsForPrint.AppendLine(string.Format("VALSALOR Process Result ID is empty, result [{0}][{1}] for object [{2}] was not written to table [{3}]",
                    resultToTable_obj_p.Type, resultToTable_obj_p.Check, objectDataSet_Obj_p.ObjectCliNameForOutput, dbTableName));
                this.ResultsForPrint.AppendLine("");
                return;
            }

            this.ResetParamsToDefault();
            // The column list and parameterList must stay in the same order, since INSERT pairs
            // them by position; brackets are needed because a column name contains hyphens.
            string fieldList = "[Id],[PUID],[LT-Settings-Version],[JMProcessResultId],[RT],[Type],[Check],[Status],[ErrCount],[MaxErr],[JMObjDsId],[JMObjIrId]";
            string parameterList = "@Id,@PUID,@LT_Settings_Version,@JMProcessResultId,@RT,@Type,@Check,@Status,@ErrCount,@MaxErr,@JMObjDsId,@JMObjIrId";

            this.Id.Value = Guid.NewGuid();
            this.PUID.Value = IrPuid_p;
            // A null or empty settings version is stored as the text "N/A" rather than as NULL.
            if (LTSettingsVersion_p == null || LTSettingsVersion_p.Equals(""))
            {
                this.LT_Settings_Version.Value = "N/A";
            }
            else
            {
                this.LT_Settings_Version.Value = LTSettingsVersion_p;
            }
            this.JMProcessResultId.Value = JFProcessResultId_p;
            // A null runtime becomes DBNull so the column receives SQL NULL; a value such as 3.5
            // is boxed as a plain double.
            if ((runtime_p != null))
            {
                this.RT.Value = runtime_p;
            }
            else
            {
                this.RT.Value = DBNull.Value;
            }
            this.Type.Value = resultToTable_obj_p.Type;
            this.Check.Value = resultToTable_obj_p.Check;
            this.Status.Value = resultToTable_obj_p.Status;
            // Null ErrCount and MaxErr follow the same rule as runtime and are written as SQL
            // NULL.
            if (resultToTable_obj_p.ErrCount != null)
            {
                this.ErrCount.Value = resultToTable_obj_p.ErrCount;
            }
            else
            {
                this.ErrCount.Value = DBNull.Value;
            }
            if (resultToTable_obj_p.MaxErr != null)
            {
                this.MaxErr.Value = resultToTable_obj_p.MaxErr;
            }
            else
            {
                this.MaxErr.Value = DBNull.Value;
            }

            // The object table ID is stored as text, matching the NVarChar type of this parameter.
            this.JMObjDsId.Value = objectDataSet_Obj_p.Objects_tbl_ID.ToString();
            this.JMObjIrId.Value = ItemRevJMTableId_p;

            string sqlCommand = "INSERT INTO " + dbTableName + " (" + fieldList + ") VALUES (" + parameterList + ")";

            this.mycommand.CommandText = sqlCommand;

            bool DBSqlResult = false;
            // In test mode the method returns right after building the command: nothing is written
            // and no trace line is added.
            if (CLAGlobal.Instance.Test == false)
            {
                try
                {
                    // Open DBConnection if required...
                    if (this.mycommand.Connection.State != ConnectionState.Open)
                    {
                        // Connection details go into the buffer only when the connection has to be
                        // opened; an already open connection is used silently.
                        this.ResultsForPrint.AppendLine("OPEN DB-CONNECTION....");
                        this.ResultsForPrint.AppendLine("Connection state before [" + this.mycommand.Connection.State + "]");
                        this.ResultsForPrint.AppendLine("CONNECTIONSTRING [" + MaskPassword(this.mycommand.Connection.ConnectionString, this.dbPassword));
                        this.mycommand.Connection.Open();

                    }

                    // Add current parameter list to command         
                    this.mycommand.Parameters.Add(this.Id);
                    // Parameters are attached only now, after any connection open succeeds;
                    // ResetParamsToDefault removes them again on the next call.
                    this.mycommand.Parameters.Add(this.PUID);
                    this.mycommand.Parameters.Add(this.LT_Settings_Version);
                    this.mycommand.Parameters.Add(this.JMProcessResultId);
                    this.mycommand.Parameters.Add(this.RT);
                    this.mycommand.Parameters.Add(this.Type);
                    this.mycommand.Parameters.Add(this.Check);
                    this.mycommand.Parameters.Add(this.Status);
                    this.mycommand.Parameters.Add(this.ErrCount);
                    this.mycommand.Parameters.Add(this.MaxErr);
                    this.mycommand.Parameters.Add(this.JMObjDsId);
                    this.mycommand.Parameters.Add(this.JMObjIrId);

                    int rowcount = this.mycommand.ExecuteNonQuery();
                    // Set only after ExecuteNonQuery returns without error; it decides the OK or
                    // ERR field of the trace line.
                    DBSqlResult = true;
                }
                catch (SqlException dbExc)
                {
                    // Only SqlException is caught here; after logging, the method still writes a
                    // trace line marked ERR, and any other exception type leaves the method.
                    this.ResultsForPrint.AppendLine("Error on getting DB connection.");
                    this.ResultsForPrint.AppendLine("DB table: " + dbTableName);
                    this.ResultsForPrint.AppendLine("Connection String: " + MaskPassword(this.mycommand.Connection.ConnectionString, this.dbPassword));
                    this.ResultsForPrint.AppendLine(dbExc.Message);
                    // Flags the owning process as having a warning and appends a tag to its
                    // message rather than failing the whole process.
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += "[WRN: Exeption on writing Results into db table " + dbTableName + "]";
                }

            }
            else
            {
                return;
            }

            // The header names the columns of the trace line built below, in the same order.
            if (this.printHeader)
            {
                this.ResultsForPrint.AppendLine("");
                this.ResultsForPrint.AppendLine("IR: " + objectDataSet_Obj_p.ObjectIr.ItemNameRev);
                this.ResultsForPrint.AppendLine("Object: " + objectDataSet_Obj_p.ObjectCliNameForOutput);
                this.ResultsForPrint.AppendLine("Current parsed File: " + FileDPNE_P);
                this.ResultsForPrint.AppendLine("PUID;Type;Check;Status;ErrCount;MaxErr;RT;LT-Settings-Version;DBResult;Id;JMObjIrId;JMObjDsId;JMProcessResultId;table name");
            }

            // Fourteen placeholders, one per header column, filled by the values array in the same
            // order.
            string parameterString = "{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13}";
            // Values that are DBNull turn into empty strings, so a missing ErrCount shows as two
            // adjacent semicolons, as in "P1;T;C;1;;2;...".
            object[] values = { this.PUID.Value.ToString(), this.Type.Value.ToString(), this.Check.Value.ToString(), this.Status.Value.ToString(), this.ErrCount.Value.ToString(),
                this.MaxErr.Value.ToString(), this.RT.Value.ToString(), this.LT_Settings_Version.Value.ToString(), (DBSqlResult ? "OK" : "ERR"), this.Id.Value.ToString(), this.JMObjIrId.Value.ToString(), this.JMObjDsId.Value.ToString(), this.JMProcessResultId.Value.ToString(), dbTableName };
            string o_ResultOut2Monitor = string.Format(parameterString, values);

            this.ResultsForPrint.AppendLine(o_ResultOut2Monitor);

        }

        /// Return the JM Result ID which belongs to the currently parsed object and named packet, which was already inserted into the JM result-table
        public static string JMProcessResultIdGet(ref SqlConnection myconnect_p, string objectTableId_p, string packetName_p, string dbPassword_p,
            [Optional] [DefaultParameterValue(null)] ref JF_Stopwatch_cls openDBStopwatch_p, [Optional] [DefaultParameterValue(null)] ref JF_Stopwatch_cls processResIdGetStopwatch_p)
        {

            // Looks up the ID of the process-data row for one object and packet name; it returns
            // an empty string when no row matches, when the ID is NULL or when a SqlException
            // occurs, and the result is what InsertDataIntoTable expects as its process-result ID.
            string processResultId_p = "";
            string sqlCommand = "select ID from JobControl_ObjectsProcessData_tbl where Objects_tbl_ID = @ObjectsTblId and ProcessPacketName = @PacketName";
            var mycommand = new SqlCommand();
            mycommand.Connection = myconnect_p;
            mycommand.CommandText = sqlCommand;
            // A null argument is sent as an empty string so each parameter always carries a value.
            mycommand.Parameters.AddWithValue("@ObjectsTblId", (object)objectTableId_p ?? string.Empty);
            mycommand.Parameters.AddWithValue("@PacketName", (object)packetName_p ?? string.Empty);

            try
            {
                // Open DBConnection if required...
                if (myconnect_p.State != ConnectionState.Open)
                {
                    // This stopwatch times only the connection open; the second one times the
                    // query.
                    if (openDBStopwatch_p != null)
                    {
                        openDBStopwatch_p.Start();
                    }
                    JManager.Tools.PrintMsg(JManager.Tools.PrintType_enum.DoPrint, "OPEN DB-CONNECTION....");
                    JManager.Tools.PrintMsg(JManager.Tools.PrintType_enum.DoPrint, "Connection state before [" + myconnect_p.State + "]");
                    JManager.Tools.PrintMsg(JManager.Tools.PrintType_enum.DoPrint, "CONNECTIONSTRING [" + MaskPassword(myconnect_p.ConnectionString, dbPassword_p) + "]");
                    myconnect_p.Open();

                    if (openDBStopwatch_p != null)
                    {
                        openDBStopwatch_p.Stop();
                    }
                }

                if (processResIdGetStopwatch_p != null)
                {
                    processResIdGetStopwatch_p.Start();
                }

                using (var reader = mycommand.ExecuteReader())
                {
                    // Every returned row is read, so when several rows match, the last non-null ID
                    // is the one returned.
                    while (reader.Read())
                    {
                        // The query selects "ID" while this looks up "Id"; GetOrdinal falls back
                        // to a case-insensitive match, so both refer to the same column.
                        int fieldOrdinal = reader.GetOrdinal("Id");
                        if (!reader.IsDBNull(fieldOrdinal))
                        {
                            // GetGuid expects a uniqueidentifier column; the ID is returned in
                            // standard hyphenated text form.
                            System.Guid id = reader.GetGuid(fieldOrdinal);
                            processResultId_p = id.ToString();
                        }
                    }
                }

                // If the query throws, control jumps to the catch block and this stopwatch is
                // never stopped.
                if (processResIdGetStopwatch_p != null)
                {
                    processResIdGetStopwatch_p.Stop();
                }
            }
            catch (SqlException dbExc)
            {
                // The exception is logged and swallowed, so callers see only an empty result.
                JManager.Tools.PrintMsg(JManager.Tools.PrintType_enum.DoPrintERR, "Error on getting DB connection.");
                JManager.Tools.PrintMsg(JManager.Tools.PrintType_enum.DoPrintERR, "DB table: JobControl_ObjectsProcessData_tbl");
                JManager.Tools.PrintMsg(JManager.Tools.PrintType_enum.Verbose, "Connection String: " + MaskPassword(myconnect_p.ConnectionString, dbPassword_p));
                JManager.Tools.PrintMsg(JManager.Tools.PrintType_enum.DoPrintEXC, dbExc.Message);
            }

            if (string.IsNullOrEmpty(processResultId_p))
            {
                // Logs the SQL text with its parameter placeholders, not the values that were
                // bound.
                JManager.Tools.PrintObjectValue(JManager.Tools.PrintType_enum.DoPrint, "JM Res ID get SQL", string.Format("{0}", sqlCommand));
            }

            // Return Result
            return processResultId_p;
        }
        /// <summary>
        /// Sends the whole buffer as one message, including trace lines, connection notices and
        /// errors.
        /// </summary>
        public void PrintResultsToConsole()
        {
            JManager.Tools.PrintMsg(JManager.Tools.PrintType_enum.DoPrint, this.ResultsForPrint.ToString());
        }
    }

    /// <summary>
    /// Holds the result-specific fields of one table row; the writer takes its other columns from
    /// the object data and the call arguments.
    /// </summary>
    public class ResultToTable_cls
    {     // The conditions and the settings which produced a result entry to the database table... 

        // [Type] = [Variant_WRONG_PART]
        private string _Type;
        // [Check] = [OBJECT_DRAWING_NO missing]
        private string _Check;
        // [Status] = [1] 
        private string _Status;
        // [ErrCount] = [zum Zeitpunkt des Tests nicht bekannt]
        private int? _ErrCount;
        // [MaxErr] = [2]
        private Double? _MaxErr;

        // Resultvariables...
        public ResultToTable_cls()
        {
            // Strings start empty rather than null, so an unset field is stored as an empty
            // string, while the nullable numbers start null and are stored as SQL NULL.
            this.Type = "";
            this.Check = "";
            this.Status = "";
            this.ErrCount = null;
            this.MaxErr = null;
        }
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public string Check
        {
            get { return _Check; }
            set { _Check = value; }
        }
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        public int? ErrCount
        {
            get { return _ErrCount; }
            set { _ErrCount = value; }
        }
        public Double? MaxErr
        {
            get { return _MaxErr; }
            set { _MaxErr = value; }
        }
    }

}
