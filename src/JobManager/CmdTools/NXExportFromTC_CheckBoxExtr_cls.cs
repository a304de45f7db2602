/*
 * Checks an NX export for a batch of job objects, runs a check-box extraction on the exported
 * parts, deletes temporary part files, and folds the results into each object before writing the
 * job results. Run takes the objects from the shared CLAGlobal job package, hands them to the
 * execute method, then sets each object's process state and end time. The execute method first
 * adds this class's result sections to every object's default result group, so ResultEval and the
 * extraction can fill the sections held in the fields here. Shared state goes through
 * CLAGlobal.Instance, whose JobTemp_DP is set in the execute method and then read by ResultEval,
 * ExecuteNxCheckBox and DataCleanUp, so that order must hold.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
using VALSALOR.Tools;
using JobManager.CmdTools.CBTools;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools
{
    public class NXExportFromTC_CheckBoxExtr_cls
    {
        /// <summary>
        /// Argument holder passed to the constructor; gives the input file, export directory and
        /// the two check-box XML settings.
        /// </summary>
        private JobManager.CmdTools.CustomCmdTools_2016_04.CLAs_cls CLAs_Obj;
        private JobManagerResultSections.ResultSecs_cls ResultSecs_Obj;
        private JobManagerResultSections.ResultSec_cls InputListGen_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls NXPartExport_ResultSec_Obj;
        /// <summary>
        /// Section that ResultEval fills; it writes codes 301 to 304 here when the log or part file
        /// check fails.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls ResultEval_ResultSec_Obj;
        /// <summary>
        /// Section handed to the check-box extraction and to its archive step as their result
        /// section.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls CheckBoxExtract_ResultSec_Obj;
        /// <summary>
        /// Starts null and is filled through a ref argument by CBxmlAnlayseAndMoveToCBArchiv.
        /// </summary>
        private List<CB_Result_cls> CBExtractResult_Objs_pr;
        public NXExportFromTC_CheckBoxExtr_cls(ref JobManager.CmdTools.CustomCmdTools_2016_04.CLAs_cls CLAs_Obj_p)
        {
            CBExtractResult_Objs_pr = null;
            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }
        /// <summary>
        /// Builds a new section container each time and adds two empty sections with code "0" and
        /// message "OK", so an object that passes every check keeps "0"/"OK".
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("NXExportFromTC_CheckBoxExtr", "0001");
            ResultSecs_Obj.ResultSec_Objs.Clear();
            ResultEval_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("NXPrtExportEval", "0", "OK", false);
            CheckBoxExtract_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("CBExtract", "0", "OK", false);
        }
        public JF_Return_cls Run()
        {
            string binServerResources_DP;
            JF_Return_cls tmpJF;
            List<ObjectData_cls> ObjList;
            ProcessStateInterpreted_cls theProcStat;
            Dictionary<ObjectDataUniqueIdentifier_cls, ObjectData_cls>.ValueCollection.Enumerator enumerator;

            binServerResources_DP = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.BinServer_Resources_DP;
            tmpJF = new JF_Return_cls();

            try
            {
                // The list holds the same object instances as the dictionary, so changes made
                // through it show in the second pass below.
                ObjList = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.ToList();
                NXExportFromTC_CheckBoxExtr_Execute(ref ObjList);
                theProcStat = new ProcessStateInterpreted_cls();

                // Second pass after the execute step: sets the state column and interpreted state,
                // and stamps an end time on objects that still have none.
                enumerator = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ObjectData_cls theObject = enumerator.Current;
                    theObject.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    theObject.ObjectProcStateColStatusCur = theProcStat.ProcessStateInterpreted(ref theObject, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    // 1900-01-01 serves as the "not set" value for process times.
                    if (DateTime.Compare(theObject.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0)
                    {
                        theObject.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                    }
                }

                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            }
            catch (Exception ex)
            {
                // The exception is stored on tmpJF and swallowed, so the job result write below
                // still runs.
                ProjectData.SetProjectError(ex);
                tmpJF.Ex = ex;
                ProjectData.ClearProjectError();
            }

            // Reached on both the normal and the exception path; a null encoding is passed through
            // to the writer.
            tmpJF = CLAGlobal.Instance.JobData2Result_Write((System.Text.Encoding)null);
            return tmpJF;
        }
        private void NXExportFromTC_CheckBoxExtr_Execute(ref List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObectDataList_p)
        {
            List<ObjectData_cls>.Enumerator enumerator;
            Dictionary<ObjectDataUniqueIdentifier_cls, ObjectData_cls>.ValueCollection.Enumerator valueEnumerator;
            enumerator = ObectDataList_p.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Must run before ResultEval and the extraction, which write into these sections
                // through each object's default result group.
                enumerator.Current.ProcessData_Obj.ResGroupCopyAdd(ref ResultSecs_Obj, true, true);
            }

            // The temp directory sits under the job root; a failed create is ignored, and later
            // searches in it then find nothing.
            CLAGlobal.Instance.JobTemp_DP = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "JobTemp");
            {
                if (!Directory.Exists(CLAGlobal.Instance.JobTemp_DP))
                {
                    try
                    {
                        Directory.CreateDirectory(CLAGlobal.Instance.JobTemp_DP);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
            }

            // Prints an empty line and pauses with a label before the log is parsed.
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true, "");
            Controller.Tools.Pause("Before parsing results", false);

            // The log is looked up in the directory part of the extract input file path.
            ResultEval(ref ObectDataList_p, JF_ToolsFile.ParsePath_DP(CLAs_Obj.NXExtractInputFile_DPNE), CLAs_Obj.NXExtractExportDir_DP);

            var tmpTest = CLAGlobal.Instance.JobData1ToProcess;
            // A property can't be passed by ref in C#, so the package is copied to a local and
            // written back after the call.
            ExecuteNxCheckBox(ref tmpTest, CheckBoxExtract_ResultSec_Obj, CLAs_Obj.NXExtractExportDir_DP, CLAs_Obj.NXCB_CBconfigXml, CLAs_Obj.NXCB_CBExtract_SubActionSettingsXml, ref CBExtractResult_Objs_pr);
            CLAGlobal.Instance.JobData1ToProcess = tmpTest;
            // Runs after the extraction so the .prt and .jt files in the temp directory are no
            // longer needed.
            DataCleanUp();

            valueEnumerator = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.GetEnumerator();
            while (valueEnumerator.MoveNext())
            {
                ObjectData_cls theObject = valueEnumerator.Current;
                var theResGroup = theObject.ProcessData_Obj.ResGroups.Default;
                // Section messages are placed in front of any message the object already had.
                theObject.ProcessData_Obj.ProcessResultMsg = theResGroup.EntireResMsg(false) + theObject.ProcessData_Obj.ProcessResultMsg;
                // Merging codes: if the object has "" or "0", it takes the combined section codes;
                // if it has "12" and the sections give "304", it becomes "12,304"; if the sections
                // give "0" or the same text, it is left as is.
                if (string.IsNullOrEmpty(theObject.ProcessData_Obj.ProcessResultCode) || theObject.ProcessData_Obj.ProcessResultCode.Equals("0"))
                {
                    theObject.ProcessData_Obj.ProcessResultCode = theResGroup.EntireResCodes(false, ':');
                }
                else if (Operators.CompareString(theResGroup.EntireResCodes(false, ':'), "0", false) != 0 & Operators.CompareString(theObject.ProcessData_Obj.ProcessResultCode, theResGroup.EntireResCodes(false, ':'), false) != 0)
                {
                    theObject.ProcessData_Obj.ProcessResultCode = theObject.ProcessData_Obj.ProcessResultCode + "," + theResGroup.EntireResCodes(false, ':');
                }
                // Extended data is replaced, not appended.
                theObject.ProcessData_Obj.ProcessResultExtendedData = theResGroup.EntireResMsgExt(false);

                theObject.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                // State is interpreted only after codes and messages are final, since it reads the
                // object's result data.
                theObject.ObjectProcStateColStatusCur = Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref theObject, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                theObject.ProcessData_Obj.ProcessOnComputer = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnComputer;

                if (DateTime.Compare(theObject.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0)
                {
                    theObject.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }

                // An unset start time falls back to the start time of the whole job.
                if (DateTime.Compare(theObject.ProcessData_Obj.ProcessTimeStart, new DateTime(1900, 1, 1)) == 0)
                {
                    theObject.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                }
            }

            if ((CLAGlobal.Instance.JobData1ToProcess != null) && (CLAGlobal.Instance.JobData1ToProcess.JobData_Obj != null))
            {
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;
            }

            // Results are written here and again by Run after this method returns.
            CLAGlobal.Instance.JobData2Result_Write((System.Text.Encoding)null);
        }
        private void NXPartExportExecute(ref List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObectDataList_p, string InputList_DPNE_p)
        {
        }
        /// <summary>
        /// Sets ResultEval section codes per object: 301 no log, 302 log unreadable, 303 object not
        /// in log, 304 no exported part file.
        /// </summary>
        private void ResultEval(ref List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObjectDataList_p, string outputLog_DP, string exportDir_DP)
        {
            List<ObjectData_cls>.Enumerator enumerator;
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Start result evaluation", true, "");
            // Takes the first Output_*.txt at the top level of the log directory.
            string outputLog_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(outputLog_DP, "Output_*.txt", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            // Without a log every object gets 301 and the method returns early, which also skips
            // the syslog move.
            if (outputLog_DPNE == null)
            {
                {
                    enumerator = ObjectDataList_p.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        var theResGroup = enumerator.Current.ProcessData_Obj.ResGroups.Default;
                        theResGroup.ResSecGet(ResultEval_ResultSec_Obj).ResMsg = "ERR";
                        theResGroup.ResSecGet(ResultEval_ResultSec_Obj).ResCode = "301";
                    }

                }

                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "File not found", string.Format("Job log file was found in dir {0}", outputLog_DP), true, "");

                return;
            }

            string[] FileData;
            try
            {
                // A read failure marks every object 302 and returns, again skipping the syslog
                // move.
                FileData = File.ReadAllLines(outputLog_DPNE);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "ERR on reading file", outputLog_DPNE, true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Excpetion", ex.Message, true, "");
                {
                    enumerator = ObjectDataList_p.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        var theResGroup = enumerator.Current.ProcessData_Obj.ResGroups.Default;
                        theResGroup.ResSecGet(ResultEval_ResultSec_Obj).ResMsg = "ERR";
                        theResGroup.ResSecGet(ResultEval_ResultSec_Obj).ResCode = "302";
                    }

                }

                ProjectData.ClearProjectError();
                return;
            }

            {
                // An object counts as exported when one log line has "ItemName/Rev" and, in any
                // case, the word EXPORTED; for item A100 revision B it looks for "A100/B".
                enumerator = ObjectDataList_p.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var theObject = enumerator.Current;

                    bool objectFound = false;
                    string[] array = FileData;
                    for (int tmpLine = 0; tmpLine < array.Length; tmpLine++)
                    {
                        string line = array[tmpLine];
                        // The & evaluates both sides; each line is upper-cased even when the name
                        // part does not match.
                        if (line.Contains(string.Format("{0}/{1}", theObject.ObjectIr.ItemName, theObject.ObjectIr.Rev)) & line.ToUpper().Contains("EXPORTED"))
                        {
                            objectFound = true;
                            break;
                        }
                    }
                    if (!objectFound)
                    {
                        theObject.ProcessData_Obj.ResGroups.Default.ResSecGet(ResultEval_ResultSec_Obj).ResMsg = "ERR: not found in log";
                        theObject.ProcessData_Obj.ResGroups.Default.ResSecGet(ResultEval_ResultSec_Obj).ResCode = "303";
                    }
                    else if (JF_ToolsFile.FileFindFirstFileInSubDir(exportDir_DP, string.Format("{0}-{1}_*.prt", theObject.ObjectIr.ItemName, theObject.ObjectIr.Rev)) == null)
                    {
                        theObject.ProcessData_Obj.ResGroups.Default.ResSecGet(ResultEval_ResultSec_Obj).ResMsg = "ERR: no prt file found";
                        theObject.ProcessData_Obj.ResGroups.Default.ResSecGet(ResultEval_ResultSec_Obj).ResCode = "304";
                    }
                }

            }

            // The first .syslog in the temp directory is copied to NXExtrSyslog/NXExtract.syslog
            // and then deleted; if the target already exists File.Copy throws, the error is
            // swallowed and the source is kept.
            string NXExtractSysLog_DP = JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobTemp_DP, "*.syslog", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            if (NXExtractSysLog_DP != null)
            {
                try
                {
                    string NXExtractSysLogTemp_DP = Path.Combine(CLAGlobal.Instance.JobTemp_DP, "NXExtrSyslog");
                    Directory.CreateDirectory(NXExtractSysLogTemp_DP);

                    try
                    {
                        File.Copy(NXExtractSysLog_DP, Path.Combine(NXExtractSysLogTemp_DP, "NXExtract.syslog"));
                        File.Delete(NXExtractSysLog_DP);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }


            }

            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "End result evaluation", true, "");
        }
        /// <summary>
        /// Records exported part paths on each object, configures the check-box tool from XML, runs
        /// the extraction over the whole package, then analyses and archives the results.
        /// </summary>
        public JF_Return_cls ExecuteNxCheckBox(ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobData1ToProcess_pr, JobManagerResultSections.ResultSec_cls CBResultSec_p, string CBParts_DP_p, string NXCBConfigXml_p, string CBExtract_SubActionSettingsXml_p, ref List<CB_Result_cls> CBResult_Objs_pr)
        {
            Dictionary<ObjectDataUniqueIdentifier_cls, ObjectData_cls>.ValueCollection.Enumerator enumerator;
            enumerator = JobData1ToProcess_pr.ObjectDataSet_Obj.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var theObject = enumerator.Current;
                // Looks for "ItemName-Rev_*.prt" at the top level of the temp directory; objects
                // with no match keep their earlier file values.
                string objectPrtFile = JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobTemp_DP, string.Format("{0}-{1}_*.prt", theObject.ObjectIr.ItemName, theObject.ObjectIr.Rev), Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                if (objectPrtFile != null)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Exported File", objectPrtFile, true, "");
                    theObject.ObjectFs_NE = JF_ToolsFile.ParsePath_NE(objectPrtFile);
                    theObject.ObjectFs_DPNE = objectPrtFile;
                }
            }


            JF_Return_cls rtnJF = new JF_Return_cls();
            // Tool settings come from the sub-action XML; the part directory and an empty cache
            // path are then set on them.
            var CBxmlClass = CBTools_2012_05.CLAs_cls.GetByXml(CBExtract_SubActionSettingsXml_p);
            {
                var withBlock = CBxmlClass;
                // The check-box config XML is stored globally on CLAGlobal.Instance, not on the
                // settings object.
                CLAGlobal.Instance.CBConfigXml = NXCBConfigXml_p;
                withBlock.NXNativParts_DP = CBParts_DP_p;
                withBlock.NXNativeCachePath_Use_DP = "";
            }

            {
                var withBlock1 = new CBTools_2012_05.Main_cls(CBxmlClass, CLAGlobal.Instance);
                // A null single object makes the run cover the whole package passed by ref.
                ObjectData_cls noSingleObject = null;
                rtnJF = withBlock1.NxCheckBoxExtractRun(ref JobData1ToProcess_pr, ref noSingleObject, CBResultSec_p);
                // Runs after the extraction, reads its results into CBResult_Objs_pr and writes
                // its outcome to the same section.
                withBlock1.CBxmlAnlayseAndMoveToCBArchiv(CBResultSec_p, false, ref CBResult_Objs_pr, null);
            }

            return rtnJF;
        }
        /// <summary>
        /// Deletes .prt and .jt files at the top level of the temp directory; the extension check
        /// ignores case, so "Part.PRT" is deleted too.
        /// </summary>
        private void DataCleanUp()
        {
            {
                IEnumerator<string> enumerator = Directory.GetFiles(CLAGlobal.Instance.JobTemp_DP, "*.*", System.IO.SearchOption.TopDirectoryOnly).Where(file => file.ToLower().EndsWith(".prt") | file.ToLower().EndsWith(".jt")).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var file = enumerator.Current;
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        // A file that can't be deleted is logged and skipped, and the loop goes on
                        // with the next one.
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ERR on delete file", file + "\r\n" + JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, ""), true, "");
                        ProjectData.ClearProjectError();
                    }
                }
            }
        }
    }
}
