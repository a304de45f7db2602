/*
 * Holds operating-system helpers used by the job manager: setting temp and home variables for the
 * current process, locating and creating the BinL folder next to the job root, checking that a
 * file exists while printing and recording the outcome, and stopping a process. Exist fills a
 * JF_Return_cls that callers pass by reference, so several checks can gather messages in one
 * object. ProcessTryStop finds the process by id or by name and tries Kill several times. It then
 * confirms through ProcessExist and falls back to taskkill, writing each step to the caller's log
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using VALSALOR.Tools;
using VALSALOR.Tools.Extensions;
using JobManager.CmdTools.Controller;
using System.Diagnostics;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Gloabl tools
    /// </summary>
    public class GlobalTools_OS
    {
        #region OS-DIRs


        /// <summary>
        /// Set Env tmp dirs to dir
        /// </summary>
        public static void OS_TMP_DIR_SET(string tempDir_DP_p)
        {

            // Only the process-level values change, so child processes started afterwards inherit
            // the folder while user and machine settings stay as they are.
            System.Environment.SetEnvironmentVariable("temp", tempDir_DP_p, EnvironmentVariableTarget.Process);
            System.Environment.SetEnvironmentVariable("tmp", tempDir_DP_p, EnvironmentVariableTarget.Process);
            System.Environment.SetEnvironmentVariable("HOME", tempDir_DP_p, EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Receives the message DirCheckCreate_DP reports through its ref parameter; it is
        /// overwritten on each BinL_DP call and not read in this class.
        /// </summary>
        private static string BinL_DP_Msg = "";

        /// <summary>
        /// BinL_DP
        /// </summary>
        public static string BinL_DP(string PP_p = "")
        {
            // BinL is a sibling of the job root. With JobRoot_DP C:\Jobs\Root the combined path is
            // C:\Jobs\Root\..\BinL, which GetFullPath resolves to C:\Jobs\BinL, and a part of x
            // then gives C:\Jobs\BinL\x.
            var DirU = Path.Combine(CLAGlobal.Instance.JobRoot_DP, string.Format("..{0}BinL", Path.DirectorySeparatorChar));
            DirU = Path.GetFullPath(DirU);
            if (!string.IsNullOrEmpty(PP_p))
            {
                DirU = Path.Combine(DirU, PP_p);
            }
            // The folder, including any sub part, is created if missing each time the path is
            // requested.
            JF_ToolsFile.DirCheckCreate_DP(DirU, ref BinL_DP_Msg);
            return DirU;
        }
        #endregion

        #region OS-Files
        public class Files
        {
            #region Public Methods
            /// <summary>
            /// Checks if File_DPNE_p exist ,on error returns error description 
            /// </summary>
            public static JF_Return_cls Exist(string File_descr_p, string File_DPNE_p, ref  JF_Return_cls Return_Obj_pr, JobManager.CmdTools.Controller.Tools.PrintType_enum PrintType_P = JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose)
            {
                // DoNext records whether both checks passed and picks the YES or NO print below.
                bool DoNext = true;
                // A null argument is replaced by a new object, and through the ref parameter the
                // caller receives it as well as the return value.
                if (Return_Obj_pr == null)
                {
                    Return_Obj_pr = new JF_Return_cls();
                }
                try
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(PrintType_P, string.Format("{0} exist?", File_descr_p), string.Format("{0}...", File_DPNE_p), false, "");
                    // An empty or null name fails with the short code fnm without touching the
                    // file system; a name that is not an existing file gets fnf plus the
                    // file-not-found error enum.
                    if (string.IsNullOrEmpty(File_DPNE_p))
                    {
                        Return_Obj_pr.ErrMsg = "fnm";
                        Return_Obj_pr.ResultMsgAdd(string.Format("fnm:file name is missing for:{0}", File_descr_p));
                        DoNext = false;
                    }
                    else if (!File.Exists(File_DPNE_p))
                    {
                        Return_Obj_pr.ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound;
                        Return_Obj_pr.ErrMsg = "fnf";
                        Return_Obj_pr.ResultMsgAdd(string.Format("fnf:{0}:{1}", File_descr_p, File_DPNE_p));
                        DoNext = false;
                    }
                }
                catch (Exception EXP)
                {
                    Return_Obj_pr.Ex = EXP;
                }
                if (DoNext)
                {
                    // On success a Verbose request is raised to DoPrintOK so the YES line is
                    // printed as a positive result.
                    if (PrintType_P == Controller.Tools.PrintType_enum.Verbose)
                    {
                        PrintType_P = Controller.Tools.PrintType_enum.DoPrintOK;
                    }
                    Controller.Tools.PrintMsg(PrintType_P, string.Format("YES"), true);
                }
                else
                {
                    // On failure the plain, OK and warning print types become DoPrintERR so the NO
                    // line shows as an error; other types such as Verbose are kept.
                    if (PrintType_P.JFEqualsAnyOf(
                        Controller.Tools.PrintType_enum.DoPrint,
                        Controller.Tools.PrintType_enum.DoPrintOK,
                        Controller.Tools.PrintType_enum.DoPrintWRN))
                    {
                        PrintType_P = Controller.Tools.PrintType_enum.DoPrintERR;
                    }
                    // The NO line ends with the short error code, fnm or fnf.
                    Controller.Tools.PrintMsg(PrintType_P, string.Format("NO {0}", Return_Obj_pr.ErrMsg), true);
                }
                return Return_Obj_pr;
            }
            #endregion
        }
        #endregion

        #region OS-Process

        /// <summary>
        /// Stop Process
        /// </summary>
        public class Process
        {
            #region Public Methods
            /// <summary>
            /// Stop Process
            /// </summary>
            public static void ProcessTryStop(string ProcessN_p, int PID_p, bool SearchProcess_via_ProcessN_p_If_PIDIs0, List <string> LogInfo)
            {
                System.Diagnostics.Process PItemP = null;
                // A null list is replaced by a local one, so the steps are still printed but the
                // caller cannot read the entries.
                if (LogInfo == null)
                {
                    LogInfo = new List<string>();
                }
                {
                    LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "P.TryStop", string.Format("{0}//PID:{1}", ProcessN_p, PID_p), true, ""));
                }
                // A positive PID is looked up directly; if that process has already ended the
                // lookup throws, which is ignored and leaves PItemP null.
                if (PID_p > 0)
                {
                    try
                    {
                        PItemP = System.Diagnostics.Process.GetProcessById(PID_p);
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    try
                    {
                        // Without a PID the name search is used only when the flag allows it, and
                        // only the first matching process is taken when several share the name.
                        if (SearchProcess_via_ProcessN_p_If_PIDIs0)
                        {
                            System.Diagnostics.Process[] PAry = System.Diagnostics.Process.GetProcessesByName(ProcessN_p);
                            if (PAry != null)
                            {
                                if (PAry.Length > 0)
                                {
                                    PItemP = PAry[0];
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                if (PItemP != null)
                {
                    string MsgProcessDescr = string.Format("Process PID:[{0}] with Name:[{1}] StartTime:[{2}]",
                        PItemP.Id,
                        PItemP.ProcessName,
                        JF_ToolsFile.DateTimeFormat(PItemP.StartTime, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMSMS));
                    LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "P.Info", string.Format("{0}", MsgProcessDescr), true, ""));

                    try
                    {

                        // Each attempt kills and then waits up to 2000 ms. The loop stops the
                        // first time the process has exited and spends at most about 8 seconds
                        // over 4 tries.
                        int TryCount = 4;
                        LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "P.Stop.M1", "using ProcessObj.Stop"));
                        for (int i = 1; i <= TryCount; i++)
                        {
                            LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "P.Stop.M1", string.Format("Try {0}/{1}", i, TryCount)));
                            PItemP.Refresh();
                            PItemP.Kill();
                            PItemP.Refresh();
                            PItemP.WaitForExit(2000);
                            if (PItemP.HasExited)
                            {
                                break;
                            }
                        }
                        // The check asks the system again by id rather than trusting HasExited,
                        // since the loop can end after four tries without the process exiting.
                        if (!ProcessExist(PItemP.Id))
                        {
                            LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "End", "OK after ProcessObj.Kill"));
                        }
                        else
                        {
                            {
                                LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintWRN, "P.Stop.M2", "WRN NOT stopted until now"));
                            }
                            {
                                LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "P.Stop.M2", string.Format("using now taskkill /F /T /PID {0}", PItemP.Id)));
                            }

                            string ShellStdOutP = "";
                            string ShellERROutP = "";
                            bool ShellWait = true;
                            // The fallback taskkill /F /T forces termination of the process and
                            // its child processes, and its standard output and error are added to
                            // the log.
                            JobManager.CmdTools.Controller.Tools.ShellExecute(string.Format("Stop via taskkill: {0}", MsgProcessDescr), "taskkill", string.Format("/F /T /PID {0}", PItemP.Id), ref ShellWait, ref ShellStdOutP, ref ShellERROutP);
                            LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "taskkill ShellStdOutP",ShellStdOutP));
                            LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "taskkill ShellERROutP",ShellERROutP));
                        }
                    }
                    catch (Exception PEXP)
                    {
                        LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "End", string.Format("EXP:While try to stop EXP:{0}", PEXP.Message)));
                    }
                }
                else
                {
                    // With no process found, only a PID of exactly 0 is reported as not done; a
                    // positive PID, or a negative one, is logged as already finished.
                    if (PID_p == 0)
                    {
                        LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "End", "MSG:Try to stop 'NOT DONE' because process not found or not exist (PID_p='0')"));
                    }
                    else
                    {
                        LogInfo.Add(" " + JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "End", "OK:process did finished bevor"));
                    }
                }
            }


            /// <summary>
            /// Does Process exist
            /// </summary>
            private static bool ProcessExist(int ProcessId_p)
            {
                bool RetB = false;
                try
                {
                    // GetProcessById throws when no process with that id is running, so the catch
                    // turns a missing process into false.
                    if (System.Diagnostics.Process.GetProcessById(ProcessId_p) != null)
                    {
                        RetB = true;
                    }

                }
                catch (Exception)
                {
                    RetB = false;
                }
                return RetB;
            }
            #endregion
        }

        #endregion
    }
}
