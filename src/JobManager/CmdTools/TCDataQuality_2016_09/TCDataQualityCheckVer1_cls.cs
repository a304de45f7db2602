/*
 * Runs a data-quality check over a job's item, item revision and dataset objects, reads extra data
 * for them from a database, and writes the results back onto each object. Run sorts the job's
 * objects by class code and opens the static TCDatabase_cls connection once. It then passes each
 * item to RunForObject, which groups the item with its revisions and datasets, extracts database
 * data for the group, and evaluates the checks that an XML settings file enables. Each stage runs
 * only while the run-level result sections still report success, and those sections are reset for
 * every item. Results land on each object's ProcessData_Obj, and when a result set has errors or
 * warnings they also go to a text file per object. Every query shares the one static command
 * object, so its text and parameters are replaced before each use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.DataQuality.ConfigSettings;
using JobManager.CmdTools.TcExtractData_2013_10;
using static VALSALOR.Tools.JF_ErrHandler_cls;
using static JobManager.CmdTools.Controller.Tools;
using SqlFileNames_Enum = JobManager.CmdTools.TcExtractData_2013_10.TcDatabase.SqlFileNames_Enum;

namespace JobManager.CmdTools.TCDataQuality_2016_09
{
    public class TCDataQualityCheckVer1_cls
    {
        /// <summary>
        /// Argument object stored from the constructor. ExecuteQualityCheck may rewrite its
        /// settings path, and later items in the same run then use the rewritten value.
        /// </summary>
        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Run-level result set. ResetToDefaultValues recreates its four sections below. Its
        /// overall state decides whether each stage of RunForObject runs and which results
        /// ResultToObjectSet stamps on an object.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResultSecs_Obj;
        /// <summary>
        /// Extraction section. The static database helpers get it by ref and write ResCode and
        /// ResMsg into it when SQL text is missing or a query fails.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PDataExtract_ResultSec_Obj;
        /// <summary>
        /// Evaluation section, set by ExecuteQualityCheck: Eval-0002 for a missing settings file,
        /// Eval-0001 for an exception.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PEval_ResultSec_Obj;
        /// <summary>
        /// Result-file section. WriteDataQualityCheckV1ResultFile marks it when writing a result
        /// file throws.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PWriteRes_ResultSec_Obj;
        /// <summary>
        /// Duration section. Its message is overwritten with the elapsed seconds of the most recent
        /// object passed to ResultToObjectSet.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls Durat_ResultSec_Obj;
        /// <summary>
        /// Lists filled by Run from the job's objects with class codes "DS", "IR" and "I".
        /// TcDataQualityObjectGet searches them to build each item's group.
        /// </summary>
        private List<ObjectData_cls> objectDataSet_objs;
        private List<ObjectData_cls> objectItemRev_objs;
        private List<ObjectData_cls> objectItem_objs;

        /// <summary>
        /// Creates the run-level result set and the empty class lists, then builds the default
        /// sections. The ref parameter only supplies the argument object to store.
        /// </summary>
        public TCDataQualityCheckVer1_cls(ref CLAs_cls CLAs_Obj_p)
        {
            ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("TcQualCheckV1", "0001");
            objectDataSet_objs = new List<ObjectData_cls>();
            objectItemRev_objs = new List<ObjectData_cls>();
            objectItem_objs = new List<ObjectData_cls>();
            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        /// <summary>
        /// Clears every section and adds the four standard ones with code "0", so each item starts
        /// from a clean run-level state. The fields must be reassigned here, because the section
        /// objects they held before are no longer in the set after Clear.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj.ResultSec_Objs.Clear();
            PDataExtract_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("DataExtr", "0", "", false);
            PEval_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Eval", "0", "", false);
            PWriteRes_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("WriteRes", "0", "", false);
            Durat_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Durat", "0", "", false);
        }

        public JF_Return_cls Run()
        {
            JF_Return_cls result = new JF_Return_cls();
            try
            {
                // Sorts the job's objects into the three lists by exact, case-sensitive class
                // code. Objects with any other code are not checked, but they still get their
                // process state interpreted below.
                foreach (ObjectData_cls objectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    if (objectData.ObjectClass.Equals("DS"))
                    {
                        objectDataSet_objs.Add(objectData);
                    }
                    else if (objectData.ObjectClass.Equals("IR"))
                    {
                        objectItemRev_objs.Add(objectData);
                    }
                    else if (objectData.ObjectClass.Equals("I"))
                    {
                        objectItem_objs.Add(objectData);
                    }
                }

                // The site definition must be set before any query, because every helper builds
                // its provider-specific parameter from TCDatabase_cls.SiteDef_Obj.
                TCDatabase_cls.SiteDef_Obj = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();
                // The extraction section goes in so the connection outcome can be recorded there.
                // ObjectDataExtract checks the connection state again itself and reports
                // Extract-0003 when it is not open.
                TCDatabase_cls.ConnectToDB(ref PDataExtract_ResultSec_Obj);

                // Only item objects drive processing; revisions and datasets are reached through
                // their item. The element is copied to a local because a foreach variable cannot
                // be passed by ref.
                foreach (ObjectData_cls itemEntry in objectItem_objs)
                {
                    ObjectData_cls itemObject = itemEntry;
                    RunForObject(ref itemObject);
                }

                // After all items are done, every job object, including those with an unrecognised
                // class, gets the job's process-state column and an interpreted current status.
                ProcessStateInterpreted_cls stateInterpreter = new ProcessStateInterpreted_cls();
                foreach (ObjectData_cls objectEntry in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls objectData = objectEntry;
                    objectData.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    objectData.ObjectProcStateColStatusCur = stateInterpreter.ProcessStateInterpreted(ref objectData, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    // An end time equal to 1900-01-01 is treated as not set. An object that never
                    // passed through ResultToObjectSet, for example one of unknown class, gets the
                    // current time here.
                    if (DateTime.Compare(objectData.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0)
                    {
                        objectData.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                    }
                }
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;
            }
            catch (Exception ex)
            {
                result.Ex = ex;
            }
            finally
            {
                // Runs whether processing finished or threw, so the shared connection is released
                // in both cases.
                TCDatabase_cls.DisconnectFromDB();
            }

            // JobData2Result_Write returns a new result object, so the processing exception is
            // saved first and copied back. Otherwise a successful write would hide a failure from
            // the loop above.
            Exception runEx = result.Ex;
            result = CLAGlobal.Instance.JobData2Result_Write();
            if (runEx != null)
                result.Ex = runEx;
            return result;
        }

        /// <summary>
        /// Processes one item end to end: reset the run-level sections, group, extract, evaluate,
        /// then apply the run-level failure if there was one. It returns the shared ResultSecs_Obj,
        /// which is the same instance the next call resets.
        /// </summary>
        public JobManagerResultSections.ResultSecs_cls RunForObject(ref ObjectData_cls ObjectData_Obj_p)
        {
            ResetToDefaultValues();
            PrintLine(PrintType_enum.DoPrint, '.', "");
            PrintObjectValue(PrintType_enum.DoPrint, "Start TCDataQualityCheck V1 for", ObjectData_Obj_p.ObjectCliName, true, "");
            ObjectData_Obj_p.ProcessData_Obj.ProcessTimeStart = DateTime.Now;

            DataQualityItem_cls dqItem = TcDataQualityObjectGet(ref ObjectData_Obj_p);
            if (ResultSecs_Obj.EntireResOK())
            {
                // Extraction runs only if grouping left the run-level sections OK, and evaluation
                // below only if extraction did too, so a database failure skips every check for
                // this item.
                ObjectDataExtract(ref dqItem);
            }
            if (ResultSecs_Obj.EntireResOK())
            {
                ExecuteQualityCheck(ref dqItem);
            }

            // When a stage failed, the run-level sections themselves are stamped on the item, on
            // each revision and on each dataset, so the whole group carries the failure. On
            // success, ExecuteQualityCheck has already set each object's own result.
            if (!ResultSecs_Obj.EntireResOK())
            {
                // Properties cannot be passed by ref, so each object goes through a local and is
                // assigned back after ResultToObjectSet has updated it.
                ObjectData_cls resultObject = dqItem.ItemObject;
                ResultToObjectSet(ref resultObject, ref ResultSecs_Obj);
                dqItem.ItemObject = resultObject;

                foreach (DataQualityItemRev_cls itemRev in dqItem.ItemRevisions)
                {
                    resultObject = itemRev.ItemRefObject;
                    ResultToObjectSet(ref resultObject, ref ResultSecs_Obj);
                    itemRev.ItemRefObject = resultObject;

                    foreach (DataQualityDataset_cls dataSet in itemRev.DataSets)
                    {
                        resultObject = dataSet.DataSetObject;
                        ResultToObjectSet(ref resultObject, ref ResultSecs_Obj);
                        dataSet.DataSetObject = resultObject;
                    }
                }
            }

            PrintObjectValue(PrintType_enum.DoPrint, "End TCDataQualityCheck V1 for", ObjectData_Obj_p.ObjectCliName, true, "");
            return ResultSecs_Obj;
        }

        /// <summary>
        /// Fills each revision of the group with database data: the release-state history, the BOM
        /// view and its release state, the BOM structure, and the dataset versions referenced by
        /// folders. Failures are recorded on the extraction section rather than thrown.
        /// </summary>
        private void ObjectDataExtract(ref DataQualityItem_cls DqItem_Obj_p)
        {
            // No reconnect is tried. A closed connection fails the whole item with Extract-0003
            // before any revision is touched.
            if (TCDatabase_cls.cmd.Connection.State != ConnectionState.Open)
            {
                PDataExtract_ResultSec_Obj.ResCode = "Extract-0003";
                PDataExtract_ResultSec_Obj.ResMsg = "ERR";
                return;
            }

            try
            {
                foreach (DataQualityItemRev_cls itemRev in DqItem_Obj_p.ItemRevisions)
                {
                    // Per-revision try: a failure clears that revision's BOM data and marks the
                    // section Extract-0002, then the loop goes on with the next revision. A later
                    // success does not reset the error code.
                    try
                    {
                        // Builds the identity that BOM_Data_ReadFromTcDb needs from the parent
                        // item's puid and id and from this revision's puid, revision and site.
                        Ir_cls ir = new Ir_cls();
                        ir.i_puid = DqItem_Obj_p.ItemObject.ObjectPuid;
                        ir.ItemName = DqItem_Obj_p.ItemObject.ObjectId;
                        ir.ir_puid = itemRev.ItemRefObject.ObjectPuid;
                        ir.Rev = itemRev.ItemRefObject.ObjectIr.Rev;
                        ir.ObjectFromSiteID = itemRev.ItemRefObject.ObjectFromSiteID;

                        Dictionary<int, string> relStates = IRRelStatesFromDBGet(ref PDataExtract_ResultSec_Obj, itemRev.ItemRefObject.ObjectPuid);
                        // The history is stored only when more than one state was found; a single
                        // state, no rows or a null result leaves the list unchanged. The states
                        // are sorted with the highest sequence first. For example, sequences 1, 2,
                        // 3 holding A, B, C are appended as C, B, A and printed reversed as
                        // "A,B,C".
                        if (relStates != null && relStates.Count > 1)
                        {
                            Dictionary<int, string> sortedStates = relStates
                                .OrderByDescending(relState => relState.Key)
                                .ToDictionary(item => item.Key, item => item.Value);
                            itemRev.ReleaseStatusList.AddRange(sortedStates.Values);
                            PrintMsg(PrintType_enum.Verbose, "", true, "");
                            PrintObjectValue(PrintType_enum.Verbose, "Object for extract", itemRev.ItemRefObject.ObjectCliNameForOutput, true, "");
                            string[] releaseStates = itemRev.ReleaseStatusList.ToArray();
                            Array.Reverse(releaseStates);
                            PrintObjectValue(PrintType_enum.Verbose, "Release Status List", string.Join(",", releaseStates), true, "");
                        }

                        // If the helper returns null after a failure, the property access in the
                        // print below throws, and this revision ends in the catch with
                        // Extract-0002.
                        itemRev.BomViewRevisionObj = BOMViewDataFromDBGet(ref PDataExtract_ResultSec_Obj, itemRev.ItemRefObject.ObjectPuid);
                        PrintLine(PrintType_enum.Verbose, '-', "");
                        PrintObjectValue(PrintType_enum.Verbose, "BOMViewPiud", string.Format("{0} for IR {1}", itemRev.BomViewRevisionObj.BOMViewPuid, itemRev.ItemRefObject.ObjectIr.ItemNameRev), true, "");
                        PrintObjectValue(PrintType_enum.Verbose, "BOMView Release State", string.Format("{0}", itemRev.BomViewRevisionObj.ReleaseStatus.Status), true, "");
                        DateTime releaseDate = itemRev.BomViewRevisionObj.ReleaseStatus.ReleaseDate;
                        PrintObjectValue(PrintType_enum.Verbose, "BOMView Release Date", string.Format("{0}", releaseDate.ToString()), true, "");
                        PrintLine(PrintType_enum.Verbose, '-', "");

                        // BOM_Extract_cls is built with null connection and command. The shared
                        // TCDatabase_cls objects are then passed by ref to the read call, and
                        // whatever it leaves in them is stored back, so later queries use the same
                        // connection and command.
                        DbConnection dbConnection = null;
                        DbCommand dbCommand = null;
                        using (BOM_Extract_cls bomExtract = new BOM_Extract_cls(null, TCDatabase_cls.SiteDef_Obj, false, ref dbConnection, ref dbCommand))
                        {
                            dbConnection = TCDatabase_cls.dbConnection;
                            dbCommand = TCDatabase_cls.cmd;
                            BOMData_cls bomData = bomExtract.BOM_Data_ReadFromTcDb(ir, TCDatabase_cls.SiteDef_Obj, ref dbConnection, ref dbCommand);
                            TCDatabase_cls.cmd = dbCommand;
                            TCDatabase_cls.dbConnection = dbConnection;
                            itemRev.BomDataObj = bomData;
                        }

                        // Each dataset is copied to a local so it can be passed by ref. Its
                        // folder-referenced versions are appended to the dataset's list.
                        foreach (DataQualityDataset_cls dataSetEntry in itemRev.DataSets)
                        {
                            DataQualityDataset_cls dataSet = dataSetEntry;
                            DSVerRefferencedByFolderFromTCDBGet(ref PDataExtract_ResultSec_Obj, ref dataSet);
                        }
                    }
                    catch (Exception ex)
                    {
                        itemRev.BomDataObj = null;
                        PDataExtract_ResultSec_Obj.ResMsg = "ERR";
                        PDataExtract_ResultSec_Obj.ResCode = "Extract-0002";
                        PrintObjectValue(PrintType_enum.DoPrintERR, "EXP on getting data from TC DB", itemRev.ItemRefObject.ObjectCliName, true, "");
                        PrintObjectValue(PrintType_enum.DoPrintEXC, "ex:", MyAppl_ExToStr(Appl_ErrMsg_Enum.err0201_SqlError, ex, ""), true, "");
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-revision block, such as enumerating the
                // revisions, and marks the whole extraction as Extract-0000.
                PDataExtract_ResultSec_Obj.ResMsg = "ERR";
                PDataExtract_ResultSec_Obj.ResCode = "Extract-0000";
                PrintObjectValue(PrintType_enum.DoPrintERR, "EXP on getting data from TC DB", DqItem_Obj_p.ItemObject.ObjectCliName, true, "");
                PrintObjectValue(PrintType_enum.DoPrintEXC, "ex:", MyAppl_ExToStr(Appl_ErrMsg_Enum.err0201_SqlError, ex, ""), true, "");
            }
        }

        /// <summary>
        /// Returns the revision's release states keyed by ObjReleaseSeq, or an empty dictionary
        /// when there are no rows. It returns null with Extract-0003 when the SQL text is empty, or
        /// with Extract-0004 when the query throws.
        /// </summary>
        private static Dictionary<int, string> IRRelStatesFromDBGet(ref JobManagerResultSections.ResultSec_cls resSect_objRef_p, string IRPuid_p)
        {
            Dictionary<int, string> relStates = new Dictionary<int, string>();
            string commandText = TCDatabase_cls.SQLCommandTextGet(SqlFileNames_Enum.Obj_ReleaseStateListAll);
            if (commandText.Equals(""))
            {
                resSect_objRef_p.ResCode = "Extract-0003";
                resSect_objRef_p.ResMsg = "ERR";
                return null;
            }

            // The command is shared, so its text and parameters are replaced every time. The
            // parameter name must match the placeholder used in the SQL file.
            TCDatabase_cls.cmd.CommandText = commandText;
            TCDatabase_cls.cmd.Parameters.Clear();
            DbParameter parameter = TcDatabase.GetProviderFactory(TCDatabase_cls.SiteDef_Obj).CreateParameter();
            parameter.ParameterName = "para_puid";
            parameter.Value = IRPuid_p;
            TCDatabase_cls.cmd.Parameters.Add(parameter);
            try
            {
                using (IDataReader reader = TCDatabase_cls.cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A non-numeric sequence makes int.Parse throw, and a repeated sequence
                        // makes Add throw. Both happen inside the try and are handled as a query
                        // failure, so the states read so far are dropped.
                        relStates.Add(int.Parse(reader["ObjReleaseSeq"].ToString()), TCDatabase_cls.GetStringFrom(reader, "ObjReleaseState", null));
                    }
                }
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintEXC, string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, ex.Message), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command file: {0}" + Environment.NewLine, SqlFileNames_Enum.Obj_ReleaseStateListAll.ToString()), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, TCDatabase_cls.cmd.CommandText), true, "");
                PrintMsg(PrintType_enum.DoPrintEXC, MyAppl_ExToStr(Appl_ErrMsg_Enum.err0201_SqlError, ex, ""), true, "");
                resSect_objRef_p.ResCode = "Extract-0004";
                resSect_objRef_p.ResMsg = "ERR";
                return null;
            }
            return relStates;
        }

        /// <summary>
        /// Two-step lookup: first the BOM view puid attached to the revision, then that view's
        /// release state. Empty SQL text or a failing query returns null with codes Extract-0030 to
        /// Extract-0033.
        /// </summary>
        private static BomViewRevision_cls BOMViewDataFromDBGet(ref JobManagerResultSections.ResultSec_cls resSect_objRef_p, string IRPuid_p)
        {
            BomViewRevision_cls bomViewRevision = new BomViewRevision_cls();
            string commandText = TCDatabase_cls.SQLCommandTextGet(SqlFileNames_Enum.IR_has_BOM_View);
            if (commandText.Equals(""))
            {
                resSect_objRef_p.ResCode = "Extract-0030";
                resSect_objRef_p.ResMsg = "ERR";
                return null;
            }

            TCDatabase_cls.cmd.CommandText = commandText;
            TCDatabase_cls.cmd.Parameters.Clear();
            DbParameter parameter = TcDatabase.GetProviderFactory(TCDatabase_cls.SiteDef_Obj).CreateParameter();
            parameter.ParameterName = "para_puid";
            parameter.Value = IRPuid_p;
            TCDatabase_cls.cmd.Parameters.Add(parameter);
            try
            {
                using (IDataReader reader = TCDatabase_cls.cmd.ExecuteReader())
                {
                    // Each row overwrites the puid, so with several BOM views the last row read
                    // wins. With no rows the puid stays empty, the state query is skipped, and the
                    // object comes back with its default ReleaseStatus.
                    while (reader.Read())
                    {
                        bomViewRevision.BOMViewPuid = TCDatabase_cls.GetStringFrom(reader, "BOMViewPuid", null);
                    }
                }
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintEXC, string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, ex.Message), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command file: {0}" + Environment.NewLine, SqlFileNames_Enum.IR_has_BOM_View.ToString()), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, TCDatabase_cls.cmd.CommandText), true, "");
                PrintMsg(PrintType_enum.DoPrintEXC, MyAppl_ExToStr(Appl_ErrMsg_Enum.err0201_SqlError, ex, ""), true, "");
                resSect_objRef_p.ResCode = "Extract-0031";
                resSect_objRef_p.ResMsg = "ERR";
                return null;
            }

            if (!string.IsNullOrEmpty(bomViewRevision.BOMViewPuid))
            {
                commandText = TCDatabase_cls.SQLCommandTextGet(SqlFileNames_Enum.Obj_ReleaseState);
                if (commandText.Equals(""))
                {
                    resSect_objRef_p.ResCode = "Extract-0032";
                    resSect_objRef_p.ResMsg = "ERR";
                    return null;
                }

                TCDatabase_cls.cmd.CommandText = commandText;
                TCDatabase_cls.cmd.Parameters.Clear();
                parameter = TcDatabase.GetProviderFactory(TCDatabase_cls.SiteDef_Obj).CreateParameter();
                parameter.ParameterName = "para_puid";
                parameter.Value = bomViewRevision.BOMViewPuid;
                TCDatabase_cls.cmd.Parameters.Add(parameter);
                try
                {
                    using (IDataReader reader = TCDatabase_cls.cmd.ExecuteReader())
                    {
                        // Only the first row of the state query is used; any further rows are
                        // ignored.
                        if (reader.Read())
                        {
                            bomViewRevision.ReleaseStatus.Status = TCDatabase_cls.GetStringFrom(reader, "ObjReleaseState", null);
                            bomViewRevision.ReleaseStatus.ReleaseDate = TCDatabase_cls.GetDateTimeFrom(reader, "ObjReleaseDate", null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    PrintMsg(PrintType_enum.DoPrintEXC, string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, ex.Message), true, "");
                    PrintMsg(PrintType_enum.DoPrintERR, string.Format("command file: {0}" + Environment.NewLine, SqlFileNames_Enum.Obj_ReleaseState.ToString()), true, "");
                    PrintMsg(PrintType_enum.DoPrintERR, string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, TCDatabase_cls.cmd.CommandText), true, "");
                    PrintMsg(PrintType_enum.DoPrintEXC, MyAppl_ExToStr(Appl_ErrMsg_Enum.err0201_SqlError, ex, ""), true, "");
                    resSect_objRef_p.ResCode = "Extract-0033";
                    resSect_objRef_p.ResMsg = "ERR";
                    return null;
                }
            }
            return bomViewRevision;
        }

        /// <summary>
        /// Reads member data for the revision. Through PartFamilyDataFormTCDBGet it falls back to
        /// master data when no member row exists.
        /// </summary>
        private static void PFMDataFormTCDBGet(ref JobManagerResultSections.ResultSec_cls resSect_objRef_p, ref DataQualityItemRev_cls DqItemRev_Obj_p)
        {
            PartFamilyDataFormTCDBGet(ref resSect_objRef_p, ref DqItemRev_Obj_p, SqlFileNames_Enum.PFMember_Data);
        }

        /// <summary>
        /// Sets the part-family master and member flags from the integer columns IsPFMaster and
        /// IsPFMember, each compared with 1.
        /// </summary>
        private static void IRIsPartFamilyMemberOrMaster(ref JobManagerResultSections.ResultSec_cls resSect_objRef_p, ref DataQualityItemRev_cls DqItemRev_Obj_p)
        {
            string commandText = TCDatabase_cls.SQLCommandTextGet(SqlFileNames_Enum.PFIr_IsMasterOrMember);
            if (commandText.Equals(""))
            {
                resSect_objRef_p.ResCode = "Extract-0005";
                resSect_objRef_p.ResMsg = "ERR";
                return;
            }

            TCDatabase_cls.cmd.CommandText = commandText;
            TCDatabase_cls.cmd.Parameters.Clear();
            DbParameter parameter = TcDatabase.GetProviderFactory(TCDatabase_cls.SiteDef_Obj).CreateParameter();
            parameter.ParameterName = "ir_puid";
            parameter.Value = DqItemRev_Obj_p.ItemRefObject.ObjectPuid;
            TCDatabase_cls.cmd.Parameters.Add(parameter);
            try
            {
                using (IDataReader reader = TCDatabase_cls.cmd.ExecuteReader())
                {
                    // The flags are only ever set to true, never cleared, so any single row with a
                    // 1 sets the flag, whatever other rows hold.
                    while (reader.Read())
                    {
                        if (int.Parse(reader["IsPFMaster"].ToString()) == 1)
                        {
                            DqItemRev_Obj_p.PartFamilyDataObj.isPartFamilyMaster = true;
                        }
                        if (int.Parse(reader["IsPFMember"].ToString()) == 1)
                        {
                            DqItemRev_Obj_p.PartFamilyDataObj.isPartFamilyMember = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintEXC, string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, ex.Message), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command file: {0}" + Environment.NewLine, SqlFileNames_Enum.PFIr_IsMasterOrMember.ToString()), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, TCDatabase_cls.cmd.CommandText), true, "");
                PrintMsg(PrintType_enum.DoPrintEXC, MyAppl_ExToStr(Appl_ErrMsg_Enum.err0201_SqlError, ex, ""), true, "");
                resSect_objRef_p.ResCode = "Extract-0006";
                resSect_objRef_p.ResMsg = "ERR";
            }
        }

        /// <summary>
        /// Reads part-family member or master data for the revision from the chosen SQL file. Empty
        /// SQL text gives Extract-0007 and a failing query gives Extract-0008.
        /// </summary>
        private static void PartFamilyDataFormTCDBGet(ref JobManagerResultSections.ResultSec_cls resSect_objRef_p, ref DataQualityItemRev_cls DqItemRev_Obj_p, SqlFileNames_Enum sqlFileName_p = SqlFileNames_Enum.PFMember_Data)
        {
            string commandText = TCDatabase_cls.SQLCommandTextGet(sqlFileName_p);
            if (commandText.Equals(""))
            {
                resSect_objRef_p.ResCode = "Extract-0007";
                resSect_objRef_p.ResMsg = "ERR";
                return;
            }

            TCDatabase_cls.cmd.CommandText = commandText;
            TCDatabase_cls.cmd.Parameters.Clear();
            DbParameter parameter = TcDatabase.GetProviderFactory(TCDatabase_cls.SiteDef_Obj).CreateParameter();
            parameter.ParameterName = "ir_puid";
            parameter.Value = DqItemRev_Obj_p.ItemRefObject.ObjectPuid;
            TCDatabase_cls.cmd.Parameters.Add(parameter);
            try
            {
                using (IDataReader reader = TCDatabase_cls.cmd.ExecuteReader())
                {
                    // Each row overwrites all five fields, so with several rows the last row's
                    // values are kept. The member or master flag is set only when at least one row
                    // is read.
                    while (reader.Read())
                    {
                        DqItemRev_Obj_p.PartFamilyDataObj.Member_ItemId = TCDatabase_cls.GetStringFrom(reader, "PFMember_ItemId", null);
                        DqItemRev_Obj_p.PartFamilyDataObj.Member_IrId = TCDatabase_cls.GetStringFrom(reader, "PFMember_IrId", null);
                        DqItemRev_Obj_p.PartFamilyDataObj.Master_ItemId = TCDatabase_cls.GetStringFrom(reader, "PFMaster_ItemId", null);
                        DqItemRev_Obj_p.PartFamilyDataObj.Master_IrId = TCDatabase_cls.GetStringFrom(reader, "PFMaster_IrId", null);
                        DqItemRev_Obj_p.PartFamilyDataObj.PFMFolderName = TCDatabase_cls.GetStringFrom(reader, "PFMFolderName", null);
                        if (sqlFileName_p == SqlFileNames_Enum.PFMaster_Data)
                        {
                            DqItemRev_Obj_p.PartFamilyDataObj.isPartFamilyMaster = true;
                        }
                        else if (sqlFileName_p == SqlFileNames_Enum.PFMember_Data)
                        {
                            DqItemRev_Obj_p.PartFamilyDataObj.isPartFamilyMember = true;
                        }
                    }
                }

                // Fallback: if the member query set no member flag, the master query runs with the
                // same parameters. Recursion stops after one step, because the inner call passes
                // PFMaster_Data and cannot meet this condition. For example, no member rows and
                // one master row leave isPartFamilyMaster true and isPartFamilyMember false.
                if (sqlFileName_p == SqlFileNames_Enum.PFMember_Data && !DqItemRev_Obj_p.PartFamilyDataObj.isPartFamilyMember)
                {
                    PartFamilyDataFormTCDBGet(ref resSect_objRef_p, ref DqItemRev_Obj_p, SqlFileNames_Enum.PFMaster_Data);
                }
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintEXC, string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, ex.Message), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command file: {0}" + Environment.NewLine, sqlFileName_p.ToString()), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, TCDatabase_cls.cmd.CommandText), true, "");
                PrintMsg(PrintType_enum.DoPrintEXC, MyAppl_ExToStr(Appl_ErrMsg_Enum.err0201_SqlError, ex, ""), true, "");
                resSect_objRef_p.ResCode = "Extract-0008";
                resSect_objRef_p.ResMsg = "ERR";
            }
        }

        /// <summary>
        /// Appends one entry per returned row, holding the dataset puid, the version puid and the
        /// name of the referencing object, to whatever the dataset's list already holds. Codes
        /// Extract-0009 and Extract-0010 mark empty SQL text and a failing query.
        /// </summary>
        private static void DSVerRefferencedByFolderFromTCDBGet(ref JobManagerResultSections.ResultSec_cls resSect_objRef_p, ref DataQualityDataset_cls DqDataset_Obj_p)
        {
            string commandText = TCDatabase_cls.SQLCommandTextGet(SqlFileNames_Enum.DataSet_VersionReleations);
            if (commandText.Equals(""))
            {
                resSect_objRef_p.ResCode = "Extract-0009";
                resSect_objRef_p.ResMsg = "ERR";
                return;
            }

            TCDatabase_cls.cmd.CommandText = commandText;
            TCDatabase_cls.cmd.Parameters.Clear();
            DbParameter parameter = TcDatabase.GetProviderFactory(TCDatabase_cls.SiteDef_Obj).CreateParameter();
            parameter.ParameterName = "ds_puid";
            parameter.Value = DqDataset_Obj_p.DataSetObject.ObjectPuid;
            TCDatabase_cls.cmd.Parameters.Add(parameter);
            try
            {
                using (IDataReader reader = TCDatabase_cls.cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DSVersionReffernecedByFolder_cls dsVersion = new DSVersionReffernecedByFolder_cls();
                        dsVersion.DSPuid = TCDatabase_cls.GetStringFrom(reader, "DSPuid", null);
                        dsVersion.DSVersionPuid = TCDatabase_cls.GetStringFrom(reader, "DSVerPuid", null);
                        dsVersion.RefferenceObjectName = TCDatabase_cls.GetStringFrom(reader, "DSVerHasRefTo_ObjectName", null);
                        DqDataset_Obj_p.DSVersionsReffernecedByFolder.Add(dsVersion);
                    }
                }
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintEXC, string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, ex.Message), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command file: {0}" + Environment.NewLine, SqlFileNames_Enum.DataSet_VersionReleations.ToString()), true, "");
                PrintMsg(PrintType_enum.DoPrintERR, string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, TCDatabase_cls.cmd.CommandText), true, "");
                PrintMsg(PrintType_enum.DoPrintEXC, MyAppl_ExToStr(Appl_ErrMsg_Enum.err0201_SqlError, ex, ""), true, "");
                resSect_objRef_p.ResCode = "Extract-0010";
                resSect_objRef_p.ResMsg = "ERR";
            }
        }

        /// <summary>
        /// Evaluates the checks enabled in the settings file at three levels: the item, each
        /// revision and each dataset of each revision. The results of each level are applied to
        /// that level's object before going deeper.
        /// </summary>
        private void ExecuteQualityCheck(ref DataQualityItem_cls DataQualityItem_obj_p)
        {
            // Marked OK up front. Only a missing settings file or an exception below changes it.
            PEval_ResultSec_Obj.ResMsg = "OK";
            PEval_ResultSec_Obj.ResCode = "0";
            try
            {
                // If the configured path does not exist, it is retried under the custom folder of
                // the %JobMgr_Root_DP% directory. The combined path is stored back, so later items
                // use it directly. Path.Combine returns the second argument unchanged when that
                // argument is already rooted.
                if (!File.Exists(CLAs_Obj.TCDataQualitySettingsXML))
                {
                    string rootDir = JF_ToolsString.StringEnvironValuesGet("%JobMgr_Root_DP%");
                    if (Directory.Exists(rootDir))
                    {
                        string customDir = Path.Combine(rootDir, "02-BinClient.Custom");
                        CLAs_Obj.TCDataQualitySettingsXML = Path.Combine(customDir, CLAs_Obj.TCDataQualitySettingsXML);
                    }
                }
                // A still-missing file is recorded as Eval-0002, and execution still continues to
                // LoadSettings below.
                if (!File.Exists(CLAs_Obj.TCDataQualitySettingsXML))
                {
                    PEval_ResultSec_Obj.ResMsg = "ERR";
                    PEval_ResultSec_Obj.ResCode = "Eval-0002";
                    PrintObjectValue(PrintType_enum.DoPrintERR, "ERR on reading settings xml file, file does not exist", CLAs_Obj.TCDataQualitySettingsXML, true, "");
                }

                DataQuality_Settings_cls settings = DataQuality_Settings_cls.LoadSettings(CLAs_Obj.TCDataQualitySettingsXML);
                // The loaded settings are put in a static field of SharedQualityChecksVer1_cls,
                // which is state shared with the check methods. The file is loaded again for every
                // item.
                SharedQualityChecksVer1_cls.DQ_Settings_Obj = settings;

                // Item-level results use level "1". Each check is added only when its behaviour
                // setting is non-zero.
                JobManagerResultSections.ResultSecs_cls itemResults = new JobManagerResultSections.ResultSecs_cls("TcDataQualityCheckItem", "1");
                ObjectData_cls objectData;
                RegExpressions_cls nameRules;

                if (settings.ChkMorethatOneReleasedRevBehavior != 0)
                {
                    itemResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check120MoreThanOneReleasedRev(ref DataQualityItem_obj_p));
                }
                if (settings.ChkCronilogicalCreatDateOfRevsBehavior != 0)
                {
                    itemResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check130DatesOfRevs(ref DataQualityItem_obj_p, SharedQualityChecksVer1_cls.Check130DatesOfRevs_enum.IrCreationOrder, new string[0]));
                }
                if (settings.ChkCronilogicalReleaseDateOfRevsBehaviorFromIR != 0)
                {
                    itemResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check130DatesOfRevs(ref DataQualityItem_obj_p, SharedQualityChecksVer1_cls.Check130DatesOfRevs_enum.ReleaseDatesOrderIR, settings.ChkCronilogicalReleaseDate_eXcludesState));
                }
                if (settings.ChkForSpecificOwnersBehavior != 0)
                {
                    // The owner check takes the object by ref, so the item goes through a local
                    // and is assigned back with whatever the check changed.
                    objectData = DataQualityItem_obj_p.ItemObject;
                    JobManagerResultSections.ResultSec_cls ownersResult = SharedQualityChecksVer1_cls.Check150ForSpecificOwners(ref objectData, settings.SpecificOwners);
                    DataQualityItem_obj_p.ItemObject = objectData;
                    itemResults.ResultSec_Objs.Add(ownersResult);
                }
                if (settings.CheckSpecificNameRulesIBehavior != 0)
                {
                    // The naming rules go by ref and are written back into the settings, so any
                    // replacement the check makes stays in place for later checks of this load.
                    nameRules = settings.SpecificNameRulesI;
                    JobManagerResultSections.ResultSec_cls namingResult = SharedQualityChecksVer1_cls.Check161ForSpecificINamingRules(ref DataQualityItem_obj_p, ref nameRules);
                    settings.SpecificNameRulesI = nameRules;
                    itemResults.ResultSec_Objs.Add(namingResult);
                }

                // Item results are applied to the item object before its revisions are evaluated.
                objectData = DataQualityItem_obj_p.ItemObject;
                ResultToObjectSet(ref objectData, ref itemResults);
                DataQualityItem_obj_p.ItemObject = objectData;

                foreach (DataQualityItemRev_cls itemRevEntry in DataQualityItem_obj_p.ItemRevisions)
                {
                    DataQualityItemRev_cls itemRev = itemRevEntry;
                    // Revision-level results use level "2", and each revision gets a fresh set.
                    JobManagerResultSections.ResultSecs_cls revResults = new JobManagerResultSections.ResultSecs_cls("TcDataQualityCheckItemRev", "2");

                    if (settings.ChkRelStateListOfRevBehavior != 0)
                    {
                        revResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check110RelStateListOfRev(ref itemRev));
                    }
                    if (settings.ChkReleaseDateWSOAndStatusObject != 0)
                    {
                        revResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check133IRWSOjectReleaseDateAndLastSatusReleaseDateAreEqual(ref itemRev));
                    }
                    if (settings.ChkForSpecificOwnersBehavior != 0)
                    {
                        objectData = itemRev.ItemRefObject;
                        JobManagerResultSections.ResultSec_cls ownersResult = SharedQualityChecksVer1_cls.Check150ForSpecificOwners(ref objectData, settings.SpecificOwners);
                        itemRev.ItemRefObject = objectData;
                        revResults.ResultSec_Objs.Add(ownersResult);
                    }
                    if (settings.CheckSpecificNameRulesRBehavior != 0)
                    {
                        nameRules = settings.SpecificNameRulesR;
                        JobManagerResultSections.ResultSec_cls namingResult = SharedQualityChecksVer1_cls.Check162ForSpecificRNamingRules(ref itemRev, ref nameRules);
                        settings.SpecificNameRulesR = nameRules;
                        revResults.ResultSec_Objs.Add(namingResult);
                    }

                    // Part-family checks 361 to 365 each return a section or null; null results
                    // are skipped. The non-null sections go into a temporary set so they can be
                    // folded into one PFCheck section.
                    JobManagerResultSections.ResultSecs_cls pfResults = new JobManagerResultSections.ResultSecs_cls();
                    if (settings.CheckMissingPFReferences != 0)
                    {
                        JobManagerResultSections.ResultSec_cls pfResult = SharedQualityChecksVer1_cls.Check361ForMissingPFMReferences(ref itemRev);
                        if (pfResult != null)
                        {
                            pfResults.ResultSec_Objs.Add(pfResult);
                        }
                        pfResult = SharedQualityChecksVer1_cls.Check362ForMissingPFMReferences(ref itemRev);
                        if (pfResult != null)
                        {
                            pfResults.ResultSec_Objs.Add(pfResult);
                        }
                        pfResult = SharedQualityChecksVer1_cls.Check363ForMissingPFMReferences(ref itemRev);
                        if (pfResult != null)
                        {
                            pfResults.ResultSec_Objs.Add(pfResult);
                        }
                        pfResult = SharedQualityChecksVer1_cls.Check364ForMissingPFMReferences(ref itemRev);
                        if (pfResult != null)
                        {
                            pfResults.ResultSec_Objs.Add(pfResult);
                        }
                        pfResult = SharedQualityChecksVer1_cls.Check365ForMissingPFMReferences(ref itemRev);
                        if (pfResult != null)
                        {
                            pfResults.ResultSec_Objs.Add(pfResult);
                        }
                    }
                    // The combined section starts as code "0" with message "OK" in group
                    // C3_Database_incosistencies. If any gathered section is not OK, it takes
                    // their joined codes and messages. The warning flag is copied only when the
                    // joined code still comes out as "0".
                    if (pfResults.ResultSec_Objs != null && pfResults.ResultSec_Objs.Count > 0)
                    {
                        string sectionGroup = SectionGroupEnumV1.C3_Database_incosistencies.ToString();
                        string sectionKey = SectionKeysEnumV1.PFCheck.ToString();
                        JobManagerResultSections.ResultSec_cls pfSection = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
                        pfSection.SecGroup = sectionGroup;
                        if (!pfResults.EntireResOK())
                        {
                            pfSection.ResCode = pfResults.EntireResCodes(false, ':');
                            if (pfSection.ResCode.Equals("0"))
                            {
                                pfSection.ResHasWRN = pfResults.EntireResHasWRN();
                            }
                            pfSection.ResMsg = pfResults.EntireResMsg(false);
                        }
                        revResults.ResultSec_Objs.Add(pfSection);
                    }

                    // The empty-BOM check gets the revision, which carries the BomDataObj stored
                    // by ObjectDataExtract.
                    if (settings.CheckIRForEmptyBOMBehavior != 0)
                    {
                        revResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check450IRForEmptyBOM(ref itemRev));
                    }

                    // Revision results are applied to the revision object before its datasets are
                    // evaluated.
                    objectData = itemRev.ItemRefObject;
                    ResultToObjectSet(ref objectData, ref revResults);
                    itemRev.ItemRefObject = objectData;

                    foreach (DataQualityDataset_cls dataSetEntry in itemRev.DataSets)
                    {
                        DataQualityDataset_cls dataSet = dataSetEntry;
                        // Dataset-level results use level "3", and each dataset gets a fresh set.
                        JobManagerResultSections.ResultSecs_cls dataSetResults = new JobManagerResultSections.ResultSecs_cls("TcDataQualityCheckDataset", "3");

                        if (settings.ChkForSpecificOwnersBehavior != 0)
                        {
                            objectData = dataSet.DataSetObject;
                            JobManagerResultSections.ResultSec_cls ownersResult = SharedQualityChecksVer1_cls.Check150ForSpecificOwners(ref objectData, settings.SpecificOwners);
                            dataSet.DataSetObject = objectData;
                            dataSetResults.ResultSec_Objs.Add(ownersResult);
                        }
                        if (settings.CheckSpecificNameRulesDSBehavior != 0)
                        {
                            dataSetResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check163ForSpecificDSNamingRules(ref dataSet));
                        }
                        if (settings.CheckDataSetVersionsNBehavior != 0)
                        {
                            // The keep limit comes from the dataset's own value when the setting
                            // is 0, from the settings when it is custom_defined, and is otherwise
                            // 0. For example, a dataset limit of 5 becomes "5" and is parsed back
                            // to 5, while a dataset without a value keeps 0.
                            int keepLimit = 0;
                            if (settings.DataSetVersionKeepLimitUseFrom == 0)
                            {
                                if (dataSet.DataSetObject.ObjectDs_VerKeepLimt.HasValue)
                                {
                                    int.TryParse(dataSet.DataSetObject.ObjectDs_VerKeepLimt.ToString(), out keepLimit);
                                }
                            }
                            else if (settings.DataSetVersionKeepLimitUseFrom == DataQuality_Settings_cls.KeepLimitUseFromEnum.custom_defined)
                            {
                                keepLimit = settings.DataSetVersionKeepLimit;
                            }
                            dataSetResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check210ForToManyDatasetVersionsN(ref dataSet, keepLimit));
                        }
                        if (settings.CheckDataSetMissingNamedRefBehavior != 0)
                        {
                            dataSetResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check220DSForMissingNamedRef(ref dataSet));
                        }
                        // Uses the folder-referenced versions that
                        // DSVerRefferencedByFolderFromTCDBGet collected during extraction.
                        if (settings.CheckDataSetVerRefferencedByFolder != 0)
                        {
                            dataSetResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check230DSVerRefferencedByFolder(ref dataSet));
                        }
                        if (settings.CheckDataMultiItemRevRefsBehavior != 0)
                        {
                            dataSetResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check240DSForInconsistentCardinality(ref dataSet));
                        }
                        if (settings.CheckDataSetMultiNamedRefsBehavior != 0)
                        {
                            dataSetResults.ResultSec_Objs.Add(SharedQualityChecksVer1_cls.Check250DSForMultiNamedRefs(ref dataSet));
                        }

                        objectData = dataSet.DataSetObject;
                        ResultToObjectSet(ref objectData, ref dataSetResults);
                        dataSet.DataSetObject = objectData;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception marks Eval-0001. Objects already given results keep them. Because
                // the Eval section now fails, RunForObject's failure branch then stamps the
                // run-level result on the item, each revision and each dataset.
                PEval_ResultSec_Obj.ResMsg = "ERR";
                PEval_ResultSec_Obj.ResCode = "Eval-0001";
                PrintObjectValue(PrintType_enum.DoPrintERR, "EXP on executing checks", DataQualityItem_obj_p.ItemObject.ObjectCliName, true, "");
                PrintObjectValue(PrintType_enum.DoPrintEXC, "ex.Message", ex.Message, true, "");
            }
        }

        /// <summary>
        /// Builds the item's group. Revisions match when their ObjectIr.ItemName equals the item's,
        /// and datasets match a revision when their ItemNameRev equals the revision's, both by
        /// exact string comparison. An item with no matching revisions gets an empty list, and
        /// extraction and revision checks then do nothing. The cost is revisions times datasets per
        /// item.
        /// </summary>
        private DataQualityItem_cls TcDataQualityObjectGet(ref ObjectData_cls objectItem_obj_p)
        {
            DataQualityItem_cls dqItem = new DataQualityItem_cls();
            dqItem.ItemObject = objectItem_obj_p;

            foreach (ObjectData_cls itemRevObject in objectItemRev_objs)
            {
                if (itemRevObject.ObjectIr.ItemName.Equals(objectItem_obj_p.ObjectIr.ItemName))
                {
                    DataQualityItemRev_cls dqItemRev = new DataQualityItemRev_cls();
                    dqItemRev.ItemRefObject = itemRevObject;
                    dqItem.ItemRevisions.Add(dqItemRev);
                }
            }

            foreach (DataQualityItemRev_cls dqItemRev in dqItem.ItemRevisions)
            {
                foreach (ObjectData_cls dataSetObject in objectDataSet_objs)
                {
                    if (dataSetObject.ObjectIr.ItemNameRev.Equals(dqItemRev.ItemRefObject.ObjectIr.ItemNameRev))
                    {
                        DataQualityDataset_cls dqDataSet = new DataQualityDataset_cls();
                        dqDataSet.DataSetObject = dataSetObject;
                        dqItemRev.DataSets.Add(dqDataSet);
                    }
                }
            }
            return dqItem;
        }

        private void WriteDataQualityCheckV1ResultFile(ref ObjectData_cls ObjectData_Obj_p, ref JobManagerResultSections.ResultSecs_cls entireResult_p)
        {
            // Header lines give the version stamp, the current time and the object name, followed
            // by two blank lines.
            StringBuilder resultText = new StringBuilder();
            resultText.AppendLine(string.Format("TC Data Quality Eval.: {0}", Main_cls.VersionStampShared));
            resultText.AppendLine(string.Format("Date.................: {0}", DateTime.Now.ToString()));
            resultText.AppendLine(string.Format("Object...............: {0}", ObjectData_Obj_p.ObjectCliName));
            resultText.AppendLine();
            resultText.AppendLine();

            // Only sections that failed or carry a warning contribute their message; OK sections
            // are left out.
            foreach (JobManagerResultSections.ResultSec_cls resultSec in entireResult_p.ResultSec_Objs)
            {
                if (!resultSec.ResOk || resultSec.ResHasWRN)
                {
                    resultText.Append(resultSec.ResMsg);
                    resultText.AppendLine();
                }
            }

            try
            {
                // The file is named after the object's filesystem-safe name inside the object's
                // data directory, which is created if missing. WriteAllText replaces an existing
                // file, so a later call for the same object overwrites it. ProcessResultLink is
                // set only after the write succeeds.
                string fileName = string.Format("DQ_V1_Res_{0}.txt", ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys);
                string rootDir = JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectData_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP);
                string filePath = Path.Combine(rootDir, fileName);
                if (!Directory.Exists(rootDir))
                {
                    Directory.CreateDirectory(rootDir);
                }
                File.WriteAllText(filePath, resultText.ToString());
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = filePath;
            }
            catch (Exception ex)
            {
                // The failure is recorded on the run-level WriteRes section. From then on
                // ResultToObjectSet sees the run-level sections as failed and gives later objects
                // of this item the run-level result instead of their own.
                PWriteRes_ResultSec_Obj.ResCode = "WirteRes-101";
                PWriteRes_ResultSec_Obj.ResMsg = "ERR";
                PrintObjectValue(PrintType_enum.DoPrintERR, "EXP on writing result file", ObjectData_Obj_p.ObjectCliName, true, "");
                PrintObjectValue(PrintType_enum.DoPrintEXC, "ex.Message", ex.Message, true, "");
            }
        }

        /// <summary>
        /// Applies one result set to one object. It writes a result file when the set has errors or
        /// warnings, stamps the end time and duration, and copies the combined message, codes and
        /// warning flag to the object.
        /// </summary>
        private void ResultToObjectSet(ref ObjectData_cls ObjectData_Obj_p, ref JobManagerResultSections.ResultSecs_cls checkResulsts_p)
        {
            // The file is written before the messages are shortened below, so the file keeps the
            // full messages while the object gets short tags.
            if (checkResulsts_p != null && (!checkResulsts_p.EntireResOK() || checkResulsts_p.EntireResHasWRN()))
            {
                WriteDataQualityCheckV1ResultFile(ref ObjectData_Obj_p, ref checkResulsts_p);
            }

            // The end time is set on every call. The elapsed seconds are formatted to two
            // decimals, so 2.5 seconds becomes "2.50". Errors while computing the duration are
            // ignored.
            ObjectData_Obj_p.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            try
            {
                TimeSpan duration = ObjectData_Obj_p.ProcessData_Obj.ProcessTimeEnd.Subtract(ObjectData_Obj_p.ProcessData_Obj.ProcessTimeStart);
                Durat_ResultSec_Obj.ResMsg = duration.TotalSeconds.ToString("0.00");
            }
            catch (Exception)
            {
            }

            // The check results are used only while the run-level sections are OK; otherwise, and
            // when no set is given, the run-level sections are copied instead.
            if (checkResulsts_p != null && ResultSecs_Obj.EntireResOK())
            {
                foreach (JobManagerResultSections.ResultSec_cls resultSec in checkResulsts_p.ResultSec_Objs)
                {
                    // The messages are rewritten in place to "ERR" or "WRN", so the set's full
                    // messages are gone after this call.
                    if (!resultSec.ResOk)
                    {
                        resultSec.ResMsg = "ERR";
                    }
                    else if (resultSec.ResHasWRN)
                    {
                        resultSec.ResMsg = "WRN";
                    }
                }
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = checkResulsts_p.EntireResMsg(false);
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = checkResulsts_p.EntireResCodes(false, ':');
                // The warning flag is updated only for an OK result. On failure, the object keeps
                // whatever flag it had before.
                if (checkResulsts_p.EntireResOK())
                {
                    ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning = checkResulsts_p.EntireResHasWRN();
                }
                return;
            }

            // Fallback: the object gets the run-level message and codes, and the warning flag only
            // when those sections are OK.
            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg(false);
            ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes(false, ':');
            if (ResultSecs_Obj.EntireResOK())
            {
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();
            }
        }
    }
}
