/*
 * Reads the datasets of item revisions from the TC database with SQL text loaded from files, and
 * writes a BOM dataset extract to XML. The constructor loads three SQL texts and opens one
 * connection and one command. Every later query reuses that command by swapping its CommandText
 * and parameters, so only one query runs at a time. GetObjectDataSetFromSql works in three stages
 * for one revision: list its datasets, resolve each dataset's file path and volume, then read
 * release state and date for the revision and for each dataset. BOM_Datasets_Extract queries the
 * BOM rows of the AP revisions in the global job data once per revision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JobManager.CmdTools.Controller;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using System.Data;
using System.Data.Common;
using System.IO;

namespace JobManager.CmdTools.TcExtractData_2013_10
{
    /// <summary>
    /// Class TcData
    /// </summary>
    public class TcData_DS_of_IR_cls : IDisposable
    {
        #region "private"

        
        /// <summary>
        /// Parsed command-line arguments. They supply the connection settings and the noDataSets,
        /// noPrint and BOM file path switches read below.
        /// </summary>
        private readonly JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls CLAs_Obj;

        /// <summary>
        /// connection
        /// </summary>
        private DbConnection _dbConnection = null;
        private DbConnection dbConnection
        {
            get
            {
                return _dbConnection;
            }
            set
            {
                _dbConnection = value;
            }
        }

        /// <summary>
        /// sqlcommandobject
        /// </summary>
        private DbCommand _cmd = null;
        private DbCommand cmd
        {
            get
            {
                return _cmd;
            }
            set
            {
                _cmd = value;
            }
        }

        /// <summary>
        /// SQL for getting Datasets 
        /// </summary>
        private string _Ir_DataSets_SQLCommandText = null;
        private string Ir_DataSets_SQLCommandText
        {
            get
            {
                return _Ir_DataSets_SQLCommandText;
            }
            set
            {
                _Ir_DataSets_SQLCommandText = value;
            }
        }
        /// <summary>
        /// Query resolving a dataset's file, volume and machine type. It is bound to para_puid and
        /// para_rev_pseq.
        /// </summary>
        private readonly string DataSet_NamedRef_SQLCommandText = null;

        /// <summary>
        /// Query for release state and date of any object by puid. It is used for both the revision
        /// and its datasets.
        /// </summary>
        private readonly string Obj_ReleaseState_SQLCommandText = null;

        #endregion

        #region "public"

        private JF_Return_cls _Return_Obj_r;
        /// <summary>
        /// Collects the SQL file read errors from the constructor. When it is not OK, no connection
        /// is opened and cmd stays null.
        /// </summary>
        public JF_Return_cls Return_Obj_r
        {
            get
            {
                return _Return_Obj_r;
            }
            set
            {
                _Return_Obj_r = value;
            }
        }

        #endregion

        /// <summary>
        /// TcData
        /// </summary>
        /// <param name="SiteDef_Obj_p">site definition of the database</param>
        public TcData_DS_of_IR_cls(JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls CLAs_Obj_p, SiteDef_cls SiteDef_Obj_p)
            : base()
        {
            dbConnection = null;
            cmd = null;
            Return_Obj_r = new JF_Return_cls();

            CLAs_Obj = CLAs_Obj_p;

            // The backing field is passed by ref because C# cannot pass a property by ref. All
            // three reads run, so errors from each are collected before the check below.
            Ir_DataSets_SQLCommandText = TcDatabase.SQLFileRead(TcDatabase.SqlFileNames_Enum.Ir_DataSets, ref  _Return_Obj_r);
            DataSet_NamedRef_SQLCommandText = TcDatabase.SQLFileRead(TcDatabase.SqlFileNames_Enum.DataSet_NamedRef, ref  _Return_Obj_r);
            Obj_ReleaseState_SQLCommandText = TcDatabase.SQLFileRead(TcDatabase.SqlFileNames_Enum.Obj_ReleaseState, ref  _Return_Obj_r);

            if (Return_Obj_r.ResultIsEverythingOk)
            {
                ConnectToDB(SiteDef_Obj_p);
            }
        }


        /// <summary>
        /// Private.
        /// Verbindung zur TC-DB herstellen und öffnen
        /// </summary>
        /// <param name="SiteDef_Obj_p">site definition of the database</param>
        private void ConnectToDB(SiteDef_cls SiteDef_Obj_p)
        {
            // Creates the connection and command only when they are missing, then opens the
            // connection if it is not open yet.
            if (dbConnection == null)
            {
                dbConnection = TcDatabase.GetConnection(CLAs_Obj, SiteDef_Obj_p);
            }
            if (cmd == null)
            {
                cmd = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateCommand();
                cmd.Connection = dbConnection;
            }

            if (cmd.Connection.State != ConnectionState.Open)
            {
                dbConnection.Open();
            }
        }


        /// <summary>
        /// Daten der Datasets einer IR (Dateien, Release-Status) von TC-DB lesen 
        /// </summary>
        public ObjectDataSetOfItemRevision GetObjectDataSetFromSql(string irPuid_p, string itemRevision_p, SiteDef_cls SiteDef_Obj_p)
        {
            // Stage one lists the revision's datasets. The query is bound by the parameter names
            // para_puid and para_pseq, with the sequence fixed at 0.
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = Ir_DataSets_SQLCommandText;
            cmd.Parameters.Clear();
            DbParameter irParam = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateParameter();
            irParam.ParameterName = "para_puid";
            irParam.Value = irPuid_p;
            cmd.Parameters.Add(irParam);

            DbParameter newParameter = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateParameter();
            newParameter.ParameterName = "para_pseq";
            newParameter.Value = 0;
            cmd.Parameters.Add(newParameter);

            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "GetObjectDataSetFromSql", "Start", true);
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "CommandType.Text", CommandType.Text, true);
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "1-irParam.Value", irParam.Value, true);

            ObjectDataSetOfItemRevision itemObject;
            using (IDataReader dataReader = cmd.ExecuteReader())
            {
                // With noDataSets the reader is left unread and the list is empty, so the file and
                // dataset release loops below do nothing. The revision's own release state is
                // still read.
                if (CLAs_Obj.noDataSets)
                {
                    itemObject = new ObjectDataSetOfItemRevision()
                    {
                        IR_Puid = irPuid_p,
                        ItemRevision = itemRevision_p,
                        ObjectDataSets = new List<ObjectData_cls>()
                    };
                }
                else
                {
                    itemObject = new ObjectDataSetOfItemRevision()
                    {
                        IR_Puid = irPuid_p,
                        ItemRevision = itemRevision_p
                    };
                    itemObject.ObjectDataSets = GetObjectDataSetFromReader(dataReader, itemObject.ItemRevision);
                }
            }

            // Stage two reuses the command. The two parameter objects are added once, and only
            // their values are changed on each pass through the loop.
            cmd.CommandText = DataSet_NamedRef_SQLCommandText;
            DbParameter irParam2 = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateParameter();
            DbParameter irParam3 = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateParameter();
            irParam2.ParameterName = "para_puid";
            irParam3.ParameterName = "para_rev_pseq";
            cmd.Parameters.Clear();
            cmd.Parameters.Add(irParam2);
            cmd.Parameters.Add(irParam3);
            foreach (ObjectData_cls ObjectDataDatasets in itemObject.ObjectDataSets)
            {
                irParam2.Value = ObjectDataDatasets.ObjectPuid;
                irParam3.Value = 0;

                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "2-DataSet_NamedRef_para_puid", irParam2.Value.ToString(), true);
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "3-DataSet_NamedRef_para_rev_pseq", irParam3.Value.ToString(), true);

                using (IDataReader dataReader2 = cmd.ExecuteReader())
                {
                    if (dataReader2.Read())
                    {
                        var objectData = ObjectDataDatasets;
                        // Only the first row of the result is used, even if the query returns
                        // more.
                        ObjectDataDatasets.ObjectFs_NE = dataReader2["imf_pfile_name"].ToString();
                        ObjectDataDatasets.ObjectFs_Vol = dataReader2["imv_pvolume_name"].ToString();
                        var vol_type = dataReader2["imv_pmachine_type"].ToString();
                        
                        // Machine type "0" uses the Windows path column joined with Path.Combine.
                        // Any other value uses the Unix column joined with "/". Example: "/vol1",
                        // "ab" and "x.prt" give "/vol1/ab/x.prt".
                        if (vol_type == "0")
                        {
                            // NT
                            objectData.ObjectFs_DPNE = Path.Combine(Path.Combine(dataReader2["imv_pwnt_path_name"].ToString(), dataReader2["imf_psd_path_name"].ToString()), dataReader2["imf_pfile_name"].ToString());
                        }
                        else
                        {
                            objectData.ObjectFs_DPNE = dataReader2["imv_punix_path_name"].ToString() + "/" + dataReader2["imf_psd_path_name"].ToString() + "/" + dataReader2["imf_pfile_name"].ToString();
                        }
                    }
                    else
                    {
                        // No file row was found. The error text is set to "" here, and the volume
                        // check below decides the final error.
                        ObjectDataDatasets.ImportObjectErr = "";
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Error DS:", ObjectDataDatasets.ObjectCliNameCompactInfoForOutput + " .. is missing file object", true);
                    }

                    // Runs whether or not a row was read. An empty volume column therefore has the
                    // same effect as a missing row.
                    if (string.IsNullOrEmpty(ObjectDataDatasets.ObjectFs_Vol))
                    {
                        // Case-insensitive: types such as "ProPrt" or "PROASM" count as
                        // part-family objects. They get the marker "IsPFMObj" as both member name
                        // and volume, and no error is set.
                        if (ObjectDataDatasets.ObjectType.ToUpper().StartsWith("PRO"))
                        {
                            ObjectDataDatasets.ObjectUgMaster_PartFamMemName = "IsPFMObj";
                            ObjectDataDatasets.ObjectFs_Vol = "IsPFMObj";
                        }
                        else
                        {
                            // Any other type without a volume is flagged with the enum name
                            // ERR_301_DSIsMissingFile. It is then printed as an error in the
                            // summary below.
                            ObjectDataDatasets.ImportObjectErr = VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.ERR_301_DSIsMissingFile.ToString();
                        }
                    }
                }
            }
            #region File IR Relase, Ds Release
            // Stage three uses one parameter, first with the revision's puid and then with each
            // dataset's puid in turn.
            cmd.CommandText = Obj_ReleaseState_SQLCommandText;
            DbParameter irParam4 = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateParameter();
            irParam4.ParameterName = "para_puid";
            cmd.Parameters.Clear();
            cmd.Parameters.Add(irParam4);
            irParam4.Value = itemObject.IR_Puid;

            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "IR_para_puid", irParam4.Value.ToString(), true);
            using (IDataReader dataReader4 = cmd.ExecuteReader())
            {
                if (dataReader4.Read())
                {
                    itemObject.IrReleaseState = dataReader4["ObjReleaseState"].ToString();
                    // The date is read only when a non-empty state was returned. DateTime.MinValue
                    // is the default handed to CTypeTryDefault, so objects that are not released
                    // keep their existing date.
                    if (itemObject.IrReleaseState != "" & itemObject.IrReleaseState != null)
                    {
                        DateTime defaultDate = DateTime.MinValue;
                        itemObject.IrReleaseDate = JF_Tools.CTypeTryDefault<DateTime>(dataReader4["ObjReleaseDate"], ref defaultDate);
                    }
                }
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "IR Release", string.Format("Status:{0} // Date:{1}" , itemObject.IrReleaseState, itemObject.IrReleaseDate), true);
            }
            // Each dataset runs the release query again with only the parameter value changed. A
            // dataset without a row keeps its current state and date.
            foreach (ObjectData_cls ObjectDataDatasets in itemObject.ObjectDataSets)
            {
                irParam4.Value = ObjectDataDatasets.ObjectPuid;
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DS_para_puid", irParam4.Value.ToString(), true);

                using (IDataReader dataReader4 = cmd.ExecuteReader())
                {
                    if (dataReader4.Read())
                    {
                        ObjectDataDatasets.ObjectReleaseState = dataReader4["ObjReleaseState"].ToString();
                        if (ObjectDataDatasets.ObjectReleaseState != "" & ObjectDataDatasets.ObjectReleaseState != null)
                        {
                            DateTime defaultDate = DateTime.MinValue;
                            ObjectDataDatasets.ObjectReleaseDate = JF_Tools.CTypeTryDefault<DateTime>(dataReader4["ObjReleaseDate"], ref defaultDate);
                        }
                    }
                }

                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DS Release", string.Format("Status:{0} // Date:{1}", ObjectDataDatasets.ObjectReleaseState, ObjectDataDatasets.ObjectReleaseDate), true);
            }
            #endregion

            // The summary prints a dataset as OK only when its error text equals "". A dataset
            // with any other error text goes to the error output.
            if (!CLAs_Obj.noPrint)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "IR", itemRevision_p, true);
                foreach (ObjectData_cls ObjectDataDatasets in itemObject.ObjectDataSets)
                {
                    if (ObjectDataDatasets.ImportObjectErr == "")
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, " |-> has DS", ObjectDataDatasets.ToString(), true);
                    }
                    else
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, " |-> has DS", ObjectDataDatasets.ToString() + " ERR:[" + ObjectDataDatasets.ImportObjectErr + "]", true);
                    }
                }
            }

            return itemObject;
        }


        /// <summary>
        /// BOM_Datasets_Extract
        /// </summary>
        public string BOM_Datasets_Extract(SiteDef_cls SiteDef_Obj_p = null)
        {
            string Ret_Text = "";
            try
            {
                // Only printed; the read below then throws, which the catch block reports and
                // passes on to the caller, leaving no XML written.
                if (!File.Exists(CLAs_Obj.BOM_Datasets_SQL_DPNE))
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Please check parameter 'BOM_Datasets_SQL_DPNE': file '{0}' doese not exist", CLAs_Obj.BOM_Datasets_SQL_DPNE), true);
                }
                // The SQL text comes from the file named on the command line. It must use the
                // parameter name para_ir_puid, which is bound here and set once per revision
                // below.
                string SQL = File.ReadAllText(CLAs_Obj.BOM_Datasets_SQL_DPNE);
                DbParameter irParam = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateParameter();
                irParam.ParameterName = "para_ir_puid";

                cmd.CommandText = SQL;
                cmd.Parameters.Clear();
                cmd.Parameters.Add(irParam);
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("BOM_Datasets_para_ir_puid :[{0}]", irParam), true);


                var TcExtractData_BOMs_Obj = new TcExtractData_BOMs_cls();

                // Reads the global job data singleton rather than anything passed in. The method
                // therefore depends on JobData1ToProcess having been loaded first.
                foreach (ObjectData_cls ObjectDataSet_Obj_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ObjectDataSet_Obj_cur.ToString", ObjectDataSet_Obj_cur.ToString(), true);
                    // Only datasets of type "AP" are considered. The Where/Count check skips a
                    // revision already in the list, so several AP datasets of one revision cause a
                    // single query.
                    if (ObjectDataSet_Obj_cur.ObjectUgMaster_Type == "AP" && TcExtractData_BOMs_Obj.TcExtractData_BOMs_Obj.Where(objectData => objectData.BOMObject.ObjectIr.ir_puid.Equals(ObjectDataSet_Obj_cur.ObjectIr.ir_puid)).Count() <= 0)
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ObjectDataSet_Obj_cur.ObjectIr.ir_puid", ObjectDataSet_Obj_cur.ObjectIr.ir_puid, true);
                        var BOM_Obj = new TcExtractData_BOM_cls();
                        BOM_Obj.BOMObject = ObjectDataSet_Obj_cur;

                        irParam.Value = ObjectDataSet_Obj_cur.ObjectIr.ir_puid;

                        using (IDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Each result row becomes a child BOM entry built only from the
                                // row's columns. A null or unconvertible column falls back to "".
                                var ObjectData_Obj = new TcExtractData_BOM_cls();
                                var DataSet_cur = ObjectData_Obj.BOMObject;
                                string defaultText = "";
                                DataSet_cur.ObjectIr.ir_puid = JF_Tools.CTypeTryDefault<string>(reader["IrPuid"], ref defaultText);
                                defaultText = "";
                                DataSet_cur.ObjectIr.ItemName = JF_Tools.CTypeTryDefault<string>(reader["ItemId"], ref defaultText);
                                defaultText = "";
                                DataSet_cur.ObjectIr.Rev = JF_Tools.CTypeTryDefault<string>(reader["IrId"], ref defaultText);
                                defaultText = "";
                                DataSet_cur.ObjectType = JF_Tools.CTypeTryDefault<string>(reader["DataSetType"], ref defaultText);
                                DataSet_cur.ObjectUgMaster_Type = "AP";
                                DataSet_cur.ObjectClass = "DS";

                                BOM_Obj.BOMObjects.Add(ObjectData_Obj);
                            }
                        }
                        // A revision whose query returns no rows is left out of the XML. Because
                        // of this, the duplicate check above does not stop it from being queried
                        // again for another of its AP datasets.
                        if (BOM_Obj.BOMObjects.Count > 0)
                        {
                            TcExtractData_BOMs_Obj.TcExtractData_BOMs_Obj.Add(BOM_Obj);
                        }
                    }
                }
                // All BOMs are written to one file only after every revision has been processed.
                // An exception in any query therefore leaves no file.
                TcExtractData_BOMs_Obj.SaveAsXml(CLAs_Obj.BOM_Datasets_XML_DPNE);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, string.Format("Cannot extract BOM datasets to '{0}' ", CLAs_Obj.BOM_Datasets_XML_DPNE)), true);
                // The exception is printed with the target path and then rethrown, so callers
                // still see the failure.
                throw;
            }

            // Returns an empty string when the extract worked.
            return Ret_Text;
        }

        /// <summary>
        /// Private.
        /// </summary>
        /// <param name="objectDataReader_p">reader of the dataset rows</param>
        /// <returns>list of the datasets</returns>
        private List<ObjectData_cls> GetObjectDataSetFromReader(IDataReader objectDataReader_p, string ItemRevision_p)
        {

            var retValue = new List<ObjectData_cls>();

            // A closed reader yields an empty list instead of throwing.
            if (!objectDataReader_p.IsClosed)
            {
                while (objectDataReader_p.Read())
                {

                    try
                    {
                        // If a single row fails, the error is printed with the revision name and
                        // that row is skipped. The remaining rows are still read.
                        var objectData = GetObjectDataFromReader(objectDataReader_p);
                        // Every dataset gets its item and revision parsed from the revision name
                        // passed in, not from the row's columns.
                        objectData.ObjectIr.Item_and_Rev_Parse_from_ItemNameRev(ItemRevision_p);
                        retValue.Add(objectData);
                    }
                    catch (Exception ex)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, string.Format("Cannot get object data for IR: {0} ", ItemRevision_p)), true);
                    }
                }
            }
            return retValue;
        }



        /// <summary>
        /// Private.
        /// </summary>
        /// <param name="objectDataReader_p">reader positioned on a dataset row</param>
        /// <returns>dataset of the current row</returns>
        private ObjectData_cls GetObjectDataFromReader(IDataReader objectDataReader_p)
        {

            var retValue = new ObjectData_cls();

            // On a closed reader the object is returned with no fields set.
            if (!objectDataReader_p.IsClosed)
            {
                var readerTmp = objectDataReader_p;

                // Column names must match the aliases in the Ir_DataSets SQL file, and the two
                // date columns go through the DateTime helper.
                retValue.ObjectPuid = TcExtractData_11_Tools.GetStringFrom(readerTmp, "DataSetPuid");
                retValue.ObjectName = TcExtractData_11_Tools.GetStringFrom(readerTmp, "DataSetName");
                retValue.ObjectDescription = TcExtractData_11_Tools.GetStringFrom(readerTmp, "DataSetDescription");
                retValue.ObjectType = TcExtractData_11_Tools.GetStringFrom(readerTmp, "DataSetType");
                retValue.ObjectOwner = TcExtractData_11_Tools.GetStringFrom(readerTmp, "DataSetOwningUser");
                retValue.ObjectGroup = TcExtractData_11_Tools.GetStringFrom(readerTmp, "DataSetOwningGroup");
                retValue.ObjectCreateDate = TcExtractData_11_Tools.GetDateTimeFrom(readerTmp, "DataSetCreateDate");
                retValue.ObjectLastModUser = TcExtractData_11_Tools.GetStringFrom(readerTmp, "DataSetLastModUser");
                retValue.ObjectLastModDate = TcExtractData_11_Tools.GetDateTimeFrom(readerTmp, "DataSetLastModDate");

            }

            return retValue;
        }

        #region "IDisposable Support"

        // wird hinzugefügt, um Dispose richtig zu implementieren.
        public void Dispose()
        {
            try
            {
                // The connection and command are closed and disposed only when the connection is
                // open. Any exception during cleanup is caught and ignored.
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
        #endregion
    }
}
