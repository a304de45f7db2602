/*
 * Runs an external extraction program once per job object, records the outcome as process steps,
 * archives the XML it produces, and can then compare two archived extraction results.
 * ProcessCBExtract loads the job data package and the checkout results, and keeps only objects
 * with no ERR step so far. For each kept object it finds the object's single .prt file among the
 * checkout results, builds the program arguments, the log and result paths and a load-options
 * file, runs the program, and records step status on the object. Each object's final return code
 * is stored on the object, and the whole package is written back to the same job data XML file at
 * the end.
 */
using System;
using System.Linq;
using JobManager.CmdTools.Controller;
using VALSALOR.Tools;
using JobManager.CmdTools.QuaneTo_2012_03.Process;
using JobManager.CmdTools.Contracts;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools.QuaneTo_2012_03.Flows
{
    /// <summary>
    /// Holds only the static flow method and keeps no fields, so nothing carries over between calls
    /// except process environment variables.
    /// </summary>
    public class NxCheckBoxFlow
    {
        /// <summary>
        /// JobDataXmlFile_DPNE_p is both the input and the output: it is read first and overwritten
        /// with updated statuses at the end. Checkout results are matched to job objects by BUSID.
        /// Return codes are "0" for success, or a key followed by a suffix such as "-104" for a
        /// failure.
        /// </summary>
        public static void ProcessCBExtract(System.IO.FileInfo JobDataXmlFile_DPNE_p, CLAs_cls CLAs_Obj_p, ICLAGlobal CLAGlobal_Obj_p, System.IO.FileInfo checkoutResultXmlFile_p)
        {
            ProcessStepKey_enum Process_ProcessStepKey = default(ProcessStepKey_enum);
            string Err_Txt = "";

            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '-');
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Processing NxCheckBox:", true);

            // Parsing ignores case. The same key string is also used in file names and in error
            // codes. An empty or unknown key falls back to CB1 for the step record only; file
            // names still use the raw string.
            if (!JF_Tools.EnumTryParse(CLAs_Obj_p.NxCBProcessKey, true, ref Process_ProcessStepKey))
            {
                Process_ProcessStepKey = ProcessStepKey_enum.CB1;
            }

            var errlog = new errorlog();
            var ObjSer = new JF_ObjectSerialization_cls();

            string ugii_load_options_TemplateDef_DPNE = "";
            string NxProcessPrg = CLAs_Obj_p.NxCBProg_DPNE;
            // Reassigned from the parameter template for every object, so the -log, -result and
            // -outdir options appended below do not pile up across iterations.
            string NxProcessPrgArgs = "";
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"Loading JobData XML...: [{JobDataXmlFile_DPNE_p.Name}]", true);
            JobDataObjectsPackage_cls JobDataObjectsPackage_Obj = JobDataObjectsPackage_cls.ReadFromXml(JobDataXmlFile_DPNE_p.FullName);
            // Objects that already carry an ERR step from an earlier stage are left out of the
            // loop entirely and keep their old result code. They are still written back, because
            // the whole package is saved at the end.
            var JobDataObjectsSelected_Objs = (from obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values
                                               select new { obj, processResults = ProcessResults.ParseResultsMessageFromObjectData(obj) }).Where(a => !a.processResults.HasAnyStepsOfStatus(ProcessStepStatus.ERR)).Select(a => { return a.obj; }).ToArray();

            //all PrtFiles_Out of CheckOut
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"Loading Checkout Results XML...: [{checkoutResultXmlFile_p.Name}]", true);
            ProcessedObjectsPackage checkoutResultsPkg_obj = ProcessedObjectsPackage.DeserializeFrom(checkoutResultXmlFile_p.FullName);

            // Every path through the loop body assigns this before it is stored at LL_CheckOutEnd:
            // the missing load-options branch, the shell call, or the exception handler. So a
            // value never leaks from one object to the next.
            string Process_RC = "0";

            //list of objects with TC_Object = false because no TC-Session available
            foreach (var obj in JobDataObjectsSelected_Objs)
            {
                obj.ObjectIsTcObject = false;
            }

            // Each object is handled inside its own try, so one failing object only marks that
            // object and the loop moves on.
            foreach (var JobDataObject_Obj in JobDataObjectsSelected_Objs)
            {
                try
                {
                    var JDO_BUSID = JobDataObject_Obj.ObjectPuid;
                    var ugii_execname = "";

                    string Process_TracInfo = ToolsCA.TracInfoObj_Default(CLAs_Obj_p.NxCBProcessKey + ":", JobDataObject_Obj);

                    var obj = checkoutResultsPkg_obj.ToplevelObjects.Where(o => string.CompareOrdinal(o.BUSID, JDO_BUSID) == 0).Select(o => o).Single();
                    var partFile1 = obj.FilePropertiesCollection.Where(file => file.FileDPNE.ToLower().EndsWith(".prt")).Select(file => file.FileDPNE).Single();
                    var part1fileDef1 = new JF_FileDef_cls(partFile1);

                    JF_ToolsFile.JF_FileProcessing_cls TmpFile1 = new JF_ToolsFile.JF_FileProcessing_cls("");     //log file
                    JF_ToolsFile.JF_FileProcessing_cls TmpFile2 = new JF_ToolsFile.JF_FileProcessing_cls("");     //result file

                    // Called with the checked-out part path before any placeholder replacement
                    // below rewrites part1fileDef1.File_DPNE.
                    ToolsCA.PartFile_DPNE_Copyto_PartFileOrig_DPNE(part1fileDef1.File_DPNE, Process_TracInfo);

                    // Starts as the part's directory. The replacement calls take it by ref and may
                    // change it. Its final value is used as -outdir, UGII_TMP_DIR, the
                    // load-options folder and the folder searched for the result XML.
                    ugii_execname = part1fileDef1.File_DP;

                    string part1File_DPNE = part1fileDef1.File_DPNE;
                    // Each replacement call can update both ugii_execname and the part path. The
                    // updated part path is therefore copied back into part1fileDef1 after every
                    // call and passed into the next one. The order (log, result, then parameters)
                    // decides which values later calls see. With key CB1 the log name ends in
                    // CB1_NxCheckBoxExtract_Log.txt.
                    TmpFile1.FileDef.File_DPNE = ToolsCA.ReplacePartFileNameGitter($@"#NxProcess_DP#\{CLAs_Obj_p.NxCBProcessKey}_NxCheckBoxExtract_Log.txt", ref ugii_execname, ref part1File_DPNE);
                    part1fileDef1.File_DPNE = part1File_DPNE;
                    TmpFile2.FileDef.File_DPNE = ToolsCA.ReplacePartFileNameGitter($@"#NxProcess_DP#\{CLAs_Obj_p.NxCBProcessKey}_NxCheckBoxExtract_Res.txt", ref ugii_execname, ref part1File_DPNE);
                    part1fileDef1.File_DPNE = part1File_DPNE;
                    NxProcessPrgArgs = ToolsCA.ReplacePartFileNameGitter(CLAs_Obj_p.NxCBParam.Trim(), ref ugii_execname, ref part1File_DPNE);
                    part1fileDef1.File_DPNE = part1File_DPNE;

                    // Appended after the template replacement, so these paths are passed as they
                    // are, each in quotes so that spaces survive.
                    NxProcessPrgArgs += " -log=\"" + TmpFile1.FileDef.File_DPNE + "\"";
                    NxProcessPrgArgs += " -result=\"" + TmpFile2.FileDef.File_DPNE + "\"";
                    NxProcessPrgArgs += " -outdir=\"" + ugii_execname + "\"";

                    // Removes log and result files left by an earlier run before the program
                    // writes new ones.
                    JF_ToolsFile.FileDelete(TmpFile1.FileDef.File_DPNE);
                    JF_ToolsFile.FileDelete(TmpFile2.FileDef.File_DPNE);

                    ugii_load_options_TemplateDef_DPNE = System.IO.Path.Combine(ugii_execname, $"UGII_LOAD_OPTIONS_{CLAs_Obj_p.NxCBProcessKey}.def");
                    ugii_load_options_TemplateDef_DPNE =
                        ToolsCA.UGII_LOAD_Options_File_Gen_FromTemplate(CLAs_Obj_p.UGII_Load_Options_Template_DPNE, ugii_load_options_TemplateDef_DPNE, ugii_execname, part1fileDef1.File_DPNE);

                    // Set on the current process so the program started below inherits them. They
                    // stay set for later objects and are overwritten on each iteration.
                    // UGII_LOAD_OPTIONS is only read here, for the log.
                    System.Environment.SetEnvironmentVariable("UGII_TMP_DIR", ugii_execname, EnvironmentVariableTarget.Process);
                    System.Environment.SetEnvironmentVariable("UGII_KEEP_SYSTEM_LOG", "YES", EnvironmentVariableTarget.Process);

                    Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} #PrgCall:[{NxProcessPrg} {NxProcessPrgArgs}]", JobDataObject_Obj);
                    Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} #Environ:[UGII_LOAD_OPTIONS....: {Environment.GetEnvironmentVariable("UGII_LOAD_OPTIONS")}]", JobDataObject_Obj);
                    Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} #Environ:[UGII_TMP_DIR.........: {Environment.GetEnvironmentVariable("UGII_TMP_DIR")}]", JobDataObject_Obj);
                    Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} #Environ:[UGII_KEEP_SYSTEM_LOG.: {Environment.GetEnvironmentVariable("UGII_KEEP_SYSTEM_LOG")}]", JobDataObject_Obj);

                    // Without a load-options file the program is not run and no process step is
                    // written; only the result code "-103" is stored on the object.
                    if (ugii_load_options_TemplateDef_DPNE.Trim() == "")
                    {
                        Process_RC = CLAs_Obj_p.NxCBCompKey + "-103";
                        Err_Txt = "fnf:LOpt";
                        goto LL_CheckOutEnd;
                    }

                    // Passed as the last argument to Tools.ShellExecute for this single program
                    // run.
                    int timeout = 7200000;

                    //*****************************************
                    //call 3rdPartyApp
                    //*****************************************
                    Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
                    // Program output is shown only in Verbose or Test mode. The flag and both
                    // output strings go by ref, so the call may change them.
                    bool showShellOutput = CLAGlobal_Obj_p.Verbose || CLAGlobal_Obj_p.Test;
                    string shellStdOut = "";
                    string shellStdErr = "";
                    // Any result other than "0" is replaced by a fixed code. For example, with key
                    // CB1 and program result 3, Process_RC becomes "CB1-104" and the step info
                    // becomes "RUN:Extract.CBData".
                    Process_RC = Tools.ShellExecute(CLAs_Obj_p.NxCBProcessKey + ": " + part1fileDef1.File_NE, NxProcessPrg, NxProcessPrgArgs,
                        ref showShellOutput, ref shellStdOut, ref shellStdErr, timeout).ResultCodeAsString;
                    if (Process_RC != "0")
                    {
                        Process_RC = CLAs_Obj_p.NxCBProcessKey + "-104";
                        Err_Txt = "RUN:Extract.CBData";
                    }

                    using (ProcessResults processResults_Obj = ProcessResults.ParseResultsMessageFromObjectData(JobDataObject_Obj))
                    {
                        ProcessStep ps;
                        ps = processResults_Obj.ProcessStepGet(Process_ProcessStepKey);
                        if (Process_RC == "0")
                        {
                            ps.Status = ProcessStepStatus.OK;
                            ps.Info = "RUN";
                        }
                        else
                        {
                            ps.Status = ProcessStepStatus.ERR;
                            ps.Info = Err_Txt;
                        }

                        ToolsCA.ObjResultReportAddProcessStepResult(JobDataObject_Obj, ps);
                        Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} Res.After Execute #RCode:[{Process_RC}] #RMsg:{ps.ResultMsgPartGet()}", JobDataObject_Obj);
                    }

                    Tools.Pause($"#ToDo: Check Result of Process:'{CLAs_Obj_p.NxCBProcessKey}'!! thanks.{"\r\n"} please view Data in Dir:{ugii_execname}", false);

                    // A failed run skips archiving, the second step write and the comparison.
                    if (Process_RC != "0")
                    {
                        goto LL_CheckOutEnd;
                    }

                    //*****************************************
                    //handle results
                    //*****************************************
                    Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');

                    Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(JobDataObject_Obj, ugii_execname);
                    // Takes the first XML under ugii_execname whose name starts with the object
                    // name. For example, object A1 matches A1.xml but also A1_x.xml.
                    var CBDataXml1 = JF_ToolsFile.FileFindFirstFileInSubDir(ugii_execname, $"{JobDataObject_Obj.ObjectName}*.xml");
                    JF_Return_cls ReturnF2 = new JF_Return_cls();

                    var cbResult = new CBTools.CB_Result_cls();
                    cbResult.CBxml_DPNE = CBDataXml1;
                    // Read after the path is assigned, so the check applies to the file just
                    // found. A corrupt file gives "-105" with "CBData.xml:Incomplete".
                    if (cbResult.XmlIsCorrupt)
                    {
                        Process_RC = $"{CLAs_Obj_p.NxCBProcessKey}-105";
                        Err_Txt = "CBData.xml:Incomplete";
                    }

                    if (Process_RC == "0")
                    {
                        // Copies the XML into the object's archive with suffix "_#<key>", the name
                        // the comparison later looks up. If the copy fails, the code becomes
                        // "-106" with "ToArc.".
                        ReturnF2 = Tools.JobMgrDataOrg_ObjectDataSet_ArchivFile(JobDataObject_Obj, CBDataXml1,
                        "_#" + CLAs_Obj_p.NxCBProcessKey, Tools.JobMgrDataOrg_ArchivAction_Enum.CopyToArchiv, "");
                        if (!ReturnF2.ResultIsEverythingOk)
                        {
                            Process_RC = $"{CLAs_Obj_p.NxCBProcessKey}-106";
                            Err_Txt = "ToArc.";
                            Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} [{ReturnF2.ResultMsgEvaluate}]", JobDataObject_Obj);
                        }
                    }
                    else
                    {
                        // A corrupt file is still archived, under an "_ERR_Incomplete" suffix, so
                        // that name can never match the comparison lookup. Its result is not
                        // checked, so Process_RC stays "-105".
                        ReturnF2 = Tools.JobMgrDataOrg_ObjectDataSet_ArchivFile(JobDataObject_Obj, CBDataXml1,
                        "_#" + CLAs_Obj_p.NxCBProcessKey + "_ERR_Incomplete", Tools.JobMgrDataOrg_ArchivAction_Enum.CopyToArchiv, "");
                    }
                    Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} OK: MoveToArch:[{CBDataXml1}]->:[{ReturnF2.ReturnString}]", JobDataObject_Obj);

                    // Second write of the extraction step. This time success has an empty Info,
                    // and archive or corruption errors are recorded.
                    using (ProcessResults processResults_Obj = ProcessResults.ParseResultsMessageFromObjectData(JobDataObject_Obj))
                    {
                        ProcessStep ps;
                        ps = processResults_Obj.ProcessStepGet(Process_ProcessStepKey);
                        if (Process_RC == "0")
                        {
                            ps.Status = ProcessStepStatus.OK;
                            ps.Info = "";
                        }
                        else
                        {
                            ps.Status = ProcessStepStatus.ERR;
                            ps.Info = Err_Txt;
                        }
                        Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} #Res:{ps.ResultMsgPartGet()}", JobDataObject_Obj);
                        ToolsCA.ObjResultReportAddProcessStepResult(JobDataObject_Obj, ps);
                    }

                    if (Process_RC != "0")
                    {
                        goto LL_CheckOutEnd;
                    }


                    //************************************************************************
                    // 				Compare CheckResults (if processStepKey provided)
                    //************************************************************************
                    if (!string.IsNullOrEmpty(CLAs_Obj_p.NxCBCompKey))
                    {
                        ProcessStepKey_enum processStepKeyCompair = ProcessStepKey_enum.CBC12;
                        // Unparsable comparison keys fall back to CBC12 for the step record, while
                        // error codes keep the raw key string.
                        if (!JF_Tools.EnumTryParse(CLAs_Obj_p.NxCBCompKey, true, ref processStepKeyCompair)) processStepKeyCompair = ProcessStepKey_enum.CBC12;

                        string Err_Txt_C = "";
                        string Info_Str = "";
                        string Process_RC_C = "0";

                        try
                        {
                            JF_Return_cls return_F1 = new JF_Return_cls();
                            JF_Return_cls return_F2 = new JF_Return_cls();
                            CBTools_2012_05.CheckBox_EvaluateResult_cls checkBox_EvaluateResult;

                            checkBox_EvaluateResult = new CBTools_2012_05.CheckBox_EvaluateResult_cls(CLAGlobal_Obj_p.CB_Setting_DPNE, new CheckBox.CBReportSettings_cls(), "");

                            var CBDataXml = JobDataObject_Obj.ObjectName + ".xml";
                            // GetNameOnly only resolves the archived name of "<ObjectName>.xml"
                            // for each suffix. If either is missing, the code is "-101" and the
                            // text lists each missing one, for example "fnf:CB1fnf:CB2".
                            return_F1 = Tools.JobMgrDataOrg_ObjectDataSet_ArchivFile(JobDataObject_Obj, CBDataXml, "_#" + CLAs_Obj_p.NxCBCompProcessKey1, Tools.JobMgrDataOrg_ArchivAction_Enum.GetNameOnly, "");
                            return_F2 = Tools.JobMgrDataOrg_ObjectDataSet_ArchivFile(JobDataObject_Obj, CBDataXml, "_#" + CLAs_Obj_p.NxCBCompProcessKey2, Tools.JobMgrDataOrg_ArchivAction_Enum.GetNameOnly, "");

                            if (!return_F1.ResultIsEverythingOk | !return_F2.ResultIsEverythingOk)
                            {
                                Process_RC_C = $"{CLAs_Obj_p.NxCBCompKey}-101";
                                if (!return_F1.ResultIsEverythingOk)
                                {
                                    Err_Txt_C += $"fnf:{CLAs_Obj_p.NxCBCompProcessKey1}";
                                }
                                if (!return_F2.ResultIsEverythingOk)
                                {
                                    Err_Txt_C += $"fnf:{CLAs_Obj_p.NxCBCompProcessKey2}";
                                }
                                goto LL_CompareCBDataExtractRes;
                            }

                            checkBox_EvaluateResult.CB_Tools_Obj.CompairEntireResultFile_DPNE = System.IO.Path.Combine(ugii_execname, $"{JobDataObject_Obj.ObjectName}_#{CLAs_Obj_p.NxCBCompKey}.txt");
                            checkBox_EvaluateResult.CB_DataFile1_DPNE = return_F1.ReturnString;
                            checkBox_EvaluateResult.CB_DataFile2_DPNE = return_F2.ReturnString;
                            CheckBoxDataCollection_cls checkBoxDataCollection = new CheckBoxDataCollection_cls();
                            CheckBoxConfigSettings.CBConfig_Settings_cls cbConfigSettings = new CheckBoxConfigSettings.CBConfig_Settings_cls();
                            // Fills CheckBoxData_CompareResultEntire_Obj, whose two execution
                            // results are read just below.
                            checkBox_EvaluateResult.CB_CompareExcute(JobDataObject_Obj, ref checkBoxDataCollection, ref cbConfigSettings);

                            //look if every CheckBox was successful run once. (RC as well as Msg could be also TimeOut, IOException, etc.)
                            bool res1 = checkBox_EvaluateResult.CheckBoxData_CompareResultEntire_Obj.EntireResultData.CBData1.ExecutingReturn.ResultIsEverythingOk;
                            bool res1IsWarning = checkBox_EvaluateResult.CheckBoxData_CompareResultEntire_Obj.EntireResultData.CBData1.ExecutingReturn.ResultHasWarning;
                            string res1Txt = checkBox_EvaluateResult.CheckBoxData_CompareResultEntire_Obj.EntireResultData.CBData1.ExecutingReturn.ResultMsg;
                            bool res2 = checkBox_EvaluateResult.CheckBoxData_CompareResultEntire_Obj.EntireResultData.CBData2.ExecutingReturn.ResultIsEverythingOk;
                            bool res2IsWarning = checkBox_EvaluateResult.CheckBoxData_CompareResultEntire_Obj.EntireResultData.CBData2.ExecutingReturn.ResultHasWarning;
                            string res2Txt = checkBox_EvaluateResult.CheckBoxData_CompareResultEntire_Obj.EntireResultData.CBData2.ExecutingReturn.ResultMsg;
                            if (res1 && res2)
                            {
                                //look if there was an error in the comparison progress, or if all steps running as expected.
                                //could be a step Error, which failed the CheckBox, but no Error-Code available to indicated this failure. 

                                Err_Txt_C = $"AS.Check:{checkBox_EvaluateResult.CB_Tools_Obj.CheckBoxData_CompairResult.AssemblyDataRes.ResultMsgShort}";
                                Process_RC_C = checkBox_EvaluateResult.CB_Tools_Obj.CheckBoxData_CompairResult.AssemblyDataRes.ResultCode;
                                if (Process_RC_C != "0")
                                {
                                    Process_RC_C = $"{CLAs_Obj_p.NxCBCompKey}-103";
                                }

                                checkBox_EvaluateResult.CB_Tools_Obj.CB_ResultReportEntire_DoWrite_To_CompairEntireResultFile_DPNE();

                                //move entireResult to Archive.
                                checkBox_EvaluateResult.CB_Tools_Obj.CompairEntireResultFile_DPNE = Tools.JobMgrDataOrg_ObjectDataSet_ArchivFile(JobDataObject_Obj, checkBox_EvaluateResult.CB_Tools_Obj.CompairEntireResultFile_DPNE, "", Tools.JobMgrDataOrg_ArchivAction_Enum.CopyToArchiv, "").ReturnString;

                                // Warnings do not fail the step. They set the object's warning
                                // flag and add text to Info_Str, for example ":WRN:CB1:<message>".
                                if (res1IsWarning) { JobDataObject_Obj.ProcessData_Obj.ProcessResultHasWarning = true; Info_Str += ":WRN:" + CLAs_Obj_p.NxCBCompProcessKey1 + ":" + res1Txt; }
                                if (res2IsWarning) { JobDataObject_Obj.ProcessData_Obj.ProcessResultHasWarning = true; Info_Str += ":WRN:" + CLAs_Obj_p.NxCBCompProcessKey2 + ":" + res2Txt; }
                            }
                            else
                            {
                                // The first failure assigns the text and the second appends to it,
                                // each ending in "/". Both failures give the same "-104" code.
                                if (!res1)
                                {
                                    Process_RC_C = $"{CLAs_Obj_p.NxCBCompKey}-104";
                                    Err_Txt_C = $"CB{CLAs_Obj_p.NxCBCompProcessKey1}:{checkBox_EvaluateResult.CheckBoxData_CompareResultEntire_Obj.EntireResultData.CBData1.ExecutingReturn.Ex.Message}/";
                                }

                                if (!res2)
                                {
                                    Process_RC_C = $"{CLAs_Obj_p.NxCBCompKey}-104";
                                    Err_Txt_C += $"CB{CLAs_Obj_p.NxCBCompProcessKey2}:{checkBox_EvaluateResult.CheckBoxData_CompareResultEntire_Obj.EntireResultData.CBData2.ExecutingReturn.Ex.Message}/";
                                }

                                // Removes carriage-return and newline characters that exception
                                // messages may contain, so the step info stays on one line.
                                Err_Txt_C = VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(Err_Txt_C);
                            }
                        }
                        catch (Exception e)
                        {
                            // Comparison exceptions stop here with "-102" and "EXP:<type>". They
                            // do not reach the outer catch, so the extraction step keeps its OK
                            // record.
                            Tools.LogFilesWrite_zzTracActionInfo_logS($"{CLAs_Obj_p.NxCBCompKey}: Run Exception:" +
                                     VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, e, "Processing:" + JobDataObject_Obj.ObjectCliNameCompactInfoForOutput), JobDataObject_Obj);

                            Err_Txt_C = $"EXP:{e.GetType().Name}";
                            Process_RC_C = $"{CLAs_Obj_p.NxCBCompKey}-102";
                        }

