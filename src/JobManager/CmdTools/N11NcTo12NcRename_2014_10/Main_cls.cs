using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALSALOR.PlmJobManager.JobServer;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;
using JobManager.CmdTools.DomainModel;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;

// #########1#########2#########3#########4#########5#########6#########7#########8#########9#########0#########1#########2#########3##########
namespace JobManager.CmdTools.N11NcTo12NcRename_2014_10
{
    // ---------------------------------------------------------------------------------------------------------------------------------
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        // -----------------------------------------------------------------------------------------------------------------------------
        private JobManager.CmdTools.N11NcTo12NcRename_2014_10.CLAs_cls CLAs_Obj;
        /// <summary>
        /// Receives the post actions queued during evaluation and writes them; job objects
        /// themselves are read through CLAGlobal.Instance instead.
        /// </summary>
        private JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;


        /// <summary>
        /// Functions to be performed
        /// </summary>
        private JF_Return_cls InputListGen()
        {
            // This object is returned when the input list cannot be written, else the result of
            // JobData2Result_Write.
            JF_Return_cls return_Obj = new JF_Return_cls();


            #region create List
            var fileContentList = new List<string>();
            StringBuilder fileContent = new StringBuilder();
            foreach (var objectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // The class comparison ignores case here, so both "i" and "I" count as items.
                if (objectData_Obj.ObjectClass.ToUpper().Equals("I"))
                {
                    string outputString = String.Format("{0};{1}", objectData_Obj.ObjectIr.ItemName, objectData_Obj.ObjectPuid);
                    if (!fileContentList.Contains(outputString))
                    {
                        fileContentList.Add(outputString);
                        fileContent.AppendLine(outputString);
                    }
                }
            }
            #endregion create List

            #region write file (InputList_DPNE)
            bool isErrorWhileWritingFile = false;
            try
            {
                // An existing list is deleted and replaced; deletion and write share one try, so a
                // failure in either marks the whole step as failed.
                if (System.IO.File.Exists(CLAs_Obj.InputList_DPNE))
                {
                    System.IO.File.Delete(CLAs_Obj.InputList_DPNE);
                }
                System.IO.File.WriteAllText(CLAs_Obj.InputList_DPNE, fileContent.ToString());
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on writing the inputList to file [" + CLAs_Obj.InputList_DPNE + "]", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
                isErrorWhileWritingFile = true;
                return_Obj.Ex = ex;
            }
            #endregion write file (InputList_DPNE)

            #region set process state of all objects
            // The outcome depends only on whether the file write succeeded, and every object of
            // any class gets it; on failure only code and state are set, and any earlier message
            // stays.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                if (!isErrorWhileWritingFile)
                {
                    objectData_Obj.ProcessData_Obj.ProcessResultCode = "JM-999001";
                    objectData_Obj.ProcessData_Obj.ProcessState = "D.UNK";
                    objectData_Obj.ProcessData_Obj.ProcessResultMsg = "UNKNOWN";
                }
                else
                {
                    objectData_Obj.ProcessData_Obj.ProcessResultCode = "100";
                    objectData_Obj.ProcessData_Obj.ProcessState = "[11NcTo12Nc:ERR:InputList]";
                }
            }
            // This runs after the codes above are set, so the interpreter sees the new values;
            // each object is copied into a local because a foreach variable cannot be passed by
            // ref.
            var procStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                var objectData_Obj = objectDataCur_Obj;
                objectData_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                objectData_Obj.ObjectProcStateColStatusCur = procStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                objectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            }
            #endregion set process state of all objects

            #region persist data
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;
            // Persisting also happens after a failed write, so the error codes reach the stored
            // job data.
            var jobsOutPersistMsg_objStr = CLAGlobal.Instance.JobData2Result_Write();
            #endregion  persist data

            // On a write failure the caller gets the object holding the exception and the persist
            // result is dropped; otherwise the persist result is returned.
            return isErrorWhileWritingFile ? return_Obj : jobsOutPersistMsg_objStr;
        }

        private JF_Return_cls ResutEvaluation()
        {
            JF_Return_cls return_Obj = new JF_Return_cls();


            // Read before the log. A missing or unreadable result file gives an empty log, so every
            // item is then marked as not found in the result file.
            ResultLog_cls refreshedPartsLog = ResultLog_cls.ReadFromXml(CLAs_Obj.ResultXml_DPNE) ?? new ResultLog_cls();
            bool dryRun = false;
            string procLogFile_str = "";
            try
            {
                // A missing or unreadable log leaves the text empty; this only means dry run is
                // not detected, and evaluation still goes on.
                procLogFile_str = System.IO.File.ReadAllText(CLAs_Obj.LogFile_DPNE);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on reading process log file: " + CLAs_Obj.LogFile_DPNE, true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
            }
            // Both sides are upper-cased, giving a case-insensitive substring search anywhere in
            // the log.
            if (procLogFile_str.ToUpper().Contains("Running in DRYRUN mode".ToUpper()))
            {
                dryRun = true;
            }

            // copy process status and classification
            foreach (ObjectData_cls objectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                if (objectData_Obj.ObjectClass.ToUpper().Equals("I"))
                {
                    objectData_Obj.ProcessData_Obj.ProcessResultCode = "100";
                    objectData_Obj.ProcessData_Obj.ProcessResultMsg = String.Format("[11NcTo12Nc:ERR:not found in result file]");
                    objectData_Obj.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(CLAs_Obj.LogFile_DPNE);
                    // Every result entry is checked. If several share a PUID, each one runs: the
                    // last overwrites code and message, while extended data collects all of them.
                    foreach (var item in refreshedPartsLog.ItemIDs)
                    {
                        if (item.ItemPuidtoProcess.Equals(objectData_Obj.ObjectPuid))
                        {
                            objectData_Obj.ProcessData_Obj.ProcessResultCode = item.ResultCode;
                            objectData_Obj.ProcessData_Obj.ProcessResultMsg = String.Format("[11NcTo12Nc:{0}]", item.ResultMsg);
                            bool hasWarning = objectData_Obj.ProcessData_Obj.ProcessResultHasWarning;
                            // TryParse always writes its out value, so the value read just above
                            // is replaced; text other than true or false (ignoring case) gives
                            // false.
                            bool.TryParse(item.ResultWRN, out hasWarning);
                            objectData_Obj.ProcessData_Obj.ProcessResultHasWarning = hasWarning;
                            // Extended data is appended rather than replaced, e.g. "[Item:A1 ->
                            // B1][Rev:01 -> 02]" for one item with one revision.
                            objectData_Obj.ProcessData_Obj.ProcessResultExtendedData += string.Format("[Item:{0} -> {1}]", item.ItemIDtoProcess, item.ItemIDProcessed);

                            if (item.RevIDs != null)
                            {
                                foreach (var rev in item.RevIDs)
                                {
                                    objectData_Obj.ProcessData_Obj.ProcessResultExtendedData += string.Format("[Rev:{0} -> {1}]", rev.RevIDtoProcess, rev.RevIDProcessed);
                                }
                            }
                            // In dry run a success becomes -1, which also keeps the post action
                            // block below from running.
                            if (objectData_Obj.ProcessData_Obj.ProcessResultCode.Equals("0") & dryRun)
                            {
                                objectData_Obj.ProcessData_Obj.ProcessResultCode = "-1";
                            }
                            #region check which file are fine and write post activty execution commands
                            if (objectData_Obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                            {
                                // The clone takes the new item id to give its CLI item id. The live
                                // object itself is left unchanged.
                                var objectData_clone_Obj = (ObjectData_cls)CloneObject(objectData_Obj);
                                objectData_clone_Obj.ObjectCliNameParse_Obj.Item = item.ItemIDProcessed;
                                // The action is keyed by the live object's table ID and output CLI
                                // name. It sets the name to the new item id and the CLI name to
                                // the one built on the clone.
                                var postAction_Obj = new PostAction_cls(objectData_Obj.Objects_tbl_ID, objectData_Obj.ObjectCliNameForOutput, PostActionEnum.Update);
                                postAction_Obj.ObjectDataToUpdate.Add(new ObjectDataToUpdate_cls("ObjectName", item.ItemIDProcessed));
                                postAction_Obj.ObjectDataToUpdate.Add(new ObjectDataToUpdate_cls("ObjectCliName", objectData_clone_Obj.ObjectCliNameParse_Obj.ItemIdCLI));
                                CLAGlobal_Obj.JobData4PostAction.PostActions.Add(postAction_Obj);

                                if (item.RevIDs != null)
                                {
                                    foreach (var rev in item.RevIDs)
                                    {
                                        foreach (var objectDataIr_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                                        {
                                            // For a matching item and revision, the new CLI name
                                            // uses the new item id and the new revision id, joined
                                            // by the parser's SplitChar.
                                            if (objectDataIr_Obj.ObjectClass.Equals("IR") & objectDataIr_Obj.ObjectIr.ItemName.Equals(item.ItemIDtoProcess) & objectDataIr_Obj.ObjectIr.Rev.Equals(rev.RevIDtoProcess))
                                            {
                                                var objectDataIr_clone_Obj = (ObjectData_cls)CloneObject(objectDataIr_Obj);
                                                var postActionIr_Obj = new PostAction_cls(objectDataIr_Obj.Objects_tbl_ID, objectDataIr_Obj.ObjectCliNameForOutput, PostActionEnum.Update);
                                                String objectId = String.Format("{0}{1}{2}", item.ItemIDProcessed, objectDataIr_clone_Obj.ObjectCliNameParse_Obj.SplitChar, rev.RevIDProcessed);
                                                objectDataIr_clone_Obj.ObjectId = objectId;
                                                objectDataIr_clone_Obj.ObjectCliNameParse_Obj.Rev = rev.RevIDProcessed;
                                                objectDataIr_clone_Obj.ObjectCliNameParse_Obj.Item = item.ItemIDProcessed;
                                                objectDataIr_clone_Obj.ObjectCliName = objectDataIr_clone_Obj.ObjectCliNameParse_Obj.IrNameCLI;
                                                postActionIr_Obj.ObjectDataToUpdate.Add(new ObjectDataToUpdate_cls("ObjectCliName", objectDataIr_clone_Obj.ObjectCliNameParse_Obj.IrNameCLI));
                                                CLAGlobal_Obj.JobData4PostAction.PostActions.Add(postActionIr_Obj);
                                            }
                                            else if (objectDataIr_Obj.ObjectClass.Equals("IR") & objectDataIr_Obj.ObjectIr.ItemName.Equals(item.ItemIDtoProcess))
                                            {
                                                var objectDataIr_clone_Obj = (ObjectData_cls)CloneObject(objectDataIr_Obj);
                                                var postActionIr_Obj = new PostAction_cls(objectDataIr_Obj.Objects_tbl_ID, objectDataIr_Obj.ObjectCliNameForOutput, PostActionEnum.Update);
                                                String objectId = String.Format("{0}{1}{2}", item.ItemIDProcessed, objectDataIr_clone_Obj.ObjectCliNameParse_Obj.SplitChar, objectDataIr_Obj.ObjectIr.Rev);
                                                objectDataIr_clone_Obj.ObjectId = objectId;
                                                objectDataIr_clone_Obj.ObjectCliNameParse_Obj.Rev = objectDataIr_Obj.ObjectIr.Rev;
                                                objectDataIr_clone_Obj.ObjectCliNameParse_Obj.Item = item.ItemIDProcessed;
                                                objectDataIr_clone_Obj.ObjectCliName = objectDataIr_clone_Obj.ObjectCliNameParse_Obj.IrNameCLI;
                                                postActionIr_Obj.ObjectDataToUpdate.Add(new ObjectDataToUpdate_cls("ObjectCliName", objectDataIr_clone_Obj.ObjectCliNameParse_Obj.IrNameCLI));
                                                CLAGlobal_Obj.JobData4PostAction.PostActions.Add(postActionIr_Obj);
                                            }

                                            #region rename master file of dataset
                                            // Only UGMASTER datasets, compared ignoring case, are
                                            // renamed. Their id joins item and revision with a
                                            // hyphen rather than SplitChar, e.g. item B100 with
                                            // revision 02 gives "B100-02", and the CLI name comes
                                            // from DefaultObjectCliName.
                                            if (objectDataIr_Obj.ObjectClass.Equals("DS") & objectDataIr_Obj.ObjectIr.ItemName.Equals(item.ItemIDtoProcess) & objectDataIr_Obj.ObjectIr.Rev.Equals(rev.RevIDtoProcess) & objectDataIr_Obj.ObjectType.ToUpper().Equals(UgDataSetTypeNamesTc_Enum.UGMASTER.ToString().ToUpper()))
                                            {
                                                var objectDataDs_clone_Obj = (ObjectData_cls)CloneObject(objectDataIr_Obj);
                                                var postActionDs_Obj = new PostAction_cls(objectDataIr_Obj.Objects_tbl_ID, objectDataIr_Obj.ObjectCliNameForOutput, PostActionEnum.Update);
                                                String objectId = String.Format("{0}-{1}", item.ItemIDProcessed, rev.RevIDProcessed);
                                                objectDataDs_clone_Obj.ObjectId = objectId;
                                                objectDataDs_clone_Obj.ObjectCliNameParse_Obj.Rev = rev.RevIDProcessed;
                                                objectDataDs_clone_Obj.ObjectCliNameParse_Obj.Item = item.ItemIDProcessed;
                                                objectDataDs_clone_Obj.ObjectCliNameParse_Obj.ObjectId = objectId;
                                                objectDataDs_clone_Obj.ObjectCliName = objectDataDs_clone_Obj.ObjectCliNameParse_Obj.DefaultObjectCliName;
                                                postActionDs_Obj.ObjectDataToUpdate.Add(new ObjectDataToUpdate_cls("ObjectCliName", objectDataDs_clone_Obj.ObjectCliNameParse_Obj.DefaultObjectCliName));
                                                CLAGlobal_Obj.JobData4PostAction.PostActions.Add(postActionDs_Obj);
                                            }
                                            else if (objectDataIr_Obj.ObjectClass.Equals("DS") & objectDataIr_Obj.ObjectIr.ItemName.Equals(item.ItemIDtoProcess) & objectDataIr_Obj.ObjectType.ToUpper().Equals(UgDataSetTypeNamesTc_Enum.UGMASTER.ToString().ToUpper()))
                                            {
                                                var objectDataDs_clone_Obj = (ObjectData_cls)CloneObject(objectDataIr_Obj);
                                                var postActionDs_Obj = new PostAction_cls(objectDataIr_Obj.Objects_tbl_ID, objectDataIr_Obj.ObjectCliNameForOutput, PostActionEnum.Update);
                                                String objectId = String.Format("{0}-{1}", item.ItemIDProcessed, objectDataIr_Obj.ObjectIr.Rev);
                                                objectDataDs_clone_Obj.ObjectId = objectId;
                                                objectDataDs_clone_Obj.ObjectCliNameParse_Obj.Rev = objectDataIr_Obj.ObjectIr.Rev;
                                                objectDataDs_clone_Obj.ObjectCliNameParse_Obj.Item = item.ItemIDProcessed;
                                                objectDataDs_clone_Obj.ObjectCliNameParse_Obj.ObjectId = objectId;
                                                objectDataDs_clone_Obj.ObjectCliName = objectDataDs_clone_Obj.ObjectCliNameParse_Obj.DefaultObjectCliName;
                                                postActionDs_Obj.ObjectDataToUpdate.Add(new ObjectDataToUpdate_cls("ObjectCliName", objectDataDs_clone_Obj.ObjectCliNameParse_Obj.DefaultObjectCliName));
                                                CLAGlobal_Obj.JobData4PostAction.PostActions.Add(postActionDs_Obj);
                                            }
                                            #endregion rename master file of dataset
                                        }
                                    }
                                }
                            }
                            #endregion check which file are fine and write post activty execution commands
                        }
                    }
                    // Copies the item's final code, message, extended data and link to every non-I
                    // object with the same item name, such as revisions and datasets; the warning
                    // flag is not copied. This runs after the result loop, so the copied values
                    // are final.
                    foreach (var objectDataIr_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        if (!objectDataIr_Obj.ObjectClass.ToUpper().Equals("I") & objectDataIr_Obj.ObjectIr.ItemName.Equals(objectData_Obj.ObjectIr.ItemName))
                        {
                            objectDataIr_Obj.ProcessData_Obj.ProcessResultCode = objectData_Obj.ProcessData_Obj.ProcessResultCode;
                            objectDataIr_Obj.ProcessData_Obj.ProcessResultMsg = objectData_Obj.ProcessData_Obj.ProcessResultMsg;
                            objectDataIr_Obj.ProcessData_Obj.ProcessResultExtendedData = objectData_Obj.ProcessData_Obj.ProcessResultExtendedData;
                            objectDataIr_Obj.ProcessData_Obj.ProcessResultLink = objectData_Obj.ProcessData_Obj.ProcessResultLink;
                        }
                    }
                }
            }

            #region set process status of all objects
            // This is the same state step as in InputListGen, now over codes that include the
            // copied ones.
            var procStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls objectDataCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                var objectData_Obj = objectDataCur_Obj;
                objectData_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                objectData_Obj.ObjectProcStateColStatusCur = procStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                objectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            }
            #endregion set process status of all objects

            #region persist data
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;
            // Post actions are written before the job result, and only the result write's return
            // value reaches the caller.
            CLAGlobal_Obj.JobData4PostAction_Write();
            var jobsOutPersistMsg_objStr = CLAGlobal.Instance.JobData2Result_Write();
            #endregion

            return jobsOutPersistMsg_objStr;
        }


        /// <summary>
        /// Tools
        /// </summary>
        private Object CloneObject(Object obj)
        {
            Object objResult;
            // Makes a deep copy by binary serializing into a memory stream and reading it back, so
            // obj and everything it references must be serializable; the Clone context is passed
            // to any serialization callbacks of those types.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                //Serialize it
                System.Runtime.Serialization.StreamingContext context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bi = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null, context);
                bi.Serialize(ms, obj);

                // The stream must be rewound after writing, or Deserialize would start at the end
                // and find no data.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                //Deserialize data and return it
                objResult = bi.Deserialize(ms);
            }
            return objResult;
        }

        public string VersionStamp
        {
            get { return "(V2015-08-14.03/A.Dev)"; }
        }

        public string CmdToolName
        {
            get { return "N11NcTo12NcRename_2014_10"; }
        }

        /// <summary>
        /// Exposes the parsed settings to the caller through their base type.
        /// </summary>
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get { return CLAs_Obj; }
        }

        public Main_cls(CLAs_cls CLAs_Obj_p, JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            CLAGlobal_Obj = CLAGlobal_Obj_p;
        }

        public JF_Return_cls MainExecute()
        {
            // An unknown sub action puts an error message on the returned object.
            JF_Return_cls return_Obj = new JF_Return_cls();
            // Dispatch is on the parsed enum; UnKown and any undefined numeric value fall to
            // default.
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.InputListGen:
                    return_Obj = InputListGen();
                    break;
                case CLAs_cls.SubAction_Enums.ResultEval:
                    return_Obj = ResutEvaluation();
                    break;
                default:
                    // The raw SubAction text is echoed back so the caller sees what was given; a
                    // null value prints as empty.
                    return_Obj.ErrMsg = String.Format("No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    break;
            }
            return return_Obj;
        }
    }
}
