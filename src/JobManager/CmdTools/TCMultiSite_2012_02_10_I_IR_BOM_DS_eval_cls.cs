/*
 * Compares a pre-site and a post-site XML snapshot of each item or item revision, with its BOMs,
 * datasets and named references, and writes the outcome back into the shared job data. Run
 * collects the objects to check from CLAGlobal.Instance.JobData1ToProcess, one per item name or
 * item-revision name, finds their pre and post XML files with JobMgrDataOrgFileNameGet, and passes
 * the loaded snapshots to Compare. Compare creates a fresh log file and runs the item, revision,
 * BOM, dataset and named-reference checks in that order, each returning a result section. It then
 * folds all sections into one result code, message and warning flag on the object. Run copies each
 * result to every job entry with the same key, sets process states and end times, and writes the
 * job result. UserMappingObj is created in Run and every compare method reads it, so those methods
 * must not run before Run.
 */
using System;
using JobManager.CmdTools.TcMultiSite_2012_02;
using JobManagerResultSections;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using System.Collections.Generic;
using System.Management;
using Microsoft.VisualBasic;
using System.Linq;

namespace JobManager.CmdTools
{
    //Info:
    //This class is used for file comparism
    public class TCMultiSite_2012_02_10_I_IR_BOM_DS_eval_cls
    {
        /// <summary>
        /// Command-line settings given to the constructor; they choose "I" or "IR" mode, which
        /// checks run, the exclusion lists and the user mapping file.
        /// </summary>
        private ClAs_cls CLAs_obj;
        /// <summary>
        /// Built at the start of Run from CLAs_obj.UserMappingFile_DPNE; each user comparison
        /// passes both sides through it first.
        /// </summary>
        private UserMapping_cls UserMappingObj;
        /// <summary>
        /// The argument is passed by ref, but only its reference is stored here and the parameter
        /// is never reassigned.
        /// </summary>
        public TCMultiSite_2012_02_10_I_IR_BOM_DS_eval_cls(ref ClAs_cls CLAs_obj_p)
        {
            this.CLAs_obj = CLAs_obj_p;
        }
        /// <summary>
        /// Returns the object from CLAGlobal.Instance.JobData2Result_Write on success; any
        /// exception that reaches the outer catch returns a new JF_Return_cls holding that
        /// exception instead, and then the job result is not written.
        /// </summary>
        public JF_Return_cls Run()
        {
            try
            {
                // Must come before any comparison, since every user check in the compare methods
                // calls UserMappingObj.
                this.UserMappingObj = new UserMapping_cls(this.CLAs_obj.UserMappingFile_DPNE);

                Controller.Tools.Pause("#Step1: in I_IR_BOM_DS_eval_cls.RUN");
                // Keyed by ItemName in "I" mode and by ItemNameRev in "IR" mode. The first job
                // entry with a key wins, so each item or revision is compared only once even if
                // the job lists it several times.
                Dictionary<string, ObjectData_cls> objectsToProcessDistinct = new Dictionary<string, ObjectData_cls>();
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "JobData1ToProcess.ObjectDataSet_Obj.Values.Count", CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Count);
                foreach (var ObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "CLAs_obj.ClassOutType.ToUpper", this.CLAs_obj.ClassOutType.ToUpper());
                    string classOutType = this.CLAs_obj.ClassOutType.ToUpper();
                    if (classOutType.Equals(ObjectClass_enum.I.ToString()))
                    {
                        // In "I" mode only entries whose class is exactly "I" are taken; for
                        // example two "I" entries named A and one "IR" entry named A give a single
                        // key A.
                        if (ObjectData_Obj.ObjectClass.Equals(ObjectClass_enum.I.ToString()) && !objectsToProcessDistinct.ContainsKey(ObjectData_Obj.ObjectIr.ItemName))
                        {
                            objectsToProcessDistinct.Add(ObjectData_Obj.ObjectIr.ItemName, ObjectData_Obj);
                        }
                    }
                    else if (classOutType.Equals(ObjectClass_enum.IR.ToString()))
                    {
                        // In "IR" mode only entries of class "IR" qualify, and their key is
                        // ItemNameRev, so two revisions of one item stay separate.
                        if (ObjectData_Obj.ObjectClass.Equals(ObjectClass_enum.IR.ToString()) && !objectsToProcessDistinct.ContainsKey(ObjectData_Obj.ObjectIr.ItemNameRev))
                        {
                            objectsToProcessDistinct.Add(ObjectData_Obj.ObjectIr.ItemNameRev, ObjectData_Obj);
                        }
                    }
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "ObjectData_Obj.ObjectCL", ObjectData_Obj.ObjectClass);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "ObjectData_Obj.ObjectCL.Equals('I')", ObjectData_Obj.ObjectClass.Equals("I"));
                    Controller.Tools.Pause("#Debug: ObjectData_Obj.ObjectClass");
                }


                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "objectsToProcessDistinct.Values.Count", objectsToProcessDistinct.Values.Count);
                // Second pass: each distinct object gets its pre and post XML paths, is compared
                // if both files exist, and otherwise is marked with code "10".
                foreach (var objectDataSet_ObjX in objectsToProcessDistinct.Values)
                {
                    ObjectData_cls objectDataSet_Obj = objectDataSet_ObjX;
                    // Each distinct object starts from code "0" and an empty message before its
                    // paths are built and compared.
                    objectDataSet_Obj.ProcessData_Obj.ProcessResultCode = "0";
                    objectDataSet_Obj.ProcessData_Obj.ProcessResultMsg = "";

                    // Both calls use the same root and object and differ only in the Pre/Post
                    // kind. This puts the digits 1 and 2 into the file names; each call also
                    // creates the object's directory if needed.
                    string xmlFile_pre_DPNE = JobMgrDataOrgFileNameGet(ref objectDataSet_Obj, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, PrePostEnum.Pre);
                    string xmlFile_post_DPNE = JobMgrDataOrgFileNameGet(ref objectDataSet_Obj, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, PrePostEnum.Post);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "xmlFile_pre_DPNE 1", xmlFile_pre_DPNE);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "xmlFile_post_DPNE 1", xmlFile_post_DPNE);

                    // In "IR" mode both paths are passed through LastDirRemoveFromFilename before
                    // the existence check, so the XML files are looked up in a different directory
                    // than the one JobMgrDataOrgFileNameGet returned.
                    if (this.CLAs_obj.ClassOutType.ToUpper().Equals("IR"))
                    {
                        xmlFile_pre_DPNE = LastDirRemoveFromFilename(xmlFile_pre_DPNE);
                        xmlFile_post_DPNE = LastDirRemoveFromFilename(xmlFile_post_DPNE);
                    }

                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "xmlFile_pre_DPNE 2", xmlFile_pre_DPNE);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "xmlFile_post_DPNE 2", xmlFile_post_DPNE);


                    // Both paths must be non-empty and both files must exist; only then are the
                    // snapshots read with I_IR_BOM_DS_Info_cls.ReadFromXml and handed to Compare,
                    // which fills in the object's result.
                    Controller.Tools.Pause("#Step2: CheckFiles");
                    //Check if files exisits
                    if (!String.IsNullOrEmpty(xmlFile_pre_DPNE) && !String.IsNullOrEmpty(xmlFile_post_DPNE) && System.IO.File.Exists(xmlFile_pre_DPNE) && System.IO.File.Exists(xmlFile_post_DPNE))
                    {
                        I_IR_BOM_DS_Info_cls preSite_obj = I_IR_BOM_DS_Info_cls.ReadFromXml(xmlFile_pre_DPNE);
                        I_IR_BOM_DS_Info_cls postSite_obj = I_IR_BOM_DS_Info_cls.ReadFromXml(xmlFile_post_DPNE);


                        this.Compare(ref objectDataSet_Obj, preSite_obj, postSite_obj);
                    }
                    else
                    {
                        // The message names only the file that is absent: if pre exists it names
                        // post, if post exists it names pre, and if neither exists it names both.
                        string file = "";
                        if (System.IO.File.Exists(xmlFile_pre_DPNE))
                        {
                            file = String.Concat("(post [", xmlFile_post_DPNE, "])");
                        }
                        else if (System.IO.File.Exists(xmlFile_post_DPNE))
                        {
                            file = String.Concat("(pre [", xmlFile_pre_DPNE, "])");
                        }
                        else
                        {
                            file = String.Concat("(pre  [", xmlFile_pre_DPNE, "] & post [", xmlFile_post_DPNE, "])");
                        }
                        objectDataSet_Obj.ProcessData_Obj.ProcessResultMsg = String.Format("[XML:ERR extracted xml file {0} could not be found]", file);
                        objectDataSet_Obj.ProcessData_Obj.ProcessResultCode = "10";
                    }
                }

                // Third pass: results of each compared object are copied to every job entry that
                // has the same key under the current mode, including the entry it came from.
                foreach (var objectsProcDis in objectsToProcessDistinct.Values)
                {
                    foreach (var objInfoProcessedOrg_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        bool objectEqual = false;
                        string classOut = this.CLAs_obj.ClassOutType.ToUpper();
                        // In "I" mode the match is only on ItemName, without checking ObjectClass,
                        // so an entry of another class with the same item name also receives the
                        // copied result.
                        if (classOut.Equals(ObjectClass_enum.I.ToString()))
                        {
                            if (objectsProcDis.ObjectIr.ItemName.Equals(objInfoProcessedOrg_Obj.ObjectIr.ItemName))
                            {
                                objectEqual = true;
                            }
                        }
                        else if (classOut.Equals(ObjectClass_enum.IR.ToString()))
                        {
                            if (objectsProcDis.ObjectIr.ItemNameRev.Equals(objInfoProcessedOrg_Obj.ObjectIr.ItemNameRev))
                            {
                                objectEqual = true;
                            }
                        }

                        #region Fill object data to orig data
                        // All six ProcessData_Obj result fields are copied together, so duplicate
                        // entries end up with the same code, message, link, state and warning flag
                        // as the compared object.
                        if (objectEqual)
                        {
                            objInfoProcessedOrg_Obj.ProcessData_Obj.ProcessResultCode = objectsProcDis.ProcessData_Obj.ProcessResultCode;
                            objInfoProcessedOrg_Obj.ProcessData_Obj.ProcessResultMsg = objectsProcDis.ProcessData_Obj.ProcessResultMsg;
                            objInfoProcessedOrg_Obj.ProcessData_Obj.ProcessResultExtendedData = objectsProcDis.ProcessData_Obj.ProcessResultExtendedData;
                            objInfoProcessedOrg_Obj.ProcessData_Obj.ProcessResultLink = objectsProcDis.ProcessData_Obj.ProcessResultLink;
                            objInfoProcessedOrg_Obj.ProcessData_Obj.ProcessState = objectsProcDis.ProcessData_Obj.ProcessState;
                            objInfoProcessedOrg_Obj.ProcessData_Obj.ProcessResultHasWarning = objectsProcDis.ProcessData_Obj.ProcessResultHasWarning;
                        }
                        #endregion
                    }
                }

                #region Set ProcessState
                // Every job entry, compared or not, gets the job's state column and a state worked
                // out by ProcessStateInterpreted from its current result data.
                ProcessStateInterpreted_cls processInterpreter = new ProcessStateInterpreted_cls();
                foreach (var itemX in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls item = itemX;
                    // The state column is set on the item before ProcessStateInterpreted runs and
                    // is read from the job data, so every entry uses the same column.
                    item.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    item.ObjectProcStateColStatusCur = processInterpreter.ProcessStateInterpreted(ref item, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    item.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
                // The whole job's end time is set after the per-object end times, so it is never
                // earlier than any of them.
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

                CLAGlobal.Instance.JobData1ToProcess = CLAGlobal.Instance.JobData1ToProcess;
                // Writes the job data, now holding all copied results and states, and its return
                // value becomes Run's result.
                JF_Return_cls returnObj = CLAGlobal.Instance.JobData2Result_Write();
                #endregion


                return returnObj;
            }
            catch (Exception ex)
            {
                // Any failure inside Run, including one from reading a snapshot or from a
                // comparison, ends here; the job result is then not written and the caller gets
                // the exception in Ex.
                JF_Return_cls returnObj = new JF_Return_cls();
                returnObj.Ex = ex;
                return returnObj;
            }
        }
        /// <summary>
        /// Rebuilds a path from JF_ToolsFile.ParsePath_DPMinus1 and JF_ToolsFile.ParsePath_NE of
        /// the same input; Run uses it only in "IR" mode on the pre and post XML paths.
        /// </summary>
        private string LastDirRemoveFromFilename(string file_DPNE_p)
        {
            string lastDir = JF_ToolsFile.ParsePath_NE(file_DPNE_p);
            return System.IO.Path.Combine(JF_ToolsFile.ParsePath_DPMinus1(file_DPNE_p), lastDir);
        }
        /// <summary>
        /// This function creates the file name for log or xml files
        /// </summary>
        /// <param name="extention_E_p">The file extention</param>
        /// <returns></returns>
        public static string JobMgrDataOrgFileNameGet(ref ObjectData_cls objectDataSet_Obj_p, string JobMgrDataOrg_Root_DP_p, PrePostEnum Pre_Post_Extention_p, string extention_E_p = ".xml")
        {
            // Returns the full path of a per-object data file, or "" when a needed directory
            // cannot be created. In that case it appends an error to the object's message and sets
            // code "99", which is why the object is passed by ref.
            string retVal = "";
            // The per-object directory is derived from the object and the root by
            // Controller.Tools, and the method creates it if it does not exist.
            string rootDir_Obj_DP = Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(objectDataSet_Obj_p, JobMgrDataOrg_Root_DP_p);

            //create out dir
            try
            {
                if (!System.IO.Directory.Exists(rootDir_Obj_DP))
                {
                    System.IO.Directory.CreateDirectory(rootDir_Obj_DP);
                }
            }
            catch (Exception ex)
            {
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += String.Format("[{0}:ERR Creating JobMgrDataOrgDir]", rootDir_Obj_DP);
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "99";
                return "";
            }

            #region Cosmetic
            // Accepts the extension with or without a dot: "log" and ".log" both become ".log".
            if (!extention_E_p.StartsWith("."))
            {
                extention_E_p = "." + extention_E_p;
            }

            // Maps the kind to a digit for the file name: Pre gives "1", Post gives "2",
            // PrePost_compare gives "3". Any other member leaves it empty.
            string Pre_Post_Extention = "";
            switch (Pre_Post_Extention_p)
            {
                case PrePostEnum.Pre:
                    Pre_Post_Extention = "1";
                    break;
                case PrePostEnum.Post:
                    Pre_Post_Extention = "2";
                    break;
                case PrePostEnum.PrePost_compare:
                    Pre_Post_Extention = "3";
                    break;
            }
            #endregion

            // Pre and post XML names always use the CLI item ID. Only the compare log of an "IR"
            // object switches to ItemRev, which keeps logs of different revisions of one item
            // apart. The & evaluates both sides, so ObjectClass is read in every case.
            string itemID = objectDataSet_Obj_p.ObjectCliNameParse_Obj.ItemIdCLI;
            if (objectDataSet_Obj_p.ObjectClass.ToUpper().Equals("IR") & Pre_Post_Extention_p == PrePostEnum.PrePost_compare)
            {
                itemID = objectDataSet_Obj_p.ObjectCliNameParse_Obj.ItemRev;
            }

            // Characters not allowed in file names are replaced by "_" before the ID is used in
            // the name.
            itemID = JF_ToolsFile.FileNameRemoveForbiddenChars(itemID, "_");


            // For item ID 4711 and kind Pre with the default extension this gives
            // "I_IR_BOM_DS_Info_4711_1-Pre.xml". For the compare log it gives
            // "I_IR_BOM_DS_Info_4711_3-PrePost_compare.log", since the enum member name follows
            // the digit.
            string fileName = String.Format("I_IR_BOM_DS_Info_{0}_{1}-{2}{3}", itemID, Pre_Post_Extention, Pre_Post_Extention_p.ToString(), extention_E_p);

            // The 255-character limit is checked against the whole combined path, not just the
            // file name.
            retVal = System.IO.Path.Combine(rootDir_Obj_DP, fileName);
            //Check filename length (some OS only accept file names with a lenght up to 255 chars)
            if (retVal.Length > 255)
            {
                // Over-long paths move to one shared "00-FileNameToLong" folder directly under the
                // root given by the caller, not under the object's own directory, keeping the same
                // file name.
                string subDir = System.IO.Path.Combine(JobMgrDataOrg_Root_DP_p, "00-FileNameToLong");
                try
                {
                    if (!System.IO.Directory.Exists(subDir))
                    {
                        System.IO.Directory.CreateDirectory(subDir);
                    }
                }
                catch (Exception ex)
                {
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += String.Format("[{0}:ERR Creating JobMgrDataOrgDir]", subDir);
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "99";
                    return "";
                }
      
                // Creation failures for this folder are handled like those for the object
                // directory, with code "99" and a return of "".
                retVal = System.IO.Path.Combine(subDir, fileName);
            }

            return retVal;
        }
        /// <summary>
        /// Builds the compare log and the result sections for one object from its loaded pre and
        /// post snapshots. It then stores the overall message, code, warning flag and log path in
        /// the object's ProcessData_Obj.
        /// </summary>
        private void Compare(ref ObjectData_cls ObjectData_obj_p, I_IR_BOM_DS_Info_cls pre_obj_p, I_IR_BOM_DS_Info_cls post_obj_p)
        {

            // Uses the compare kind and ".log", so the file name ends in "3-PrePost_compare.log";
            // it may also set code "99" on the object if the directory cannot be created.
            string compareFile_DPNE = JobMgrDataOrgFileNameGet(ref ObjectData_obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, PrePostEnum.PrePost_compare, ".log");
            // Any old log is deleted first because every write below appends, so a rerun would
            // otherwise add to the old content. If deletion fails, the error is only printed and
            // new lines are appended to the old file.
            if (System.IO.File.Exists(compareFile_DPNE))
            {
                try
                {
                    System.IO.File.Delete(compareFile_DPNE);
                }
                catch (Exception ex)
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("Error on deleting file [{0}]", compareFile_DPNE));
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }
            }

            // The header goes in first, so every later error block follows the version, date and
            // item lines.
            this.HeaderToLogFile(compareFile_DPNE, ObjectData_obj_p.ObjectCliName);
            ResultSecs_cls ResultSecs_all_Obj = new ResultSecs_cls("I", "101");



            // Stays null in "I" mode, which tells CompareItemRevData to check all revisions and to
            // report revisions found only on the post site. In "IR" mode it holds the object's
            // revision and limits all checks to it.
            string revID = null;

            ResultSec_cls resultSec_Obj = null;
            // Only "I" mode compares the item itself. In "IR" mode the sections are only IR, BOM,
            // DS and NR, in that order.
            if (this.CLAs_obj.ClassOutType.ToUpper().Equals("I"))
            {
                resultSec_Obj = this.CompareItemData(pre_obj_p, post_obj_p, compareFile_DPNE);
                ResultSecs_all_Obj.ResultSec_Objs.Add(resultSec_Obj);
            }
            else if (this.CLAs_obj.ClassOutType.ToUpper().Equals("IR"))
            {
                revID = ObjectData_obj_p.ObjectIr.Rev;
            }

            // Always returns two sections, the revision section followed by the BOM section, and
            // both are added.
            List<ResultSec_cls> itemRevResultSec_Objs = this.CompareItemRevData(pre_obj_p.ItemRevInfos, post_obj_p.ItemRevInfos, compareFile_DPNE, revID);
            ResultSecs_all_Obj.ResultSec_Objs.AddRange(itemRevResultSec_Objs);

            //Compare DataSet
            List<Dataset_Info_cls> preDataset_Objs = new List<Dataset_Info_cls>();
            // Datasets are gathered from the original pre-site revision list. In "IR" mode only
            // the revision with revID counts; in any other mode every revision counts. Datasets
            // excluded by DoCompareForDataset are left out.
            foreach (ItemRev_Info_cls preITemrev_obj in pre_obj_p.ItemRevInfos)
            {
                // The condition is true either when the mode is not "IR", or when it is "IR" and
                // this revision's RevId equals revID.
                if ((this.CLAs_obj.ClassOutType.ToUpper().Equals("IR") && preITemrev_obj.RevId.Equals(revID)) || !this.CLAs_obj.ClassOutType.ToUpper().Equals("IR"))
                {
                    foreach (Dataset_Info_cls dataSetInfo_Obj in preITemrev_obj.DatasetInfos)
                    {
                        if (DoCompareForDataset(dataSetInfo_Obj))
                        {
                            preDataset_Objs.Add(dataSetInfo_Obj);
                        }
                    }
                }
            }


            // Gathered with the same filter as the pre-site list, so both sides hold the same
            // revisions and dataset exclusions.
            List<Dataset_Info_cls> postDataset_Objs = new List<Dataset_Info_cls>();
            foreach (ItemRev_Info_cls postITemrev_obj in post_obj_p.ItemRevInfos)
            {
                if ((this.CLAs_obj.ClassOutType.ToUpper().Equals("IR") && postITemrev_obj.RevId.Equals(revID)) || !this.CLAs_obj.ClassOutType.ToUpper().Equals("IR"))
                {
                    foreach (Dataset_Info_cls dataSetInfo_Obj in postITemrev_obj.DatasetInfos)
                    {
                        if (DoCompareForDataset(dataSetInfo_Obj))
                        {
                            postDataset_Objs.Add(dataSetInfo_Obj);
                        }
                    }
                }
            }
            // Both lists are passed by ref, but CompareDatasetData does not reassign them, so the
            // named references below come from these same filtered lists.
            ResultSec_cls resultSecDatset_Obj = this.CompareDatasetData(ref preDataset_Objs, ref postDataset_Objs, compareFile_DPNE);
            ResultSecs_all_Obj.ResultSec_Objs.Add(resultSecDatset_Obj);

            //Compare NamedRef
            List<NamedRef_Info_cls> preNamedRef_Objs = new List<NamedRef_Info_cls>();
            // Named references come only from datasets that passed the exclusion filter, so
            // excluding a dataset relation or type also skips its named references.
            foreach (Dataset_Info_cls dataSetInfo_Obj in preDataset_Objs)
            {
                preNamedRef_Objs.AddRange(dataSetInfo_Obj.NamedRefInfos);
            }

            List<NamedRef_Info_cls> postNamedRef_Objs = new List<NamedRef_Info_cls>();
            foreach (Dataset_Info_cls dataSetInfo_Obj in postDataset_Objs)
            {
                postNamedRef_Objs.AddRange(dataSetInfo_Obj.NamedRefInfos);
            }
            ResultSec_cls resultSecNamedRef_Obj = this.CompareNamedRefData(preNamedRef_Objs, postNamedRef_Objs, compareFile_DPNE);
            ResultSecs_all_Obj.ResultSec_Objs.Add(resultSecNamedRef_Obj);


            // Written with no trailing line break, so this summary is the last text in the log.
            string header = String.Format("Entire Result........: {0}", ResultSecs_all_Obj.EntireResMsg());
            this.addTextToFile(compareFile_DPNE, header, false);
            
            // The object's message and code come from the combined sections. The code is built by
            // EntireResCodes with ':' as the separator argument.
            ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = ResultSecs_all_Obj.EntireResMsg();
            ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = ResultSecs_all_Obj.EntireResCodes(false, ':');
            // The warning flag is only set when the combined code is "0". With any error code, the
            // flag keeps the value it had before.
            if (ObjectData_obj_p.ProcessData_Obj.ProcessResultCode.Equals("0"))
            {
                ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_all_Obj.EntireResHasWRN();
            }
            // The link points to the compare log so the result can lead to its details.
            ObjectData_obj_p.ProcessData_Obj.ProcessResultLink = compareFile_DPNE;

        }
        /// <summary>
        /// Labels the group of each logged error. ErrorResultToLogFile prints the name with "_"
        /// replaced by a space, so NAMED_REF appears as "NAMED REF".
        /// </summary>
        public enum ResultSGroupEnum
        {
            ITEM,
            ITEMREV,
            BOM,
            DATASET,
            NAMED_REF
        }
        /// <summary>
        /// Checks the item-level fields of the two snapshots one after another without stopping
        /// early, so every mismatch gets its own error block. Any mismatch sets the section to
        /// "200"/"ERR", and nothing resets it to OK afterwards.
        /// </summary>
        private ResultSec_cls CompareItemData(I_IR_BOM_DS_Info_cls pre_obj_p, I_IR_BOM_DS_Info_cls post_obj_p, string logFile_DPNE_p)
        {
            // The section starts as "0"/"OK" and keeps that only if every check below passes.
            ResultSec_cls resultSec_Obj = new ResultSec_cls("I");
            resultSec_Obj.ResCode = "0";
            resultSec_Obj.ResMsg = "OK";

            // ID and PUID are always compared, whatever the DontCheckMetaData,
            // DoNotCheckLastModUser and DoNotCheckGroups settings say.
            if (!pre_obj_p.ItemID.Equals(post_obj_p.ItemID))
            {
                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "ID", pre_obj_p.ItemID, post_obj_p.ItemID);

                resultSec_Obj.ResCode = "200";
                resultSec_Obj.ResMsg = "ERR";
            }
            else
            {
                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "ID", pre_obj_p.ItemID);
            }

            if (!pre_obj_p.ItemPUID.Equals(post_obj_p.ItemPUID))
            {
                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "PUID", pre_obj_p.ItemPUID, post_obj_p.ItemPUID);

                resultSec_Obj.ResCode = "200";
                resultSec_Obj.ResMsg = "ERR";
            }
            else
            {
                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "PUID", pre_obj_p.ItemPUID);
            }


            // All user, group and date checks are skipped when DontCheckMetaData is set. Last-mod
            // user and group can each also be turned off on their own.
            if (this.CLAs_obj.DontCheckMetaData == false)
            {
                // Users are compared after both are passed through the user mapping, so two
                // different names that map to the same value count as equal. The error block shows
                // the mapped values, not the raw ones.
                if (!this.UserMappingObj.MappedUserGet(pre_obj_p.ItemCreationUser).Equals(this.UserMappingObj.MappedUserGet(post_obj_p.ItemCreationUser)))
                {
                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Creation User", this.UserMappingObj.MappedUserGet(pre_obj_p.ItemCreationUser), this.UserMappingObj.MappedUserGet(post_obj_p.ItemCreationUser));

                    resultSec_Obj.ResCode = "200";
                    resultSec_Obj.ResMsg = "ERR";
                }
                else
                {
                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Creation User", this.UserMappingObj.MappedUserGet(pre_obj_p.ItemCreationUser));
                }
                //TC Bug workaround
                if (DateTime.Compare(pre_obj_p.ItemCreationDate, post_obj_p.ItemCreationDate) != 0 || DateTime.Compare(pre_obj_p.ItemCreationDate, new DateTime(1900, 1, 1)) == 0)
                {
                    // A date error is logged when the two dates differ, or when the pre-site date
                    // is exactly 1 Jan 1900 even if the post side matches. For example, two equal
                    // 1900-01-01 dates still give "200"/"ERR".
                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Creation Date", pre_obj_p.ItemCreationDate.ToString(), post_obj_p.ItemCreationDate.ToString());

                    resultSec_Obj.ResCode = "200";
                    resultSec_Obj.ResMsg = "ERR";
                }
                else
                {
                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Creation Date", pre_obj_p.ItemCreationDate.ToString());
                }

                // Runs only when DontCheckMetaData is off and DoNotCheckLastModUser is also off.
                if (!this.CLAs_obj.DoNotCheckLastModUser)
                {
                    if (!this.UserMappingObj.MappedUserGet(pre_obj_p.ItemLastModUser).Equals(this.UserMappingObj.MappedUserGet(post_obj_p.ItemLastModUser)))
                    {
                        this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Last Mod User", this.UserMappingObj.MappedUserGet(pre_obj_p.ItemLastModUser), this.UserMappingObj.MappedUserGet(post_obj_p.ItemLastModUser));

                        resultSec_Obj.ResCode = "200";
                        resultSec_Obj.ResMsg = "ERR";
                    }
                    else
                    {
                        this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Last Mod User", this.UserMappingObj.MappedUserGet(pre_obj_p.ItemLastModUser));
                    }
                }

                // The group is compared as a raw string, without the user mapping.
                if (!this.CLAs_obj.DoNotCheckGroups)
                {
                    if (!pre_obj_p.ItemGroup.Equals(post_obj_p.ItemGroup))
                    {
                        this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Group", pre_obj_p.ItemGroup, post_obj_p.ItemGroup);

                        resultSec_Obj.ResCode = "200";
                        resultSec_Obj.ResMsg = "ERR";
                    }
                    else
                    {
                        this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Group", pre_obj_p.ItemGroup);
                    }
                }

                //TC Bug workaround
                if (DateTime.Compare(pre_obj_p.ItemLastModDate, post_obj_p.ItemLastModDate) != 0 || DateTime.Compare(pre_obj_p.ItemLastModDate, new DateTime(1900, 1, 1)) == 0)
                {
                    // The last-mod date follows the same rule as the creation date, including the
                    // 1 Jan 1900 case on the pre side.
                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Last Mod Date", pre_obj_p.ItemLastModDate.ToString(), post_obj_p.ItemLastModDate.ToString());

                    resultSec_Obj.ResCode = "200";
                    resultSec_Obj.ResMsg = "ERR";
                }
                else
                {
                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Last Mod Date", pre_obj_p.ItemLastModDate.ToString());
                }
            }

            // The name is compared even when DontCheckMetaData is set.
            if (!pre_obj_p.ItemName.Equals(post_obj_p.ItemName))
            {
                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Name", pre_obj_p.ItemName, post_obj_p.ItemName);

                resultSec_Obj.ResCode = "200";
                resultSec_Obj.ResMsg = "ERR";
            }
            else
            {
                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEM, pre_obj_p.ItemID, "Name", pre_obj_p.ItemName);
            }

            // The returned section is labelled "I" and holds "0"/"OK" or "200"/"ERR".
            return resultSec_Obj;
        }
        /// <summary>
        /// Pairs pre-site and post-site revisions by ItemRevPUID and compares their fields and
        /// BOMs. It returns the "IR" section ("300" on error) and the "BOM" section ("400" on
        /// error), in that order.
        /// </summary>
        private List<ResultSec_cls> CompareItemRevData(List<ItemRev_Info_cls> ItemRevInfosPre_Obj_p, List<ItemRev_Info_cls> ItemRevInfosPost_Obj_p, string logFile_DPNE_p, string revID_p)
        {
            // The loops work on lists returned by JF_Tools.CloneObject; matched post entries are
            // removed from the post working list, and the BOM data written back below is set on
            // items of these working lists.
            List<ItemRev_Info_cls> compareListPre_Objs = (List<ItemRev_Info_cls>)JF_Tools.CloneObject(ItemRevInfosPre_Obj_p);
            List<ItemRev_Info_cls> compareListPost_Objs = (List<ItemRev_Info_cls>)JF_Tools.CloneObject(ItemRevInfosPost_Obj_p);


            // The order of this list matters to the caller: it is added as is, so the IR section
            // always comes before the BOM section.
            List<ResultSec_cls> returnVal = new List<ResultSec_cls>();
            ResultSec_cls resultSec_Obj_ItemRev = new ResultSec_cls("IR");
            resultSec_Obj_ItemRev.ResCode = "0";
            resultSec_Obj_ItemRev.ResMsg = "OK";
            ResultSec_cls resultSec_Obj_Bom = new ResultSec_cls("BOM");
            resultSec_Obj_Bom.ResCode = "0";
            resultSec_Obj_Bom.ResMsg = "OK";
            returnVal.Add(resultSec_Obj_ItemRev);
            returnVal.Add(resultSec_Obj_Bom);

            // Each pre revision is matched by a linear scan of the post entries that are still
            // unmatched. For n pre and m post revisions this costs up to n × m PUID comparisons.
            foreach (ItemRev_Info_cls itemRevPreSite_Obj in compareListPre_Objs)
            {
                // With a null revision ID every pre revision is checked. Otherwise only revisions
                // whose RevId equals it are checked, and the rest are skipped without any log
                // entry.
                if (revID_p == null || revID_p.Equals(itemRevPreSite_Obj.RevId))
                {
                    bool puidWasFoundOnPostSite = false;
                    foreach (ItemRev_Info_cls itemRevPostSite_Obj in compareListPost_Objs)
                    {
                        // The PUID is the matching key. ItemRevID is then checked as an ordinary
                        // field, so a revision whose ID changed but whose PUID stayed the same is
                        // reported as an ID mismatch, not as missing.
                        if (itemRevPreSite_Obj.ItemRevPUID.Equals(itemRevPostSite_Obj.ItemRevPUID))
                        {
                            puidWasFoundOnPostSite = true;

                            if (!itemRevPreSite_Obj.ItemRevID.Equals(itemRevPostSite_Obj.ItemRevID))
                            {
                                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "ID", itemRevPreSite_Obj.ItemRevID, itemRevPostSite_Obj.ItemRevID);

                               resultSec_Obj_ItemRev.ResCode = "300";
                               resultSec_Obj_ItemRev.ResMsg = "ERR";
                            }
                            else
                            {
                                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "ID", itemRevPreSite_Obj.ItemRevID);
                            }

                            // The metadata checks for revisions follow the same rules as for
                            // items, with the same switches and the 1 Jan 1900 rule, but set
                            // "300".
                            if (this.CLAs_obj.DontCheckMetaData == false)
                            {
                                if (!this.UserMappingObj.MappedUserGet(itemRevPreSite_Obj.ItemRevCreationUser).Equals(this.UserMappingObj.MappedUserGet(itemRevPostSite_Obj.ItemRevCreationUser)))
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Creation User", this.UserMappingObj.MappedUserGet(itemRevPreSite_Obj.ItemRevCreationUser), this.UserMappingObj.MappedUserGet(itemRevPostSite_Obj.ItemRevCreationUser));

                                   resultSec_Obj_ItemRev.ResCode = "300";
                                   resultSec_Obj_ItemRev.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Creation User", this.UserMappingObj.MappedUserGet(itemRevPreSite_Obj.ItemRevCreationUser));
                                }
                                //TC Bug workaround
                                if (DateTime.Compare(itemRevPreSite_Obj.ItemRevCreationDate, itemRevPostSite_Obj.ItemRevCreationDate) != 0 || DateTime.Compare(itemRevPreSite_Obj.ItemRevCreationDate, new DateTime(1900, 1, 1)) == 0)
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Creation Date", itemRevPreSite_Obj.ItemRevCreationDate.ToString(), itemRevPostSite_Obj.ItemRevCreationDate.ToString());

                                   resultSec_Obj_ItemRev.ResCode = "300";
                                   resultSec_Obj_ItemRev.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Creation Date", itemRevPreSite_Obj.ItemRevCreationDate.ToString());
                                }
                                if (!this.CLAs_obj.DoNotCheckLastModUser)
                                {
                                    if (!this.UserMappingObj.MappedUserGet(itemRevPreSite_Obj.ItemRevLastModUser).Equals(this.UserMappingObj.MappedUserGet(itemRevPostSite_Obj.ItemRevLastModUser)))
                                    {
                                        this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Last Mod User", this.UserMappingObj.MappedUserGet(itemRevPreSite_Obj.ItemRevLastModUser), this.UserMappingObj.MappedUserGet(itemRevPostSite_Obj.ItemRevLastModUser));

                                       resultSec_Obj_ItemRev.ResCode = "300";
                                       resultSec_Obj_ItemRev.ResMsg = "ERR";
                                    }
                                    else
                                    {
                                        this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Last Mod User", this.UserMappingObj.MappedUserGet(itemRevPreSite_Obj.ItemRevLastModUser));
                                    }
                                }
                                if (!this.CLAs_obj.DoNotCheckGroups)
                                {
                                    if (!itemRevPreSite_Obj.ItemRevGroup.Equals(itemRevPostSite_Obj.ItemRevGroup))
                                    {
                                        this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Group", itemRevPreSite_Obj.ItemRevGroup, itemRevPostSite_Obj.ItemRevGroup);

                                       resultSec_Obj_ItemRev.ResCode = "300";
                                       resultSec_Obj_ItemRev.ResMsg = "ERR";
                                    }
                                    else
                                    {
                                        this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Group", itemRevPreSite_Obj.ItemRevGroup);
                                    }
                                }
                                //TC Bug workaround
                                if (DateTime.Compare(itemRevPreSite_Obj.ItemRevLastModDate, itemRevPostSite_Obj.ItemRevLastModDate) != 0 || DateTime.Compare(itemRevPreSite_Obj.ItemRevLastModDate, new DateTime(1900, 1, 1)) == 0)
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Last Mod Date", itemRevPreSite_Obj.ItemRevLastModDate.ToString(), itemRevPostSite_Obj.ItemRevLastModDate.ToString());

                                   resultSec_Obj_ItemRev.ResCode = "300";
                                   resultSec_Obj_ItemRev.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Last Mod Date", itemRevPreSite_Obj.ItemRevLastModDate.ToString());
                                }
                            }
                            if (!itemRevPreSite_Obj.ItemRevName.Equals(itemRevPostSite_Obj.ItemRevName))
                            {
                                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Name", itemRevPreSite_Obj.ItemRevName, itemRevPostSite_Obj.ItemRevName);

                                resultSec_Obj_ItemRev.ResCode = "300";
                                resultSec_Obj_ItemRev.ResMsg = "ERR";
                            }
                            else
                            {
                                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "Name", itemRevPreSite_Obj.ItemRevName);
                            }

                            // BOMCompairRun takes both BOM objects by ref and may replace them, so
                            // they are read into locals first and written back to the two
                            // revisions afterwards.
                            BOMData_cls bomData1 = itemRevPreSite_Obj.ItemRevBOMData;
                            BOMData_cls bomData2 = itemRevPostSite_Obj.ItemRevBOMData;
                            BOMCompairResults_cls compAirResultProc1Vs2 = null;
                            // The result variable passed by ref starts as null; the returned
                            // object is the one used for the result file and the OK check.
                            BOMCompairResults_cls compAirResultProc1Vs2_AfterFix = BOMCompair_cls.BOMCompairRun(ref bomData1, ref bomData2, ref compAirResultProc1Vs2, false);
                            itemRevPostSite_Obj.ItemRevBOMData = bomData2;
                            itemRevPreSite_Obj.ItemRevBOMData = bomData1;
                            // The BOM report goes in the same directory as the compare log, named
                            // after the revision ID with forbidden characters replaced, plus
                            // "_BOMCompair.txt". Two revisions with the same cleaned ID therefore
                            // share one report file.
                            string bomFile_DPNE = System.IO.Path.Combine(JF_ToolsFile.ParsePath_DP(logFile_DPNE_p), JF_ToolsFile.FileNameRemoveForbiddenChars(itemRevPreSite_Obj.ItemRevID, "_") + "_BOMCompair.txt");
                            // A new ObjectData_cls with only item ID, revision and name filled in
                            // is given to ResultFileGen, separate from the job's own object.
                            ObjectData_cls objData_Obj = new ObjectData_cls();
                            objData_Obj.ObjectIr.ItemName = itemRevPreSite_Obj.ItemID;
                            objData_Obj.ObjectIr.Rev = itemRevPreSite_Obj.RevId;
                            objData_Obj.ObjectCliName = itemRevPreSite_Obj.ItemRevName;
                            compAirResultProc1Vs2_AfterFix.ResultFileGen(bomFile_DPNE, ref objData_Obj, Main_cls.VersionStampStatic);


                            // Any BOM difference sets the BOM section, not the IR section. The log
                            // line then points to the report file instead of showing values.
                            if (!compAirResultProc1Vs2_AfterFix.BOMResultSecs_All_Obj.EntireResOK())
                            {
                                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.BOM, itemRevPreSite_Obj.ItemRevID, "BOM", "check file: " + bomFile_DPNE, "");
                                resultSec_Obj_Bom.ResCode = "400";
                                resultSec_Obj_Bom.ResMsg = "ERR";
                            }
                            else
                            {
                                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.BOM, itemRevPreSite_Obj.ItemRevID, "BOM", itemRevPreSite_Obj.ItemRevName);
                            }
                            // Removing the matched entry stops it from being paired again and from
                            // being reported as post-only. The break right after it ends the
                            // foreach before the list enumerator moves on, which would otherwise
                            // throw because the list has changed.
                            compareListPost_Objs.Remove(itemRevPostSite_Obj);
                            break;
                        }
                    }
                    // No post revision with this PUID exists: the PUID is logged on the pre side
                    // with an empty post value and the IR section becomes "300"/"ERR".
                    if (!puidWasFoundOnPostSite)
                    {
                        this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, itemRevPreSite_Obj.ItemRevID, "PUID", itemRevPreSite_Obj.ItemRevPUID, "");

                        resultSec_Obj_ItemRev.ResCode = "300";
                        resultSec_Obj_ItemRev.ResMsg = "ERR";
                    }
                }
            }

            // Post revisions left unmatched are reported only in "I" mode, since in "IR" mode the
            // other post revisions were never candidates. IgnoreMissingObjectsOnSourceSite turns
            // this report off.
            if (revID_p == null && !this.CLAs_obj.IgnoreMissingObjectsOnSourceSite)
            {
                foreach (ItemRev_Info_cls missingItemRevInPreSite in compareListPost_Objs)
                {
                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.ITEMREV, missingItemRevInPreSite.ItemRevID, "PUID", "", missingItemRevInPreSite.ItemRevPUID);

                    resultSec_Obj_ItemRev.ResCode = "300";
                    resultSec_Obj_ItemRev.ResMsg = "ERR";
                }
            }


            // The two section objects in this list are the same ones that were changed during the
            // loops.
            return returnVal;
        }
        /// <summary>
        /// Pairs datasets by DatasetPUID and compares CLI name and metadata. It returns a "DS"
        /// section that becomes "500"/"ERR" on any mismatch, missing pre entry or unmatched post
        /// entry.
        /// </summary>
        private ResultSec_cls CompareDatasetData(ref List<Dataset_Info_cls> DatasetInfosPre_obj_p, ref List<Dataset_Info_cls> DatasetInfosPost_obj_p, string logFile_DPNE_p)
        {
            // Works on lists from JF_Tools.CloneObject; matched post entries are removed from the
            // post working list so each pairs at most once.
            List<Dataset_Info_cls> compareListPre_Objs = (List<Dataset_Info_cls>)JF_Tools.CloneObject(DatasetInfosPre_obj_p);
            List<Dataset_Info_cls> compareListPost_Objs = (List<Dataset_Info_cls>)JF_Tools.CloneObject(DatasetInfosPost_obj_p);



            ResultSec_cls resultSec_Obj = new ResultSec_cls("DS");
            resultSec_Obj.ResCode = "0";
            resultSec_Obj.ResMsg = "OK";

            // The matching is the same as for revisions: linear scan, compare on the first PUID
            // match, then remove and break.
            foreach (Dataset_Info_cls dataSetPreSite_Obj in compareListPre_Objs)
            {
                bool puidWasFoundOnPostSite = false;
                foreach (Dataset_Info_cls dataSetPostSite_Obj in compareListPost_Objs)
                {
                    if (dataSetPreSite_Obj.DatasetPUID.Equals(dataSetPostSite_Obj.DatasetPUID))
                    {
                        puidWasFoundOnPostSite = true;

                        // The CLI name is checked even when DontCheckMetaData is set; the other
                        // dataset checks depend on the switches.
                        if (!dataSetPreSite_Obj.DatasetCLIName.Equals(dataSetPostSite_Obj.DatasetCLIName))
                        {
                            this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "CLI", dataSetPreSite_Obj.DatasetCLIName, dataSetPostSite_Obj.DatasetCLIName);

                            resultSec_Obj.ResCode = "500";
                            resultSec_Obj.ResMsg = "ERR";
                        }
                        else
                        {
                            this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "CLI", dataSetPreSite_Obj.DatasetCLIName);
                        }

                        // User, date and group checks follow the same rules as for items and
                        // revisions, including the 1 Jan 1900 rule on the pre-side date.
                        if (this.CLAs_obj.DontCheckMetaData == false)
                        {
                            if (!this.UserMappingObj.MappedUserGet(dataSetPreSite_Obj.DatasetCreationUser).Equals(this.UserMappingObj.MappedUserGet(dataSetPostSite_Obj.DatasetCreationUser)))
                            {
                                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Creation User", this.UserMappingObj.MappedUserGet(dataSetPreSite_Obj.DatasetCreationUser), this.UserMappingObj.MappedUserGet(dataSetPostSite_Obj.DatasetCreationUser));

                                resultSec_Obj.ResCode = "500";
                                resultSec_Obj.ResMsg = "ERR";
                            }
                            else
                            {
                                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Creation User", this.UserMappingObj.MappedUserGet(dataSetPreSite_Obj.DatasetCreationUser));
                            }
                            //TC Bug workaround
                            if (DateTime.Compare(dataSetPreSite_Obj.DatasetCreationDate, dataSetPostSite_Obj.DatasetCreationDate) != 0 || DateTime.Compare(dataSetPreSite_Obj.DatasetCreationDate, new DateTime(1900, 1, 1)) == 0)
                            {
                                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Creation Date", dataSetPreSite_Obj.DatasetCreationDate.ToString(), dataSetPostSite_Obj.DatasetCreationDate.ToString());

                                resultSec_Obj.ResCode = "500";
                                resultSec_Obj.ResMsg = "ERR";
                            }
                            else
                            {
                                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Creation Date", dataSetPreSite_Obj.DatasetCreationDate.ToString());
                            }
                            if (!this.CLAs_obj.DoNotCheckLastModUser)
                            {
                                if (!this.UserMappingObj.MappedUserGet(dataSetPreSite_Obj.DatasetLastModUser).Equals(this.UserMappingObj.MappedUserGet(dataSetPostSite_Obj.DatasetLastModUser)))
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Last Mod User", this.UserMappingObj.MappedUserGet(dataSetPreSite_Obj.DatasetLastModUser), this.UserMappingObj.MappedUserGet(dataSetPostSite_Obj.DatasetLastModUser));

                                    resultSec_Obj.ResCode = "500";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Last Mod User", this.UserMappingObj.MappedUserGet(dataSetPreSite_Obj.DatasetLastModUser));
                                }
                            }
                            if (!this.CLAs_obj.DoNotCheckGroups)
                            {
                                if (!dataSetPreSite_Obj.DatasetGroup.Equals(dataSetPostSite_Obj.DatasetGroup))
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Group", dataSetPreSite_Obj.DatasetGroup, dataSetPostSite_Obj.DatasetGroup);

                                    resultSec_Obj.ResCode = "500";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Group", dataSetPreSite_Obj.DatasetGroup);
                                }
                            }
                            //TC Bug workaround
                            if (DateTime.Compare(dataSetPreSite_Obj.DatasetLastModDate, dataSetPostSite_Obj.DatasetLastModDate) != 0 || DateTime.Compare(dataSetPreSite_Obj.DatasetLastModDate, new DateTime(1900, 1, 1)) == 0)
                            {
                                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Last Mod Date", dataSetPreSite_Obj.DatasetLastModDate.ToString(), dataSetPostSite_Obj.DatasetLastModDate.ToString());

                                resultSec_Obj.ResCode = "500";
                                resultSec_Obj.ResMsg = "ERR";
                            }
                            else
                            {
                                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "Last Mod Date", dataSetPreSite_Obj.DatasetLastModDate.ToString());
                            }
                        }

                        // Removal is followed at once by break, so the foreach over this list
                        // never moves on after it has changed.
                        compareListPost_Objs.Remove(dataSetPostSite_Obj);
                        break;
                    }
                }
                // A pre dataset with no post PUID match is logged with its PUID on the pre side
                // and an empty post value.
                if (!puidWasFoundOnPostSite)
                {
                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, dataSetPreSite_Obj.DatasetCLIName, "PUID", dataSetPreSite_Obj.DatasetPUID, "");

                    resultSec_Obj.ResCode = "500";
                    resultSec_Obj.ResMsg = "ERR";
                }
            }
            // Unlike the revision check, post-only datasets are reported in both modes; only
            // IgnoreMissingObjectsOnSourceSite turns the report off.
            if (!this.CLAs_obj.IgnoreMissingObjectsOnSourceSite)
            {
                foreach (Dataset_Info_cls missingDataSetInPreSite in compareListPost_Objs)
                {
                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.DATASET, missingDataSetInPreSite.DatasetCLIName, "PUID", "", missingDataSetInPreSite.DatasetPUID);

                    resultSec_Obj.ResCode = "500";
                    resultSec_Obj.ResMsg = "ERR";
                }
            }

            return resultSec_Obj;
        }
        /// <summary>
        /// Returns false when the dataset's relation or type matches any entry of the
        /// semicolon-separated exclusion lists, so it is left out of both the dataset and the
        /// named-reference comparison. Returns true if nothing matches.
        /// </summary>
        private bool DoCompareForDataset(Dataset_Info_cls DataSetInfo_Obj_p)
        {
            // The Like operator compares binary (case-sensitive), but both value and pattern are
            // upper-cased first, so matching ignores case in practice.
            const CompareMethod CompMod = CompareMethod.Binary;

            // string.Split never returns null and returns at least one element, so this check
            // always passes and each entry is examined.
            string[] dsRelationToList = this.CLAs_obj.DSRelationExcludeList.Split(';');
            if (dsRelationToList != null && dsRelationToList.Length > 0)
            {
                foreach (string dsRelationX in dsRelationToList)
                {
                    string dsRelation = dsRelationX.Trim();
                    // A bare "*" entry ends the check at once and excludes every dataset, without
                    // looking at the dataset's relation.
                    if (dsRelation.Equals("*"))
                    {
                        return false;
                    }

                    // Entries are VB Like patterns after trimming. For example "rel_*" excludes
                    // relation "REL_A", since both become "REL_*" and "REL_A".
                    if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(DataSetInfo_Obj_p.DatasetRelation.ToUpper(), dsRelation.ToUpper(), CompMod))
                    {
                        return false;
                    }
                }
            }

            // The type list is checked only after no relation entry matched. A dataset is kept
            // only if neither list matches.
            string[] dsTypeToList = this.CLAs_obj.DSTypeExcludeList.Split(';');
            if (dsTypeToList != null && dsTypeToList.Length > 0)
            {
                foreach (string dsTypeX in dsTypeToList)
                {
                    string dsType = dsTypeX.Trim();
                    if (dsType.Equals("*"))
                    {
                        return false;
                    }

                    if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(DataSetInfo_Obj_p.DatasetType.ToUpper(), dsType.ToUpper(), CompMod))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Compares named references from the two filtered dataset lists and returns the "NR"
        /// section. Mismatches give "600"/"ERR"; when the PUID is ignored, a PUID difference gives
        /// only a warning.
        /// </summary>
        private ResultSec_cls CompareNamedRefData(List<NamedRef_Info_cls> NamedRefInfosPre_obj_p, List<NamedRef_Info_cls> NamedRefInfosPost_obj_p, string logFile_DPNE_p)
        {
            // Works on lists from JF_Tools.CloneObject; matched post entries are removed so each
            // pairs at most once.
            List<NamedRef_Info_cls> compareListPre_Objs = (List<NamedRef_Info_cls>)JF_Tools.CloneObject(NamedRefInfosPre_obj_p);
            List<NamedRef_Info_cls> compareListPost_Objs = (List<NamedRef_Info_cls>)JF_Tools.CloneObject(NamedRefInfosPost_obj_p);


            // ResCode stays "0" for a warning; only ResMsg and ResHasWRN show it.
            ResultSec_cls resultSec_Obj = new ResultSec_cls("NR");
            resultSec_Obj.ResCode = "0";
            resultSec_Obj.ResMsg = "OK";

            foreach (NamedRef_Info_cls NamedRefPreSite_Obj in compareListPre_Objs)
            {
                bool puidWasFoundOnPostSite = false;
                // The matching key depends on IgnoreNamedRefPuid: NamedRefCLIAndId when it is set,
                // otherwise NamedRefPUID. The other value is then checked as a field.
                foreach (NamedRef_Info_cls NamedRefPostSite_Obj in compareListPost_Objs)
                {
                    if (this.CLAs_obj.IgnoreNamedRefPuid)
                    {
                        // Matching by CLI and ID lets references whose PUIDs differ between sites
                        // still pair up; the flag below then means a CLI/ID match.
                        if (NamedRefPreSite_Obj.NamedRefCLIAndId.Equals(NamedRefPostSite_Obj.NamedRefCLIAndId))
                        {
                            puidWasFoundOnPostSite = true;


                            // A PUID difference here only marks a warning: ResMsg becomes "WRN"
                            // unless it is already "ERR", and ResCode is left as it is.
                            if (!NamedRefPreSite_Obj.NamedRefPUID.Equals(NamedRefPostSite_Obj.NamedRefPUID))
                            {
                                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "CLI", NamedRefPreSite_Obj.NamedRefPUID, NamedRefPostSite_Obj.NamedRefPUID);

                                // A later "ERR" on any reference overwrites "WRN", but ResHasWRN
                                // stays true. Compare uses that flag only when the overall code is
                                // "0".
                                if (!resultSec_Obj.ResMsg.Equals("ERR"))
                                {
                                    resultSec_Obj.ResMsg = "WRN";
                                }
                                resultSec_Obj.ResHasWRN = true;
                            }
                            else
                            {
                                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "CLI", NamedRefPreSite_Obj.NamedRefCLIAndId);
                            }

                            // Only whether the file exists on each side is compared, so a file
                            // missing on both sides counts as OK.
                            if (this.CLAs_obj.CheckIfNamedRefFileExists)
                            {
                                // Each File.Exists call is repeated for the log and verbose lines,
                                // so the file system is queried again for each value printed.
                                if (System.IO.File.Exists(NamedRefPreSite_Obj.NamedRefFileName_DPNE) != System.IO.File.Exists(NamedRefPostSite_Obj.NamedRefFileName_DPNE))
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Exists", String.Format("{0}: {1}", System.IO.File.Exists(NamedRefPreSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPreSite_Obj.NamedRefFileName_DPNE), String.Format("{0}: {1}", System.IO.File.Exists(NamedRefPostSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPostSite_Obj.NamedRefFileName_DPNE));

                                    resultSec_Obj.ResCode = "600";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Exists", String.Format("{0}: {1}", System.IO.File.Exists(NamedRefPreSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPreSite_Obj.NamedRefFileName_DPNE));
                                }
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, String.Format("File Exists Pre: {0}: {1}", System.IO.File.Exists(NamedRefPreSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPreSite_Obj.NamedRefFileName_DPNE));
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, String.Format("File Exists Post: {0}: {1}", System.IO.File.Exists(NamedRefPostSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPostSite_Obj.NamedRefFileName_DPNE));
                            }
                            if (this.CLAs_obj.CheckNamedRefFileSize)
                            {
                                // Sizes start at 0 and stay 0 if reading fails. A file missing on
                                // both sides therefore gives 0 = 0 and counts as the same size.
                                long fileSizePre = 0;
                                long fileSizePost = 0;
                                // Both sizes are read in one try block. If the pre file fails, the
                                // post size is never read and stays 0, so an existing post file
                                // shows up as a size mismatch.
                                try
                                {
                                    System.IO.FileInfo fileInfoPre = new System.IO.FileInfo(NamedRefPreSite_Obj.NamedRefFileName_DPNE);
                                    System.IO.FileInfo fileInfoPost = new System.IO.FileInfo(NamedRefPostSite_Obj.NamedRefFileName_DPNE);
                                    fileSizePre = fileInfoPre.Length;
                                    fileSizePost = fileInfoPost.Length;
                                }
                                catch (Exception ex)
                                {

                                }

                                // Compares byte counts only; equal sizes with different content
                                // pass this check and are caught only by the hash check, if
                                // enabled.
                                if (fileSizePre != fileSizePost)
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Size", String.Format("{0} bytes", fileSizePre.ToString()), String.Format("{0} bytes", fileSizePost.ToString()));

                                    resultSec_Obj.ResCode = "600";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Size", String.Format("{0} bytes", fileSizePre.ToString()));
                                }
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, String.Format("File Size Pre: {0} bytes: {1}", fileSizePre.ToString(), NamedRefPreSite_Obj.NamedRefFileName_DPNE));
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, String.Format("File Size Post: {0} bytes: {1}", fileSizePost.ToString(), NamedRefPostSite_Obj.NamedRefFileName_DPNE));
                            }
                            // Compares the hash strings stored in the snapshots as they are; no
                            // file is read for this check.
                            if (this.CLAs_obj.HashValueCompare)
                            {
                                if (!NamedRefPreSite_Obj.NamedRefFileHashCode.Equals(NamedRefPostSite_Obj.NamedRefFileHashCode))
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Hash Code", NamedRefPreSite_Obj.NamedRefFileHashCode, NamedRefPostSite_Obj.NamedRefFileHashCode);

                                    resultSec_Obj.ResCode = "600";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Hash Code", NamedRefPreSite_Obj.NamedRefFileHashCode);
                                }
                            }

                            // Only the last-mod date is checked for named references. The 1 Jan
                            // 1900 pre-side rule applies here as well.
                            if (!this.CLAs_obj.DontCheckMetaData)
                            {
                                if (DateTime.Compare(NamedRefPreSite_Obj.NamedRefLastModDate, NamedRefPostSite_Obj.NamedRefLastModDate) != 0 || DateTime.Compare(NamedRefPreSite_Obj.NamedRefLastModDate, new DateTime(1900, 1, 1)) == 0)
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "Last Mod Date", NamedRefPreSite_Obj.NamedRefLastModDate.ToString(), NamedRefPostSite_Obj.NamedRefLastModDate.ToString());

                                    resultSec_Obj.ResCode = "600";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "Last Mod Date", NamedRefPreSite_Obj.NamedRefLastModDate.ToString());
                                }
                            }
                            // Removal followed at once by break keeps the foreach from moving on
                            // after the list has changed.
                            compareListPost_Objs.Remove(NamedRefPostSite_Obj);
                            break;
                        }
                    }
                    else
                    {
                        // In the default mode the PUID is the key and NamedRefCLIAndId is checked
                        // as a field, with a mismatch counted as an error, not a warning.
                        if (NamedRefPreSite_Obj.NamedRefPUID.Equals(NamedRefPostSite_Obj.NamedRefPUID))
                        {
                            puidWasFoundOnPostSite = true;


                            if (!NamedRefPreSite_Obj.NamedRefCLIAndId.Equals(NamedRefPostSite_Obj.NamedRefCLIAndId))
                            {
                                this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "CLI", NamedRefPreSite_Obj.NamedRefCLIAndId, NamedRefPostSite_Obj.NamedRefCLIAndId);

                                resultSec_Obj.ResCode = "600";
                                resultSec_Obj.ResMsg = "ERR";
                            }
                            else
                            {
                                this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "CLI", NamedRefPreSite_Obj.NamedRefCLIAndId);
                            }
                            if (this.CLAs_obj.CheckIfNamedRefFileExists)
                            {
                                if (System.IO.File.Exists(NamedRefPreSite_Obj.NamedRefFileName_DPNE) != System.IO.File.Exists(NamedRefPostSite_Obj.NamedRefFileName_DPNE))
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Exists", String.Format("{0}: {1}", System.IO.File.Exists(NamedRefPreSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPreSite_Obj.NamedRefFileName_DPNE), String.Format("{0}: {1}", System.IO.File.Exists(NamedRefPostSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPostSite_Obj.NamedRefFileName_DPNE));

                                    resultSec_Obj.ResCode = "600";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Exists", String.Format("{0}: {1}", System.IO.File.Exists(NamedRefPreSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPreSite_Obj.NamedRefFileName_DPNE));
                                }

                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, String.Format("File Exists Pre: {0}: {1}", System.IO.File.Exists(NamedRefPreSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPreSite_Obj.NamedRefFileName_DPNE));
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, String.Format("File Exists Post: {0}: {1}", System.IO.File.Exists(NamedRefPostSite_Obj.NamedRefFileName_DPNE).ToString(), NamedRefPostSite_Obj.NamedRefFileName_DPNE));
                            }
                            if (this.CLAs_obj.CheckNamedRefFileSize)
                            {
                                long fileSizePre = 0;
                                long fileSizePost = 0;
                                // Here the two sizes are read in separate try blocks, so a failure
                                // on one side leaves only that side at 0.
                                try
                                {
                                    System.IO.FileInfo fileInfoPre = new System.IO.FileInfo(NamedRefPreSite_Obj.NamedRefFileName_DPNE);
                                    fileSizePre = fileInfoPre.Length;
                                }
                                catch (Exception ex)
                                {

                                }
                                try
                                {
                                    System.IO.FileInfo fileInfoPost = new System.IO.FileInfo(NamedRefPostSite_Obj.NamedRefFileName_DPNE);
                                    fileSizePost = fileInfoPost.Length;
                                }
                                catch (Exception ex)
                                {

                                }

                                // For example a pre file of 1024 bytes and a missing post file
                                // give 1024 against 0 and set "600"/"ERR".
                                if (fileSizePre != fileSizePost)
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Size", String.Format("{0} bytes", fileSizePre.ToString()), String.Format("{0} bytes", fileSizePost.ToString()));

                                    resultSec_Obj.ResCode = "600";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Size", String.Format("{0} bytes", fileSizePre.ToString()));
                                }

                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, String.Format("File Size Pre: {0} bytes: {1}", fileSizePre.ToString(), NamedRefPreSite_Obj.NamedRefFileName_DPNE));
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, String.Format("File Size Post: {0} bytes: {1}", fileSizePost.ToString(), NamedRefPostSite_Obj.NamedRefFileName_DPNE));
                            }
                            if (this.CLAs_obj.HashValueCompare)
                            {
                                if (!NamedRefPreSite_Obj.NamedRefFileHashCode.Equals(NamedRefPostSite_Obj.NamedRefFileHashCode))
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Hash Code", NamedRefPreSite_Obj.NamedRefFileHashCode, NamedRefPostSite_Obj.NamedRefFileHashCode);

                                    resultSec_Obj.ResCode = "600";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "File Hash Code", NamedRefPreSite_Obj.NamedRefFileHashCode);
                                }
                            }

                            if (this.CLAs_obj.DontCheckMetaData == false)
                            {
                                if (DateTime.Compare(NamedRefPreSite_Obj.NamedRefLastModDate, NamedRefPostSite_Obj.NamedRefLastModDate) != 0 || DateTime.Compare(NamedRefPreSite_Obj.NamedRefLastModDate, new DateTime(1900, 1, 1)) == 0)
                                {
                                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "Last Mod Date", NamedRefPreSite_Obj.NamedRefLastModDate.ToString(), NamedRefPostSite_Obj.NamedRefLastModDate.ToString());

                                    resultSec_Obj.ResCode = "600";
                                    resultSec_Obj.ResMsg = "ERR";
                                }
                                else
                                {
                                    this.OKResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "Last Mod Date", NamedRefPreSite_Obj.NamedRefLastModDate.ToString());
                                }
                            }

                            compareListPost_Objs.Remove(NamedRefPostSite_Obj);
                            break;
                        }
                    }
                }
                // With IgnoreNamedRefPuid set, this flag means no CLI/ID match was found, but the
                // entry is still logged under the "PUID" label with the pre PUID.
                if (!puidWasFoundOnPostSite)
                {
                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, NamedRefPreSite_Obj.NamedRefCLIAndId, "PUID", NamedRefPreSite_Obj.NamedRefPUID, "");

                    resultSec_Obj.ResCode = "600";
                    resultSec_Obj.ResMsg = "ERR";
                }
            }
            // Post-only references are reported in both modes unless
            // IgnoreMissingObjectsOnSourceSite is set, each with an empty pre value.
            if (!this.CLAs_obj.IgnoreMissingObjectsOnSourceSite)
            {
                foreach (NamedRef_Info_cls missingNamedRefInPreSite in compareListPost_Objs)
                {
                    this.ErrorResultToLogFile(logFile_DPNE_p, ResultSGroupEnum.NAMED_REF, missingNamedRefInPreSite.NamedRefCLIAndId, "PUID", "", missingNamedRefInPreSite.NamedRefPUID);

                    resultSec_Obj.ResCode = "600";
                    resultSec_Obj.ResMsg = "ERR";
                }
            }

            return resultSec_Obj;
        }
        /// <summary>
        /// Writes three labelled lines and one blank line at the top of the compare log. The labels
        /// are 21 characters up to the colon, so values line up with the error blocks.
        /// </summary>
        private void HeaderToLogFile(string logFile_DPNE_p, string cliName_p)
        {
            // The version comes from the static Main_cls stamp, so every log notes which build of
            // the evaluation wrote it.
            string header1 = String.Format("DataShare Res Eval...: {0}", JobManager.CmdTools.TcMultiSite_2012_02.Main_cls.VersionStampStaticForPrint);
            string header2 = String.Format("Date.................: {0}", DateTime.Now.ToString());
            string header3 = String.Format("Item.................: {0}", cliName_p);
            addLineToLog(logFile_DPNE_p, header1);
            addLineToLog(logFile_DPNE_p, header2);
            addLineToLog(logFile_DPNE_p, header3);
            addLineToLog(logFile_DPNE_p);
        }
        /// <summary>
        /// Writes one error block: a "++ERROR" line with group, ID and section, followed by value
        /// lines. Groups other than BOM get a pre line, a post line and a blank line; BOM gets one
        /// "entire comp res" line with the first value and no blank line.
        /// </summary>
        private void ErrorResultToLogFile(string logFile_DPNE_p, ResultSGroupEnum resGroup_p, string resID, string resSection_p, string resValuePre_p, string resValuePost_p)
        {
            // Labels go to JF_ToolsString.StringPadLeft with 21 and "." like the header labels.
            // Underscores in the group name become spaces, so NAMED_REF prints as "NAMED REF".
            string errorResultOut = String.Format(JF_ToolsString.StringPadLeft("++ERROR", 21, ".") + ": [{0}] [ID:{1}] [Section:{2}]", resGroup_p.ToString().Replace("_", " "), resID.ToString(), resSection_p);
            this.addLineToLog(logFile_DPNE_p, errorResultOut);

            string importantInfoOut;
            // For BOM entries the pre value carries the "check file:" path to the BOM report, and
            // the post value is not printed.
            if (resGroup_p == ResultSGroupEnum.BOM)
            {
                importantInfoOut = String.Format(JF_ToolsString.StringPadLeft("  |-> entire comp res", 21, ".") + ": {0}", resValuePre_p);
                this.addLineToLog(logFile_DPNE_p, importantInfoOut);
            }
            else
            {
                string preStr = "pre";
                string postStr = "post";

                // When a target site is set, the value lines are labelled with the job's
                // ProcessOnSiteID and that target site instead of "pre" and "post".
                if (!String.IsNullOrEmpty(this.CLAs_obj.TcSiteTarget))
                {
                    preStr = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnSiteID;
                    postStr = this.CLAs_obj.TcSiteTarget;
                }

                // The value lines start with "  |-> " so they show up under the "++ERROR" line
                // they belong to.
                string importantInfoPreSite = String.Format(JF_ToolsString.StringPadLeft("  |-> " + preStr, 21, ".") + ": {0}", resValuePre_p);
                string importantInfoPostSite = String.Format(JF_ToolsString.StringPadLeft("  |-> " + postStr, 21, ".") + ": {0}", resValuePost_p);
                this.addLineToLog(logFile_DPNE_p, importantInfoPreSite);
                this.addLineToLog(logFile_DPNE_p, importantInfoPostSite);
                this.addLineToLog(logFile_DPNE_p);
            }
        }
        private void OKResultToLogFile(string logFile_DPNE_p, ResultSGroupEnum resGroup_p, string resID, string resSection_p, string resValue)
        {
        }
        /// <summary>
        /// The default empty text writes a line break only, which makes the blank separator lines
        /// in the log.
        /// </summary>
        private void addLineToLog(string file_DPNE_p, string line_p = "")
        {
            this.addTextToFile(file_DPNE_p, line_p, true);
        }
        /// <summary>
        /// Every log write goes through here. File.AppendAllText creates the file if needed and
        /// adds to the end, which is why Compare deletes any old log first.
        /// </summary>
        private void addTextToFile(string file_DPNE_p, string text_p, bool newLine_p)
        {
            if (newLine_p)
            {
                // Uses "\r\n" directly, so line breaks are the same whatever platform runs the
                // code.
                text_p += "\r\n";
            }
            try
            {
                // Each call opens, appends and closes the file, so no handle is kept between
                // writes.
                System.IO.File.AppendAllText(file_DPNE_p, text_p);
            }
            catch (Exception ex)
            {
                // Write failures are printed and not rethrown, so a log that cannot be written
                // does not stop the comparison or change its result codes.
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("Error on writing log file [{0}]", file_DPNE_p));
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }
        }
    }
}
