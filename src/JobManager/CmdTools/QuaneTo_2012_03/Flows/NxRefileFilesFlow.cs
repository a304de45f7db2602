/*
 * Runs an external refile program on each part object in a job data XML and records the outcome of
 * the RF step on every object it processes. Process loads the job data and drops objects whose
 * stored process results already contain an ERR step. For each remaining object it finds the
 * single ".prt" file in the checkout results, builds log paths, a parameter string and a
 * load-options file, and sets process-wide environment variables. It then runs the program
 * (skipped in Test mode), evaluates the outputs through the shared RefileTools_Obj, and writes a
 * step result and a ProcessResultCode onto the object. The job data XML is rewritten after each
 * object and again at the end.
 */
using System;
using System.Linq;
using JobManager.CmdTools.QuaneTo_2012_03.Process;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using JobManagerResultSections;

namespace JobManager.CmdTools.QuaneTo_2012_03.Flows
{
    public class NxRefileFilesFlow
    {
        /// <summary>
        /// This single instance is shared by every call to Process. Its
        /// RfNativ_ResultEval_For_Object evaluates one object's run and fills the BRANELOR result
        /// used for the final status.
        /// </summary>
        static RefileTools_cls RefileTools_Obj = new RefileTools_cls();

        public NxRefileFilesFlow() 
        {
        }

        /// <summary>
        /// JobDataXmlFile_DPNE_p is both the input and the output file. Each processed ObjectPuid
        /// needs exactly one matching top-level object in checkoutResultXmlFile_p, and that object
        /// needs exactly one ".prt" file; otherwise Single throws, and the catch block marks the
        /// object as EXP.
        /// </summary>
        public static void Process(System.IO.FileInfo JobDataXmlFile_DPNE_p, CLAs_cls CLAs_Obj_p, JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p, System.IO.FileInfo checkoutResultXmlFile_p)
        {
            int i;
            string ProgramToCall_DPNE;
            string Rf_Parameters_S;
            string ResultCode_S;
            VALSALOR.Tools.JF_FileDef_cls RfPartFileDef_I_Obj = default(VALSALOR.Tools.JF_FileDef_cls);
            VALSALOR.Tools.JF_Return_cls ReturnObj = default(VALSALOR.Tools.JF_Return_cls);
            string FilePart_Base_DPNE;
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls Rf4_PlunitPG_FileProcessing_Obj = default(VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls);
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls Rf5_PlunitCLR_FileProcessing_Obj = default(VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls);
            RefileTools_cls.Rf_Convert_branelor_Res_cls Rf_Convert_branelor_Res_Obj = default(RefileTools_cls.Rf_Convert_branelor_Res_cls);
            string UGII_Load_Options_DPNE_S;
            string DirARTFSource_S;
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataXml_Obj = default(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls);
            ProcessedObjectsPackage CheckoutResult_Obj;
            string Msg_SubstNoFile_s;

            new errorlog();
            new VALSALOR.Tools.JF_ObjectSerialization_cls();
            UGII_Load_Options_DPNE_S = "";
            // The %UGII_ROOT_DIR% placeholder is expanded once and the resulting program path is
            // reused for all objects.
            ProgramToCall_DPNE = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%UGII_ROOT_DIR%\\refile_part.exe");
            Rf_Parameters_S = "";

            JobManager.CmdTools.Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '-');
            JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Processing NXRefile:", true);

            JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Loading JobData XML...: [" + JobDataXmlFile_DPNE_p.Name + "]", true);
            JobDataXml_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(JobDataXmlFile_DPNE_p.FullName);

            var enmerable = from obj in JobDataXml_Obj.ObjectDataSet_Obj.Values
                            select new
                            {
                                obj = obj,
                                processResults = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(obj),
                            };

            // An object whose stored results already hold any ERR step is skipped: it gets no RF
            // step entry and its ProcessResultCode is left as it was.
            var Items = enmerable
                            .Where(a => a.processResults.HasAnyStepsOfStatus(JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepStatus.ERR) == false)
                            .Select(a => a.obj)
                            .ToArray();

            JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Loading Checkout Results XML...: [" + checkoutResultXmlFile_p.Name + "]", true);
            CheckoutResult_Obj = ProcessedObjectsPackage.DeserializeFrom(checkoutResultXmlFile_p.FullName);

            // ResultCode_S is reassigned on every path through the loop body (program run, Test
            // mode, missing load options, exception), so no object inherits the previous object's
            // code.
            ResultCode_S = "0";

            for (i = 0; i < Items.Length; i++)
            {
                var obj = Items[i];

                try
                {
                    new VALSALOR.Tools.JF_Return_cls();
                    string TracInfoObj_S;
                    TracInfoObj_S = ToolsCA.TracInfoObj_Default("Rf:", obj);

                    // The BUSID is compared with ObjectPuid as a binary, case-sensitive VB string
                    // comparison. No match or several matches make Single throw
                    // InvalidOperationException, which the catch reports as
                    // "EXP:InvalidOperationException".
                    ProcessedToplevelObject obj_ = CheckoutResult_Obj.ToplevelObjects
                        .Where(obj1 => Microsoft.VisualBasic.CompilerServices.Operators.CompareString(obj1.BUSID, obj.ObjectPuid, false) == 0)
                        .Single();

                    FilePropertiesCollection property = obj_.FilePropertiesCollection;
                    // The ".prt" suffix is matched case-insensitively through ToLower, and exactly
                    // one such file must be present.
                    RfPartFileDef_I_Obj = new VALSALOR.Tools.JF_FileDef_cls(property.Where(obj1 => obj1.FileDPNE.ToLower().EndsWith(".prt")).Select(obj1 => obj1.FileDPNE).Single());

                    // New log holders are created and the BRANELOR result is reset for each
                    // object. This keeps the evaluation and the BRANELOR check below from seeing
                    // data left over from the previous object.
                    Rf4_PlunitPG_FileProcessing_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
                    Rf5_PlunitCLR_FileProcessing_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
                    Rf_Convert_branelor_Res_Obj = null;

                    // In Test mode the part is searched for by file name under JobRoot_DP, with
                    // the name plus ".gif" as a fallback. A non-empty hit replaces the part path
                    // after being passed through ParsePath_E_Replace with "prt".
                    if (CLAGlobal_Obj_p.Test)
                    {
                        string TestPartFile_DPNE_S = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj_p.JobRoot_DP, RfPartFileDef_I_Obj.File_NE);
                        if (!System.IO.File.Exists(TestPartFile_DPNE_S))
                        {
                            TestPartFile_DPNE_S = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj_p.JobRoot_DP, RfPartFileDef_I_Obj.File_N + ".gif");
                        }
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(TestPartFile_DPNE_S, "", false) != 0)
                        {
                            RfPartFileDef_I_Obj.File_DPNE = VALSALOR.Tools.JF_ToolsFile.ParsePath_E_Replace(TestPartFile_DPNE_S, "prt");
                        }
                    }

                    // This runs before the three substitution blocks below, so it receives the
                    // part path as resolved so far.
                    ToolsCA.PartFile_DPNE_Copyto_PartFileOrig_DPNE(RfPartFileDef_I_Obj.File_DPNE, TracInfoObj_S);

