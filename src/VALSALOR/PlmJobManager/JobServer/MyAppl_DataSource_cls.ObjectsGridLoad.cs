/*
 * Runs the "ObjectsAndProcessData" stored procedure for two views and the "Objects_tbl_DeleteData"
 * procedure for deletions, and reports the outcome through JF_Return_cls objects instead of
 * letting exceptions escape. The grid loader fills a reusable DataSet. It names the first two
 * result tables, shortens the object table's column captions through
 * Objects_DataTable_ColumnCaptionsSet, and links the second table to the first by a nested
 * relation. The pivot loader fills only a caller-supplied DataTable from the same procedure, with
 * fewer parameters. The delete overloads that take a Datasets_and_Irs_cls or a DataRow funnel into
 * the string-based overload, which writes its result into the shared Result_Obj_r field.
 */
using System;
#region 'USINGs
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using NLog;
#endregion

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls : IDisposable
    {
        /// <summary>
        /// Loads objects and process data for the data grid into a DataSet.
        /// The DIS rows (second result table) are linked to their objects by a nested relation.
        /// </summary>
        /// <param name="ObjectsFilter_Obj_p"></param>
        /// <param name="Objects_tbl_Dataset_pr"></param>
        /// <param name="cancellationToken"> cancel SQL Load if changes are required </param>
        /// <returns></returns>
        public JF_Return_cls ObjectsForDataGrid_tbl_load(
            ObjectsFilter_cls ObjectsFilter_Obj_p,
            ref DataSet Objects_tbl_Dataset_pr,
            DatabaseQueryCancellationToken cancellationToken = null)
        {
            // This object is returned in every case. Its Ex is set only when the try block below
            // throws, and its ReturnString is always filled with the filter values after the try
            // block.
            JF_Return_cls Return_JF_Return = new JF_Return_cls();
            // Starts as an empty table so that the catch block can log a table name and columns
            // even when the fill fails before the loaded table is assigned below.
            var Objects_tbl_DataTable = new DataTable();
            //... long runnning task for DGVielw and Chart
            DbDataAdapter dataAdapter = CreateDataAdapterNew();

            // Logs the filter values before the command is built. The group entry logs
            // ObjectGroupsSelected_KeyList, while the procedure later receives
            // ObjectGroupsSelected_SqlGuidList.
            Debug_NLog.Debug(
                "WhereObjectClassSQL..: {0}",
                ObjectsFilter_Obj_p.WhereObjectClassSQL);
            Debug_NLog.Debug(
                "whereIrObjectNameList: {0}",
                ObjectsFilter_Obj_p.WhereIrObjectNameList);
            Debug_NLog.Debug(
                "WhereObjectDataSQL...: {0}",
                ObjectsFilter_Obj_p.WhereObjectDataSQL);
            Debug_NLog.Debug(
                "WhereProcessDataSQL..: {0}",
                ObjectsFilter_Obj_p.WhereProcessDataSQL);
            Debug_NLog.Debug(
                "SelectTop............: {0}",
                ObjectsFilter_Obj_p.SelectTop);
            Debug_NLog.Debug(
                "ProcessProcStateCol..: {0}",
                ObjectsFilter_Obj_p.ProcessProcStateCol);
            Debug_NLog.Debug(
                "ObjectGroupsSelected.: {0}",
                ObjectsFilter_Obj_p.ObjectGroupsSelected_KeyList);
            Debug_NLog.Debug(
                "ObjInVisibleColList..: {0}",
                ObjectsFilter_Obj_p.ObjInVisibleColList);
            Debug_NLog.Debug(
                "DISIncludeFulltext...: {0}",
                ObjectsFilter_Obj_p.disIncludeFulltext);
            Debug_NLog.Debug(
                "DISExcludeFullText...: {0}",
                ObjectsFilter_Obj_p.disExcludeFulltext);
            Debug_NLog.Debug(
                "DISIncludeLike.......: {0}",
                ObjectsFilter_Obj_p.disIncludeLike);
            Debug_NLog.Debug(
                "DISType..............: {0}",
                ObjectsFilter_Obj_p.disType);

            // Both loaders call this same stored procedure. This one also passes the four dis*
            // filter parameters, which the pivot loader leaves out.
            DbCommand dataAdapter_Objects_Command =
                CreateCommandNew(
                    CommandType.StoredProcedure,
                    "ObjectsAndProcessData");

            // The value 0 given here is overwritten by the filter's SelectTop inside the try block
            // before the fill runs.
            var SelectTop_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@SelectTop", 0, DbType.Int32);
            var WhereObjectClassSQL_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@WhereObjectClassSQL", null, DbType.String, null, ParameterDirection.Input, true);

            var WhereIrObjectNameList_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@WhereIrObjectNameList", null, DbType.String, null, ParameterDirection.Input, true);

            var WhereObjectDataSQL_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@WhereObjectDataSQL", null, DbType.String, null, ParameterDirection.Input, true);

            var WhereProcessDataSQL_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@WhereProcessDataSQL", null, DbType.String, null, ParameterDirection.Input, true);

            var ProcessProcStateCol_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@ProcessProcStateCol", null, DbType.String);

            var ObjectGroupsSelectedIdList_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@ObjectGroupsSelectedIdList", null, DbType.String);

            var disIncludeFulltext_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@disIncludeFulltext", null, DbType.String);

            var disExcludeFulltext_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@disExcludeFulltext", null, DbType.String);

            var disIncludeLike_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@disIncludeLike", null, DbType.String);

            var disType_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@disType", null, DbType.String);

            var ObjInVisibleColList_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@ObjInVisibleColList", null, DbType.String, null, ParameterDirection.Input, true);

            // A new DataSet is built when the filter reports a schema change or the caller passed
            // null. Otherwise Clear removes all rows but keeps the tables, columns and the
            // DISRelation from an earlier load. That is why the relation's existence is checked
            // before it is added below.
            if (ObjectsFilter_Obj_p.DataSchemeChanged | Objects_tbl_Dataset_pr == null)
            {
                Objects_tbl_Dataset_pr = new DataSet("ObjectsForDataGrid");
            }
            else
            {
                Objects_tbl_Dataset_pr.Clear();
            }

            

            try
            {
                // Unlike the pivot loader, this method does not turn null values into DBNull.Value
                // before the fill, so each filter property is handed to its parameter as it is.
                WhereObjectClassSQL_Parameter.Value =
                    ObjectsFilter_Obj_p.WhereObjectClassSQL;
                WhereIrObjectNameList_Parameter.Value =
                    ObjectsFilter_Obj_p.WhereIrObjectNameList;
                WhereObjectDataSQL_Parameter.Value =
                    ObjectsFilter_Obj_p.WhereObjectDataSQL;
                WhereProcessDataSQL_Parameter.Value =
                    ObjectsFilter_Obj_p.WhereProcessDataSQL;
                ProcessProcStateCol_Parameter.Value =
                    ObjectsFilter_Obj_p.ProcessProcStateCol;

                ObjectGroupsSelectedIdList_Parameter.Value =
                    ObjectsFilter_Obj_p.ObjectGroupsSelected_SqlGuidList;

                ObjInVisibleColList_Parameter.Value =
                    ObjectsFilter_Obj_p.ObjInVisibleColList;
                disIncludeFulltext_Parameter.Value =
                    ObjectsFilter_Obj_p.disIncludeFulltext;
                disExcludeFulltext_Parameter.Value =
                    ObjectsFilter_Obj_p.disExcludeFulltext;
                disIncludeLike_Parameter.Value =
                    ObjectsFilter_Obj_p.disIncludeLike;
                disType_Parameter.Value =
                    ObjectsFilter_Obj_p.disType;

                SelectTop_Parameter.Value =
                    ObjectsFilter_Obj_p.SelectTop;
                // Logs the value actually bound to the parameter after assignment, which can be
                // compared with the SelectTop value logged earlier from the filter.
                Debug_NLog.Debug("SelectTop(SQL Para).: {0}", RuntimeHelpers.GetObjectValue(SelectTop_Parameter.Value));

                // The token receives the command before Fill runs, so it holds the command that is
                // executing during the load it is meant to cancel.
                if (cancellationToken != null)
                {
                    cancellationToken.SelectCommand = dataAdapter_Objects_Command;
                }
                dataAdapter.SelectCommand =
                    dataAdapter_Objects_Command;
                // Fill puts each result set of the procedure into its own table of the DataSet, in
                // order. Index 0 therefore holds the object rows and index 1, when present, the
                // DIS rows.
                dataAdapter.Fill(
                    Objects_tbl_Dataset_pr);

                #region 'caption changes

                //........ERSETZUNGEN ###zur Besseren Datengrid verständlichkeit
                //Wenn jetzt das Objects - DataTable - in ein DataSet-Table gefüllt 
                //bzw mit dem Objects - DataSet verbunden ist 
                if (Objects_tbl_Dataset_pr.Tables.Count > 0)
                {
                    Objects_tbl_Dataset_pr.Tables[0].TableName =
                        "ObjectsForDataGrid_tbl";
                    Objects_tbl_DataTable =
                        Objects_tbl_Dataset_pr.Tables[0];
                    // Captions are changed on the DataSet's own table, since Objects_tbl_DataTable
                    // now refers to that same object.
                    Objects_DataTable_ColumnCaptionsSet(
                        Objects_tbl_DataTable);
                }
                #region 'Relations-Hack
                //RELATION-hack Show DIS (Dataset-IR-Structure-Informations)

                //Per Relation.Nested = true - zum Datensatz(ObjectId) gehörige DIS-Einträge in einem Dataset darstellen
                if (Objects_tbl_Dataset_pr.Tables.Count > 1)
                {
                    var ObjectId_EnumRowCollection =
                        (from row in Objects_tbl_DataTable.AsEnumerable()
                         select row.Field<Guid>("Id"));
                    var ObjectIds_HasSet = new HashSet<Guid>(ObjectId_EnumRowCollection);
                    DataTable _DIS_DataTable =
                        Objects_tbl_Dataset_pr.Tables[1];
                    // The DIS table is given its own name before the relation refers to its
                    // ObjIdRef column.
                    _DIS_DataTable.TableName = ("DISForDataGrid_tbl");

                    // Creating a relation with this constructor also creates a unique constraint
                    // on Id and a foreign key on ObjIdRef when it is added to the DataSet. Ids
                    // must therefore be unique and every ObjIdRef must match an existing Id, or
                    // the Add throws and the error ends in the catch block.
                    var Dr =
                        new DataRelation("DISRelation", Objects_tbl_DataTable.Columns["Id"]  //1. IdSpalten..
                                                      , _DIS_DataTable.Columns["ObjIdRef"]); //2. IdSpalten..
                    // For Nested DataTables a DataRelation has to be set as Nested.
                    Dr.Nested =
                        true;
                    // Adding a second relation with an existing name throws, and a cleared DataSet
                    // still holds the relation from the previous load, so the name is looked up
                    // first.
                    if (!Objects_tbl_Dataset_pr.Relations.Contains("DISRelation"))
                    {
                        Objects_tbl_Dataset_pr.Relations.Add(
                            Dr);
                    }
                }
                #endregion 'Relations-Hack
                #endregion 'caption changes

            }
            catch (Exception Ex)
            {
                // SetProjectError and ClearProjectError set and then reset the Visual Basic Err
                // state around the handling. The exception itself is kept only on the result
                // object.
                ProjectData.SetProjectError(Ex);
                // Logs the object table's name and columns at the time of failure. If the fill
                // never produced a table, this is the empty table from the start of the method.
                Debug_NLog.Debug(
                    JF_Debug.DataDataColumnCollectionAsString(
                        Objects_tbl_DataTable.TableName,
                        Objects_tbl_DataTable.Columns));
                Return_JF_Return.Ex =
                    Ex;
                ProjectData.ClearProjectError();
            }
            // Built after the try block, so it is present on success and on failure. For example,
            // SelectTop 100 makes the first line "@SelectTop...................:100" followed by
            // CR LF, and each further label is followed by its value.
            Return_JF_Return.ReturnString = ("@SelectTop...................:" + ObjectsFilter_Obj_p.SelectTop.ToString() + "\r\n" + "@ProcessProcStateCol.........:" + ObjectsFilter_Obj_p.ProcessProcStateCol + "\r\n" + "@WhereObjectClassSQL.........:" + ObjectsFilter_Obj_p.WhereObjectClassSQL + "\r\n" + "@WhereIrObjectNameList.......:" + ObjectsFilter_Obj_p.WhereIrObjectNameList + "\r\n" + "@WhereObjectDataSQL..........:" + ObjectsFilter_Obj_p.WhereObjectDataSQL + "\r\n" + "@WhereProcessDataSQL.........:" + ObjectsFilter_Obj_p.WhereProcessDataSQL + "\r\n" + "@ObjectGroupsSelectedIdList..:" + ObjectsFilter_Obj_p.ObjectGroupsSelected_SqlGuidList + "\r\n" + "@disIncludeFulltext..........:" + ObjectsFilter_Obj_p.disIncludeFulltext + "\r\n" + "@disExcludeFullText..........:" + ObjectsFilter_Obj_p.disExcludeFulltext + "\r\n" + "@disIncludeLike..............:" + ObjectsFilter_Obj_p.disIncludeLike + "\r\n" + "@disType.....................:" + ObjectsFilter_Obj_p.disType + "\r\n");
            return Return_JF_Return;
        }
        /// <summary>
        /// Loads objects and process data for the pivot grid directly into a DataTable.
        /// </summary>
        /// <param name="ObjectsFilter_Obj_p"></param>
        /// <param name="table"></param>
        /// <param name="cancellationToken"> cancel SQL Load if changes are required </param>
        /// <returns></returns>
        public JF_Return_cls ObjectsForPivotGrid_tbl_load(
            ObjectsFilter_cls ObjectsFilter_Obj_p,
            ref DataTable table,
            DatabaseQueryCancellationToken cancellationToken = null)
        {
            // As in the grid loader, Ex is set only on failure and the parameter summary is always
            // filled in before returning.
            JF_Return_cls Return_JF_Return = new JF_Return_cls();
            DbDataAdapter dataAdapter = CreateDataAdapterNew();

            Debug_NLog.Debug(
                "WhereObjectClassSQL..: {0}",
                ObjectsFilter_Obj_p.WhereObjectClassSQL);
            Debug_NLog.Debug(
                "whereIrObjectNameList: {0}",
                ObjectsFilter_Obj_p.WhereIrObjectNameList);
            Debug_NLog.Debug(
                "WhereObjectDataSQL...: {0}",
                ObjectsFilter_Obj_p.WhereObjectDataSQL);
            Debug_NLog.Debug(
                "WhereProcessDataSQL..: {0}",
                ObjectsFilter_Obj_p.WhereProcessDataSQL);
            Debug_NLog.Debug(
                "SelectTop............: {0}",
                ObjectsFilter_Obj_p.SelectTop);
            Debug_NLog.Debug(
                "ProcessProcStateCol..: {0}",
                ObjectsFilter_Obj_p.ProcessProcStateCol);
            Debug_NLog.Debug(
                "ObjectGroupsSelected.: {0}",
                ObjectsFilter_Obj_p.ObjectGroupsSelected_KeyList);
            Debug_NLog.Debug(
                "ObjInVisibleColList..: {0}",
                ObjectsFilter_Obj_p.ObjInVisibleColList);

            //****Fill Without DataSet. To avoid DataGridView/Chart CRASHES>>>>>>
            DbCommand dataAdapter_Objects_Command =
                CreateCommandNew(
                    CommandType.StoredProcedure,
                    "ObjectsAndProcessData");

            // Only the eight parameters without the dis prefix are declared here, so this method
            // sends none of the dis* filters to the procedure.
            var SelectTop_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@SelectTop", 0, DbType.Int32);
            var WhereObjectClassSQL_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@WhereObjectClassSQL", null, DbType.String, null, ParameterDirection.Input, true);
            var WhereIrObjectNameList_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@WhereIrObjectNameList", null, DbType.String, null, ParameterDirection.Input, true);
            var WhereObjectDataSQL_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@WhereObjectDataSQL", null, DbType.String, null, ParameterDirection.Input, true);
            var WhereProcessDataSQL_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@WhereProcessDataSQL", null, DbType.String, null, ParameterDirection.Input, true);
            var ProcessProcStateCol_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@ProcessProcStateCol", null, DbType.String);
            var ObjectGroupsSelectedIdList_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@ObjectGroupsSelectedIdList", null, DbType.String);
            var ObjInVisibleColList_Parameter =
                dataAdapter_Objects_Command.ParameterAddNew("@ObjInVisibleColList", null, DbType.String, null, ParameterDirection.Input, true);
                

            try
            {
                WhereObjectClassSQL_Parameter.Value =
                    ObjectsFilter_Obj_p.WhereObjectClassSQL;
                WhereIrObjectNameList_Parameter.Value =
                    ObjectsFilter_Obj_p.WhereIrObjectNameList;
                WhereObjectDataSQL_Parameter.Value =
                    ObjectsFilter_Obj_p.WhereObjectDataSQL;
                WhereProcessDataSQL_Parameter.Value =
                    ObjectsFilter_Obj_p.WhereProcessDataSQL;
                ProcessProcStateCol_Parameter.Value =
                    ObjectsFilter_Obj_p.ProcessProcStateCol;

                ObjectGroupsSelectedIdList_Parameter.Value =
                    ObjectsFilter_Obj_p.ObjectGroupsSelected_SqlGuidList;

                ObjInVisibleColList_Parameter.Value =
                    ObjectsFilter_Obj_p.ObjInVisibleColList;

                SelectTop_Parameter.Value =
                    ObjectsFilter_Obj_p.SelectTop;
                Debug_NLog.Debug("SelectTop(SQL Para).: {0}", RuntimeHelpers.GetObjectValue(SelectTop_Parameter.Value));

                // As in the grid loader, the token is given the command before the fill so that it
                // refers to the query that is about to run.
                if (cancellationToken != null)
                {
                    cancellationToken.SelectCommand = dataAdapter_Objects_Command;
                }
                //pass missing values as SQL NULL
                foreach (DbParameter @param in dataAdapter_Objects_Command.Parameters)
                {
                    // ADO.NET treats a parameter whose Value is null as not supplied; only
                    // DBNull.Value is sent as NULL. Every unset value is converted here, after all
                    // values have been assigned, so that no later assignment can reintroduce a
                    // null.
                    if (@param.Value == null)
                    {
                        @param.Value =
                            DBNull.Value;
                    }
                }
                dataAdapter.SelectCommand =
                    dataAdapter_Objects_Command;
                // Fill with a DataTable loads only the first result set into the caller's table,
                // so no DIS rows arrive here. No renaming, caption changes or relation are
                // applied, and this method does not clear rows already in the table before
                // filling.
                dataAdapter.Fill(
                    table);
            }
            catch (Exception Ex)
            {
                // Only the exception is stored. Unlike the grid loader, nothing about the table is
                // logged here.
                ProjectData.SetProjectError(Ex);
                Return_JF_Return.Ex =
                    Ex;
                ProjectData.ClearProjectError();
            }
            // The summary leaves out the dis* values because this method does not send them to the
            // procedure.
            Return_JF_Return.ReturnString = ("@SelectTop...................:" + ObjectsFilter_Obj_p.SelectTop.ToString() + "\r\n" + "@ProcessProcStateCol.........:" + ObjectsFilter_Obj_p.ProcessProcStateCol + "\r\n" + "@WhereObjectClassSQL.........:" + ObjectsFilter_Obj_p.WhereObjectClassSQL + "\r\n" + "@WhereIrObjectNameList.......:" + ObjectsFilter_Obj_p.WhereIrObjectNameList + "\r\n" + "@WhereObjectDataSQL..........:" + ObjectsFilter_Obj_p.WhereObjectDataSQL + "\r\n" + "@WhereProcessDataSQL.........:" + ObjectsFilter_Obj_p.WhereProcessDataSQL + "\r\n" + "@ObjectGroupsSelectedIdList..:" + ObjectsFilter_Obj_p.ObjectGroupsSelected_SqlGuidList + "\r\n");
            return Return_JF_Return;
        }
        //ObjectsForPivotGrid_tbl_load
        /// <summary>
        /// Define Column-names and some caption-strings
        /// </summary>
        /// <param name="Objects_DataTable"></param>
        public void Objects_DataTable_ColumnCaptionsSet(DataTable Objects_DataTable)
        {
            // The column enumerator is walked by hand and disposed in the finally block when it
            // implements IDisposable, matching what a foreach over Columns would do.
            IEnumerator enumerator = default (IEnumerator);
            try
            {
                //Spaltenüberschriften vereinfachen und umbenennen
                enumerator =
                    Objects_DataTable.Columns.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    DataColumn col =
                        (DataColumn) enumerator.Current;
                    DataColumn captionColumn =
                        col;
                    // Works on the current caption. A column whose caption was never set reports
                    // its ColumnName, so in that case the rewrites start from the column name.
                    string newCaption =
                        captionColumn.Caption;
                    // Replacements act on substrings in the order written, so a longer name must
                    // come before any name that is its prefix. ObjectDs_VersN becomes O.Ds.Ver(n)
                    // two steps below; if the ObjectDs_Ver rule ran first, it would turn into
                    // O.Ds.VersN instead.
                    newCaption =
                        newCaption.Replace("ObjectDs_VerKeepLimt", "O.Ds.VerKeepLim");
                    newCaption =
                        newCaption.Replace("ObjectDs_VersN", "O.Ds.Ver(n)");
                    newCaption =
                        newCaption.Replace("ObjectDs_Ver", "O.Ds.Ver");
                    newCaption =
                        newCaption.Replace("ObjectSyncTrigger", "O.Need.Upd");

                    newCaption =
                        newCaption.Replace("ProcessResultMsg", "P.Res.Msg");
                    newCaption =
                        newCaption.Replace("ProcessResultExtendedData", "P.Res.Msg.Ext.Data");
                    newCaption =
                        newCaption.Replace("ProcessResultHasWarning", "P.Res.WRN");
                    newCaption =
                        newCaption.Replace("ProcessResultLink", "P.Res.Lnk");
                    newCaption =
                        newCaption.Replace("ProcessState", "P.Res.State");
                    newCaption =
                        newCaption.Replace("ProcessResultCode", "P.Res.Code");

                    // IrName2 is handled before IrName for the same reason; in the other order it
                    // would become Ir.Id2.
                    newCaption =
                        newCaption.Replace("IrName2", "Ir.Name");
                    newCaption =
                        newCaption.Replace("IrName", "Ir.Id");
                    newCaption =
                        newCaption.Replace("IrType", "Ir.Type");
                    newCaption =
                        newCaption.Replace("IrDescription", "Ir.Descr.");
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_Type", "O.SP/AP/NP");
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_ApBOM_isPrecise", "O.AP.is Precise");
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_APLevels", "O.AP.LevN");
                    // CompCountUnique precedes CompCount, because running the shorter rule first
                    // would leave O.AP.CompNUnique.
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_CompCountUnique", "O.AP.CompN.Unique");
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_CompCount", "O.AP.CompN");
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_Lev1CompUniqueN", "O.AP.L1.CompN.Unique");
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_Lev1CompN", "O.AP.L1.CompN");
                    newCaption =
                        newCaption.Replace("MultiCadAP", "O.AP.has Multi-CAD");
                    newCaption =
                        newCaption.Replace("MultiCadItemRevs", "O.AP.Multi-CAD IRs");
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_PartFamMemName", "O.PFM");
                    newCaption =
                        newCaption.Replace("ObjectUgMaster_FsHitCount", "O.FsHitC");
                    newCaption =
                        newCaption.Replace("ObjectReleaseState", "O.Rel.State");
                    newCaption =
                        newCaption.Replace("ObjectReleaseDate", "O.Rel.Date");
                    newCaption =
                        newCaption.Replace("IrReleaseState", "Ir.Rel.State");
                    newCaption =
                        newCaption.Replace("IrReleaseDate", "Ir.Rel.Date");
                    newCaption =
                        newCaption.Replace("IrCreateDate", "Ir.Cr.Date");
                    newCaption =
                        newCaption.Replace("IrLastModDate", "Ir.LastMod.Date");
                    newCaption =
                        newCaption.Replace("ObjectIrLatestRank", "Ir.Rank");
                    newCaption =
                        newCaption.Replace("ImportObjectErr", "O.Imp.Msg WRN/ERR");
                    newCaption =
                        newCaption.Replace("ObjectPuid", "zz.O.Puid");
                    newCaption =
                        newCaption.Replace("IrPuid", "zz.Ir.Puid");

                    // These generic shortenings come after the specific rules, so they affect only
                    // text that was not already rewritten. For example, ObjectUgMaster_Foo becomes
                    // O.UgMaster_Foo here and then O.Nx.Foo at the UgMaster_ rule below.
                    newCaption =
                        newCaption.Replace("Object", "O.");
                    newCaption =
                        newCaption.Replace("Process", "P.");
                    newCaption =
                        newCaption.Replace("JobControl", "JobC.");
                    newCaption =
                        newCaption.Replace("UgMaster_", "Nx.");
                    newCaption =
                        newCaption.Replace("PartFamMemName", "PFM");
                    // This rule matches only because the Object prefix has already been turned
                    // into "O.". A caption Object_SiteOwningTyp therefore arrives here as
                    // O._SiteOwningTyp.
                    newCaption =
                        newCaption.Replace("O._SiteOwningTyp", "O.Site (SO/RO)");
                    newCaption =
                        newCaption.Replace("Row_isLastRes", "zz.P.isLastRes");

                    newCaption =
                        newCaption.Replace("TaskScheduler_tbl_ID", "zz.P.TaskScheduler_tbl_ID");

                    // ExportRecordDate is handled before ExportRecord, so the date column becomes
                    // Export.LastDate rather than Export.Site(s)Date.
                    newCaption =
                        newCaption.Replace("ExportRecordDate", "Export.LastDate");
                    newCaption =
                        newCaption.Replace("ExportRecord", "Export.Site(s)");
                    newCaption =
                        newCaption.Replace("ObjInGroupKeys", "Obj.in.Gr(s)");
                    newCaption =
                        newCaption.Replace("ObjInSelectedGroupKeys", "Obj.in.Sel.Gr");
                    // The fixed captions below discard the rewritten text for a few columns, and
                    // only the first matching branch applies. The first four branches test
                    // ColumnName; the rest test Caption, which is still the original value because
                    // the new caption is written only after this chain. Comparisons ignore case,
                    // so a column named Id matches the ID test and gets zz.O.Id.
                    if (Operators.CompareString(col.ColumnName, "ObjectPrjIds", true) == 0)
                    {
                        newCaption =
                            "O.Prj.Info";
                    }
                    else if (Operators.CompareString(col.ColumnName, "ObjectSaveVersion", true) == 0)
                    {
                        newCaption =
                            "O.Saved.With.RelVer";
                    }
                    else if (Operators.CompareString(col.ColumnName, "ProcessObjectSaveVersion", true) == 0)
                    {
                        newCaption =
                            "P.O.Saved.With.RelVer";
                    }
                    else if (Operators.CompareString(col.ColumnName, "ProcessPrgUsedVer", true) == 0)
                    {
                        newCaption =
                            "P.Used.RelVer";
                    }
                    else if (Operators.CompareString(col.Caption, "ProcessProcStateCol", true) == 0)
                    {
                        newCaption =
                            "P.ProcessGr.";
                    }
                    else if (Operators.CompareString(col.Caption, "Objects_tbl_ID", true) == 0)
                    {
                        newCaption =
                            "zz.P.O.Id";
                    }
                    else if (Operators.CompareString(col.Caption, "zzzPDat_DRID", true) == 0)
                    {
                        newCaption =
                            "zz.P.Id";
                    }
                    else if (Operators.CompareString(col.Caption, "ID", true) == 0)
                    {
                        newCaption =
                            "zz.O.Id";
                    }
                    else if (Operators.CompareString(col.Caption, "N", true) == 0)
                    {
                        newCaption =
                            "zz.N";
                    }

                    // Each column's caption is written once. ColumnName is never changed, so code
                    // that finds columns by name, such as the Id column used for the DIS relation,
                    // is unaffected.
                    captionColumn.Caption =
                        newCaption;
                    captionColumn =
                        null;
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    (enumerator as IDisposable).Dispose();
                }
            }
        }


        /// <summary>
        /// Löschen von Ds_tbl_DeleteData, upd Objects_tbl und delete Ir_tbl
        /// </summary>
        /// <param name="DeleteMethod"></param>
        /// <param name="Datasets_and_Irs_Obj_p"></param>
        /// <returns></returns>
        public JF_Return_cls Objects_tbl_DeleteData(
            ObjectDeleteMethod_enum DeleteMethod,
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_p)
        {
            // Passes an empty process data id, so calls through this overload always send an empty
            // @PDataId. The class and id are converted to strings with ToString.
            return
                Objects_tbl_DeleteData(
                    DeleteMethod,
                    Datasets_and_Irs_Obj_p.ObjectClass.ToString(),
                    Datasets_and_Irs_Obj_p.Id.ToString(),
                    "",
                    Datasets_and_Irs_Obj_p.ObjectCliName,
                    Datasets_and_Irs_Obj_p.ObjectFromSiteID);
        }

        /// <summary>
        /// LÖSCHEN Der Objekte (Data,Rev,Objects) mit zusätzlicher DataSheet- und CAD-PrgFile-Id  
        /// </summary>
        /// <param name="DeleteMethod_p"></param>
        /// <param name="ObjectClass_p"></param>
        /// <param name="Object_tbl_Id_p"></param>
        /// <param name="ProcessDataId_p"></param>
        /// <returns></returns>
        public JF_Return_cls Objects_tbl_DeleteData(
            ObjectDeleteMethod_enum DeleteMethod_p,
            string ObjectClass_p,
            string Object_tbl_Id_p,
            string ProcessDataId_p,
            string ObjectCliName_p,
            string ObjectSiteId_p)
        {
            // Result_Obj_r is an instance field shared by every call on this object. It is reset
            // first so that an exception thrown before the scalar call is recorded on a result
            // with default values.
            Result_Obj_r.ResetToDefaultValues();

            try
            {
                // The command is set up by hand with four NVarChar parameters of SqlClient type.
                // The client name and site id are not sent to the procedure; they appear only in
                // the result message.
                DbCommand dataAdapter_Objects_DeleteDataCommand = 
                    CreateCommandNew();
                dataAdapter_Objects_DeleteDataCommand.CommandType =
                    CommandType.StoredProcedure;
                dataAdapter_Objects_DeleteDataCommand.CommandText =
                    "Objects_tbl_DeleteData";
                dataAdapter_Objects_DeleteDataCommand.Parameters.Add(
                    new SqlParameter(
                        "@DeleteMethod",
                        SqlDbType.NVarChar));
                dataAdapter_Objects_DeleteDataCommand.Parameters.Add(
                    new SqlParameter(
                        "@Object_tbl_Id",
                        SqlDbType.NVarChar));
                dataAdapter_Objects_DeleteDataCommand.Parameters.Add(
                    new SqlParameter(
                        "@ObjectClass",
                        SqlDbType.NVarChar));
                dataAdapter_Objects_DeleteDataCommand.Parameters.Add(
                    new SqlParameter(
                        "@PDataId",
                        SqlDbType.NVarChar));
                // Sends the name of the enum member in upper case rather than its numeric value.
                dataAdapter_Objects_DeleteDataCommand.Parameters[
                    "@DeleteMethod"
                ].Value = (DeleteMethod_p.ToString().ToUpper());
                dataAdapter_Objects_DeleteDataCommand.Parameters[
                    "@Object_tbl_Id"
                ].Value = Object_tbl_Id_p;
                dataAdapter_Objects_DeleteDataCommand.Parameters[
                    "@ObjectClass"
                ].Value = (ObjectClass_p);
                dataAdapter_Objects_DeleteDataCommand.Parameters[
                    "@PDataId"
                ].Value = ProcessDataId_p;
                // Replaces the field with the object returned by cmdExecuteScalar. The reset above
                // therefore shapes the result only when an exception occurs before this assignment
                // completes.
                Result_Obj_r =
                    cmdExecuteScalar(dataAdapter_Objects_DeleteDataCommand);
                // Adds a summary of class, site:client name, delete method and id to the result
                // message, passing CR LF as the second argument.
                Result_Obj_r.ResultMsgAdd(
                    string.Format("Data.Delete done O.Class:[{0}] Object:[{1}:{2}] DeleteMethod:[{3}] Id:[{4}]",
                        ObjectClass_p,
                        ObjectSiteId_p,
                        ObjectCliName_p,
                        DeleteMethod_p,
                        Object_tbl_Id_p),
                    "\r\n");
            }
            catch (Exception Ex)
            {
                ProjectData.SetProjectError(Ex);
                Result_Obj_r.Ex =
                    Ex;
                ProjectData.ClearProjectError();
            }
            // Logs the message on success and on failure. The returned object is the one held in
            // Result_Obj_r, so the next call on this instance resets that same object.
            Debug_NLog.Debug(Result_Obj_r.ResultMsg);
            return Result_Obj_r;
        }

        /// <summary>
        /// Deletes the object data identified by the values of a grid row.
        /// </summary>
        /// <param name="DeleteMethod"></param>
        /// <param name="DR"></param>
        public JF_Return_cls Objects_tbl_DeleteData(
            ObjectDeleteMethod_enum DeleteMethod,
            DataRow DR)
        {
            // This object is returned only when reading the row throws. A successful read returns
            // the inner overload's result directly, and that overload catches its own exceptions.
            JF_Return_cls JF_Return_Obj = new JF_Return_cls();
            try
            {
                // ObjectClass and Id are read with the row indexer, so a missing column throws and
                // ends in the catch below. The process data id, client name and site id are read
                // through JF_Tools.CTypeTryDataRowGetItemValue with an empty-string default, and
                // the zzzPDat_DRID value is what reaches @PDataId.
                return
                    Objects_tbl_DeleteData(
                        DeleteMethod,
                        DR["ObjectClass"].ToString(),
                        DR["Id"].ToString(),
                        JF_Tools.CTypeTryDataRowGetItemValue<string>(DR, "zzzPDat_DRID", ""),
                        JF_Tools.CTypeTryDataRowGetItemValue<string>(DR, "ObjectCliName", ""),
                        JF_Tools.CTypeTryDataRowGetItemValue<string>(DR, "ObjectFromSiteID", ""));
            }
            catch (Exception Ex)
            {
                ProjectData.SetProjectError(Ex);
                JF_Return_Obj.Ex =
                    Ex;
                ProjectData.ClearProjectError();
            }
            return JF_Return_Obj;
        }
    }
}