// Reached both by the goto for missing archive files and by normal fall-through. The error info
// joins the text and the code; with NxCBCompKey "CBC12" and key2 missing it reads
// "fnf:CB2:CBC12-101".
LL_CompareCBDataExtractRes:
                        using (ProcessResults processResults_Obj = ProcessResults.ParseResultsMessageFromObjectData(JobDataObject_Obj))
                        {
                            ProcessStep ps;
                            ps = processResults_Obj.ProcessStepGet(processStepKeyCompair);
                            if (Process_RC_C == "0")
                            {
                                ps.Status = ProcessStepStatus.OK;
                                ps.Info = Info_Str;
                            }
                            else
                            {
                                ps.Status = ProcessStepStatus.ERR;
                                ps.Info = Err_Txt_C + (string.IsNullOrEmpty(Err_Txt_C) ? "" : ":") + Process_RC_C;
                            }
                            Tools.LogFilesWrite_zzTracActionInfo_logS($"{Process_TracInfo} #Res:{ps.ResultMsgPartGet()}", JobDataObject_Obj);
                            ToolsCA.ObjResultReportAddProcessStepResult(JobDataObject_Obj, ps);
                        }
                        Process_RC = Process_RC_C;

                    }//if (CLAs_Obj_p.NxCBCompKey != "")

                }
                catch (Exception e)
                {
                    // Catches anything thrown before the comparison, such as the Single lookups or
                    // the file tools. The extraction step becomes ERR with the exception type name
                    // and code "-106", the same code an archive failure gives.
                    Tools.LogFilesWrite_zzTracActionInfo_logS($"{CLAs_Obj_p.NxCBProcessKey}: Run Exception:" +
                                VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, e, "Processing:" + JobDataObject_Obj.ObjectCliNameCompactInfoForOutput), JobDataObject_Obj);

                    using (ProcessResults processResults_Obj = ProcessResults.ParseResultsMessageFromObjectData(JobDataObject_Obj))
                    {
                        ProcessStep ps;
                        ps = processResults_Obj.ProcessStepGet(Process_ProcessStepKey);
                        ps.Status = ProcessStepStatus.ERR;
                        ps.Info = $"EXP:{e.GetType().Name}";
                        Process_RC = $"{CLAs_Obj_p.NxCBProcessKey}-106";

                        ToolsCA.ObjResultReportAddProcessStepResult(JobDataObject_Obj, ps);
                    }
                }

// Every path for a processed object ends here, so the last code set (extraction or comparison) is
// the one stored.
LL_CheckOutEnd:

                JobDataObject_Obj.ProcessData_Obj.ProcessResultCode = Process_RC;
            }//foreach (JobDataObject_Obj in JobDataObjectsSelected_Objs)

            // Saves every object in the package, skipped ones included, back over the input file
            // so the next stage reads the updated statuses.
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, $"Saving Results to:[{JobDataXmlFile_DPNE_p.Name}]", true);

            //Store cliinfo again in xml for further processing or thread write back
            JobDataObjectsPackage_Obj.WriteToXml(JobDataXmlFile_DPNE_p.FullName);


            return;
        }
    }
}