                    // The directory starts as the part's folder but goes by ref into every
                    // ReplacePartFileNameGitter call, so it may change. Its value after the third
                    // block is used for the load options, UGII_TMP_DIR, the result evaluation and
                    // the pause messages.
                    string DirNxRefile_DP_Path_S = RfPartFileDef_I_Obj.File_DP;
                    {
                        // Each block feeds the current part path in by ref and stores it back, so
                        // all three substitutions build on one another.
                        FilePart_Base_DPNE = RfPartFileDef_I_Obj.File_DPNE;
                        // The expanded refile log path is kept in the Rf4 holder. It later
                        // replaces "-ll #default#" and is handed to the result evaluation.
                        string RefileLog_DPNE_S = ToolsCA.ReplacePartFileNameGitter("#NxProcess_DP#\\Rf1_Refile.log", ref DirNxRefile_DP_Path_S, ref FilePart_Base_DPNE);
                        RfPartFileDef_I_Obj.File_DPNE = FilePart_Base_DPNE;
                        Rf4_PlunitPG_FileProcessing_Obj.FileDef.File_DPNE = RefileLog_DPNE_S;
                    }
                    {
                        FilePart_Base_DPNE = RfPartFileDef_I_Obj.File_DPNE;
                        // The expanded Convert_Branelor log path is kept in the Rf5 holder. It
                        // later replaces "-convert_branelor #default#".
                        string ConvertBranelorLog_DPNE_S = ToolsCA.ReplacePartFileNameGitter("#NxProcess_DP#\\Rf2_Convert_Branelor.log", ref DirNxRefile_DP_Path_S, ref FilePart_Base_DPNE);
                        RfPartFileDef_I_Obj.File_DPNE = FilePart_Base_DPNE;
                        Rf5_PlunitCLR_FileProcessing_Obj.FileDef.File_DPNE = ConvertBranelorLog_DPNE_S;
                    }
                    {
                        FilePart_Base_DPNE = RfPartFileDef_I_Obj.File_DPNE;
                        // The RfParam template from the command-line arguments is expanded the
                        // same way as the log paths.
                        var _3 = ToolsCA.ReplacePartFileNameGitter(CLAs_Obj_p.RfParam, ref DirNxRefile_DP_Path_S, ref FilePart_Base_DPNE);
                        RfPartFileDef_I_Obj.File_DPNE = FilePart_Base_DPNE;
                        Rf_Parameters_S = _3;
                        // Only the exact substrings with a single space are replaced. For example,
                        // "-ll #default#" becomes -ll followed by the quoted Rf1_Refile.log path;
                        // any other spelling is passed through unchanged.
                        Rf_Parameters_S = Rf_Parameters_S.Replace("-convert_branelor #default#", "-convert_branelor \"" + Rf5_PlunitCLR_FileProcessing_Obj.FileDef.File_DPNE + "\"");
                        Rf_Parameters_S = Rf_Parameters_S.Replace("-ll #default#", "-ll \"" + Rf4_PlunitPG_FileProcessing_Obj.FileDef.File_DPNE + "\"");
                    }
                    UGII_Load_Options_DPNE_S = System.IO.Path.Combine(DirNxRefile_DP_Path_S, "UGII_LOAD_OPTIONS_Rf.def");
                    // The generator's return value replaces the planned path. An empty result is
                    // treated as missing load options and yields code 101 with "fnf:LOpt".
                    UGII_Load_Options_DPNE_S = ToolsCA.UGII_LOAD_Options_File_Gen_FromTemplate(CLAs_Obj_p.UGII_Load_Options_Template_DPNE, UGII_Load_Options_DPNE_S, DirNxRefile_DP_Path_S, RfPartFileDef_I_Obj.File_DPNE);

                    // These are process-level variables, so programs started afterwards inherit
                    // them. They stay set for later objects, and each object overwrites
                    // UGII_TMP_DIR with its own directory.
                    Environment.SetEnvironmentVariable("UGII_TMP_DIR", DirNxRefile_DP_Path_S, EnvironmentVariableTarget.Process);
                    Environment.SetEnvironmentVariable("UGII_KEEP_SYSTEM_LOG", "YES", EnvironmentVariableTarget.Process);

                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(TracInfoObj_S + " #PrgCall:[" + ProgramToCall_DPNE + " " + Rf_Parameters_S + "]", obj);
                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(TracInfoObj_S + " #Environ:[UGII_LOAD_OPTIONS....: " + Environment.GetEnvironmentVariable("UGII_LOAD_OPTIONS") + "]", obj);
                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(TracInfoObj_S + " #Environ:[UGII_TMP_DIR.........: " + Environment.GetEnvironmentVariable("UGII_TMP_DIR") + "]", obj);
                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(TracInfoObj_S + " #Environ:[UGII_KEEP_SYSTEM_LOG.: " + Environment.GetEnvironmentVariable("UGII_KEEP_SYSTEM_LOG") + "]", obj);

