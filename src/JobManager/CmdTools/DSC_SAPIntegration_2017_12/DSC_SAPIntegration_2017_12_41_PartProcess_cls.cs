/*
 * Runs one part-processing job over a package of parts. Run checks the site definition and the web
 * service, checks data out from the ERP system, runs the checkbox extract and compare steps and
 * the part update chosen by PartProcessMethode_p_enum, then checks the data back in and writes
 * per-part results. Results live in a template group of sections that the constructor builds
 * through the reset methods. Run gives each part a copy of that group, later steps write into the
 * parts through ResSecGet, and job-level issues go to the template's process-control section,
 * which is copied into failing parts at the end. The part package, settings and folder paths are
 * shared through CLAGlobal.Instance and the RfJobFile_Org statics, and each step reads the package
 * into a local, passes it by ref and writes it back. Issues are recorded as messages instead of
 * thrown, and a local flag stops later steps once one occurs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools.Extensions;
namespace JobManager.CmdTools.DSC_SAPIntegration_2017_12
{
    /// <summary>
    /// Keeps its run state in fields: the argument object, the step counter, the section template,
    /// the checkbox result lists and the checkout lock. The constructor needs the argument object
    /// first, because the template it builds depends on the object's process method.
    /// </summary>
    public class DSC_SAPIntegration_2017_12_41_PartProcess_cls
    {
        //- - - - Input - - - - |
        private CLAs_cls CLAs_Obj;
        //- - - - Objects - - - - |
        private static Tools_cls DSCSAP_Tools;
        /// <summary>
        /// Step counter used in step headers and in the issue key written by
        /// RSec01_PC_SetIssuesMsg. Run sets its total per process method. Iincr is called for the
        /// site step, the checkout, each PUV2 checkbox step, the update and the check-in. The PUV3
        /// checkbox calls do not call it.
        /// </summary>
        private VALSALOR.Tools.JF_ToolsList.INC_cls StepCounter;
                        /// <summary>
                        /// Template group named "PartProcess". The reset method clears and refills
                        /// it. Run hands it to ResGroupCopyAdd for every part before any step
                        /// writes results. At the end, RSec01_PC reaches the parts only through an
                        /// explicit CopyResultData call.
                        /// </summary>
                        private JobManagerResultSections.ResultSecs_cls PResToJobMgr_ResultSecs;  

                        /// <summary>
                        /// Process-control section of the template. RSec01_PC_SetIssuesMsg writes
                        /// job-level issues here, not into the parts. Run copies it into a part's
                        /// own section only at the end, and only when ResOk is false.
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec01_PC;
                        /// <summary>
                        /// Passed by ref to DSC_SAPGetData during checkout, which for this class is
                        /// the only step that uses it.
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec10_SAPget;

                        /// <summary>
                        /// Section for the PUV2 CB1 extract. It is passed together with
                        /// RSec50_CBPiSolBody, which that extract shares with CB2.
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec20_CB1;
                        /// <summary>
                        /// Filled by ref by ExecuteNxCheckBox in the CB1 step. Run treats a null
                        /// list after that call as "no data". Only the constructor sets it back to
                        /// null.
                        /// </summary>
                        private System.Collections.Generic.List<JobManager.CmdTools.CBTools.CB_Result_cls> CB1ExtractResult_Objs_pr; //for issue hadling
                        /// <summary>
                        /// Section for the PUV2 CB2 extract. Unlike CB1, that extract reads parts
                        /// from the output folder.
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec20_CB2;
                        /// <summary>
                        /// Filled by ref by the CB2 extract. A null list after the call sets the
                        /// issue flag, which skips the compare step.
                        /// </summary>
                        private System.Collections.Generic.List<JobManager.CmdTools.CBTools.CB_Result_cls> CB2ExtractResult_Objs_pr; //for issue hadling
                        /// <summary>
                        /// Section passed to ExecuteCheckBoxCompare in the PUV2 compare step. A
                        /// result from that step that is not fully OK is recorded as an issue.
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec20_CBc12;

                        /// <summary>
                        /// Used as the key that fetches each part's own refile section in the
                        /// update evaluation. The evaluation writes code and message there, and
                        /// this class sets the link.
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec30_RF;
                        /// <summary>
                        /// Created with message "OK", while most step sections start with "np".
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec30_RF_NxSyslog;
                        /// <summary>
                        /// Key for the part's "before" size section. It and the next two keys are
                        /// read through ResSecGet only after a refiled part is found in the output
                        /// folder.
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec31_ExtMsgEvalMbBefor;
                        private JobManagerResultSections.ResultSec_cls RSec32_ExtMsgEvalMbAfter;
                        private JobManagerResultSections.ResultSec_cls RSec33_ExtMsgEvalMbDif;

                        private JobManagerResultSections.ResultSec_cls RSec40_CB3;
                        private JobManagerResultSections.ResultSec_cls RSec40_CBc23;

                        /// <summary>
                        /// Passed as the second section to both PUV2 ExecuteNxCheckBox calls. It
                        /// starts with message "UNK".
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec50_CBPiSolBody;
                        /// <summary>
                        /// Passed by ref to DSC_SAPsendData during check-in. That step runs for
                        /// every process method.
                        /// </summary>
                        private JobManagerResultSections.ResultSec_cls RSec60_SAPback;

                        /// <summary>
                        /// Lock returned by checkout. Check-in and the PUV3 checkbox calls receive
                        /// it. It is null after construction and Run does not reset it. Paths that
                        /// skip checkout (missing site, inactive site, unreachable web service)
                        /// hand check-in whatever value it already holds, which is null on a fresh
                        /// instance.
                        /// </summary>
                        private VALSALOR.PlmJobManager.JobServer.SAPPLM.DSCData_cls DSC_SAP01JobCheckOutLockYES;

        //---------------------------------|
        //- - - Part Process - - - |
        //---------------------------------|
        private VALSALOR.Tools.JF_Return_cls PartProcessExecutePartUpdateViaFromToDir()
        {
            // Result of the update. ShellExecute replaces it when a process is started. The early
            // no-.prt return and the exception path hand back this object instead.
            VALSALOR.Tools.JF_Return_cls PartProcessExecutePartUpdateViaFromToDir_r = new VALSALOR.Tools.JF_Return_cls();
            // Declared outside the try block but rebuilt from an empty string inside before any
            // use.
            string NXPU_Shell_Params = "";

            try
            {
                // ShellExecute fills these by ref. Only its return object decides the outcome of
                // this method.
                string NXPU_Shell_Std_s = "";
                string NXPU_Shell_Err_s = "";
                // Printable copy of the parameters, built in step with NXPU_Shell_Params but
                // without the BRANELOR log path.
                string NXPU_Shell_Params_NodebugString = "";
                bool NXPU_Shell_Opt_bol = false;
                // The shell timeout comes from global settings, not from the per-job arguments.
                TimeSpan NXPU_Shell_Duration_ss = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
                // File definition for the configured program. It is used only when no custom start
                // script is found under the job root.
                VALSALOR.Tools.JF_FileDef_cls NXPU_DefaultExe_pNE  = new VALSALOR.Tools.JF_FileDef_cls("") { File_DPNE = CLAs_Obj.CLAs_RfnObj.RfProg_Use_DPNE } ;
                // Looks up the start script named by NXPU_CustomStart_cmd_NE. Its File_Exists
                // decides below between script and program, and decides again whether the script
                // environment variables are set.
                VALSALOR.Tools.JF_FileDef_cls NXPU_PartScriptOrgFile_NE = NXPU_Script_Org(CLAs_Obj.NXPU_CustomStart_cmd_NE);

                VALSALOR.Tools.JF_FileDef_cls NXPU_UseExe_pNE = new VALSALOR.Tools.JF_FileDef_cls("") ;
                // A custom start script found under the job root takes precedence over the
                // configured executable. The Descr suffix records which of the two was used.
                if (NXPU_PartScriptOrgFile_NE.File_Exists)
                { 
                    NXPU_UseExe_pNE = NXPU_PartScriptOrgFile_NE;
                    NXPU_UseExe_pNE.JF_Info_Obj.Descr += "Script";
                }
                else
                {
                    NXPU_UseExe_pNE = NXPU_DefaultExe_pNE;
                    NXPU_UseExe_pNE.JF_Info_Obj.Descr += "Exe";
                }
                //-------------------------------
                //---Prepare globals
                //-------------------------------
                JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P01_RefileLog_TP = CLAs_Obj.NXPU_Log_TP;
                // The UGII values are copied into the global settings before the printout below,
                // which reads UGII_SITE_DIR back from the same global.
                CLAGlobal.Instance.UGII_LOAD_OPTIONS_NE = CLAs_Obj.NXPU_UGII_LOAD_OPTIONS_NE;
                CLAGlobal.Instance.UGII_LOCAL_USER_DEFAULTS_NE = CLAs_Obj.NXPU_UGII_LOCAL_USER_DEFAULTS_NE;
                CLAGlobal.Instance.UGII_SITE_DIR = CLAs_Obj.NXPU_UGII_SITE_DIR;
                // Keep this after the log template assignment above. NX_DIR_SET receives the
                // refile log folder from the same RfJobFile_Org class, together with the cache
                // folder from the arguments.
                GlobalTools_NX.NX_DIR_SET(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P01_RefileLog_DP, CLAs_Obj.NXCachePath_Use_DP);

                // The no-.prt check runs only when the input folder exists. A missing folder falls
                // through and the utility is still started.
                if (System.IO.Directory.Exists(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP))
                {
                    // An empty string from the search means the input folder has no top-level .prt
                    // file, so the update is skipped and the return object carries only this
                    // message.
                    if (Operators.CompareString(VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP, "*.prt", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly), "", false) == 0)
                    {
                        // The message names the searched folder. Returning here also skips the
                        // evaluation loop, so no part's refile section, size sections or link is
                        // changed by this method.
                        PartProcessExecutePartUpdateViaFromToDir_r.ResultMsg = string.Format("fnf *.prt in:{0}", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP);
                        return PartProcessExecutePartUpdateViaFromToDir_r;
                    }
                }

                // When the output folder is missing nothing is deleted, and the utility is still
                // started with that folder as -o.
                if (System.IO.Directory.Exists(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP) == true)
                {
                    string[] filesa;
                    // Old .prt files in the output folder are deleted first, so that a part found
                    // there afterwards can only have come from this run.
                    filesa = System.IO.Directory.GetFiles(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP, "*.prt", System.IO.SearchOption.TopDirectoryOnly);
                    // Only top-level .prt files are removed. Subfolders and other file types stay,
                    // and an empty folder makes the loop run zero times.
                    for (int i = 0; i <= filesa.Length - 1; i++)
                    {
                        VALSALOR.Tools.JF_ToolsFile.FileDelete(filesa[i] );
                    }
                }

                //-------------
                NXPU_Shell_Params = "";
                // -managed_mode=no is sent only when the configured program is the part utility
                // executable itself.
                if (CLAs_Obj.CLAs_RfnObj.RfProg_DPNE_is_part_utilityexe)
                { 
                    // Assigned rather than appended, so the string starts with this flag. Without
                    // it the string starts with a space, which the Trim at the end removes.
                    NXPU_Shell_Params = "-managed_mode=no";
                }
                // With input folder in and output folder out, the string now reads
                // '-managed_mode=no -d "in" -o "out"' for the utility executable, or ' -d "in" -o
                // "out"' otherwise.
                NXPU_Shell_Params += string.Format(" -d \"{0}\"", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP); //lookup folder
                NXPU_Shell_Params += string.Format(" -o \"{0}\"", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP); //output folder

                // The printed copy is taken before the -convert_branelor replacement, so it never shows
                // the BRANELOR log path.
                NXPU_Shell_Params_NodebugString = NXPU_Shell_Params;

                
                // Operators.CompareString treats null as an empty string, so a null RfParam is
                // skipped just like an empty one and nothing is appended.
                if (Operators.CompareString(CLAs_Obj.CLAs_RfnObj.RfParam, "", false) != 0)
                {
                    // The user parameters go into both the executed string and the printed copy
                    // unchanged.
                    NXPU_Shell_Params += " " + CLAs_Obj.CLAs_RfnObj.RfParam;
                    NXPU_Shell_Params_NodebugString += " " + CLAs_Obj.CLAs_RfnObj.RfParam;
                    // Contains looks at the whole string built so far. Replace then inserts the
                    // log path after every occurrence of the flag, so a flag given twice gets the
                    // path twice.
                    if (NXPU_Shell_Params.Contains("-convert_branelor"))
                    {
                        // Only the executed parameter string gets the BRANELOR log path after
                        // -convert_branelor. The printed copy keeps the bare flag.
                        NXPU_Shell_Params = NXPU_Shell_Params.Replace("-convert_branelor", string.Format("-convert_branelor \"{0}\"", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf11_RefileBranelorLog_DPNE));
                    }
                }
                // -ll is appended after any user parameters, so the log path always comes last on
                // the command line.
                NXPU_Shell_Params += string.Format(" -ll \"{0}\"", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf10_RefileLog_DPNE);
                NXPU_Shell_Params_NodebugString += string.Format(" -ll \"{0}\"", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf10_RefileLog_DPNE);
                // Only the executed string is trimmed; the printed copy keeps any leading space.
                // For a program that is not the utility, RfParam "-x" and log "log", the executed
                // string is '-d "in" -o "out" -x -ll "log"'.
                NXPU_Shell_Params = NXPU_Shell_Params.Trim();

                //--------------------debug---|
                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');
                //====debug before start
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - NX settings: - - - -##", "## -- ##");
                // These prints only report settings and environment. They change neither the
                // command nor the process environment.
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NX Version", string.Format("{0}", CLAGlobal.Instance.NXVerInfo2Full));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_BASE_DIR", Environment.GetEnvironmentVariable("UGII_BASE_DIR"));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_TMP_DIR", Environment.GetEnvironmentVariable("UGII_TMP_DIR"));
                // UGII_ROOT_DIR is printed only when NXVer11orLater is false.
                if (CLAGlobal.Instance.NXVer11orLater == false)
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_ROOT_DIR", Environment.GetEnvironmentVariable("UGII_ROOT_DIR"));
                }
                // The global UGII_NXBIN_DIR decides whether the line is printed, but the printed
                // value comes from the process environment variable.
                if (Operators.CompareString(CLAGlobal.Instance.UGII_NXBIN_DIR, "", false) != 0)
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_NXBIN_DIR", Environment.GetEnvironmentVariable("UGII_NXBIN_DIR"));
                }
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_SITE_DIR", CLAGlobal.Instance.UGII_SITE_DIR);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_LOCAL_USER_DEFAULTS", CLAGlobal.Instance.UGII_LOCAL_USER_DEFAULTS_ENVSet());
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_LOAD_OPTIONS", CLAGlobal.Instance.UGII_LOAD_OPTIONS_ENVSet());


                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - Process.Environment:  - -##", "## -- ##", true, "");
                // The variable name is assembled from two parts, giving
                // "JobMgr_NxDataToProcess_DP". The next two lines build their names the same way.
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_NxDataToProcess_DP", Environment.GetEnvironmentVariable("JobMgr_" + "NxDataToProcess_DP"), true, "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_NxDataProcessed_DP", Environment.GetEnvironmentVariable("JobMgr_" + "NxDataProcessed_DP"), true, "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_NXDataProcessedNo_DP", Environment.GetEnvironmentVariable("JobMgr_" + "NXDataProcessedNo_DP"), true, "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("ENV:{0}", VALSALOR.PlmJobManager.JobServer.GlobalConstants.NX_Env.JobMgr_NXCachePath_DP), Environment.GetEnvironmentVariable(VALSALOR.PlmJobManager.JobServer.GlobalConstants.NX_Env.JobMgr_NXCachePath_DP), true, "");

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - Process.Paramter: - - - -##", "## -- ##", true, "");
                // When a script is used, the program path and parameters are also passed to it
                // through process environment variables. A child process started later inherits
                // these.
                if (NXPU_PartScriptOrgFile_NE.File_Exists)
                {
                    // EnvironmentVariableTarget.Process changes only this process's environment
                    // block. The values stay set for anything that later runs in the same process.
                    Environment.SetEnvironmentVariable("JobMgr_NXPU_Prog_exe_DPNE", CLAs_Obj.CLAs_RfnObj.RfProg_Use_DPNE, EnvironmentVariableTarget.Process);
                    // The exported value is the executed parameter string, including the BRANELOR
                    // log path, not the printed copy.
                    Environment.SetEnvironmentVariable("JobMgr_NXPU_Params", NXPU_Shell_Params, EnvironmentVariableTarget.Process);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ENV:NXPU_Prog_exe_DPNE", Environment.GetEnvironmentVariable("NXPU_Prog_exe_DPNE"), true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("ENV:{0}", "JobMgr_NXPU_Prog_exe_DPNE"), Environment.GetEnvironmentVariable("JobMgr_NXPU_Prog_exe_DPNE"), true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("ENV:{0}", "JobMgr_NXPU_Params"), Environment.GetEnvironmentVariable("JobMgr_NXPU_Params"), true, "");
                }
                else {
                    // Without a script only the program path is printed, followed by the
                    // parameters below.
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Program", CLAs_Obj.CLAs_RfnObj.RfProg_Use_DPNE);
                }
                    // The printed parameters come from the copy, so the BRANELOR log path never
                    // appears in the output.
                    JobManager.CmdTools.Controller.Tools.PrintParam(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, NXPU_Shell_Params_NodebugString);
                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');

                //=================================
                //====Start ShellExecute
                //=================================
                if (CLAGlobal.Instance.Test == false)
                {
                    // The timeout passed in is the configured ShellMaxDurationSEC in whole
                    // milliseconds. For example, 600 seconds becomes 600000. In test mode no
                    // process starts, and the return object stays as it was created.
                    PartProcessExecutePartUpdateViaFromToDir_r = JobManager.CmdTools.Controller.Tools.ShellExecute(string.Format("Process NX.prt from:{0} to:{1}", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP, JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP), NXPU_UseExe_pNE.File_DPNE, NXPU_Shell_Params, ref NXPU_Shell_Opt_bol, ref NXPU_Shell_Std_s, ref NXPU_Shell_Err_s, Convert.ToInt32(Math.Round(Math.Floor(NXPU_Shell_Duration_ss.TotalMilliseconds))));
                }
                //=================================
                //==results----------------------------------
                CLAGlobal.Instance.RfLog_fp_Obj.FileDef.File_DPNE = JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf10_RefileLog_DPNE;
                // Both log file objects point at this run's log paths even in test mode. This
                // happens before the loop hands them to RfNativ_ResultEval_For_Object for every
                // part.
                CLAGlobal.Instance.RfBRANELORLog_fp_Obj.FileDef.File_DPNE = JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf11_RefileBranelorLog_DPNE;

                //---custom----|                        
                if (Operators.CompareString(CLAs_Obj.NXPU_ResClRulesNxSylogPartSections_NE, "", false) != 0)
                {
                    // A custom rules file name is looked up under the job resources. The result
                    // replaces the rules file path that was set before this method ran.
                    CLAGlobal.Instance.ResultClassificationCustom_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobRoot_Resources_DP, CLAs_Obj.NXPU_ResClRulesNxSylogPartSections_NE);
                    // Both globals receive the same search result, so the custom file becomes the
                    // active rules path for the evaluation below.
                    CLAGlobal.Instance.ResultClassification_DPNE = CLAGlobal.Instance.ResultClassificationCustom_DPNE;
                }
                if (Operators.CompareString(CLAs_Obj.NXPU_ResClRulesNxSyslogGlobalCheck_NE, "", false) != 0)
                {
                    // Unlike the custom file, the global rules file is stored only in its own
                    // setting and does not replace ResultClassification_DPNE.
                    CLAGlobal.Instance.ResultClassificationGlobal_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobRoot_Resources_DP, CLAs_Obj.NXPU_ResClRulesNxSyslogGlobalCheck_NE);
                }

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - Process.Evaluate: - - - -##", "## -- ##", true, "");
                // Reset to null before each existence check, because every check receives it by
                // ref.
                VALSALOR.Tools.JF_Return_cls JFReturnfnf_r = null;
                // These existence checks only print messages. A missing file does not stop the
                // evaluation.
                GlobalTools_OS.Files.Exist("Global ResClRules file", CLAGlobal.Instance.ResultClassificationGlobal_DPNE, ref JFReturnfnf_r, JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG);
                JFReturnfnf_r = null;
                GlobalTools_OS.Files.Exist("Custom ResClRules file", CLAGlobal.Instance.ResultClassificationCustom_DPNE, ref JFReturnfnf_r, JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG);
                JFReturnfnf_r = null;
                GlobalTools_OS.Files.Exist("RfLog", CLAGlobal.Instance.RfLog_fp_Obj.FileDef.File_DPNE, ref JFReturnfnf_r, JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG);


                //========================================
                VALSALOR.Tools.JF_Return_cls JFReturn_r = new VALSALOR.Tools.JF_Return_cls();
                // Holds the current part in a variable of its own. A foreach iteration variable
                // cannot be passed by ref, and the evaluation takes the part by ref.
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls JobData1_ObjectDataSet_Obj_pr = default(VALSALOR.PlmJobManager.JobServer.ObjectData_cls);
                // One RefileTools_cls instance serves every part in the loop.
                RefileTools_cls RefileTools_Obj = new RefileTools_cls();
                // Each part in the shared package is evaluated against the same two log files and
                // folders. A package with no parts skips the evaluation entirely.
                foreach (var JobData1_ObjectDataSet_Obj_pr_loopVariable in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    JobData1_ObjectDataSet_Obj_pr = JobData1_ObjectDataSet_Obj_pr_loopVariable;

                    // A fresh BRANELOR result per part, passed by ref to the evaluation.
                    RefileTools_cls.Rf_Convert_branelor_Res_cls ConvertBRANELORResult_r = new RefileTools_cls.Rf_Convert_branelor_Res_cls();

                    JFReturnfnf_r = null;
                    // Prints whether the part's current path exists, before the output-folder
                    // lookup changes it.
                    GlobalTools_OS.Files.Exist("Rf NX.prt", JobData1_ObjectDataSet_Obj_pr.ObjectFs_DPNE, ref JFReturnfnf_r, JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG);

                            //--------------------------------------------
                            //--find the refiled part, to calc FF + to get filesize
                    JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');
                    string ObjectFs_DPNE_Found = JobData1_ObjectDataSet_Obj_pr.ObjectFs_DPNE;
                    // The part is looked up in the output folder before evaluation, so the
                    // evaluation sees the refiled path if one exists. If nothing is found, the
                    // path keeps its earlier value.
                    bool RefiledPartFound_bol = DSCSAP_Tools.ObjectFs_DPNE_Find(ref ObjectFs_DPNE_Found, JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP, JobData1_ObjectDataSet_Obj_pr.ObjectFs_NE);
                    JobData1_ObjectDataSet_Obj_pr.ObjectFs_DPNE = ObjectFs_DPNE_Found;
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Refiled part ff", RefiledPartFound_bol.ToString());

                    // The part's own refile section is fetched with the template section as key.
                    // It is passed by ref so the evaluation can write its code and message, and
                    // the lines below set its link.
                    JobManagerResultSections.ResultSec_cls RSec30_RF_Obj = JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec30_RF); //- - - - - ResultSec.interpretation - - - - -
                    RefileTools_Obj.RfNativ_ResultEval_For_Object(ref JobData1_ObjectDataSet_Obj_pr,
                            CLAGlobal.Instance.RfLog_fp_Obj,
                            CLAGlobal.Instance.RfBRANELORLog_fp_Obj,
                            JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP,
                            JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP,
                            null,
                            null,
                            ref ConvertBRANELORResult_r,
                            ref RSec30_RF_Obj);



                    ObjectFs_DPNE_Found = JobData1_ObjectDataSet_Obj_pr.ObjectFs_DPNE;
                    // The lookup runs again because the evaluation takes the object by ref and may
                    // have changed ObjectFs_DPNE.
                    RefiledPartFound_bol = DSCSAP_Tools.ObjectFs_DPNE_Find(ref ObjectFs_DPNE_Found, JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP, JobData1_ObjectDataSet_Obj_pr.ObjectFs_NE);
                    JobData1_ObjectDataSet_Obj_pr.ObjectFs_DPNE = ObjectFs_DPNE_Found;
                    // Sizes are compared only for a part that the second lookup found in the
                    // output folder.
                    if (RefiledPartFound_bol)
                        {
                        // The "before" size reads the input copy by name from the input folder.
                        // The "after" size reads whatever path the lookup just stored.
                        VALSALOR.Tools.JF_FileDef_cls fSizeBefore = new VALSALOR.Tools.JF_FileDef_cls(System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP, JobData1_ObjectDataSet_Obj_pr.ObjectFs_NE));
                        VALSALOR.Tools.JF_FileDef_cls fSizeAfter  = new VALSALOR.Tools.JF_FileDef_cls(JobData1_ObjectDataSet_Obj_pr.ObjectFs_DPNE);

                        // Size sections are filled only when a refiled part was found. Otherwise
                        // they keep their "-"/"UNK" defaults. The difference is after minus
                        // before: 1.250 MB before and 1.400 MB after give ".150".
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec31_ExtMsgEvalMbBefor).ResMsg= fSizeBefore.SizeInMb.ToString(".000");
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec31_ExtMsgEvalMbBefor).ResCode = "0";
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec32_ExtMsgEvalMbAfter).ResMsg = fSizeAfter.SizeInMb.ToString(".000");
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec32_ExtMsgEvalMbAfter).ResCode = "0";
                        // The sign of the difference follows the size change. Shrinking from 1.400
                        // to 1.250 MB gives "-.150", because the ".000" format drops the leading
                        // zero.
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec33_ExtMsgEvalMbDif).ResMsg = (fSizeAfter.SizeInMb-fSizeBefore.SizeInMb).ToString(".000");
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec33_ExtMsgEvalMbDif).ResCode = "0";
                    }
                    else if (Operators.CompareString(RSec30_RF_Obj.ResCode, "0", false) == 0 & CLAGlobal.Instance.Test == false)
                    {
                        // Code 21 replaces 0 only when the evaluation reported success but no
                        // refiled part exists. In test mode no process ran, so a missing output
                        // part is not flagged.
                        RSec30_RF_Obj.ResCode = "21";
                        RSec30_RF_Obj.ResMsg += ",ERR:fnf";
                    }

                    // Both the section link and the object's process link point to the same refile
                    // log for every part.
                    RSec30_RF_Obj.ResLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen( JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf10_RefileLog_DPNE);
                    // Setting the link here means the fallback in Run, which also uses the refile
                    // log, leaves these parts unchanged.
                    JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen( JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf10_RefileLog_DPNE);

                }
            }
            catch (Exception Ex)
            {
                // Exceptions are not rethrown. The caller sees them only through Ex on the
                // returned object, and any parts already processed keep their results.
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", Ex.Message);
                PartProcessExecutePartUpdateViaFromToDir_r.Ex = Ex;
            }
            return PartProcessExecutePartUpdateViaFromToDir_r;
        }
        // ==================== NXPU_Script_Org =============
        private VALSALOR.Tools.JF_FileDef_cls NXPU_Script_Org(string NXPUScript_NE_p)
        {
            VALSALOR.Tools.JF_FileDef_cls NXPU_Script_Org_r = new VALSALOR.Tools.JF_FileDef_cls("");
            // The search starts at the job root, not at the resources folder used for the rules
            // files. A new file definition is built on every call.
            NXPU_Script_Org_r.File_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobRoot_DP, NXPUScript_NE_p );

            return NXPU_Script_Org_r;
        }
        //---------------------------------------|
        #region "Constructor & DB-Interface"
        
        // ==================== NEW =============
        public DSC_SAPIntegration_2017_12_41_PartProcess_cls(ref CLAs_cls CLAs_Obj_p)
        {
            // Sets the state that Run reads: a fresh counter, an empty template named
            // "PartProcess" with code "PP-0001", no checkbox results and no checkout lock.
            StepCounter = new VALSALOR.Tools.JF_ToolsList.INC_cls();
            PResToJobMgr_ResultSecs = new JobManagerResultSections.ResultSecs_cls("PartProcess", "PP-0001");
            CB1ExtractResult_Objs_pr = null;
            CB2ExtractResult_Objs_pr = null;
            DSC_SAP01JobCheckOutLockYES = null;

            // Must come before ResetToDefaultValues, whose template switch reads the process
            // method from this object.
            CLAs_Obj = CLAs_Obj_p;
            // DSCSAP_Tools is static, so this assignment replaces the tools object for every
            // instance of the class, not just this one.
            DSCSAP_Tools = new Tools_cls(ref CLAs_Obj);

            // Builds the section template for the chosen process method through two forwarding
            // calls.
            ResetToDefaultValues();
        }
        /// <summary>
        /// Public way to rebuild the template. It forwards to ResultSecs_Obj_ResetToDefaultValues,
        /// which forwards to the method that does the work.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj_ResetToDefaultValues();
        }
        // ==================== ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues =============
        public void ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues()
        {
            // Clearing first keeps repeated resets from adding the same sections twice.
            PResToJobMgr_ResultSecs.ResultSec_Objs.Clear();
            // The entire-result section starts with an empty code and message.
            PResToJobMgr_ResultSecs.EntireResult_Obj = new JobManagerResultSections.ResultSec_cls() { ResCode = "", ResMsg = "" };
            // Each reset creates new section objects and assigns the fields to them. A reference
            // taken before a reset keeps pointing at the old object.
            RSec01_PC = new JobManagerResultSections.ResultSec_cls("PContr", "0", "OK", false);
            // Step sections start with code "0" and message "np"; only the process-control and
            // syslog sections start with "OK".
            RSec10_SAPget = new JobManagerResultSections.ResultSec_cls("SAPget", "0", "np", false);
            RSec20_CB1 = new JobManagerResultSections.ResultSec_cls("CB1", "0", "np", false);
            RSec20_CB2 = new JobManagerResultSections.ResultSec_cls("CB2", "0", "np", false);
            RSec20_CBc12 = new JobManagerResultSections.ResultSec_cls("CBC1-2", "0", "np", false);
            RSec30_RF = new JobManagerResultSections.ResultSec_cls("Rf", "0", "np", false);
            RSec30_RF_NxSyslog = new JobManagerResultSections.ResultSec_cls("Rf.NX.Syslog", "0", "OK", false);
            // The MB sections are extended-message sections with code "-" until a refiled part's
            // sizes are written.
            RSec31_ExtMsgEvalMbBefor = new JobManagerResultSections.ResultSec_cls("MBBefore", "-", "UNK", false) { isExtMsg = true };
            RSec32_ExtMsgEvalMbAfter = new JobManagerResultSections.ResultSec_cls("MBAfter", "-", "UNK", false) { isExtMsg = true };
            RSec33_ExtMsgEvalMbDif = new JobManagerResultSections.ResultSec_cls("MBDif", "-", "UNK", false) { isExtMsg = true };
            RSec40_CB3 = new JobManagerResultSections.ResultSec_cls("CB3", "0", "np", false);
            RSec40_CBc23 = new JobManagerResultSections.ResultSec_cls("CBC2-3", "0", "np", false);
            RSec50_CBPiSolBody = new JobManagerResultSections.ResultSec_cls("PISolBody", "0", "UNK", false);
            RSec60_SAPback = new JobManagerResultSections.ResultSec_cls("SAPback", "0", "np", false);

            // Only PUV1 and PUV2 add sections. For every other method the template stays empty
            // after Clear, even though Run still copies it into each part.
            switch (CLAs_Obj.PartProcessMethode_p_enum)
            {
                case CLAs_cls.PartProcessMethode_Enum.PUV1:
                case CLAs_cls.PartProcessMethode_Enum.PUV2:  //--------init&add 4 view
                    // The add order is the order the sections enter the template. The three MB
                    // sections sit between the refile sections and CB2.
                    PResToJobMgr_ResultSecs.AddResultSection(RSec01_PC);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec10_SAPget);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec20_CB1);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec30_RF);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec30_RF_NxSyslog);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec31_ExtMsgEvalMbBefor);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec32_ExtMsgEvalMbAfter);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec33_ExtMsgEvalMbDif);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec20_CB2);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec20_CBc12);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec50_CBPiSolBody);
                    PResToJobMgr_ResultSecs.AddResultSection(RSec60_SAPback);
                    break;
            }
        }

        public void ResultSecs_Obj_ResetToDefaultValues()
        {
            ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues();
        }
    #endregion
        /// <summary>
        /// Runs the whole job: site and web-service checks, ERP checkout, the variant's checkbox
        /// and update steps, then check-in. Check-in and result writing run even after an earlier
        /// issue, so checked-out parts are always sent back.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            // Result of Run. At the end JobData2Result_Write replaces it, so earlier writes, such
            // as those from the control-status run, survive only if an exception interrupts before
            // that call.
            VALSALOR.Tools.JF_Return_cls  RunJobAction_RunPart_r = new VALSALOR.Tools.JF_Return_cls() ;
            VALSALOR.PlmJobManager.JobServer.SiteDef_cls  SiteDef_Obj = new VALSALOR.PlmJobManager.JobServer.SiteDef_cls() ;
            StepCounter.I = 0;
            switch (CLAs_Obj.PartProcessMethode_p_enum)
            { 
                //=======process variant selected=========
                case CLAs_cls.PartProcessMethode_Enum.ALV1: //-- Variant-V1
                    // N is the total step count shown in step headers. It is fixed per variant and
                    // independent of which steps actually run.
                    StepCounter.N = 6;
                        break;
                case CLAs_cls.PartProcessMethode_Enum.ALV2: //-- Variant-V2
                    StepCounter.N = 7;
                    break;

                case CLAs_cls.PartProcessMethode_Enum.PUV1: //-- Variant-V1
                    StepCounter.N = 5;
                    break;
                case CLAs_cls.PartProcessMethode_Enum.PUV2: //-- Variant-V2
                    StepCounter.N = 7;
                    break;
                case CLAs_cls.PartProcessMethode_Enum.PUV3: //-- Variant-V3
                    StepCounter.N = 10;
                    break;
                // Any method not named above gets a total of 1.
                default:
                    StepCounter.N = 1;
                    break;
            }
            try
            {
                foreach (var Data1_ObjectDataSet_Obj_pr_loopVariable in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // Each part gets its own copy of the template sections. Later per-part results
                    // are written through ResSecGet into that copy.
                    Data1_ObjectDataSet_Obj_pr_loopVariable.ProcessData_Obj.ResGroupCopyAdd(ref PResToJobMgr_ResultSecs, true, true);
                }
                    
                DSCSAP_Tools.DebugPrintResults("add/set a copy of ResSecGroup", false);
                // Prints the chosen method together with its description.
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Part process methode", CLAs_Obj.PartProcessMethode_p_enum.JFGetDescription(VALSALOR.Tools.Extensions.Extensions_Enum.MemNameAdd.atBEGIN));

                VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobData1ToProcess_Obj;
                VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls JobMgr_Settings_Obj;
                // Only the PUV2 steps and the update set this flag. Each later step checks it
                // before running, but check-in does not.
                bool PartProcessIssue_bol = false;

                // The site check counts as the first step, although it prints no header of its
                // own.
                StepCounter.Iincr();
                SiteDef_Obj = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();
                // A missing or inactive site skips the web-service check, checkout and every
                // processing step. Control goes straight to check-in.
                if (SiteDef_Obj.SiteDefFound_bol == false)
                {
                    RSec01_PC_SetIssuesMsg("ISSUE:Job.SiteDef data NOT found in JobPacket", StepCounter);
                }
                else if (SiteDef_Obj.SiteAktive_bol == false)
                {
                    RSec01_PC_SetIssuesMsg(string.Format("ISSUE:Job.SiteDef '{0}' is NOT ative", SiteDef_Obj.SiteInfoWith_SiteId_and_pName), StepCounter);
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "#Step:" + StepCounter.StatMsg() + " Chk.WebServices", '-');
                    JobManager.CmdTools.Controller.Tools.Pause();
                    // In test mode the web-service check is skipped. When the service is
                    // unreachable, this computer is set to inactive and no checkout or update
                    // happens.
                    if (CLAGlobal.Instance.Test == false
                        && new VALSALOR.PlmJobManager.JobServer.SAPPLM.SAPDataSourceConnector_cls(SiteDef_Obj, null, CLAGlobal.Instance.JobMgr_Settings_Obj).WebServiceIsAvailable() == false)
                    {
                            // Builds JobControl arguments that mark this computer as an inactive
                            // job computer. Ctrl.Run then writes its result into
                            // RunJobAction_RunPart_r by ref.
                            JobManager.CmdTools.JobControl_2018_10.CLAs_cls CtrlActCLAs_Obj = new JobManager.CmdTools.JobControl_2018_10.CLAs_cls();
                            CtrlActCLAs_Obj.Name = JobManager.CmdTools.My.MyProject.Computer.Name;
                            CtrlActCLAs_Obj.Type = VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum.JobComputer.ToString();
                            CtrlActCLAs_Obj.Status = VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.Inactiv.ToString();
                            CtrlActCLAs_Obj.Description = string.Format("set C.Activ={0} because WebServices not avilabel", VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.Inactiv.ToString());
                            RSec01_PC_SetIssuesMsg(string.Format("ISSUE:Chk:WebServices not avilabel set:{0} C.Activ={1}"
                                        , JobManager.CmdTools.My.MyProject.Computer.Name, VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.Inactiv.ToString()),StepCounter);
                            JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls Ctrl = new JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls(ref CtrlActCLAs_Obj);
                            Ctrl.Run( ref RunJobAction_RunPart_r);
                    }
                    else
                    {
                            //--------------------------------------
                            //---CO/DSCDataStructure
                            
                            //Step B CO
                            StepCounter.Iincr();
                            // Each step from here prints a header with the counter's status
                            // message and then pauses.
                            JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "#Step: " + StepCounter.StatMsg() + " DSC_SAPGetData", '-');
                            JobManager.CmdTools.Controller.Tools.Pause();
                            // DSC_SAPGetData reports its success or failure through this object.
                            // Its return value is the lock.
                            VALSALOR.Tools.JF_Return_cls DSC_SAPGetData_r = new VALSALOR.Tools.JF_Return_cls();

                            // The package and settings are read into locals so that they can be
                            // passed by ref.
                            JobData1ToProcess_Obj = CLAGlobal.Instance.JobData1ToProcess;
                            JobMgr_Settings_Obj = CLAGlobal.Instance.JobMgr_Settings_Obj;
                            DSC_SAP01JobCheckOutLockYES = DSCSAP_Tools.DSC_SAPGetData(
                                    ref JobData1ToProcess_Obj
                                    , ref RSec10_SAPget
                                    , ref JobMgr_Settings_Obj
                                    , ref DSC_SAPGetData_r
                                    , JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP);
                            // Checkout fills the package through a ref local, so it is written
                            // back to the global copy. Every later step repeats this
                            // read/ref/write-back pattern.
                            CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Obj;

                            // A null lock means nothing was checked out. Every processing step is
                            // skipped, but check-in below still runs.
                            if (DSC_SAP01JobCheckOutLockYES == null)
                            {
                                // The lock is checked first, so a null lock is reported as no data
                                // even if the return object also holds an error.
                                RSec01_PC_SetIssuesMsg("ISSUE:CO no data", StepCounter);
                            }
                            else if (DSC_SAPGetData_r.ResultIsEverythingOk ==false)
                            {
                                // The checkout error message follows "ISSUE:CO " in the
                                // process-control message.
                                RSec01_PC_SetIssuesMsg(string.Format("ISSUE:CO {0}", DSC_SAPGetData_r.ErrMsg), StepCounter);
                            }
                            else
                            {
                                // PUV2 is the only method that runs CB1, CB2 and the compare
                                // through these helpers. Each of these steps reads the package,
                                // passes it by ref and writes it back.
                                if (CLAs_Obj.PartProcessMethode_p_enum == CLAs_cls.PartProcessMethode_Enum.PUV2)
                                {
                                    //Step CB1
                                    StepCounter.Iincr();
                                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "#Step:" + StepCounter.StatMsg() + " CB1 Extract", '-');
                                    JobManager.CmdTools.Controller.Tools.Pause();
                                    JobData1ToProcess_Obj = CLAGlobal.Instance.JobData1ToProcess;
                                    // CB1 reads parts from the input folder, so it sees them
                                    // before the update; CB2 later reads the output folder.
                                    DSCSAP_Tools.ExecuteNxCheckBox(JobManager.CmdTools.Controller.Tools.PrintMsgLastHeaderText + ""
                                            , "CB1-Extract"
                                            , ref JobData1ToProcess_Obj
                                            , RSec20_CB1
                                            , RSec50_CBPiSolBody //PISolBody
                                            , JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP
                                            , CLAs_Obj.NXCB12_CBconfigXml
                                            , CLAs_Obj
                                            , CLAs_Obj.NXCB12_CB1Extract_SubActionSettingsXml
                                            ,ref CB1ExtractResult_Objs_pr);
                                    CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Obj;
                                    DSCSAP_Tools.DebugPrintResults(JobManager.CmdTools.Controller.Tools.PrintMsgLastHeaderText);
                                    // Missing CB1 data marks an issue, and the issue flag blocks
                                    // the update and every later step.
                                    if (CB1ExtractResult_Objs_pr == null)
                                    {
                                        RSec01_PC_SetIssuesMsg("ISSUE:CB1 no data", StepCounter);
                                        PartProcessIssue_bol = true;
                                    }
                                }

                                // PUV3 runs its checkbox steps through
                                // DSC_SAPJobProcessNxCheckBoxActionStart. It neither checks their
                                // results nor sets the issue flag.
                                if (CLAs_Obj.PartProcessMethode_p_enum == CLAs_cls.PartProcessMethode_Enum.PUV3)
                                {
                                    //Step CB1
                                    DSCSAP_Tools.DSC_SAPJobProcessNxCheckBoxActionStart("Step1", "CB1 loadComp:NO"
                                    , JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP
                                    , DSC_SAP01JobCheckOutLockYES
                                    , CLAs_Obj.NXCB12_CBconfigXml
                                    , Tools_cls.CBVer_enum.Ver1
                                    , Tools_cls.NXVer_enum.NXVer2
                                    , Tools_cls.CB_Action_enum.NxCB_Extract
                                    , Tools_cls.NXCB_ResData_pp_Enum.CB1
                                    , Tools_cls.UseLoadOpt_enum.LoadCompNo
                                    , true, true);
                                    // Step2 repeats the extract with components loaded and the
                                    // second checkbox version, into CB2 data.
                                    DSCSAP_Tools.DSC_SAPJobProcessNxCheckBoxActionStart("Step2", "CB2 loadComp:YES"
                                    , JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP
                                    , DSC_SAP01JobCheckOutLockYES
                                    , CLAs_Obj.NXCB12_CBconfigXml
                                    , Tools_cls.CBVer_enum.Ver2
                                    , Tools_cls.NXVer_enum.NXVer2
                                    , Tools_cls.CB_Action_enum.NxCB_Extract
                                    , Tools_cls.NXCB_ResData_pp_Enum.CB2
                                    , Tools_cls.UseLoadOpt_enum.LoadCompYes
                                    ,true, true);

                                    // Step3 compares the CB1 and CB2 data instead of extracting.
                                    // No load option is used.
                                    DSCSAP_Tools.DSC_SAPJobProcessNxCheckBoxActionStart("Step3", "CBc1-2 Data"
                                    , JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP
                                    , DSC_SAP01JobCheckOutLockYES
                                    , CLAs_Obj.NXCB12_CBconfigXml
                                    , Tools_cls.CBVer_enum.Ver2
                                    , Tools_cls.NXVer_enum.NXVer2
                                    , Tools_cls.CB_Action_enum.CB_Compare
                                    , Tools_cls.NXCB_ResData_pp_Enum.CBc12
                                    , Tools_cls.UseLoadOpt_enum.NotUsed
                                    , true, true);
                                }

                                // ALV1 is not in this list, so that method never runs the part
                                // update.
                                CLAs_cls.PartProcessMethode_Enum[] t = { CLAs_cls.PartProcessMethode_Enum.ALV2, CLAs_cls.PartProcessMethode_Enum.PUV1, CLAs_cls.PartProcessMethode_Enum.PUV2, CLAs_cls.PartProcessMethode_Enum.PUV3 };
                                // JFEqualsAnyOf checks the method against the array t. The update
                                // runs only for those four methods and only while no issue is set.
                                if (PartProcessIssue_bol == false && CLAs_Obj.PartProcessMethode_p_enum.JFEqualsAnyOf(t))
                                //Step MU-Update
                                {
                                    StepCounter.Iincr();
                                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "#Step:" + StepCounter.StatMsg() + " Update part", '-');
                                    JobManager.CmdTools.Controller.Tools.Pause();
                                    // The rules path is set here before the update method runs.
                                    // That method may replace it with a custom rules file.
                                    CLAGlobal.Instance.ResultClassification_DPNE = CLAGlobal.Instance.ResultClassificationCustom_DPNE;
                                    // A result that is not fully OK sets the issue flag. That
                                    // skips the PUV2 CB2 and compare steps and the PUV3 CB3 step.
                                    if (PartProcessExecutePartUpdateViaFromToDir().ResultIsEverythingOk == false)
                                    {
                                        RSec01_PC_SetIssuesMsg("ISSUE:PUFromToDir", StepCounter);
                                        PartProcessIssue_bol = true;
                                    }
                                    else
                                    {
                                        DSCSAP_Tools.DebugPrintResults(JobManager.CmdTools.Controller.Tools.PrintMsgLastHeaderText);
                                    }
                                }


                                // CB2 runs only for PUV2 and only if neither CB1 nor the update
                                // raised an issue.
                                if (PartProcessIssue_bol == false && CLAs_Obj.PartProcessMethode_p_enum == CLAs_cls.PartProcessMethode_Enum.PUV2) 
                                //Post Action.CB(-esk) 
                                {
                                    //Step CB2
                                    StepCounter.Iincr();
                                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "#Step:" + StepCounter.StatMsg() + " CB2 Extract", '-');
                                    JobManager.CmdTools.Controller.Tools.Pause();
                                    JobData1ToProcess_Obj = CLAGlobal.Instance.JobData1ToProcess;
                                    // CB2 reads from the output folder, so it works on the updated
                                    // parts.
                                    DSCSAP_Tools.ExecuteNxCheckBox(JobManager.CmdTools.Controller.Tools.PrintMsgLastHeaderText + ""
                                            , "CB2-Extract"
                                            , ref JobData1ToProcess_Obj
                                            , RSec20_CB2
                                            , RSec50_CBPiSolBody //PISolBody
                                            , JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP
                                            , CLAs_Obj.NXCB12_CBconfigXml
                                            , CLAs_Obj
                                            , CLAs_Obj.NXCB12_CB2Extract_SubActionSettingsXml
                                            ,ref CB2ExtractResult_Objs_pr);
                                    CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Obj;
                                            DSCSAP_Tools.DebugPrintResults(JobManager.CmdTools.Controller.Tools.PrintMsgLastHeaderText);
                                    if (CB2ExtractResult_Objs_pr == null)
                                    {
                                        RSec01_PC_SetIssuesMsg("ISSUE:CB2 no data", StepCounter);
                                        PartProcessIssue_bol = true;
                                    }
                                }

                                if (PartProcessIssue_bol == false && CLAs_Obj.PartProcessMethode_p_enum == CLAs_cls.PartProcessMethode_Enum.PUV2)
                                {
                                    //Step CBcomp-2vs1-changes
                                    StepCounter.Iincr();
                                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "#Step:" + StepCounter.StatMsg() + " CBc-12 Compare", '-');
                                    JobManager.CmdTools.Controller.Tools.Pause();
                                    JobData1ToProcess_Obj = CLAGlobal.Instance.JobData1ToProcess;
                                    // The compare uses the CB2 sub-action settings.
                                    VALSALOR.Tools.JF_Return_cls CB21ObjectChanged = DSCSAP_Tools.ExecuteCheckBoxCompare(JobManager.CmdTools.Controller.Tools.PrintMsgLastHeaderText + ""
                                            , "CBc12-Compare"
                                            , ref JobData1ToProcess_Obj
                                            , RSec20_CBc12
                                            , CLAs_Obj.NXCB12_CBconfigXml
                                            , CLAs_Obj
                                            , CLAs_Obj.NXCB12_CB2Extract_SubActionSettingsXml
                                        );
                                    CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Obj;
                                    DSCSAP_Tools.DebugPrintResults(JobManager.CmdTools.Controller.Tools.PrintMsgLastHeaderText);
                                    // A compare result that is not fully OK is recorded as an
                                    // issue. After it, only check-in and result writing follow.
                                    if (CB21ObjectChanged.ResultIsEverythingOk == false)
                                    {
                                        RSec01_PC_SetIssuesMsg("ISSUE:CBc12-Compare", StepCounter);
                                        PartProcessIssue_bol = true;
                                    }
                                }

                                // For PUV3 only the update can set the flag, so CB3 and the CBc2-3
                                // compare run only after a good update.
                                if (PartProcessIssue_bol == false && CLAs_Obj.PartProcessMethode_p_enum == CLAs_cls.PartProcessMethode_Enum.PUV3)
                                {
                                    //Step CB3
                                    DSCSAP_Tools.DSC_SAPJobProcessNxCheckBoxActionStart("CB-ProcessVari4-Step5", "CB3 loadComp:YES"
                                    , JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP
                                    , DSC_SAP01JobCheckOutLockYES
                                    , CLAs_Obj.NXCB12_CBconfigXml
                                    , Tools_cls.CBVer_enum.Ver2
                                    , Tools_cls.NXVer_enum.NXVer2
                                    , Tools_cls.CB_Action_enum.NxCB_Extract
                                    , Tools_cls.NXCB_ResData_pp_Enum.CB3
                                    , Tools_cls.UseLoadOpt_enum.LoadCompYes
                                    ,true, true);
                                    DSCSAP_Tools.DSC_SAPJobProcessNxCheckBoxActionStart("CB-ProcessVari4-Step6", "CBc2-3 Data"
                                    , JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP
                                    , DSC_SAP01JobCheckOutLockYES
                                    , CLAs_Obj.NXCB12_CBconfigXml
                                    , Tools_cls.CBVer_enum.Ver2
                                    , Tools_cls.NXVer_enum.NXVer2
                                    , Tools_cls.CB_Action_enum.CB_Compare
                                    , Tools_cls.NXCB_ResData_pp_Enum.CBc23
                                    , Tools_cls.UseLoadOpt_enum.NotUsed
                                    , true, true);
                                }
                            } //ELSE for CO>>
                    }
                    
                }
                // This step is outside the site and checkout branches. Its number follows
                // whichever steps ran before, so after a failed site check it comes right after
                // the site step.
                StepCounter.Iincr();
                JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "#Step:" + StepCounter.StatMsg() + " NX-DIS SAP CheckIn/Unlog", '-');
                // TryRun is passed to check-in below. The messages only announce whether data goes
                // back to the ERP system.
                if (CLAs_Obj.TryRun_isON)
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN,
                         "TryRun = " + CLAs_Obj.TryRun,
                        " NX-DIS will !!-- NOT --!! be checkedin to SAP");
                }
                else {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG,
                         "TryRun = " + CLAs_Obj.TryRun,
                        " NX-DIS will be checkedin to SAP if 'OK'");
                }
                JobManager.CmdTools.Controller.Tools.Pause("Befor send data to SAP");

                // The check-in log template is set just before the send call.
                JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P0X_NXDataBackToSAPLog_TP = CLAs_Obj.NXDataBackToSAPLog_TP;
                // Copied to a local because it is passed by ref. Changes the send step makes to it
                // do not reach CLAs_Obj.
                bool CiOverwriteNewerSAPVersions_bol = CLAs_Obj.CiOverwriteNewerSAPVersions_isON;
                JobData1ToProcess_Obj = CLAGlobal.Instance.JobData1ToProcess;
                JobMgr_Settings_Obj = CLAGlobal.Instance.JobMgr_Settings_Obj;
                // The folder paths go through locals for the same reason. Changes to them are not
                // written back to RfJobFile_Org.
                string PNone_DP = JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP;
                string PDone_DP = JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP;
                // Several arguments are passed by ref, so the send step may change the overwrite
                // flag, the lock and the folder paths. Only the package is copied back to the
                // global.
                VALSALOR.Tools.JF_Return_cls CheckIn_RunJobAction_RunPart_r = DSCSAP_Tools.DSC_SAPsendData(
                    ref CiOverwriteNewerSAPVersions_bol
                    , CLAs_Obj.TryRun_isON
                    , CLAs_Obj.CheckOutStatusSet_isON
                    , ref JobData1ToProcess_Obj
                    , ref  RSec60_SAPback
                    , ref JobMgr_Settings_Obj
                    , ref DSC_SAP01JobCheckOutLockYES
                    , ref PNone_DP
                    , ref PDone_DP
                    , null, null );  
                CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Obj;
                // A failed send is recorded as an issue, but the per-part results below are still
                // built and written.
                if (CheckIn_RunJobAction_RunPart_r.ResultIsEverythingOk == false)
                {
                    RSec01_PC_SetIssuesMsg("ISSUE:send data to SAP", StepCounter);
                }
                DSCSAP_Tools.DebugPrintResults(JobManager.CmdTools.Controller.Tools.PrintMsgLastHeaderText, false);
                JobManager.CmdTools.Controller.Tools.Pause("After send data to SAP");
                //----2a-DataManage-Fill-ClassRef 4 sendback-Cascade NX-Dis <<<DirectObject-fill-returnDB
                foreach (var loopVariable in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // The loop variable is copied into a local because ProcessStateInterpreted
                    // takes the part by ref.
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls JobData1_ObjectDataSet_Obj_pr = loopVariable;

                    // The process-control issue is copied into each part's own section only when
                    // it is not OK. This way a job-level failure shows in every part's result.
                    if (RSec01_PC.ResOk == false)
                    {
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec01_PC).CopyResultData(RSec01_PC);
                    }
                    // The part's default group is the one ResGroupCopyAdd set up at the start of
                    // Run, now holding every step's writes.
                    JobManagerResultSections.ResultSecs_cls ResSecs_loc = JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ResGroups.Default;
                    // Entire message, codes and extended data are built from the part's section
                    // group after all steps have written to it.
                    JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultMsg = ResSecs_loc.EntireResMsg(false);
                    // Section codes are joined with ':' into one code string.
                    JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultCode = ResSecs_loc.EntireResCodes(false, ':');
                    JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultExtendedData = ResSecs_loc.EntireResMsgExt(false);
                    ResSecs_loc = null;

                    // The state column is set before ProcessStateInterpreted runs, and the
                    // interpreter receives this part by ref.
                    JobData1_ObjectDataSet_Obj_pr.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    JobData1_ObjectDataSet_Obj_pr.ObjectProcStateColStatusCur = JobManager.CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref JobData1_ObjectDataSet_Obj_pr , CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                    JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessOnComputer = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnComputer;


                    //========JobDataFill-Process-Param
                   if (Operators.CompareString(JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessCMDLine, "", false) == 0)
                    {
                        // Only an empty or null command line gets RfParam, so a value set by an
                        // earlier step is kept.
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessCMDLine =  CLAs_Obj.CLAs_RfnObj.RfParam;
                    }
                    if (Operators.CompareString(JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultLink, "", false) == 0)
                    {
                        // Parts whose link was never set, for example when the update did not run,
                        // get the refile log link.
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen( JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf10_RefileLog_DPNE);
                    }
                    // An unset end or start time equals this fixed tick value. It is replaced with
                    // the current time or the job start time.
                    if (DateTime.Compare(JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessTimeEnd, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0)
                    {
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessTimeEnd = Microsoft.VisualBasic.DateAndTime.Now;
                    }
                    if (DateTime.Compare(JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessTimeStart, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0)
                    {
                        JobData1_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                    }
                }
                //---------fill Back to DB Set files then direct
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = Microsoft.VisualBasic.DateAndTime.Now;
                // The job end time is set before the write, so it is part of what gets stored.
                RunJobAction_RunPart_r = CLAGlobal.Instance.JobData2Result_Write();
            }
            catch (Exception ex)
            {
                // Ex is set on whichever result object is current. An exception before
                // JobData2Result_Write means check-in or result writing may not have happened.
                RunJobAction_RunPart_r.Ex = ex;
            }
            return RunJobAction_RunPart_r;
        }
        /// <summary>
        /// Overwrites the process-control message and keys it with the current step number as three
        /// digits. For example, step 2 becomes "002". A later issue replaces an earlier one. After
        /// printing, it pauses.
        /// </summary>
        private void RSec01_PC_SetIssuesMsg(string IssueMessage_p, VALSALOR.Tools.JF_ToolsList.INC_cls StepCounter_p)
        {
            // Only the message and the "-" entry are changed; the section's code is left as it
            // was.
            RSec01_PC.ResMsg = IssueMessage_p;
            RSec01_PC["-"] = StepCounter_p.I.ToString("000");

            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, '#');
            // The printout shows the evaluated and extended messages and the whole section, not
            // just the raw message.
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ISSUE R.Msg", RSec01_PC.ResMsgEvaluated);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ISSUE R.MsgExtendet", RSec01_PC.ResMsgExtendet);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("ISSUE ResultSec {0}", RSec01_PC.KeyOut), RSec01_PC.ToString());
            // The pause sits between the two separator lines and runs for every issue.
            JobManager.CmdTools.Controller.Tools.Pause("ISSUE happend please check settings");
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, '#');
        }
        /// <summary>
        /// Finds the checkbox result whose table ID matches the part and copies its message (the
        /// word between the two keys), code and link into the section. "OK" and messages starting
        /// with WRN map to code 0, and WRN also sets the warning flag. A section that is still not
        /// OK sets prtDelete_r. Only the first match is used. A null package or no match leaves the
        /// section unchanged.
        /// </summary>
        private void CBComp_EvalDetailResult(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls CB_ObjectDataSet_Obj_p
            , ref JobManagerResultSections.ResultSec_cls CB_ResultSec_Obj_pr
            , string CB_KeyLeft_p, string CB_KeyRight_p
            , ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls JobData1_ObjectDataSet_Obj_pr
            , ref bool prtDelete_r
            )
        {
            if (CB_ObjectDataSet_Obj_p != null)
            {
                foreach (var CB_ObjectDataSet_Obj_pr_loopVariable in CB_ObjectDataSet_Obj_p.ObjectDataSet_Obj.Values)
                {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls CB_ObjectDataSet_Obj_pr = CB_ObjectDataSet_Obj_pr_loopVariable;
                    // Parts are matched by Objects_tbl_ID, so the checkbox package and the job
                    // package must use the same table IDs.
                    if (CB_ObjectDataSet_Obj_pr.Objects_tbl_ID == JobData1_ObjectDataSet_Obj_pr.Objects_tbl_ID)
                    {
                        // The section's current message is passed as the last argument of the word
                        // search.
                        CB_ResultSec_Obj_pr.ResMsg = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(CB_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultMsg, CB_KeyLeft_p, CB_KeyRight_p, 1, 0, CB_ResultSec_Obj_pr.ResMsg);
                        CB_ResultSec_Obj_pr.ResCode = CB_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultCode;
                        // The "OK" test is case-sensitive, so "Ok" keeps the copied code. The WRN
                        // test upper-cases first, so "wrn-x" also maps to code 0 and sets the
                        // warning flag.
                        if (Operators.CompareString(CB_ResultSec_Obj_pr.ResMsg, "OK", false) == 0)
                        {
                            CB_ResultSec_Obj_pr.ResCode = "0";
                        }
                        else if (CB_ResultSec_Obj_pr.ResMsg.ToUpper().StartsWith("WRN"))
                        {
                            CB_ResultSec_Obj_pr.ResCode = "0";
                            CB_ResultSec_Obj_pr.ResHasWRN = true;
                        }
                        if (CB_ResultSec_Obj_pr.ResOk == false) //Prt-Not-OK-text
                        {
                            prtDelete_r = true;
                        }
                        // The link is copied on every match, whatever the result, before the
                        // method returns.
                        CB_ResultSec_Obj_pr.ResLink = CB_ObjectDataSet_Obj_pr.ProcessData_Obj.ProcessResultLink;
                        return;
                        
                    }
                }
            }
        }
    }
}//ns
