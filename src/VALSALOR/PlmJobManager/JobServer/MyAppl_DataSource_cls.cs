/*
 * Gives the job server provider-neutral access to its database. A DbProviderFactory and a
 * connection string from the server settings make the connection, adapters and command builders.
 * Loaded tables are cached by name in one DataSet, so a table's presence there is what stops it
 * from being reloaded. Report stored procedures run with parameters read from the server and
 * filled from an ObjectsFilter_cls. GlobalConfig_tbl is loaded lazily, edited in memory by
 * ClassKey and written back through a command builder. Most fill errors are stored in a
 * JF_Return_cls, either Result_Obj_r or a returned one, rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls : IDisposable
    {
        public VALSALOR.Tools.JF_Return_cls Result_Obj_r = new VALSALOR.Tools.JF_Return_cls(); // The result of the last called procedure in this class as return object reference.
        
        private NLog.Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();
        
        // ---------------------------- base connection objects that can used for each kind of Database Engine -----------------------------
        // ----- common generic database object references ------
        // http://msdn.microsoft.com/en-us/library/74tztakc(v=vs.100).aspx
        // [C#] Access through generic database object references
        // abstract: System.Data.DbDataAdapter
        // http://msdn.microsoft.com/en-us/library/system.data.dbdataadapter.aspx
        public System.Data.Common.DbConnection DbConnection_Obj; // Generic reference to object child of System.Data.Common.DbConnection
        
        /// <summary>
        /// Made once per instance from the provider name in the settings. It creates the connection
        /// here and the command builders in the GlobalConfig and JobPacket loaders.
        /// </summary>
        private System.Data.Common.DbProviderFactory DbProviderFactory_Obj;
        /// <summary>
        /// Holds the cached tables "report_tbl", "GlobalConfig_tbl", "sysobjects" and
        /// "sys.parameters". Each getter uses Tables.Contains on its name to decide whether to
        /// load, so removing a table from here forces a reload on the next read.
        /// </summary>
        private DataSet DataSet_Obj; // Reference to Application Dataset

        /// <summary>
        /// Made on the first read of GlobalConfig_tbl with a command builder attached. It is kept
        /// so that GlobalConfig_tbl_commit can Update through the generated commands and
        /// GlobalConfig_tbl_reload can refill the same table.
        /// </summary>
        private System.Data.Common.DbDataAdapter GlobalConfig_tbl_dbAdap;

        private DataTable _GlobalConfig_DataTable;
        /// <summary>
        /// The dtatable for g_Config_DataTable
        /// </summary>
        private DataTable GlobalConfig_DataTable
        {
            get => _GlobalConfig_DataTable;
            // Synchronized locks on this instance for the setter only; the getter reads the field
            // without a lock.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GlobalConfig_DataTable = value;
            }
        }

        /// <summary>
        /// The datatable for the Table sysobjects (Reports)
        /// </summary>
        private DataTable SysObjects_DataTable;

        private VALSALOR.PlmJobManager.JobServer.SettingsManager.MyAppl_ServerSettings_cls ServerSettings_Obj;

        /// <summary>
        /// Name of the database form which is connected to this object.
        /// </summary>
        /// <remarks></remarks>
        private string _InstanceName;

        private System.Data.Common.DbDataAdapter dbAdap = null;

        // Kept between calls: the adapter and table of Database_DataTableGetViaSelectSql, the command and
        // parameter helper of Datasets_and_Irs_Import.
        private System.Data.Common.DbDataAdapter btp = null;
        private DataTable btr = null;
        private System.Data.Common.DbCommand btu = null;
        private Datasets_and_Irs_ImpData_cls btw = null;

        public MyAppl_DataSource_cls(string InstanceName_p)

        {
            // Takes the settings from the shared SettingsAccess object. The second constructor
            // takes them from its caller, and otherwise both build the same state.
            ServerSettings_Obj = SettingsAccess.MyAppl_Settings.ServerSettings;

            DataSet_Obj = new DataSet("JobServer_DS");
            // GetFactory looks the provider up by its invariant name and throws if that name is
            // not registered. If it throws, the constructor fails before any connection is made.
            DbProviderFactory_Obj = System.Data.Common.DbProviderFactories.GetFactory(ServerSettings_Obj.MyAppl_DBProvider);

            // The connection only gets its connection string here; nothing in the constructor
            // opens it.
            DbConnection_Obj = CreateDbConnection();

            InstanceName = InstanceName_p;
        }

        public MyAppl_DataSource_cls(string InstanceName_p,VALSALOR.PlmJobManager.JobServer.SettingsManager.MyAppl_ServerSettings_cls ServerSettings_Obj_p)

        {
            ServerSettings_Obj = ServerSettings_Obj_p;

            DataSet_Obj = new DataSet("JobServer_DS");
            DbProviderFactory_Obj = System.Data.Common.DbProviderFactories.GetFactory(ServerSettings_Obj.MyAppl_DBProvider);

            DbConnection_Obj = CreateDbConnection();

            InstanceName = InstanceName_p;
        }


        private System.Data.Common.DbConnection CreateDbConnection()

        {
            // Every adapter and command built in this class rests on the factory's provider, so
            // all of them share one provider type.
            System.Data.Common.DbConnection cn = DbProviderFactory_Obj.CreateConnection();
            cn.ConnectionString = ServerSettings_Obj.MyAppl_DBConnectionString;
            return cn;
        }

        public string InstanceName { get => _InstanceName; set => _InstanceName = value; }

        public static JobServer.MyAppl_DataSource_cls GetFromUnity()
        
        {
            MyAppl_DataSource_cls ds_obj = default;
            try
            {
                // Looks up the instance registered under the fixed name "MyAppl_DataSource".
                // SetToUnity must have registered it first, otherwise the lookup fails.
                ds_obj = Tools.JF_Unity.Resolve<MyAppl_DataSource_cls>(Tools.JF_Unity.GetUnityContainer(), "MyAppl_DataSource");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // Wraps the lookup failure in a new Exception whose message names the type and the
                // registration name, and keeps the cause as InnerException.
                throw new Exception("Es wurde keine globale Instanz des Typs [" + typeof(MyAppl_DataSource_cls).Name + "] in Unity unter dem Namen [MyAppl_DataSource] gefunden", ex);
            }

            return ds_obj;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void SetToUnity(MyAppl_DataSource_cls MyAppl_DataSource_Obj_p)
        {
            try
            {
                // Registers under the same name that GetFromUnity resolves, so later resolves
                // return this one shared instance.
                Tools.JF_Unity.RegisterInstance<MyAppl_DataSource_cls>(Tools.JF_Unity.GetUnityContainer(), "MyAppl_DataSource", MyAppl_DataSource_Obj_p);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                throw new Exception("Es konnte keine globale Instanz des Typs [" + typeof(MyAppl_DataSource_cls).Name + "] unter dem Namen [MyAppl_DataSource] in Unity hinterlegt werden", ex);
            }
        }
        #region Reports
        public DataTable report_tbl
        {
            get
            {
                // Builds a filter whose first argument is the object class DS and whose other text
                // fields are empty, with 0 and an empty group list. Of the filter values the
                // indexer passes to Report_tbl_load, only these defaults reach the procedure.
                ObjectsFilter_cls objectsFilter_cls = new ObjectsFilter_cls(ObjectClass_enum.DS.ToString(), "", "", "", 0, "",new List<ObjectGrouping.ObjectGroup>(), "", "", "", "", "");
                // The four arguments only matter on the first read: once "report_tbl" is in
                // DataSet_Obj, later calls return that cached table whatever they pass.
                // The indexer moves the first table returned by Report_tbl_load into DataSet_Obj
                // as "report_tbl"; if that load fails, this getter gets back null.
                return this["", "", objectsFilter_cls, ObjectClass_enum.DS.ToString()];
            }
        }

        public DataTable this[string ReportName_p, string SiteId_p, ObjectsFilter_cls ObjectsFilter_p, string ObjectClassFilter_p]
        {
            get
            {
                // The table's presence in DataSet_Obj is the whole cache check; the arguments play
                // no part in it. A failed load adds nothing, so the next read tries again.
                if (!DataSet_Obj.Tables.Contains("report_tbl"))
                {
                    VALSALOR.Tools.JF_Return_cls loadResult_loc = Report_tbl_load(ReportName_p, SiteId_p, ObjectsFilter_p, ObjectClassFilter_p);
                    if (!loadResult_loc.ExUp && loadResult_loc.ReturnDataSet != null && loadResult_loc.ReturnDataSet.Tables.Count > 0)
                    {
                        DataTable loaded_loc = loadResult_loc.ReturnDataSet.Tables[0];
                        // A DataTable can belong to only one DataSet, and adding one that still
                        // belongs to another throws. It is therefore removed from the load result
                        // before being renamed and added here.
                        loadResult_loc.ReturnDataSet.Tables.Remove(loaded_loc);
                        loaded_loc.TableName = "report_tbl";
                        DataSet_Obj.Tables.Add(loaded_loc);
                    }
                }

                // The DataTableCollection indexer returns null for a name it does not hold, which
                // is what the caller gets when the load failed or returned no tables.
                return DataSet_Obj.Tables["report_tbl"];
            }
        }

        public VALSALOR.Tools.JF_Return_cls Report_tbl_load(
            string ReportName_p,
            string SiteID_p,
            ObjectsFilter_cls ObjectsFilter_Obj_p,
            string ObjectClassFilter_p,
            DateTime ProcessTimeStart_p = default,
            DateTime ProcessTimeEnd_p = default,
            string interval_p = null)
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Loc = new VALSALOR.Tools.JF_Return_cls();

            // open connection 
            if (!DbConnOpen)
            {
                // Raises DbConnOpen when it reads false, before the command is built and its
                // parameters are derived from the server.
                DbConnOpen = true;
            }

            // the report part
            System.Data.Common.DbDataAdapter dbAdap = CreateDataAdapterNew();
            // ReportName_p is used as the stored procedure name. The procedure must take the
            // parameters the loop below knows about, and any it does not know keep whatever
            // DeriveParameters left in them.
            dbAdap.SelectCommand = CreateCommandNew(System.Data.CommandType.StoredProcedure, ReportName_p);

            if (dbAdap.SelectCommand is System.Data.SqlClient.SqlCommand)
            {
                // DeriveParameters asks the server for the procedure's parameter list and fills
                // the command's Parameters with it, including the return value, so no parameter is
                // added by hand. It needs an open connection, and any failure here is not caught
                // and reaches the caller.
                System.Data.SqlClient.SqlCommandBuilder.DeriveParameters((System.Data.SqlClient.SqlCommand)dbAdap.SelectCommand);
            }

            // Params separately
            // ----------------------------------------------------
            IEnumerator paras_loc = default;

            try
            {
                // Each derived parameter is matched by name without regard to case, because the
                // last argument of string.Compare is true. For example, "@selecttop" takes
                // ObjectsFilter_Obj_p.SelectTop just as "@SelectTop" does.
                paras_loc = dbAdap.SelectCommand.Parameters.GetEnumerator();
                while (paras_loc.MoveNext())
                {
                    var para = (System.Data.SqlClient.SqlParameter)paras_loc.Current;
                    string paraName_loc = para.ParameterName;
                    if (string.Compare(paraName_loc, "@ObjectFromSiteID", true) == 0)
                    {
                        // The site id goes through Sql_WildcardConvert_fromWindowsToSql before it
                        // is passed on.
                        para.Value = Tools.JF_ToolsSql.Sql_WildcardConvert_fromWindowsToSql(SiteID_p);
                    }
                    else if (string.Compare(paraName_loc, "@ProcStateCol", true) == 0 || string.Compare(paraName_loc, "@ProcessProcStateCol", true) == 0)
                    {
                        // Both names, @ProcStateCol and @ProcessProcStateCol, take the same filter
                        // value.
                        para.Value = ObjectsFilter_Obj_p.ProcessProcStateCol;
                    }
                    else if (string.Compare(paraName_loc, "@ObjectClass", true) == 0)
                    {
                        para.Value = ObjectClassFilter_p;
                    }
                    else if (string.Compare(paraName_loc, "@SelectTop", true) == 0)
                    {
                        para.Value = ObjectsFilter_Obj_p.SelectTop;
                    }
                    else if (string.Compare(paraName_loc, "@WhereObjectClassSQL", true) == 0)
                    {
                        para.Value = ObjectsFilter_Obj_p.WhereObjectClassSQL;
                    }
                    else if (string.Compare(paraName_loc, "@WhereIrObjectNameList", true) == 0)
                    {
                        para.Value = ObjectsFilter_Obj_p.WhereIrObjectNameList;
                    }
                    else if (string.Compare(paraName_loc, "@WhereObjectDataSql", true) == 0)
                    {
                        para.Value = ObjectsFilter_Obj_p.WhereObjectDataSQL;
                    }
                    else if (string.Compare(paraName_loc, "@WhereProcessDataSql", true) == 0)
                    {
                        para.Value = ObjectsFilter_Obj_p.WhereProcessDataSQL;
                    }
                    else if(string.Compare(paraName_loc, "@ObjectGroupGuidList", true) == 0)
                    {
                        // Every single quote is removed from the group list. For example,
                        // "'a','b'" becomes "a,b".
                        para.Value = ObjectsFilter_Obj_p.ObjectGroupsSelected_SqlGuidList.Replace("'","");
                    }
                    else if (string.Compare(paraName_loc, "@ProcessTimeStart", true) == 0)
                    {
                        // ProcessTimeStart_p, ProcessTimeEnd_p and interval_p are optional. When
                        // left out, the DateTime default and null are passed unchanged.
                        para.Value = ProcessTimeStart_p;
                    }
                    else if (string.Compare(paraName_loc, "@ProcessTimeEnd", true) == 0)
                    {
                        para.Value = ProcessTimeEnd_p;
                    }
                    else if (string.Compare(paraName_loc, "@interval", true) == 0)
                    {
                        para.Value = interval_p;
                    }
                }
            }
            finally
            {
                // Disposes the enumerator only when it implements IDisposable.
                if (paras_loc is IDisposable)
                {
                    (paras_loc as IDisposable).Dispose();
                }
            }

            // ----------------------------------------------------
            try
            {
                // The DataSet is named after the report, and Fill adds one table to it for each
                // result set the procedure returns.
                JF_Return_Loc.ReturnDataSet = new System.Data.DataSet(ReportName_p);
                dbAdap.Fill(JF_Return_Loc.ReturnDataSet);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // A failed fill is not thrown. It sets Ex and ExUp, and ReturnDataSet keeps
                // whatever was filled before the error.
                JF_Return_Loc.Ex = ex;
                JF_Return_Loc.ExUp = true;
                ProjectData.ClearProjectError();
            }

            return JF_Return_Loc;
        }
        #endregion Reports
        #region Objects_tbl_SiteData_IrRankVia_IrRule

        private Objects_tbl_SiteStatistic_cls Objects_tbl_SiteStatisticGetResultData_lp = new Objects_tbl_SiteStatistic_cls();

        public VALSALOR.Tools.JF_Return_cls Objects_tbl_SiteData_IrRankViaIrRuleUpdate(System.Guid ObjectId_p)
        {
            var JF_Return_loc = new VALSALOR.Tools.JF_Return_cls();
            // ------------------------------------------
            // SqlCommand
            // ------------------------------------------

            if (IrRankUpdate_Cmd_lp == null)
            {
                // The command and its @Id parameter are built only on the first call and cached in
                // fields. Later calls just set the new id and run the same command again.
                IrRankUpdate_Cmd_lp = CreateCommandNew();
                IrRankUpdate_Cmd_lp.CommandType = System.Data.CommandType.StoredProcedure;
                IrRankUpdate_Cmd_lp.CommandText = "Item_IrLatestRank_Update";
                IrRankUpdate_IdPara_lp = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.UniqueIdentifier, 64);
                IrRankUpdate_Cmd_lp.Parameters.Add(IrRankUpdate_IdPara_lp);
            }
            // The parameter object is reused, so each call overwrites the previous call's id
            // before the command runs.
            IrRankUpdate_IdPara_lp.Value = ObjectId_p;

            // Returns the JF_Return_cls that cmdExecuteScalar produces.
            return (cmdExecuteScalar(IrRankUpdate_Cmd_lp));
        }

        #endregion Objects_tbl_SiteData_IrRankVia_IrRule
        #region Objects_tbl

        public void ObjectsAll_Set_ProcessState_to_NON_Prosessed()

        {
            // Runs only when the user types "YES", in any case, into the input box. Its default
            // text "NO", an empty entry or a cancel all end in the "nothing done" message.
            if (string.Compare(Interaction.InputBox("Set All Objects and All ProcessState to 'N' (Not Prossesd)\r\n\r\nInput 'YES' to start action", "" + GlobalInststances.MyAppl_TitleShort + " Set All Objects and All ProcessState to 'N' (Not Prossesd)", "NO"), "YES", true) == 0)
            {
                DbCommand cmd_loc = null;
                cmd_loc = CreateCommandNew();
                cmd_loc.CommandType = CommandType.StoredProcedure;
                cmd_loc.CommandText = "ObjectsAll_Set_ProcessState_to_NON_Prosessed";
                // The return value of cmdExecuteScalar is ignored, and the success message is
                // shown afterwards in every case.
                cmdExecuteScalar(cmd_loc);
                cmd_loc = null;
                GlobalInststances.MyAppl_MsgBox.show("all Objects where set to ProcessState=N", MsgBoxStyle.Information);
            }
            else
            {
                GlobalInststances.MyAppl_MsgBox.show("nothing done", MsgBoxStyle.Information);
            }
        }

        #endregion Objects_tbl

        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.mmm"; // ok

        //' Common Routines
        //'----------------------------------------------------------------------------------------------------
        private StringBuilder dbCommandsDebug = new StringBuilder();

        #region GlobalConfig_tbl

        public void GlobalConfig_tbl_update()
        {
            // Commit comes first so that in-memory edits reach the database before the reload
            // refills the same table from it.
            GlobalConfig_tbl_commit();
            GlobalConfig_tbl_reload();
        }

        public void GlobalConfig_tbl_reload()
        {
            try
            {
                // No adapter yet means the table was never loaded, so reading the property builds
                // the adapter and fills the table once.
                if (GlobalConfig_tbl_dbAdap == null)
                {
                    var dt_loc = GlobalConfig_tbl;
                }
                else
                {
                    DataTable fill_dt_loc = GlobalConfig_tbl;
                    // The table is passed through a local because a property cannot be passed by
                    // ref. It is the same DataTable object, so the fill lands in the cached table.
                    dbAdapFillDataTable(ref GlobalConfig_tbl_dbAdap, ref fill_dt_loc);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // Any exception from the load or the refill is cleared and dropped, and nothing is
                // recorded in Result_Obj_r.
                ProjectData.ClearProjectError();
            }
        }

        public void GlobalConfig_tbl_commit()
        {
            try
            {
                // Clears the result first, so after this call Result_Obj_r.Ex holds only an error
                // from this commit.
                Result_Obj_r.ResetResultValuesToOk();
                // auto-commit modus
                if (GlobalConfig_tbl.Columns.Count > 0)
                {
                    // Update sends the added, changed and deleted rows using the INSERT, UPDATE
                    // and DELETE commands the attached command builder generates. Those commands
                    // need the select to return a primary key or unique column.
                    GlobalConfig_tbl_dbAdap.Update(GlobalConfig_tbl);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // catch this error in Result_Obj
                Result_Obj_r.Ex = ex;
                ProjectData.ClearProjectError();
            }
        }

        public DataTable GlobalConfig_tbl
        {
            get
            {
                if (!DataSet_Obj.Tables.Contains("GlobalConfig_tbl"))
                {
                    GlobalConfig_tbl_dbAdap = CreateDataAdapterNew();
                    GlobalConfig_tbl_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, "select * from GlobalConfig_tbl");
                    // Attaching the builder to the adapter is enough for Update to generate its
                    // write commands later. The builder object itself is not kept.
                    DbCommandBuilder GlobalConfig_tblCommandBuilder = DbProviderFactory_Obj.CreateCommandBuilder();
                    GlobalConfig_tblCommandBuilder.DataAdapter = GlobalConfig_tbl_dbAdap;
                    // The empty table is added to DataSet_Obj before the fill, so the Contains
                    // check above passes on every later read even if the fill throws.
                    GlobalConfig_DataTable = DataSet_Obj.Tables.Add("GlobalConfig_tbl");
                    // The backing field is passed by ref because the property cannot be, which
                    // bypasses the synchronized setter.
                    dbAdapFillDataTable(ref GlobalConfig_tbl_dbAdap, ref _GlobalConfig_DataTable);
                }

                return GlobalConfig_DataTable;
            }
        }

        public GlobalConfig_cls GlobalConfig_tbl_Get_GlobalConfig_obj_ByClassKey(string ClassKey_p)

        {
            IEnumerator enumerator_Loc = default;
            GlobalConfig_cls GlobalConfig_GetResult_Loc = null;
            // Goes through the property on every use, which loads the table on first access.
            if (!(GlobalConfig_tbl == null))
            {
                if (GlobalConfig_tbl.Rows.Count > 0)
                {
                    try
                    {
                        enumerator_Loc = GlobalConfig_tbl.Rows.GetEnumerator();
                        while (enumerator_Loc.MoveNext())
                        {
                            var dr_loc = (DataRow)enumerator_Loc.Current;
                            // DBNull ClassKey values become empty strings here and are skipped by
                            // the check that follows.
                            string ClassKey_loc = dr_loc["ClassKey"].ToString();
                            if (!string.IsNullOrEmpty(ClassKey_loc))
                            {
                                // ClassKeys are compared after ToUpper, and the first match wins.
                                // For example, "mail" finds a row stored as "MAIL". ClassKey_p
                                // must not be null when the table holds a non-empty key.
                                if (ClassKey_loc.ToUpper().Equals(ClassKey_p.ToUpper()))
                                {
                                    GlobalConfig_GetResult_Loc = new GlobalConfig_cls();
                                    GlobalConfig_GetResult_Loc.ClassKey = ClassKey_loc;
                                    GlobalConfig_GetResult_Loc.ConfigXML = dr_loc["ConfigXML"].ToString();
                                    GlobalConfig_GetResult_Loc.Note = dr_loc["Note"].ToString();
                                    break;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator_Loc is IDisposable)
                            (enumerator_Loc as IDisposable).Dispose();
                    }
                }
            }

            // Returns null when the table is empty or no row matches. Otherwise it returns a new
            // object copied from the row's ClassKey, ConfigXML and Note.
            return GlobalConfig_GetResult_Loc;
        }

        public void GlobalConfig_tbl_Set_GlobalConfig_obj_ByClassKey(GlobalConfig_cls GlobalConfig_obj_p)

        {
            IEnumerator enumerator_Loc = default;
            if (!(GlobalConfig_tbl is null))
            {
                {
                    bool FoundExisting_loc = false;
                    try
                    {
                        enumerator_Loc = GlobalConfig_tbl.Rows.GetEnumerator();
                        while (enumerator_Loc.MoveNext())
                        {
                            var dr_loc = (DataRow)enumerator_Loc.Current;
                            // Uses the same case-insensitive first-match rule as the getter, so an
                            // existing row is overwritten instead of a second row being added for
                            // the same key.
                            if (dr_loc["ClassKey"].ToString().ToUpper().Equals(GlobalConfig_obj_p.ClassKey.ToUpper()))
                            {
                                dr_loc["ConfigXML"] = GlobalConfig_obj_p.ConfigXML;

                                dr_loc["Note"] = GlobalConfig_obj_p.Note;
                                FoundExisting_loc = true;
                                break;
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator_Loc is IDisposable)
                            (enumerator_Loc as IDisposable).Dispose();
                    }

                    if (!FoundExisting_loc)
                    {
                        var newRow_loc = GlobalConfig_tbl.NewRow();
                        // A new row gets a fresh Guid as Id and keeps the caller's ClassKey
                        // spelling.
                        newRow_loc["Id"] = System.Guid.NewGuid();
                        newRow_loc["ClassKey"] = GlobalConfig_obj_p.ClassKey;
                        newRow_loc["ConfigXML"] = GlobalConfig_obj_p.ConfigXML;
                        newRow_loc["Note"] = GlobalConfig_obj_p.Note;
                        // Rows are only changed in memory. They reach the database through
                        // GlobalConfig_tbl_commit or GlobalConfig_tbl_update.
                        GlobalConfig_tbl.Rows.Add(newRow_loc);
                    }
                }
            }
        }

        #endregion GlobalConfig_tbl

        #region JobControlRules_tbl

        
        /// <summary>
        /// The dataadapter for the Datatable <see cref="JobControlRules_DataTable"/>.
        /// </summary>
        private System.Data.Common.DbDataAdapter JobControlRules_tbl_dbAdap = null;
        /// <summary>
        /// The dtatable for <see cref="JobControlRules_tbl"/>
        /// </summary>

        private DataTable _JobControlRules_DataTable;
        #endregion JobControlRules_tbl
        #region JobScript_tbl

        
        /// <summary>
        /// The dataadapter for the Datatable <see cref="JobScript_tbl_lp"/>.
        /// </summary>
        private System.Data.Common.DbDataAdapter JobScript_tbl_dbAdap = null;
        /// <summary>
        /// The dtatable for <see cref="JobScript_tbl"/>
        /// </summary>


        private DataTable _JobScript_tbl_lp;


        private string _JobScriptName;
        private string _JobScriptDescription;

        private string _JobScriptParametersExtended;

        private string _JobScriptParameters;

        private string _JobScript_PPNE;

        private string _JobServerScript_PPNE;
        private string _JobServerScriptParameters;
        private bool _found = false;

        #endregion JobScript_tbl
        #region JobComputers_tbl

        /// <summary>
        /// The name of the knowed column in the Datatable  <see cref="JobComputers_tbl_lp"/>  that lation to the password column.
        /// </summary>
        private string JobComputers_tbl_colName_TcPassword_lp = "TcPassword";

        // http://msdn.microsoft.com/en-us/library/system.data.sqlclient.sqlcommandbuilder.aspx
        // http://msdn.microsoft.com/en-us/library/fxh3fkx8.aspx
        /// <summary>
        /// the dataadapter for loading the datable <see cref="JobComputers_tbl_lp"/>
        /// </summary>
        private System.Data.Common.DbDataAdapter JobComputers_tbl_dbAdap = null;
        private DataTable _JobComputers_tbl_lp;
        private bool JobComputers_tbl_CheckValuesAfterEditDone_lp = false;


        #endregion JobComputers_tbl
        #region Sites_tbl
        /// <summary>
        /// the dataadapter for loading the datable <see cref="Sites_tbl_lp"/>
        /// </summary>
        private System.Data.Common.DbDataAdapter Sites_tbl_dbAdap;
        /// <summary>
        /// The dtatable for Sites_tbl_lp 
        /// </summary>
        /// <returns></returns>
        private DataTable _Sites_tbl_lp;

        /// <summary>
        /// Cached 
        /// </summary>

        private Dictionary<string, string> Sites_Dict = new Dictionary<string, string>();

        /// <summary>
        /// The name of the knowed column in the Datatable  <see cref="Sites_tbl_lp"/>  that lation to the password column.
        /// </summary>
        private string Sites_tbl_colName_Password_lp = "Password";
        private bool Sites_tbl_CheckValuesAfterEditDone_lp = false;

        #endregion Sites_tbl
        #region Tasks_Objects_Rel_tbl

        
        /// <summary>
        /// The dataadapter for the Datatable <see cref="Tasks_Objects_Rel_tbl_lp"/>.
        /// </summary>
        private System.Data.Common.DbDataAdapter Tasks_Objects_Rel_tbl_dbAdap = null;


        /// <summary>
        /// The dtatable for <see cref="Tasks_Objects_Rel_tbl_lp"/>
        /// </summary>
        private DataTable _Tasks_Objects_Rel_DataTable;
        #endregion Tasks_Objects_Rel_tbl
        #region TaskScheduler_tbl

        /// <summary>
        /// The dataadapter for the Datatable <see cref="TaskScheduler_tbl_lp"/>.
        /// </summary>
        private System.Data.Common.DbDataAdapter TaskScheduler_tbl_dbAdap_lp = null;


        /// <summary>
        /// The dtatable for <see cref="TaskScheduler_tbl"/>
        /// </summary>


        private DataTable _TaskScheduler_tbl_lp;


        #region Task_Scheduler_and_Objects

        /// <summary>
        /// the dataadapter for loading the datable <see cref="TaskScheduler_tbl_ForUltragrid_DataTable"/>
        /// </summary>
        private System.Data.Common.DbDataAdapter TaskScheduler_tbl_ForUltragrid_dbAdap = null;
        /// <summary>
        /// The dtatable for TaskScheduler_tbl_ForUltragrid in <see cref="TaskScheduler_and_Objects_DataGrid_DataSet_lp"/>
        /// </summary>

        private DataTable _TaskScheduler_tbl_ForUltragrid_DataTable;

        /// <summary>
        /// the dataadapter for loading the datable Tasks_Objects_ForUltragrid in <see cref="TaskScheduler_and_Objects_DataGrid_DataSet_lp"/>
        /// </summary>
        private System.Data.Common.DbDataAdapter Tasks_Objects_ForUltragrid_dbAdap = null;
        /// <summary>
        /// The dtatable for Tasks_Objects_ForUltragrid in <see cref="TaskScheduler_and_Objects_DataGrid_DataSet_lp"/>
        /// </summary>
        private DataTable Tasks_Objects_ForUltragrid_DataTable;
        /// <summary>
        /// The DataSet that combines <see cref="TaskScheduler_tbl_ForUltragrid_DataTable"/> and <see cref="Tasks_Objects_ForUltragrid_DataTable"/> for the UltraGrid.
        /// </summary>

        private DataSet TaskScheduler_and_Objects_DataGrid_DataSet_lp = new DataSet();

        /// <summary>
        /// Object containing all filters settings and infiormation
        /// </summary>
        /// 
        private TaskScheduler_and_Objects_DataGrid_Filter_cls TaskScheduler_and_Objects_DataGridFilter_lp = new TaskScheduler_and_Objects_DataGrid_Filter_cls();


        #endregion Task_Scheduler_and_Objects

        #endregion TaskScheduler_tbl





        #region ProcessGroups_tbl

        
        /// <summary>
        /// The dataadapter for the Datatable <see cref="ProcessGroups_DataTable"/>.
        /// </summary>
        private System.Data.Common.DbDataAdapter ProcessGroups_tbl_dbAdap = null;


        /// <summary>
        /// The dtatable for <see cref="ProcessGroups_tbl"/>
        /// </summary>
        private DataTable _ProcessGroups_DataTable;

        #endregion ProcessGroups_tbl


        #region Object_JobPacket_tbl_dbAdap

        /// <summary>
        /// Cached command for the stored procedure Item_IrLatestRank_Update.
        /// </summary>
        private System.Data.Common.DbCommand IrRankUpdate_Cmd_lp;
        /// <summary>
        /// Cached Id parameter of <see cref="IrRankUpdate_Cmd_lp"/>.
        /// </summary>
        private System.Data.Common.DbParameter IrRankUpdate_IdPara_lp;
        #endregion Object_JobPacket_tbl_dbAdap
        #region Object_JobPacket_tbl

        
        /// <summary>
        /// the dataadapter for loading the Datatable Object_JobPacket_DataTable
        /// </summary>
        private System.Data.Common.DbDataAdapter Object_JobPacket_tbl_dbAdap;


        public System.Data.DataTable Object_JobPacket_DataTable_load(string Object_JobPacket_SQL_p, string tableName_p)
        {
            // Errorreturn intialisieren
            Result_Obj_r.ResetToDefaultValues();

            // DataAdapter
            Object_JobPacket_tbl_dbAdap = CreateDataAdapterNew();
            // Object_JobPacket_SQL_p runs as command text exactly as the caller passes it.
            Object_JobPacket_tbl_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, Object_JobPacket_SQL_p);
            DbCommandBuilder Object_JobPacket_tblCommandBuilder = DbProviderFactory_Obj.CreateCommandBuilder();

            // DataTable
            System.Data.DataTable Object_JobPacket_DataTable_Loc = new System.Data.DataTable(tableName_p);

            // The builder is attached so that the adapter kept in the field can generate write
            // commands for the last loaded select.
            Object_JobPacket_tblCommandBuilder.DataAdapter = Object_JobPacket_tbl_dbAdap;

            try
            {
                // On success the returned table holds the query's rows under the name tableName_p.
                dbAdapFillDataTable(ref Object_JobPacket_tbl_dbAdap, ref Object_JobPacket_DataTable_Loc);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // catch this error in Result_Obj
                Result_Obj_r.Ex = ex;
                Debug_NLog.Error("{0}", VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex, "Object_JobPacket_DataTable_load"));
                ProjectData.ClearProjectError();
            }

            return Object_JobPacket_DataTable_Loc;
        }

        #endregion Object_JobPacket_tbl
        #region JobControl_ObjectsProcess_tbl_JobPlaner_ObjectsProcessData

        public DataRow JobControl_ObjectsProcess_tbl_JobPlaner_ObjectsProcessData(string Object_tbl_ID)
        {
            var jobPlaner_ObjectsProcessData_ds = new DataSet();

            var adp_Loc = CreateDataAdapterNew();
            adp_Loc.SelectCommand = CreateCommandNew(CommandType.StoredProcedure, "JobControl_ObjectsProcess_tbl_JobPlaner_ObjectsProcessData");
            // The id is sent as an NVarChar parameter, whatever type the procedure declares for
            // it.
            adp_Loc.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Object_tbl_ID", SqlDbType.NVarChar));
            adp_Loc.SelectCommand.Parameters["@Object_tbl_ID"].Value = Object_tbl_ID;
            // Fill is not in a try block, so database errors reach the caller.
            adp_Loc.Fill(jobPlaner_ObjectsProcessData_ds, "JobPlaner_ObjectsProcessData");
            var data_Loc = jobPlaner_ObjectsProcessData_ds.Tables["JobPlaner_ObjectsProcessData"];
            DataRow result_Loc;
            // Only exactly one result row counts. With zero rows or with two or more rows the
            // method returns null.
            if (data_Loc.Rows.Count == 1)
            {
                result_Loc = data_Loc.Rows[0];
            }
            else
            {
                data_Loc = null;
                result_Loc = null;
            }

            return result_Loc;
        }

        #endregion JobControl_ObjectsProcess_tbl_JobPlaner_ObjectsProcessData
        #region dbAdapNew

        // ---------------------------------------------------------------------------------------------------------------------
        #region SysObject_list

        public DataTable ReportsList

        {
            get
            {
                // A new adapter is built on each read, and each read goes to the database again.
                System.Data.Common.DbDataAdapter dbAdap = CreateDataAdapterNew();
                // Lists stored procedures (type P) whose names start with "Report_". The [_]
                // matches a literal underscore, because a bare _ in LIKE matches any single
                // character.
                dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, "select Name from sysobjects where Name like 'Report[_]%' and type = N'P'");

                if (DataSet_Obj.Tables.Contains("sysobjects"))
                {
                    // On later reads the cached table is cleared before the refill, so the rows
                    // are not added twice.
                    SysObjects_DataTable.Clear();
                }
                else
                {
                    SysObjects_DataTable = DataSet_Obj.Tables.Add("sysobjects");
                }

                dbAdap.Fill(SysObjects_DataTable);
                // The sort and the caption are set on the shared cached table, so every caller
                // that binds to it sees them.
                SysObjects_DataTable.DefaultView.Sort = "Name ASC";
                SysObjects_DataTable.Columns["Name"].Caption = "Report Name";

                return SysObjects_DataTable;
            }
        }

        #endregion SysObject_list
        #region ReportParaDescription

        public DataTable ReportParameters(string ReportName)
        {
            DataTable dt_Loc = new DataTable();
            DbDataAdapter dbAdap = CreateDataAdapterNew();
            // Returns one row per parameter of the named procedure with its name, type name and
            // max_length. Types are joined on both system_type_id and user_type_id because several
            // type rows share one system_type_id, and the pair picks exactly one.
            dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, 
@"select Pr.[name] as ReportName, Pa.[name] as ParamName, Ty.[name] as Typ, Pa.max_length from sys.parameters as Pa
                                                                          inner join sys.procedures as Pr on Pa.object_id = Pr.object_id 
                                                                          inner join sys.types Ty on Pa.system_type_id = Ty.system_type_id AND Pa.user_type_id = Ty.user_type_id
                                                                          where Pr.name = @ReportName");
            DbParameter reportNamePara_Loc = dbAdap.SelectCommand.CreateParameter();
            reportNamePara_Loc.ParameterName = "@ReportName";
            // A null report name is sent as DBNull. The equality test then matches no row, and the
            // table comes back with no rows.
            reportNamePara_Loc.Value = (object)ReportName ?? DBNull.Value;
            dbAdap.SelectCommand.Parameters.Add(reportNamePara_Loc);

            if (DataSet_Obj.Tables.Contains("sys.parameters"))
            {
                dt_Loc.Clear();
            }
            else
            {
                // The first call adds the table to DataSet_Obj under "sys.parameters", and the
                // fill below then goes into that cached table.
                dt_Loc = DataSet_Obj.Tables.Add("sys.parameters");
            }

            dbAdap.Fill(dt_Loc);

            return dt_Loc;
        }

        #endregion ReportParaDescription
        #endregion

        #region IDisposable Support
        private bool disposedValue = false;
        #endregion
    }
}
