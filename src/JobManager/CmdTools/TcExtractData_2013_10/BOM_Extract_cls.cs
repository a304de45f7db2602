/*
 * Reads the bill of materials of one item revision from a database, using SQL texts loaded from
 * files, into a BOMData_cls of a header, lines and per-line name/value pairs. The constructor
 * loads four SQL texts, using Oracle variants of the precise and imprecise queries when the site
 * uses OracleClient, and can open its own connection. BOM_Data_ReadFromTcDb then checks whether
 * the BOM is precise, runs the matching line query, maps each row to a BOMLine_cls and runs one
 * more query per line for its name/value pairs. Connection, command and site are instance state
 * shared by all calls, and Return_Obj_r holds the outcome of the latest call. Dispose closes only
 * the connection this instance opened, and private helpers map dataset columns into ObjectData_cls
 * with defaults.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;



using VALSALOR.Tools;
namespace JobManager.CmdTools.TcExtractData_2013_10
{
    /// <summary>
    /// Implements IDisposable so that a connection opened by the constructor can be closed by the
    /// caller, typically through a using block.
    /// </summary>
    public class BOM_Extract_cls : IDisposable
    {
        /// <summary>
        /// Passed by ref to Main_cls.ConnectToDB in the constructor, which is the only place a
        /// readonly field may be passed by ref.
        /// </summary>
        private readonly CLAs_cls CLAs_Obj;
        /// <summary>
        /// The connection and command used by every query in BOM_Data_ReadFromTcDb; the same
        /// command object is reused, with its CommandText and Parameters overwritten before each
        /// query.
        /// </summary>
        private DbConnection _dbConnection;
        private DbCommand _cmd;
        private SiteDef_cls _SiteDef_Obj;
        private string _BOM_Extract_Precise_SQLCommandText;  // the sql-command-text for this cmd.
        private readonly string BOM_Extract_Imprecise_SQLCommandText;  // the sql-command-text for this cmd.
        private readonly string BOM_Extract_BOML_OcNData_SQLCommandText;  // the sql-command-text for this cmd.
        private readonly string Bom_Is_Precise_or_Imprecise_SQLCommandText;  // the sql-command-text for this cmd.
        private string _BOM_Extract_Precise_sql_DPNE;  // the the data provider name extention ''/'2'
        private string _BOM_Extract_Imprecise_sql_DPNE;  // the the data provider name extention ''/'2'
        private string _BOM_Extract_BOML_OcNData_sql_DPNE;  // the the data provider name extention ''/'2'
        private string _Bom_Is_Precise_or_Imprecise_sql_DPNE;
        /// <summary>
        /// True when the constructor is asked to open its own connection; Dispose closes that
        /// connection only while this flag is still true.
        /// </summary>
        private bool GetDBConnection;
        private string _CustomBOMImpreciseSQLText;      // custom imprecise BOM sql, read once per instance
        private bool _CustomBOMImpreciseSQLTextRead;
        /// <summary>
        /// Kept apart from dbConnection because a connection later passed to BOM_Data_ReadFromTcDb
        /// replaces dbConnection, yet Dispose must close the one opened here and leave the caller's
        /// connection alone.
        /// </summary>
        private DbConnection _ownDbConnection;          // the connection this instance opened itself
        private DbCommand _ownCmd;                      // the command created with that connection

        private DbConnection dbConnection
        {
            get { return _dbConnection; }
            set { _dbConnection = value; }
        }

        private DbCommand cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        private SiteDef_cls SiteDef_Obj
        {
            get { return _SiteDef_Obj; }
            set { _SiteDef_Obj = value; }
        }

        private string BOM_Extract_Precise_SQLCommandText
        {
            get { return _BOM_Extract_Precise_SQLCommandText; }
            set { _BOM_Extract_Precise_SQLCommandText = value; }
        }

        private string BOM_Extract_Precise_sql_DPNE
        {
            get { return _BOM_Extract_Precise_sql_DPNE; }
            set { _BOM_Extract_Precise_sql_DPNE = value; }
        }

        private string BOM_Extract_Imprecise_sql_DPNE
        {
            get { return _BOM_Extract_Imprecise_sql_DPNE; }
            set { _BOM_Extract_Imprecise_sql_DPNE = value; }
        }

        private string BOM_Extract_BOML_OcNData_sql_DPNE
        {
            get { return _BOM_Extract_BOML_OcNData_sql_DPNE; }
            set { _BOM_Extract_BOML_OcNData_sql_DPNE = value; }
        }

        private string Bom_Is_Precise_or_Imprecise_sql_DPNE
        {
            get { return _Bom_Is_Precise_or_Imprecise_sql_DPNE; }
            set { _Bom_Is_Precise_or_Imprecise_sql_DPNE = value; }
        }

        private JF_Return_cls _Return_Obj_r;
        public JF_Return_cls Return_Obj_r   // the Return_Obj_r of the most recent called method.
        {                                   // Each method in this class mus set the Return_Obj_r att its end.
            get { return _Return_Obj_r; }
            set { _Return_Obj_r = value; }
        }

        /// <summary>
        /// - Reads the SqlCommandTexts for this object data reading into local variables
        /// - Creates and opens a DbConnection if GetDBConnection_p is true.
        ///      The connection is closed again in Dispose.
        /// </summary>
        public BOM_Extract_cls(CLAs_cls CLAs_Obj_p, SiteDef_cls SiteDef_Obj_p, [Optional, DefaultParameterValue(true)] bool GetDBConnection_p, [Optional, DefaultParameterValue(null)] ref DbConnection dbConnection_p, [Optional, DefaultParameterValue(null)] ref DbCommand cmd_p)
        {
            // Connection and command start as null and are replaced only by non-null arguments, so
            // omitted arguments leave them null until ConnectToDB supplies them.
            dbConnection = null;
            cmd = null;
            SiteDef_Obj = null;
            Return_Obj_r = new JF_Return_cls();

            GetDBConnection = GetDBConnection_p;
            CLAs_Obj = CLAs_Obj_p;
            SiteDef_Obj = SiteDef_Obj_p;   
            if (dbConnection_p != null)
            {
                dbConnection = dbConnection_p;    
            }

            if (cmd_p != null)
            {
                cmd = cmd_p;
            } 

                // A property cannot be passed by ref, so the result object is copied to a local,
                // filled by the four file reads and written back below; all four reads share it,
                // so the status they leave in it is what Return_Obj_r holds afterwards.
                JF_Return_cls Return_Obj = Return_Obj_r;
                // Only the precise and imprecise extract files have Oracle variants; the OcN data
                // file and the precise-check file are the same for every provider.
                this.BOM_Extract_Precise_SQLCommandText = TcDatabase.SQLFileRead(SiteDef_Obj.DBProvider_enum != DBProvider_enum.OracleClient ? TcDatabase.SqlFileNames_Enum.BOM_Extract_Precise : TcDatabase.SqlFileNames_Enum.BOM_Ora_Extract_Precise, ref Return_Obj);
                this.BOM_Extract_Imprecise_SQLCommandText = TcDatabase.SQLFileRead(SiteDef_Obj.DBProvider_enum != DBProvider_enum.OracleClient ? TcDatabase.SqlFileNames_Enum.BOM_Extract_Imprecise : TcDatabase.SqlFileNames_Enum.BOM_Ora_Extract_Imprecise, ref Return_Obj);
                this.BOM_Extract_BOML_OcNData_SQLCommandText = TcDatabase.SQLFileRead(TcDatabase.SqlFileNames_Enum.BOM_Extract_BOML_OcNData, ref Return_Obj);
                this.Bom_Is_Precise_or_Imprecise_SQLCommandText = TcDatabase.SQLFileRead(TcDatabase.SqlFileNames_Enum.BOM_Is_Precise_or_Imprecise, ref Return_Obj);
                Return_Obj_r = Return_Obj;

                // create and open a connection object.
                if (GetDBConnection == true && Return_Obj_r.ResultIsEverythingOk == true)
                {
                    // Reached only if the SQL file reads left the result OK; locals are needed
                    // again because properties cannot be passed by ref, and any connection or
                    // command already passed in is handed to ConnectToDB as its starting value.
                    DbConnection dbConnection_l = dbConnection;
                    DbCommand cmd_l = cmd;
                    Main_cls.ConnectToDB(SiteDef_Obj, ref Return_Obj, ref CLAs_Obj, ref dbConnection_l, ref cmd_l);
                    cmd = cmd_l;
                    dbConnection = dbConnection_l;
                    // Records what this instance opened itself, so Dispose can close exactly this
                    // connection even if dbConnection is replaced later.
                    _ownDbConnection = dbConnection_l;
                    _ownCmd = cmd_l;
                    Return_Obj_r = Return_Obj;
                }

                // Failures are only printed here and never thrown, so the caller must check
                // Return_Obj_r.ResultIsEverythingOk after construction; with no connection, the
                // first read fails at cmd and ends in the read method's outer catch.
                if (Return_Obj_r.ResultIsEverythingOk == false)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, Return_Obj_r.ErrMsg);
                    if (Return_Obj_r.Ex != null)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, "EXP on getting DB Connection" + Environment.NewLine + Return_Obj_r.Ex.Message);
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, Return_Obj_r.Ex));
                    }
                }

        }

        /// <summary>
        /// Never throws. Every failure is logged by the outer catch and stored in Return_Obj_r.Ex,
        /// and the caller gets the BOMData_Obj built so far: just the header, or the header plus
        /// the lines read before the error. Non-null arguments replace the connection, command and
        /// site stored on the instance for this and later calls.
        /// </summary>
        public BOMData_cls BOM_Data_ReadFromTcDb(Ir_cls Ir_Obj_p, [Optional, DefaultParameterValue(null)] SiteDef_cls SiteDef_Obj_p, [Optional, DefaultParameterValue(null)] ref DbConnection dbConnection_p, [Optional, DefaultParameterValue(null)] ref DbCommand cmd_p)
        {
            // The header is created and given the requested IR before the try, so it is returned
            // even when every later step fails.
            BOMData_cls BOMData_Obj = new BOMData_cls();
            BOMData_Obj.BOMHeader_Obj.fromIr = Ir_Obj_p;
            // A fresh result object, so Ex holds only a failure from this call and never one left
            // over from an earlier call.
            Return_Obj_r = new JF_Return_cls();

            try
            {
                // Non-null arguments are stored on the instance, not just used for this call, so
                // later calls without arguments keep using them.
                if (dbConnection_p != null)
                {
                    dbConnection = dbConnection_p;
                }

                if (cmd_p != null)
                {
                    cmd = cmd_p;
                }

                if (SiteDef_Obj_p != null)
                {
                    SiteDef_Obj = SiteDef_Obj_p;
                }

                // Throws when no command exists, for example after a failed constructor connect;
                // the outermost catch records it and the bare header is returned.
                cmd.CommandType = CommandType.Text;

                // Each parameter comes from the provider factory of the site so it matches the
                // command's provider; the parameter names must match the placeholders used in the
                // SQL files.
                DbParameter para_ir_puid = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
                para_ir_puid.ParameterName = "para_ir_puid";

                DbParameter para_i_pitem_id = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
                para_i_pitem_id.ParameterName = "para_i_pitem_id";

                DbParameter para_ir_pitem_revision_id = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
                para_ir_pitem_revision_id.ParameterName = "para_ir_pitem_revision_id";



                DbParameter para_BOML_OcN_ptt_puid = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter(); // parameter for OcNData extract function
                para_BOML_OcN_ptt_puid.ParameterName = "ptt_puid";
                
                // Three nested catches: the innermost logs the SQL context and wraps, the middle
                // one wraps again with the method name, and the outermost logs and stores the
                // result, so Return_Obj_r.Ex wraps the original exception twice.
                try
                {
                try
                {
                    // Printed without a line feed so that the next printed message continues on
                    // the same output line.
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Extract BOM Data for IR", Ir_Obj_p.ToString() + " -> ", false);     // Line feed will be added in first objectdata write

                    // -----------------------------------------------------------------------------
                    // Distinguish whether the BOM is precise or imprecise

                    // Get a command for checking precise
                    cmd.CommandText = Bom_Is_Precise_or_Imprecise_SQLCommandText;
                    // The precise check is bound to the revision's ir_puid only; Parameters is
                    // cleared first so no parameter from an earlier call stays attached.
                    para_ir_puid.Value = Ir_Obj_p.ir_puid;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(para_ir_puid);
                    // Starts true and becomes false only when the check query returns no row,
                    // which skips both the line and the OcN queries.
                    bool IrHasBom = true;
                    using (IDataReader dataReader = cmd.ExecuteReader())
                    {
                        // Only the first row of the check query is read; any further rows are
                        // ignored.
                        if (dataReader.Read())
                        {
                            try
                            {
                                // Only the text "0" marks a BOM as imprecise; any other value
                                // counts as precise, including DBNull whose ToString is an empty
                                // string, and a missing column also ends as precise through the
                                // catch.
                                if (dataReader["pis_precise"].ToString().Equals("0"))
                                {
                                    BOMData_Obj.BOMHeader_Obj.IsPrecise = false;
                                }
                                else
                                {
                                    BOMData_Obj.BOMHeader_Obj.IsPrecise = true;
                                }
                            }
                            catch (Exception)
                            {
                                BOMData_Obj.BOMHeader_Obj.IsPrecise = true;
                            }
                        }
                        else
                        {
                            // With no BOM, this note is the header's only content and the method
                            // returns the header with no lines.
                            BOMData_Obj.BOMHeader_Obj.Notes = "!! - IR has no BOM - !!";
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintWRN, BOMData_Obj.BOMHeader_Obj.Notes);

                            IrHasBom = false;
                        }
                    } //END 'IDataReader dataReader = cmd.ExecuteReader()'



                    if (IrHasBom)
                    {

                    // The precise query is bound by ir_puid alone, while the imprecise query is
                    // bound by item id and revision id instead.
                    if (BOMData_Obj.BOMHeader_Obj.IsPrecise == true)  // Precise
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "BOM is Precise", true);
                        // Cleared because para_ir_puid is still in the collection from the check
                        // query, and it is added back right after.
                        cmd.Parameters.Clear();
                        cmd.CommandText = BOM_Extract_Precise_SQLCommandText;
                        para_ir_puid.Value = Ir_Obj_p.ir_puid;
                        cmd.Parameters.Add(para_ir_puid);
                    }
                    else // Impecize
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "BOM is Imprecise", true);
                        cmd.Parameters.Clear();
                        cmd.CommandText = BOM_Extract_Imprecise_SQLCommandText;
                        // A configured custom SQL file replaces the default imprecise text; the
                        // precise path never uses it.
                        if (!string.IsNullOrEmpty(CLAGlobal.Instance.CustomBOMImpreciseSQLFILE))
                            try
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Use custom BOM SQL File [{0}]", CLAGlobal.Instance.CustomBOMImpreciseSQLFILE));                                
                                // alternative query file, read only once
                                if (!_CustomBOMImpreciseSQLTextRead)
                                {
                                    // The flag is set after a successful read, so the file is read
                                    // once per instance; a read that throws is tried again later.
                                    _CustomBOMImpreciseSQLText = System.IO.File.ReadAllText(CLAGlobal.Instance.CustomBOMImpreciseSQLFILE);
                                    _CustomBOMImpreciseSQLTextRead = true;
                                }
                                // Reached only after a successful read, so the cached text is
                                // never null when assigned here.
                                cmd.CommandText = _CustomBOMImpreciseSQLText;

                                // adding query parameters if any
                                if (CLAGlobal.Instance.CustomBOMImpreciseSQLParameters != null)
                                {
                                    // The configured parameter objects are added again on every
                                    // call, ahead of the item id and revision parameters added
                                    // below; the Clear above removes those of the previous call.
                                    foreach (var param in CLAGlobal.Instance.CustomBOMImpreciseSQLParameters)
                                    {
                                        cmd.Parameters.Add(param);
                                    }
                                }
                            }
                            catch (Exception ex2)
                            {
                                // If the read throws before CommandText is replaced, the default
                                // imprecise text set above stays in place and the extract goes on
                                // with it.
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Exp on reading custom BOM sql file '{0}'", CLAGlobal.Instance.CustomBOMImpreciseSQLFILE));
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex2));
                            }

                        // Added for both the default and the custom imprecise text, so a custom
                        // query receives these two parameters too.
                        para_i_pitem_id.Value = Ir_Obj_p.ItemName;
                        cmd.Parameters.Add(para_i_pitem_id);
                        para_ir_pitem_revision_id.Value = Ir_Obj_p.Rev;
                        cmd.Parameters.Add(para_ir_pitem_revision_id);
                    }

                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Read BOM command", cmd.CommandText, true);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "SQL Parameter", "", true);
                    // Logs every parameter bound to the command just before it runs.
                    foreach (DbParameter param in cmd.Parameters)
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, param.ParameterName, param.Value.ToString(), true);
                    }

                    // Now get the BOM_Data

                    using (IDataReader dataReader = cmd.ExecuteReader())
                    {
                        // Each row of the line query becomes one BOMLine_cls, in the row order the
                        // query returns.
                        while (dataReader.Read())
                        {
                            // print the fetched data
                            for (int i = 0; i <= dataReader.FieldCount - 1; i++)
                            {
                                // Dumps every column of the row at Verbose level before mapping.
                                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("{0}", dataReader.GetName(i)), string.Format("{0}", dataReader[i].ToString()), true);
                            }

                            BOMLine_cls BOMLine_Obj = new BOMLine_cls();
                            // Set from every row, so the header ends with the value of the last
                            // row read and keeps its initial value when there are no rows.
                            BOMData_Obj.BOMHeader_Obj.LastModDateTime = JF_Tools.CTypeTry<DateTime>(dataReader["BOMV_pstruct_last_mod_date"]);

                            // The precise, imprecise and any custom query must all return these
                            // column names; a missing column throws, stopping the read and leaving
                            // in BOMData_Obj only the lines added before it.
                            BOMLine_Obj.Pseq = dataReader["BOML_pseq_no"].ToString();
                            BOMLine_Obj.IR_Obj = new Ir_cls();
                            // The child IR takes the site ID of the parent IR, since the row
                            // supplies no site of its own.
                            BOMLine_Obj.IR_Obj.ObjectFromSiteID = Ir_Obj_p.ObjectFromSiteID;
                            BOMLine_Obj.IR_Obj.i_puid = dataReader["BOML_i_puid"].ToString();
                            BOMLine_Obj.IR_Obj.ItemName = dataReader["BOML_pitem_id"].ToString();
                            BOMLine_Obj.IR_Obj.ir_puid = dataReader["BOML_ir_puid"].ToString();
                            BOMLine_Obj.IR_Obj.Rev = dataReader["BOML_pitem_revision_id"].ToString();
                            BOMLine_Obj.BOML_OcN_ptt_puid = dataReader["BOML_OcN_ptt_puid"].ToString();

                            double convD;
                            // TryParse uses the current culture's number format; when it fails,
                            // for example on DBNull whose text is empty, the field keeps its
                            // default value and no error is raised. The same rule applies to every
                            // numeric column below.
                            if (double.TryParse(dataReader["BOML_qty_val"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_qty_val = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot00"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot00 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot01"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot01 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot02"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot02 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot10"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot10 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot11"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot11 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot12"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot12 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot20"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot20 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot21"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot21 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_rot22"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_rot22 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_per0"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_per0 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_per1"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_per1 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_per2"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_per2 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_tra0"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_tra0 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_tra1"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_tra1 = convD;
                            };

                            if (double.TryParse(dataReader["BOML_trf_tra2"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_tra2 = convD;
                            };


                            if (double.TryParse(dataReader["BOML_trf_invscale"].ToString(), out convD))
                            {
                                BOMLine_Obj.BOML_trf_invscale = convD;
                            };


                            // Reset before each use because it is passed by ref to
                            // CTypeTryDefault.
                            string defaultString = string.Empty;
                            BOMLine_Obj.BOML_ref_designator = JF_Tools.CTypeTryDefault<string>(dataReader.GetValue(dataReader.GetOrdinal("BOML_ref_designator")), ref defaultString);
                            defaultString = string.Empty;
                            BOMLine_Obj.BOML_child_itemu = JF_Tools.CTypeTryDefault<string>(dataReader.GetValue(dataReader.GetOrdinal("BOML_child_itemu")), ref defaultString);
                            int convI;
                            // int.TryParse with default styles rejects decimal text: "3" gives 3,
                            // while "3.0" fails and leaves the field at its default.
                            if (int.TryParse(dataReader["BOML_child_itemc"].ToString(), out convI))
                            {
                                BOMLine_Obj.BOML_child_itemc = convI;
                            };

                            defaultString = string.Empty;
                            BOMLine_Obj.BOML_occurre_name = JF_Tools.CTypeTryDefault<string>(dataReader.GetValue(dataReader.GetOrdinal("BOML_occurre_name")), ref defaultString);
                            if (int.TryParse(dataReader["BOML_occurre_type"].ToString(), out convI))
                            {
                                BOMLine_Obj.BOML_occurre_type = convI;
                            }

                            ;

                            if (int.TryParse(dataReader["BOML_order_no"].ToString(), out convI))
                            {
                                BOMLine_Obj.BOML_order_no = convI;
                            }

                            ;

                            BOMData_Obj.BOMLines_Obj.BOMLines.Add(BOMLine_Obj);
                        } //END 'while (dataReader.Read())'







                        // Appended to any existing Notes text; an empty line query leaves the
                        // header flagged this way, but the OcN step below still runs with nothing
                        // to loop over.
                        if (BOMData_Obj.BOMLines_Obj.BOMLines.Count == 0)
                        {
                            BOMData_Obj.BOMHeader_Obj.Notes = BOMData_Obj.BOMHeader_Obj.Notes + "BOM has no BOMLines";
                        }
                    } //END 'IDataReader' 'using



                    // The OcN query and its single parameter object are set once; only the
                    // parameter's Value changes per line, so each line runs one extra query.
                    cmd.CommandText = BOM_Extract_BOML_OcNData_SQLCommandText;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(para_BOML_OcN_ptt_puid);
                    foreach (BOMLine_cls BOMLine_Obj in BOMData_Obj.BOMLines_Obj.BOMLines)
                    {

                        #region get OcN-Objects
                        // Even an empty ptt puid from a DBNull column is bound and queried.
                        para_BOML_OcN_ptt_puid.Value = BOMLine_Obj.BOML_OcN_ptt_puid;
                        // The using block closes each reader before the next line's query runs on
                        // the same command, which a command needs before it can execute again.
                        using (IDataReader OcN_dataReader = cmd.ExecuteReader())
                        {
                            while (OcN_dataReader.Read())
                            {
                                BOMLine_OcN_cls BOMLine_OcN_Obj = new BOMLine_OcN_cls();

                                BOMLine_OcN_Obj.Name = OcN_dataReader["OCN_name"].ToString();  
                                BOMLine_OcN_Obj.Value = OcN_dataReader["OCN_value"].ToString();

                                BOMLine_Obj.BOMLine_OcNs_Obj.Add(BOMLine_OcN_Obj);
                            }
                        }
                        #endregion get OcN-Objects
                    }

                    } //END 'if (IrHasBom)'
                }
                catch (Exception ex)
                {
                    // Logs the text of the command that was running when the failure happened,
                    // then rethrows wrapped so the outer layers see it.
                    string Msg = string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, ex.Message);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, Msg);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("command file: {0}" + Environment.NewLine, "BOM"));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, cmd.CommandText));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Inner Exception: " + Environment.NewLine));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex.InnerException));

                    throw new Exception("For details see inner exception. " + Msg, ex);
                }
                }
                catch (Exception ex)
                {
                    // Its try block holds only the inner try, so this catch receives only the
                    // exception wrapped by the inner catch and adds the method name.
                    string Msg = string.Format("BOM_Data_ReadFromTcDb {0}", ex.Message);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, Msg);
                    throw new Exception("For details see inner exception. " + Msg, ex);
                }
            }
            catch (Exception ex)
            {
                // Catches everything in the method, including failures before any SQL runs, such
                // as a null command; the exception is stored in Return_Obj_r.Ex and not rethrown.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, "EXP in function BOM_Data_ReadFromTcDb" + Environment.NewLine + ex.Message);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex));
                Return_Obj_r.Ex = ex;
            }



            // On failure this is the partly filled result, so callers must check Return_Obj_r.Ex
            // before trusting the line list.
            return BOMData_Obj;
        }





        /// <summary>
        /// Reads all remaining rows of an open reader into ObjectData_cls objects; a row that fails
        /// is logged and skipped, so the list can be shorter than the row count, and a closed
        /// reader gives an empty list.
        /// </summary>
        private List<ObjectData_cls> GetObjectDataSetFromReader(IDataReader objectDataReader_p, string ItemRevision_p)
        {
            List<ObjectData_cls> dataSet = new List<ObjectData_cls>();
            if (!objectDataReader_p.IsClosed)
            {
                while (objectDataReader_p.Read())
                {
                    try
                    {
                        ObjectData_cls data = GetObjectDataFromReader(objectDataReader_p);
                        // Every row is given the same item and revision, parsed from
                        // ItemRevision_p, whatever the row contains.
                        data.ObjectIr.Item_and_Rev_Parse_from_ItemNameRev(ItemRevision_p);
                        dataSet.Add(data);
                    }
                    catch (Exception ex)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, $"Cannot get object data for IR:{ItemRevision_p}"));
                    }
                }
            }

            return dataSet;
        }


        /// <summary>
        /// Maps the reader's current row to one ObjectData_cls; on a closed reader the object is
        /// returned with only its constructor defaults.
        /// </summary>
        private ObjectData_cls GetObjectDataFromReader(IDataReader objectDataReader_p)
        {
            ObjectData_cls objectData = new ObjectData_cls();

            if (!objectDataReader_p.IsClosed)
            {
                IDataReader r = objectDataReader_p;
                objectData.ObjectPuid = GetStringFrom(r, "DataSetPuid");
                objectData.ObjectName = GetStringFrom(r, "DataSetName");
                objectData.ObjectDescription = GetStringFrom(r, "DataSetDescription");
                objectData.ObjectType = GetStringFrom(r, "DataSetType");
                objectData.ObjectOwner = GetStringFrom(r, "DataSetOwningUser");
                objectData.ObjectGroup = GetStringFrom(r, "DataSetOwningGroup");
                objectData.ObjectCreateDate = GetDateTimeFrom(r, "DataSetCreateDate");
                objectData.ObjectLastModUser = GetStringFrom(r, "DataSetLastModUser");
                objectData.ObjectLastModDate = GetDateTimeFrom(r, "DataSetLastModDate");
            }

            return objectData;
        }


        /// <summary>
        /// A null default becomes an empty string; DBNull returns the default, and a missing column
        /// or a non-string value makes GetOrdinal or GetString throw, which is logged and also
        /// returns the default.
        /// </summary>
        private string GetStringFrom(IDataReader dataReader_p, string columnName_p, string defaultValue_p = null)
        {
            if (defaultValue_p == null)
            {
                defaultValue_p = string.Empty;
            }

            try
            {
                int ordinal = dataReader_p.GetOrdinal(columnName_p);
                return dataReader_p.IsDBNull(ordinal) ? defaultValue_p : dataReader_p.GetString(ordinal);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, $"Cannot get string value from column [{columnName_p}], returning default value: {ex.Message}.");
                return defaultValue_p;
            }
        }


        /// <summary>
        /// The default is nullable because DateTime.MinValue is not a compile-time constant and so
        /// cannot be an optional parameter's default; null becomes DateTime.MinValue, used for
        /// DBNull, a missing column or a bad value.
        /// </summary>
        private DateTime GetDateTimeFrom(IDataReader dataReader_p, string columnName_p, DateTime? defaultValue_p = null)
        {
            if (defaultValue_p == null)
            {
                defaultValue_p = DateTime.MinValue;
            }

            try
            {
                int ordinal = dataReader_p.GetOrdinal(columnName_p);
                return dataReader_p.IsDBNull(ordinal) ? (DateTime)defaultValue_p : dataReader_p.GetDateTime(ordinal);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, $"Cannot get datetime value from column [{columnName_p}], returning default value: {ex.Message}.");
                return (DateTime)defaultValue_p;
            }
        }



        /// <summary>
        /// Closes only the connection opened by the constructor, and only while it is open;
        /// connections passed in by callers are left open, and every exception here is swallowed so
        /// Dispose never throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (GetDBConnection == true && _ownDbConnection != null && _ownDbConnection.State == ConnectionState.Open)
                {
                    _ownDbConnection.Close();
                    _ownDbConnection.Dispose();
                    if (_ownCmd != null)
                        _ownCmd.Dispose();
                }
            }
            catch (Exception)
            {

            }
        }


    } // END class
} // END namespace
