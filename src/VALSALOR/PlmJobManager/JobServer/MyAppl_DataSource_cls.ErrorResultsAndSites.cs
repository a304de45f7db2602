/*
 * Reads and writes job-control and site data through provider-neutral ADO.NET commands and
 * adapters, reporting outcomes in JF_Return_cls objects instead of throwing. One query copies the
 * latest process result for an object and state column into the caller's object and job data. A
 * second routine rebuilds an aggregate table of error results: it selects failing rows, collects
 * them in ProcessErrorsByResMsg_cls, truncates the target and inserts the entries in batches. A
 * third reads that table back with filters. The site table is loaded lazily into the shared
 * DataSet_Obj, indexed into Sites_Dict and captioned. Its handlers fill defaults into new rows,
 * and saves retry with a reload between attempts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data.SqlClient;
using VALSALOR.Tools;
using System.Runtime.CompilerServices;
using System.IO;
using NLog;
using System.Windows.Forms;
namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls : IDisposable
    {

		#region DataTable  Sites

        /// <summary>
        /// ProcessResultExtendedData aus ObjectsProcessData holen
        /// </summary>
	    public JF_Return_cls ObjectsProcessData_tbl_LastProcessResultAndPacketName_ForProcStateColGet(ref ObjectData_cls ObjectData_obj_p, ref JobData_cls JobData_obj_p, string procStateCol_p)
        {
            // Errors are not thrown to the caller: a failed fill sets ErrUp and an exception is
            // stored in Ex, so callers must check the returned object.
            JF_Return_cls returnValues = new JF_Return_cls();           
                DbCommand dbCommand = null;

			    try
				{					
							dbCommand = CreateCommandNew();
							dbCommand.CommandType = CommandType.Text;

                            System.Text.StringBuilder sqlSelectCmd = new System.Text.StringBuilder();                         
                            sqlSelectCmd.AppendLine("SELECT Top(1) objProcData.*");
                            sqlSelectCmd.AppendLine("FROM JobControl_ObjectsProcessData_tbl objProcData");
                            sqlSelectCmd.AppendLine("WHERE");
                            // Top(1) keeps a single row even when several rows for the object and
                            // state column are marked as the last result.
                            sqlSelectCmd.AppendLine("(objProcData.Row_isLastRes = 1 or objProcData.Row_isLastRes = NULL) and");
                            sqlSelectCmd.AppendLine(string.Format("objProcData.Objects_tbl_ID = '{0}'  and", ObjectData_obj_p.Objects_tbl_ID.ToString()));
                            sqlSelectCmd.AppendLine("objProcData.ProcessProcStateCol = @ProcStateCol");

                            // A null state column is bound as an empty string, so it matches only
                            // rows whose ProcessProcStateCol is empty.
                            DbParameter procStateColParam = dbCommand.CreateParameter();
                            procStateColParam.ParameterName = "@ProcStateCol";
                            procStateColParam.Value = procStateCol_p ?? "";
                            dbCommand.Parameters.Add(procStateColParam);

                            dbCommand.CommandText = sqlSelectCmd.ToString();
                            
                            DataTable returnDataTable = returnValues.ReturnDataTable;
                            // The fill helper takes the table by ref and may replace it, so the
                            // possibly new instance is stored back into returnValues.
                            bool fillOk = cmdFillDataTable(dbCommand, ref returnDataTable);
                            returnValues.ReturnDataTable = returnDataTable;
                            // ResultIsEverythingOk in the next check depends on this ErrUp value,
                            // so a failed fill leaves the caller's objects untouched.
                            returnValues.ErrUp = JF_Tools.BooleanTrueFalseToggle(fillOk);
                                 
                           
						dbCommand = null;

                        // With no matching row, ObjectData_obj_p and JobData_obj_p keep their
                        // previous values; the method still reports success.
                        if (returnValues.ResultIsEverythingOk && returnValues.ReturnDataTable != null && returnValues.ReturnDataTable.Rows.Count > 0)
                        {
                            string defaultString = "";
                            // Cells are read through ToString, so a DBNull cell arrives as an
                            // empty string. defaultString is passed by ref and is reset before
                            // each call, so every field starts from the same empty fallback.
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultLink = JF_Tools.CTypeTryDefault<string>(returnValues.ReturnDataTable.Rows[0]["ProcessResultLink"].ToString(), ref defaultString);
                            defaultString = "";
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = JF_Tools.CTypeTryDefault<string>(returnValues.ReturnDataTable.Rows[0]["ProcessResultCode"].ToString(), ref defaultString);
                            defaultString = "";
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = JF_Tools.CTypeTryDefault<string>(returnValues.ReturnDataTable.Rows[0]["ProcessResultMsg"].ToString(), ref defaultString);
                            defaultString = "";
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = JF_Tools.CTypeTryDefault<string>(returnValues.ReturnDataTable.Rows[0]["ProcessResultExtendedData"].ToString(), ref defaultString);
                            defaultString = "";
                            ObjectData_obj_p.ProcessData_Obj.ProcessOnComputer = JF_Tools.CTypeTryDefault<string>(returnValues.ReturnDataTable.Rows[0]["ProcessOnComputer"].ToString(), ref defaultString);
                            // JF_DateReset is the fallback handed to the DateTime conversion. It
                            // is read again before the end time because the variable is passed by
                            // ref.
                            DateTime minDate = VALSALOR.Tools.JF_ToolsFile.JF_DateReset; // min Date
                            ObjectData_obj_p.ProcessData_Obj.ProcessTimeStart = JF_Tools.CTypeTryDefault<DateTime>(returnValues.ReturnDataTable.Rows[0]["ProcessTimeStart"].ToString(), ref minDate);
                            minDate = VALSALOR.Tools.JF_ToolsFile.JF_DateReset; // min Date
                            ObjectData_obj_p.ProcessData_Obj.ProcessTimeEnd = JF_Tools.CTypeTryDefault<DateTime>(returnValues.ReturnDataTable.Rows[0]["ProcessTimeEnd"].ToString(), ref minDate);
                            defaultString = "";
                            // The packet name goes to the job data, not the object data, which is
                            // why both objects are taken by ref.
                            JobData_obj_p.ProcessPacketName = JF_Tools.CTypeTryDefault<string>(returnValues.ReturnDataTable.Rows[0]["ProcessPacketName"].ToString(), ref defaultString);
                        }
                }
				catch (Exception ex)
				{
				    // The exception is kept in Ex and the partly filled result is still returned.
				    returnValues.Ex = ex;
					
				}
			    finally
				{
					dbCommand = null;
				}

			    return returnValues;
        } //ObjectsProcessData_tbl_LastProcessResultAndPacketName_ForProcStateColGet




        /// <summary>
        /// Liefert die Fehlermeldungen in ObjectsProcessData gruppiert nach der ResultMsg zurück und speichert diese in ObjectsProcessDataErrorsGroupedByResMsg_tbl
        /// </summary>
        public JF_Return_cls ComputeErrResultsGroupedByResultMessage()
        {
            //Abfrage von ObjectsProcessData die Fehlermeldungen zurück geben und nach ObjectFromSiteID und ResultMsg gruppieren.
            //Alle alten Datensetze aus ObjectsProcessDataErrorsGroupedByResMsg_tbl löschen
            //Abfrage speichert dann die gruppierten einträge in ObjectsProcessDataErrorsGroupedByResMsg_tbl
            

            JF_Return_cls returnValues = new JF_Return_cls();            
            // Each failing row is handed to AddEntry. Later, the values of its entires dictionary,
            // each carrying a ResultKey and a Count, become the rows written to the aggregate
            // table.
            ProcessErrorsByResMsg_cls ProcessErrorsByResMsg = new ProcessErrorsByResMsg_cls();
              //Abfrage von ObjectsProcessData die Fehlermeldungen zurück geben und nach ObjectFromSiteID und ResultMsg gruppieren.

            try
                {
                    StringBuilder sqlSelectCmd = new StringBuilder();
                    sqlSelectCmd.AppendLine("SELECT ");
                    sqlSelectCmd.AppendLine(" Objects_tbl.ObjectFromSiteID as SiteID,");
                    sqlSelectCmd.AppendLine(" Objects_tbl.ObjectClass as ObjectClass,");
                    sqlSelectCmd.AppendLine(" PD_tbl.ProcessProcStateCol as ProcStateCol,");
                    sqlSelectCmd.AppendLine(" PD_tbl.ProcessResultMsg as ProcessResultMsg");
                    sqlSelectCmd.AppendLine(" FROM ");
                    // The aggregation reads with nolock hints on both tables, so it does not wait
                    // on locks held by running jobs.
                    sqlSelectCmd.AppendLine("Objects_tbl With (nolock) ");
                    sqlSelectCmd.AppendLine("Left JOIN ");
                    sqlSelectCmd.AppendLine("(SELECT * FROM JobControl_ObjectsProcessData_tbl WITH (nolock) ");                    
                    sqlSelectCmd.AppendLine(") As PD_tbl ");
                    sqlSelectCmd.AppendLine("ON (Objects_tbl.Id = PD_tbl.Objects_tbl_Id)");
                    // Because these conditions test PD_tbl columns, objects without process data
                    // drop out despite the left join. Only last-result rows whose
                    // ProcessResultCode is set and not '0' remain.
                    sqlSelectCmd.AppendLine(" WHERE  ([Row_isLastRes]=1)" );
                    sqlSelectCmd.AppendLine("        and (ProcessResultCode <> '0') and (ProcessResultCode is not Null) and (ProcessResultCode <> '')");
                
                    // dbAdap is a class field rather than a local, so it is shared with other
                    // methods of this class that assign it.
                    dbAdap = CreateDataAdapterNew();
                    dbAdap.SelectCommand = CreateCommandNew(System.Data.CommandType.Text, sqlSelectCmd.ToString());
                    returnValues.ReturnDataTable = new DataTable();
               
                    DataTable resultTable = returnValues.ReturnDataTable;
                    bool fillOk = dbAdapFillDataTable(ref dbAdap, ref resultTable);
                    returnValues.ReturnDataTable = resultTable;

                    if (fillOk)
                    {
                            foreach (DataRow row in returnValues.ReturnDataTable.AsEnumerable())
                    {
                        string defaultValue = "";
                        // ObjectClass and SiteID are passed as raw cell objects, while the other
                        // two columns are converted with ToString first.
                        string ObjectType = JF_Tools.CTypeTryDefault(row["ObjectClass"], ref defaultValue);
                        defaultValue = "";
                        string siteID = JF_Tools.CTypeTryDefault(row["SiteID"], ref defaultValue);
                        defaultValue = "";
                        string procStateCol = JF_Tools.CTypeTryDefault(row["ProcStateCol"].ToString(), ref defaultValue);
                        defaultValue = "";
                        string errorMessage = JF_Tools.CTypeTryDefault(row["ProcessResultMsg"].ToString(), ref defaultValue);

                        ProcessErrorsByResMsg.AddEntry(
                            ObjectClass_p: ObjectType,
                            FromSiteID_p: siteID,
                            ProcStateCol_p: procStateCol,
                            ResultMsg_p: errorMessage);

                    }
                    }
                    else
                    {
                            // When the fill fails, the command text is kept in ExitMsg and
                            // the method returns before the truncate step.
                            returnValues.ResultCodeAsString = "ERR-101";
                            returnValues.ExitMsg = dbAdap.SelectCommand.CommandText;
                            return returnValues;
                        
                    }
               
                    }
                    catch (Exception Ex)
                    {
                        returnValues.Ex = Ex;
                        // Any failure in the select or the grouping returns here, before the
                        // truncate, so the existing aggregate table is left as it was.
                        returnValues.ResultCodeAsString = "ERR-102";
                        return returnValues;
                    }


                // SQLStr lives outside the try so that the catch can report the statement that
                // failed.
                string SQLStr = "";
                try
                {
                        DbCommand DbCommand = null;
                        DbCommand = CreateCommandNew();
                    DbCommand.CommandType = System.Data.CommandType.Text;
                    // From this point the old aggregate rows are gone. A later failure leaves the
                    // table empty or only partly filled.
                    DbCommand.CommandText = "TRUNCATE TABLE ObjectsProcessDataErrorsGroupedByResMsg_tbl";
                    SQLStr = DbCommand.CommandText;
                    // returnValues is replaced by the object from cmdExecuteScalar, so the
                    // selected DataTable is no longer part of what the method returns.
                    returnValues = cmdExecuteScalar(DbCommand);
                    DbCommand = null;                        
                }
                catch (Exception Ex)
                {
                        returnValues.ExitMsg = SQLStr;
                        returnValues.Ex = Ex;
                        returnValues.ResultCodeAsString = "ERR-103";
                        return returnValues;
                }


               
                try
                {
                    // Entries are written in batches of 99 rows per statement. For example, 250
                    // entries become batches of 99, 99 and 52, giving three INSERT statements.
                    foreach (List<ProcessErrorByResMsgEntry_cls> subList in SplitListIntoMultipleLists(ProcessErrorsByResMsg.entires.Values.ToList(), 99))
                    {
                        DbCommand DbCommand = null;
                        DbCommand = CreateCommandNew();
                        DbCommand.CommandType = System.Data.CommandType.Text;
                        StringBuilder SqlInsertConrCmd = new StringBuilder();

                        // One multi-row INSERT is built per batch, with one VALUES tuple appended
                        // per entry.
                        SqlInsertConrCmd.AppendLine("INSERT INTO ObjectsProcessDataErrorsGroupedByResMsg_tbl (ObjectClass, ObjectFromSiteID, ProcessProcStateCol, ProcessResultKey, ProcessResultMsg, ProcessCount) VALUES ");

                        foreach (ProcessErrorByResMsgEntry_cls entry in subList)
                        {

                         try
                            {
                                // Values are inlined as quoted literals, so each single quote is
                                // doubled. For example, can't becomes 'can''t' inside the
                                // statement.
                                string prepObjectClass = entry.ObjectClass.Replace("'", "''");
                                string prepFromSiteID = entry.FromSiteID.Replace("'", "''");
                                string prepProcStateCol = entry.ProcStateCol.Replace("'", "''");
                                string prepResultKey = entry.ResultKey.Replace("'", "''");
                                string prepErrMessaga = entry.ErrMessage.Replace("'", "''");

                                // Count is written without quotes, so it goes in as a number,
                                // while the five text columns are quoted.
                                SqlInsertConrCmd.AppendLine(string.Format(
                                "('{0}','{1}','{2}','{3}','{4}',{5})", 
                                prepObjectClass,
                                prepFromSiteID,
                                prepProcStateCol,
                                prepResultKey,
                                prepErrMessaga,
                                entry.Count
                                ));


                                // The tuple for the batch's final element ends with a semicolon
                                // and every earlier tuple ends with a comma, which keeps the
                                // VALUES list well formed.
                                if (entry == subList.Last())
                                {
                                    SqlInsertConrCmd.Append(";");
                                }
                                else
                                {
                                    SqlInsertConrCmd.Append(",");
                                }
                            }
                         catch (Exception Ex)
                            {
                                returnValues.Ex = Ex;
                                // A failure while formatting an entry abandons the whole rebuild.
                                // Batches already inserted stay in the table.
                                returnValues.ResultCodeAsString = "ERR-105";
                                return returnValues;
                            }
                        }

                        // The splitter returns one empty list when there are no entries, and this
                        // guard keeps a VALUES clause with no tuples from being executed.
                        if (subList.Count > 0)
                        {
                            DbCommand.CommandText = SqlInsertConrCmd.ToString();
                            returnValues = cmdExecuteScalar(DbCommand);

                            // The first failing batch stops the loop. The statement text is
                            // returned in ExitMsg, and rows from earlier batches remain.
                            if (!returnValues.ResultIsEverythingOk)
                            {
                                returnValues.ResultCodeAsString = "ERR-107";
                                returnValues.ExitMsg = DbCommand.CommandText;
                                DbCommand = null;
                                return returnValues;
                            }
                        }
                        DbCommand = null;
                    }                            
                }
                catch (Exception Ex)
                {
                    // Exceptions reaching this catch are stored without a result code, unlike the
                    // ERR-10x paths above.
                    returnValues.Ex = Ex;

                }

            return returnValues;

        }

        /// <summary>
        /// Returns rows of the aggregate table for one object class and state column. A
        /// FromSiteID_p of "*" means all sites, and SelectErrorsOnly keeps only messages containing
        /// ERR. ErrUp reflects whether the fill succeeded.
        /// </summary>
        public JF_Return_cls ErrResultsGroupedByResultMessageGet(string FromSiteID_p, string ProcStateCol_p, string ObjectClass_p, bool SelectErrorsOnly)
        {
            JF_Return_cls returnValues = new JF_Return_cls();

            try
            {
                StringBuilder sqlSelectCmd = new StringBuilder();
                sqlSelectCmd.AppendLine("SELECT ");
                sqlSelectCmd.AppendLine(" * ");
                sqlSelectCmd.AppendLine(" FROM ");
                sqlSelectCmd.AppendLine("ObjectsProcessDataErrorsGroupedByResMsg_tbl With (nolock) ");
                sqlSelectCmd.AppendLine(" WHERE  ObjectClass = @ObjectClass and");
                sqlSelectCmd.AppendLine("        ProcessProcStateCol = @ProcStateCol ");

                // This clause and the @FromSiteID parameter below depend on the same "*" test.
                // Both must change together, or the command has a placeholder without a value or a
                // value without a placeholder.
                if (!FromSiteID_p.Equals("*"))
                { 
                    sqlSelectCmd.AppendLine(" and ObjectFromSiteID = @FromSiteID ");
                }
                if(SelectErrorsOnly)
                {
                    sqlSelectCmd.AppendLine(" and ProcessResultMsg like '%ERR%' ");
                }
                 
                dbAdap = CreateDataAdapterNew();
                dbAdap.SelectCommand = CreateCommandNew(System.Data.CommandType.Text, sqlSelectCmd.ToString());

                DbParameter objectClassParam = dbAdap.SelectCommand.CreateParameter();
                objectClassParam.ParameterName = "@ObjectClass";
                // Null class or state-column arguments are bound as empty strings, so they match
                // only rows with empty values.
                objectClassParam.Value = ObjectClass_p ?? "";
                dbAdap.SelectCommand.Parameters.Add(objectClassParam);

                DbParameter procStateColParam = dbAdap.SelectCommand.CreateParameter();
                procStateColParam.ParameterName = "@ProcStateCol";
                procStateColParam.Value = ProcStateCol_p ?? "";
                dbAdap.SelectCommand.Parameters.Add(procStateColParam);

                if (!FromSiteID_p.Equals("*"))
                {
                    DbParameter fromSiteIDParam = dbAdap.SelectCommand.CreateParameter();
                    fromSiteIDParam.ParameterName = "@FromSiteID";
                    fromSiteIDParam.Value = FromSiteID_p;
                    dbAdap.SelectCommand.Parameters.Add(fromSiteIDParam);
                }

                returnValues.ReturnDataTable = new DataTable();

                DataTable resultTable = returnValues.ReturnDataTable;
                bool fillOk = dbAdapFillDataTable(ref dbAdap, ref resultTable);
                returnValues.ReturnDataTable = resultTable;

                if (fillOk)
                {
                    returnValues.ErrUp = false;

                }
                else
                {
                    returnValues.ErrUp = true;
                }
            }
            catch (Exception Ex)
            {
                returnValues.Ex = Ex;
                // On an exception, the command text of the shared adapter is kept for diagnosis.
                returnValues.ExitMsg = dbAdap.SelectCommand.CommandText;
            }
            return returnValues;
         }

        /// <summary>
        /// Cuts the input into consecutive chunks of at most listSize_p items, keeping their order.
        /// The result always holds at least one list: empty input gives one empty list.
        /// </summary>
        private List<List<ProcessErrorByResMsgEntry_cls>> SplitListIntoMultipleLists(List<ProcessErrorByResMsgEntry_cls> input_p, int listSize_p = 100)
        {
            List<List<ProcessErrorByResMsgEntry_cls>> subListsFinal_list = new List<List<ProcessErrorByResMsgEntry_cls>>();
            List<ProcessErrorByResMsgEntry_cls> subList = new List<ProcessErrorByResMsgEntry_cls>();
            subListsFinal_list.Add(subList);
            foreach (var item in input_p)
            {
                // A new chunk is started only when an item arrives for a full chunk. For example,
                // 198 items with size 99 give exactly two full chunks and no trailing empty one.
                if (subList.Count >= listSize_p)
                {
                    subList = new List<ProcessErrorByResMsgEntry_cls>();
                    subListsFinal_list.Add(subList);
                }

                subList.Add(item);
            }

            return subListsFinal_list;



        } 


        #region DataTable  Sites



        /// <summary>
        /// On first access, builds the adapter and fills sites_tbl into DataSet_Obj. It then
        /// rebuilds Sites_Dict and sets column captions. Later accesses return the cached table
        /// until it is removed from the DataSet.
        /// </summary>
        public DataTable Sites_tbl
        {
            get
            {
                if (!(DataSet_Obj.Tables.Contains("sites_tbl")))
                {
                    Sites_tbl_dbAdap = CreateDataAdapterNew();
                    Sites_tbl_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, @"Select * from Sites_tbl order by SiteID");

                    // The command builder attached to the adapter generates the insert, update and
                    // delete commands that Sites_tbl_update relies on.
                    System.Data.Common.DbCommandBuilder DbCommandBuilder = DbProviderFactory_Obj.CreateCommandBuilder();
                    DbCommandBuilder.DataAdapter = Sites_tbl_dbAdap;

                    // The table is assigned through the Sites_tbl_lp property so its setter
                    // attaches the new-row and column-changing handlers.
                    Sites_tbl_lp = DataSet_Obj.Tables.Add("sites_tbl");
                    Debug_NLog.Debug("Sites_tbl.MyAppl_DataSource_cls.InstanceName:{0}", InstanceName);

                    DataTable sitesTable = Sites_tbl_lp;
                    dbAdapFillDataTable(ref Sites_tbl_dbAdap, ref sitesTable);
                    Sites_tbl_lp = sitesTable;
                    // Index aktualisieren
                    this.Sites_Dict.Clear();
                    // Each site adds three keys mapping to its SiteID: pSite_ID, Id and the
                    // upper-cased SiteID. For example, pSite_ID 123 and SiteID Plant1 give keys
                    // "123", the Id text and "PLANT1", all mapping to "Plant1". Only the pSite_ID
                    // key is checked before adding.
                    foreach (DataRow r in Sites_tbl_lp.Rows)
                    {
                        if (!Sites_Dict.ContainsKey(r["pSite_ID"].ToString()))
                        {
                            Sites_Dict.Add(r["pSite_ID"].ToString(), r["SiteID"].ToString());
                            Sites_Dict.Add(r["Id"].ToString(), r["SiteID"].ToString());
                            Sites_Dict.Add(r["SiteID"].ToString().ToUpper(), r["SiteID"].ToString());
                        }
                    }

                    // Captions are grouped by prefix (Site, IContr, Setup-DB, Setup-Imp,
                    // Setup-Native, zz). Each indexer throws if the column is absent, so the table
                    // must contain every listed column.
                    DataColumnCollection c = Sites_tbl_lp.Columns;
                    c["SiteID"].Caption = "Site:ID";
                    c["SiteAktive"].Caption = "Site:Active";
                    c["pName"].Caption = "Site:Name/Desc.";
                    c["pSite_ID"].Caption = "Site:TC pSite_ID";
                    c["ImportIrLastModDateBegin"].Caption = "IContr:Ir ModDate begin";
                    c["ImportIrLastModDateEnd"].Caption = "IContr:Ir ModDate end";
                    c["ImportDsLastModDateBegin"].Caption = "IContr:Ds ModDate begin";
                    c["ImportIrLastReleaseDateBegin"].Caption = "IContr:Ir ReleaseDate begin";
                    c["ImportReadNew"].Caption = "IContr:Update force";
                    c["ImportDataCleanup"].Caption = "IContr:Use Cleanup";
                    c["ImportLevelType"].Caption = "IContr:Level Type";
                    c["DataSyncStartDateTime"].Caption = "IContr:Sync DateBegin";
                    c["ImportMsgAfterNImports"].Caption = "IContr:Msg.After.N.Imports";

                    c["Note"].Caption = "Org-Info:Note";
                    c["Group"].Caption = "Org-Info:Group";
                    c["DBNetworkAlias"].Caption = "Setup-DB:Ora NetworkAlias";
                    c["OracleHome"].Caption = "Setup-DB:Ora Home";
                    c["OracleBin"].Caption = "Setup-DB:Ora Bin.Dir/AUTO";
                    c["OracleTblNameInfodbaReplace"].Caption = "Setup-DB:Ora TblNam (Infodba.Replace)";
                    c["Tns_Admin"].Caption = "Setup-DB:Ora TNS.Adm.(TC.Data)";
                    c["UserName"].Caption = "Setup-DB:User";
                    c["Password"].Caption = "Setup-DB:UserPw";

                    c["DBProvider"].Caption = "Setup-DB:Provider (Ora/Mssql)";
                    c["DBConnectionString"].Caption = "Setup-DB:ConString";
                    c["DbCommandTimeout"].Caption = "Setup-DB:Command Time Out[sec]";
                    c["DbConnectionTimeout"].Caption = "Setup-DB:Connection Time Out[sec]";
                    c["ImportDBReconnetWaitTime_mSec"].Caption = "Setup-DB:Recon Wait[msec]";
                    c["ImportDBReconnetRetrysMax"].Caption = "Setup-DB:Recon N.Trys";

                    c["ImportAssembMaxComp"].Caption = "Setup-Imp:AP CompMax";
                    c["ImportAssembMaxLev"].Caption = "Setup-Imp:AP CompLevMax";
                    c["ImportAssembMaxTimeSec"].Caption = "Setup-Imp:AP analyse Max Time (sec)";
                    c["ImportTcIrSearchMethode"].Caption = "Setup-Imp:Ir.Search Methode";
                    c["ImportTcObjectFs_DPNE"].Caption = "Setup-Imp:TC Fs DPNE";
                    c["ImportTcObjectFs_NE"].Caption = "Setup-Imp:TC.Fs NE";
                    c["ImportItemSearchNames"].Caption = "Setup-Imp:filter by ItemName";
                    c["ImportGroupSearchNames"].Caption = "Setup-Imp:filter by Group";
                    c["TCArchitecture"].Caption = "Setup-Imp:TC Architecture";
                    c["ImportPrjData"].Caption = "Setup-Imp:TC-Prj Data";
                    c["ImportItemDataAll"].Caption = "Setup-Imp:TC-Item Data";
                    c["ImportApWithCompCound0AsSp"].Caption = "Setup-Imp:AP (CompN=0 as SP)";

                    c["NativeRoot_DP"].Caption = "Setup-Native:File Root Dir";
                    c["NativeFileMaskInclude"].Caption = "Setup-Native:File incl.Mask";
                    c["NativeFileMaskExclude"].Caption = "Setup-Native:File excl.Mask";
                    c["NativeMaskAp"].Caption = "Setup-Native:File Mask import as AP";
                    c["NativeWriteNxBomFile"].Caption = "Setup-Native:Write NxBOM File";
                    c["NativeNxBomRootDir"].Caption = "Setup-Native:Alternative RootDir NxBOM Files";
                    c["NativeBomReadFromCache"].Caption = "Setup-Native:Read BOM-Data from cache";

                    c["JobControlActivInfo"].Caption = "J.Ctrl.Activ Info";
                    c["ObjectAttrDefs"].Caption = "zz.Setup-Imp:Object Attr. Definitions";
                    c["Import_Settings3_xml"].Caption = "zz.Import_Settings3_xml";
                    c["ID"].Caption = "zz.tbl.ID";
                }
                return DataSet_Obj.Tables["sites_tbl"];
            }
        }

        private DataView Sites_tbl_View
        {
            get
            {
                // This is the table's DefaultView, so the Sort set by
                // Sites_tbl_SiteDef_InsertOrUpdate_by_pSite_id also changes the order seen through
                // this view.
                return Sites_tbl.DefaultView;
            }
        }

        private DataTable Sites_tbl_lp
        {
            get
            {
                return _Sites_tbl_lp;
            }
            // The setter is synchronized on this instance. Handlers are detached from the previous
            // table before they are attached to the new one, so a table never gets them twice.
            // Removal works with new delegate instances because delegates compare by target and
            // method.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Data.DataTableNewRowEventHandler  handler1 = new System.Data.DataTableNewRowEventHandler(Sites_tbl_Obj_TableNewRow);
                System.Data.DataColumnChangeEventHandler handler2 = new System.Data.DataColumnChangeEventHandler(Sites_tbl_ColumnChanging);
				DataTable tmp;
				tmp = _Sites_tbl_lp;
				if (tmp != null)
				{
					tmp.TableNewRow -= handler1;
					tmp.ColumnChanging -= handler2;
				}
				_Sites_tbl_lp = value;
				tmp = _Sites_tbl_lp;
				if (tmp != null)
				{
					tmp.TableNewRow += handler1;
					tmp.ColumnChanging += handler2;
				}
			}
        }

        /// <summary>
        /// Fills defaults into each row created with NewRow, including the one in
        /// Sites_tbl_SiteDef_InsertOrUpdate_by_pSite_id, which then overwrites Id and pSite_ID with
        /// its own values.
        /// </summary>
        private void Sites_tbl_Obj_TableNewRow(System.Object sender, System.Data.DataTableNewRowEventArgs e)
        {
            DataRow row;
            row = e.Row;

            // Defaultwerte im Eingabeformular anzeigen
            row["id"] = Guid.NewGuid();
            row["ImportItemSearchNames"] = "";
            row["ImportGroupSearchNames"] = "";
            row["ImportAssembMaxComp"] = "250000";
            row["ImportAssembMaxLev"] = "30";
            row["ImportAssembMaxTimeSec"] = "300";

            row["ImportMsgAfterNImports"] = "10";
            row["DbConnectionTimeout"] = "60";
            row["DbCommandTimeout"] = "120";
            row["ImportLevelType"] = 10.ToString();
            row["ImportReadNew"] = false;
            row["ImportPrjData"] = false;
            row["ImportDataCleanup"] = false;
            row["ImportTcIrSearchMethode"] = 1.ToString();


            row["ImportTcObjectFs_DPNE"] = false;
            row["ImportTcObjectFs_NE"] = true;
            row["ImportFs_Properties"] = false;
            row["ImportItemDataAll"] = false;
            row["ImportMultiSiteData"] = true;
            row["Config_IrRevLatestRule"] = IrRevLatestRules_enum.Rul1_LatestByCreationDate;
            row["Config_BOMPreciseRule"] = BOMPreciseRule_enum.Rul1_UsePreciseYes;
            VBMath.Randomize();
            // VBMath.Rnd yields a value in [0,1), so the product is rounded into 0 to 1000000. For
            // example, 0.4567891 gives 456789.1 and then "456789".
            row["pSite_ID"] = checked((int)Math.Round(VBMath.Rnd() * 1000000f)).ToString();
            row["SiteAktive"] = false;
            row["ImportApWithCompCound0AsSp"] = false;
            row["OracleBin"] = "AUTO";
            row["OracleTblNameInfodbaReplace"] = "";
            // New rows start with a creation stamp and an empty change-info block in Note.
            row["Note"] = NoteDefaultNewValueIncChangeInfo();
            row["JobControlActivInfo"] = "";

            row["DataSourceType"] = SiteDef_cls.DataSourceType_Enum.TC.ToString();
        }

        /// <summary>
        /// Builds "#New:[date time]/by:[user]" from the local time in dd_MM_yy_hh_mm format and the
        /// current OS user name.
        /// </summary>
        public string NoteDefaultNewValue()
        {
            return string.Format("#New:[{0}]/by:[{1}]",
              JF_Time_cls.DateTimeF(DateAndTime.Now.ToLocalTime(), JF_Time_cls.DateTimeF_enum.dd_MM_yy_hh_mm, false),
              JF_Tools_OS.UserNameGet());
        }

        /// <summary>
        /// Appends change-info lines to the creation stamp, giving the stamp, CRLF, "Change Info:",
        /// CRLF, "- ", CRLF, "- ".
        /// </summary>
        public string NoteDefaultNewValueIncChangeInfo()
        {
            return string.Format("{0}{1}Change Info:{2}- {3}- ",
               NoteDefaultNewValue(),
               "\r\n",
                "\r\n",
               "\r\n");
        }

        /// <summary>
        /// Tries to write the site table's changes up to three times. Each failure triggers a
        /// reload before the next attempt. After three failures the method returns without
        /// signalling an error.
        /// </summary>
        public void Sites_tbl_update()
        {

            int i = 0;
            while (i < 3)
            {
                try
                {
                    Sites_tbl_dbAdap.Update(this.Sites_tbl);
                    break;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Reload errors are swallowed so that the loop can still make its
                        // remaining attempts.
                        this.Sites_tbl_reload();
                    }
                    catch (Exception ex1)
                    {
                    }
                }
                i = i + 1;
            }



        }

        /// <summary>
        /// With an adapter present, the already loaded table is filled again from the database.
        /// Without one, reading Sites_tbl runs the lazy load if the table is not yet in the
        /// DataSet.
        /// </summary>
        public void Sites_tbl_reload()
        {
            if (!(Sites_tbl_dbAdap == null))
            {
                DataTable sitesTable = Sites_tbl;
                dbAdapFillDataTable(ref Sites_tbl_dbAdap, ref sitesTable);

            }
            else
            {
                DataTable dt1 = Sites_tbl; // dt holen lädt wenigstens die Grundeinstellungen die sonst verloren gehen;
            }

        }

        public JF_Return_cls Sites_tbl_SiteDef_InsertOrUpdate_by_pSite_id(ref SiteDef_cls SiteDef_p, ref SiteDef_cls SiteDef_ImportFrom_p, string pSite_ID_ImportForm_p)
        {
            // ReturnString becomes "NEW" when a row is created and otherwise stays "Update".
            JF_Return_cls ReturnValues = new JF_Return_cls();
            ReturnValues.ReturnString = "Update";
            DataTable DataTableLok = Sites_tbl;
            // The view is sorted by pSite_id so that Find can look up the site by that value. Find
            // returns -1 when no row matches.
            DataTableLok.DefaultView.Sort = "pSite_id";
            int FindIndex = DataTableLok.DefaultView.Find(SiteDef_p.pSite_ID);


            // The fallback search by the import source's Id runs only when the pSite_ID values
            // match; CompareString with true compares them ignoring case.
            if ((FindIndex < 0) && ((Operators.CompareString(SiteDef_p.pSite_ID, pSite_ID_ImportForm_p, true) == 0)))
            // Hier zur weiteren Kompatiblität mit älteren Versionen(< 1.3.4) prüfen ob ein Satz mit der ID gefunden wird
            {
                DataTableLok.DefaultView.Sort = "Id";
                FindIndex = DataTableLok.DefaultView.Find(SiteDef_ImportFrom_p.Id);
            }

            DataRow SiteDefRow;
            if (FindIndex < 0)
            {
                SiteDefRow = DataTableLok.NewRow();
                ReturnValues.ReturnString = "NEW";
                SiteDefRow["Id"] = Guid.NewGuid();
                // A new row gets a placeholder SiteId, which is "!Edit SiteId:" plus the name cut
                // to 50 characters.
                SiteDefRow["SiteId"] = Strings.Left("!Edit SiteId:" + SiteDef_p.pName, 50);
                SiteDefRow["pSite_ID"] = SiteDef_p.pSite_ID;
                DataTableLok.Rows.Add(SiteDefRow);
            }
            else
            {
                // The view index is turned back into the table row through Rows.Find on the id
                // value, which requires a primary key on the table.
                SiteDefRow = DataTableLok.Rows.Find(DataTableLok.DefaultView[FindIndex]["id"]);

            }
            DataTableLok = null;



            ReturnValues.ReturnDataRow = SiteDefRow;
         
            SiteDef_cls SiteDef = SiteDef_p;
            // Only pSite_id and pName are copied from SiteDef_p. Other columns keep their stored
            // values or the new-row defaults.
            SiteDefRow["pSite_id"] = SiteDef.pSite_ID;
            SiteDefRow["pName"] = SiteDef.pName;


            // After saving, SiteDef_p is reloaded by SiteID, so the caller sees the stored row,
            // including a placeholder SiteId for a new site.
            Sites_tbl_update();
            SiteDef_p = Sites_tbl_SiteDefGet_by_SiteId(SiteDefRow["SiteID"].ToString());
            SiteDef = null;

            return ReturnValues;

        }


     
        #endregion
        #endregion
    }
}