                    if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_Load_Options_DPNE_S, "", false) != 0)
                    {
                        // The timeout passed to ShellExecute is 120 × 60 × 1000 = 7,200,000 ms,
                        // which is two hours.
                        int ExecuteTimeOut_Base_Minutes_UserIdleTime = 120;

                        if (!CLAGlobal_Obj_p.Test)
                        {
                            Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.');

                            string ShellTitle_S = "NxRefile:" + RfPartFileDef_I_Obj.File_NE;
                            // Test is always false inside this branch, so the value equals
                            // Verbose. It is passed by ref, so ShellExecute can change it.
                            bool AwaitProcessEnd = CLAGlobal_Obj_p.Verbose | CLAGlobal_Obj_p.Test;
                            string ShellOutput_S = "";
                            string ShellError_S = "";
                            ResultCode_S = JobManager.CmdTools.Controller.Tools.ShellExecute(ShellTitle_S, ProgramToCall_DPNE, Rf_Parameters_S, ref AwaitProcessEnd, ref ShellOutput_S, ref ShellError_S, ExecuteTimeOut_Base_Minutes_UserIdleTime * 60 * 1000).ResultCodeAsString;
                        }
                        else
                        {
                            // In Test mode the program is not started and the run counts as
                            // successful.
                            ResultCode_S = "0";
                        }

                        // This first entry reports only the program's exit status: OK with "RUN",
                        // or ERR with "RUN:" plus the code. A second entry below reports the
                        // evaluated result.
                        var processResults = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(obj);

                        try
                        {
                            if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(ResultCode_S, "0", false) == 0)
                            {
                                processResults.Step050_RF.Status = ProcessStepStatus.OK;
                                processResults.Step050_RF.Info = "RUN";
                            }
                            else
                            {
                                processResults.Step050_RF.Status = ProcessStepStatus.ERR;
                                processResults.Step050_RF.Info = "RUN:" + ResultCode_S;
                            }
                            Msg_SubstNoFile_s = processResults.Step050_RF.ResultMsgPartGet();
                            ToolsCA.ObjResultReportAddProcessStepResult(obj, processResults.Step050_RF);
                        }
                        finally
                        {
                            // The results are disposed in finally, so this also happens when
                            // reporting throws.
                            if (processResults != null) ((IDisposable)processResults).Dispose();
                        }

                        JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(TracInfoObj_S + " Res.After Execute Refile #RCode:[" + ResultCode_S + "] #RMsg:" + Msg_SubstNoFile_s, obj);

                        //TESTHINT FOR USER:
                        JobManager.CmdTools.Controller.Tools.Pause("#ToDo: Check Result of Rf. Process:'Run Prog Result'!! thanks." + Microsoft.VisualBasic.Constants.vbCrLf + " please view Data in Dir:" + DirNxRefile_DP_Path_S);

                        JobManager.CmdTools.Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.');

                        DirARTFSource_S = JobManager.CmdTools.Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(obj, DirNxRefile_DP_Path_S);
                        new VALSALOR.Tools.JF_Return_cls();
                        JobManagerResultSections.ResultSec_cls ResultSec_Obj = null;
                        // obj and the BRANELOR result go in by ref. The returned code replaces the
                        // shell exit code, so a program that exits with 0 can still end up as an
                        // error here.
                        ReturnObj = RefileTools_Obj.RfNativ_ResultEval_For_Object(
                            ref obj,
                            Rf4_PlunitPG_FileProcessing_Obj,
                            Rf5_PlunitCLR_FileProcessing_Obj,
                            DirNxRefile_DP_Path_S,
                            "", DirARTFSource_S, "",
                            ref Rf_Convert_branelor_Res_Obj,
                            ref ResultSec_Obj);

                        // The message is cleared so that an ERR Info below shows only the
                        // evaluated code, for example "RF-5".
                        Msg_SubstNoFile_s = "";
                        // Collapsing "RF-RF-" turns an evaluated code such as "RF-RF-3" into
                        // "RF-3".
                        ResultCode_S = ReturnObj.ResultCodeAsString.Replace("RF-RF-", "RF-");
                    }
                    else
                    {
                        // For example, this branch makes the final Info "fnf:LOpt:101" and the
                        // ProcessResultCode "RF-101".
                        ResultCode_S = "101";
                        Msg_SubstNoFile_s = "fnf:LOpt";
                    }

                    // The results are parsed again from obj because the evaluation above may have
                    // changed the object.
                    var processResults2 = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(obj);

                    try
                    {
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(ResultCode_S, "0", false) == 0)
                        {
                            processResults2.Step050_RF.Status = ProcessStepStatus.OK;
                            processResults2.Step050_RF.Info = "";

                            // A successful run that found BRANELOR data is deliberately downgraded to
                            // WRN, with Info "BRANELOR:OK" or "BRANELOR:WRN", so it stays visible for
                            // review; without BRANELOR data Info stays empty.
                            if (Rf_Convert_branelor_Res_Obj != null)
                            {
                                if (Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_found)
                                {
                                    processResults2.Step050_RF.Info = "BRANELOR" + (!Rf_Convert_branelor_Res_Obj.ProcessResultHasWarnings ? ":OK" : ":WRN");
                                    processResults2.Step050_RF.Status = ProcessStepStatus.WRN;
                                }
                            }
                        }
                        else
                        {
                            processResults2.Step050_RF.Status = ProcessStepStatus.ERR;
                            // The colon is added only when a message exists. So "fnf:LOpt" with
                            // "101" gives "fnf:LOpt:101", and an empty message with "RF-5" gives
                            // "RF-5".
                            processResults2.Step050_RF.Info = Msg_SubstNoFile_s + (!string.IsNullOrEmpty(Msg_SubstNoFile_s) ? ":" : "") + ResultCode_S;
                        }
                        JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(TracInfoObj_S + " #Res:" + processResults2.Step050_RF.ResultMsgPartGet(), obj);
                    
                        ToolsCA.ObjResultReportAddProcessStepResult(obj, processResults2.Step050_RF);
                    }
                    finally
                    {
                        if (processResults2 != null) ((IDisposable)processResults2).Dispose();
                    }

                    JobManager.CmdTools.Controller.Tools.Pause("#ToDo: Check Result of " + JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepKey_enum.RF.ToString() + ".Process:'after analysing Process results'!! thanks." + Microsoft.VisualBasic.Constants.vbCrLf + " please view Data in Dir:" + DirNxRefile_DP_Path_S);
                }
                catch (Exception Ex)
                {
                    // Any exception from this object's processing ends up here. The error is
                    // logged, and the RF step is recorded as ERR with "EXP:" plus the exception
                    // type name and code 102; the loop then continues with the next object.
                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS("Run CustomTool Exception:[" + VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, Ex, "Processing:" + obj.ObjectCliNameCompactInfoForOutput) + "]", obj);

                    var processResults = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(obj);
                    
                    try
                    {
                        processResults.Step050_RF.Status = ProcessStepStatus.ERR;
                        processResults.Step050_RF.Info = "EXP:" + Ex.GetType().Name;

                        ResultCode_S = "102";

                        ToolsCA.ObjResultReportAddProcessStepResult(obj, processResults.Step050_RF);
                    }
                    finally
                    {
                        if (processResults != null) ((IDisposable)processResults).Dispose();
                    }
                }

                // Code "0" is stored as is. Any other code gets the "RF-" prefix: "101" becomes
                // "RF-101", while "RF-4" first becomes "RF-RF-4" and is collapsed back to "RF-4"
                // on the next line.
                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(ResultCode_S, "0", false) == 0)
                {
                    obj.ProcessData_Obj.ProcessResultCode = ResultCode_S;
                }
                else
                {
                    obj.ProcessData_Obj.ProcessResultCode = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepKey_enum.RF.ToString() + "-" + ResultCode_S;
                }
                obj.ProcessData_Obj.ProcessResultCode = obj.ProcessData_Obj.ProcessResultCode.Replace("RF-RF-", "RF-");
                // Rewriting the file after each object keeps the results gathered so far on disk
                // before the next object starts.
                JobDataXml_Obj.WriteToXml(JobDataXmlFile_DPNE_p.FullName); //saving all gatherd results

            }

            JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Saving Results to:[" + JobDataXmlFile_DPNE_p.Name + "]", true);
            // This final write also runs when no object passed the filter, which rewrites the file
            // unchanged apart from serialization.
            JobDataXml_Obj.WriteToXml(JobDataXmlFile_DPNE_p.FullName);
        }
    }
}
