/*
 * Runs an NX macro for each object of a job: it checks for or starts ugraf.exe, opens each part
 * through ugs_router.exe, and applies a macro template either as a -key: argument to
 * ugs_router.exe or afterwards through NXMacroRouter.exe. The objects come from the global job
 * data, or, when that data is absent, from a single object built from the command-line name.
 * Template lines are filled per object by FillGitterVar, and ReplaceGitterVarsOfFile uses it to
 * fill whole include files. Each object's ProcessResultCode and ProcessResultMsg are overwritten
 * as each step starts, so the last value shows how far processing got. Window-title searches
 * through Controller.Tools decide success, whether NX is closed, and how long to wait for the user
 * to close it. When job data is present, the results are interpreted and written at the end.
 */
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Keeps the command-line settings object and provides the per-object NX run together with the
    /// placeholder helpers that the run calls for template and include lines.
    /// </summary>
    public class NxDataProcessing_2013_09_06_NXMacroExecute_cls
    {
        /// <summary>
        /// Settings read throughout the run: the template path, NX title patterns, wait limits in
        /// seconds and milliseconds, and the switches OpenNxOnStart, ExecuteMacroViaUGRouter,
        /// LoadObjectViaMacro, CloseNxOnEnd and WaitForNxCloseOnEnd.
        /// </summary>
        private JobManager.CmdTools.NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;

        /// <summary>
        /// The ref parameter is only read, so the field holds the same object the caller passed,
        /// and reassigning the caller's variable afterwards does not affect it.
        /// </summary>
        public NxDataProcessing_2013_09_06_NXMacroExecute_cls(ref JobManager.CmdTools.NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }

        /// <summary>
        /// Returns the template read result on an early failure, the JobData2Result_Write result
        /// when job data is present, and otherwise a new default JF_Return_cls. Per-object failures
        /// are recorded on each object's ProcessData_Obj and are not in the returned value.
        /// </summary>
        public JF_Return_cls NXMacroExecuteOnAllDatasets()
        {
            JF_Return_cls JF_Return_Obj = new JF_Return_cls();

            // Environment variables in the path are expanded before use. The existence of both NX
            // programs is checked only when job data is present.
            JF_FileDef_cls UGRaf_File_Obj = new JF_FileDef_cls(JF_ToolsString.StringEnvironValuesGet(@"%UGII_ROOT_DIR%\ugraf.exe"));
            string cmdParamUGRaf_Str = "";
            JF_FileDef_cls ugs_routerPrg_FileDef = new JF_FileDef_cls(JF_ToolsString.StringEnvironValuesGet(@"%UGII_ROOT_DIR%\ugs_router.exe"));
            string arguments_to_prog_Str = "";
            string sourcePath_bs_DP = "";
            // NXMacroRouter.exe is taken from the Action subfolder of the command-line resources
            // folder when one was given, and from the configured action resources folder when none
            // was.
            if (!String.IsNullOrEmpty(CLAs_Obj.JobManagerCmdTools_Resources_DP))
            {
                sourcePath_bs_DP = Path.Combine(CLAs_Obj.JobManagerCmdTools_Resources_DP, CLAGlobal.Instance.Action);
            }
            else
            {
                sourcePath_bs_DP = CLAGlobal.Settings.JobManagerCmdToolsRoot_Resources_Action_DP;
            }
            JF_FileDef_cls NXMacroRouter_Exe_FileDef = new JF_FileDef_cls(Path.Combine(sourcePath_bs_DP, "NXMacroRouter.exe"));
            string NXMacroRouter_Arguments_To_Prog_Str = "";
            // The unparsed template stays in this object. FP_TemplateParsed_Obj is reused for
            // every parsed copy, and only its target path changes between objects.
            JF_ToolsFile.JF_FileProcessing_cls FP_TemplateCur_Obj = new JF_ToolsFile.JF_FileProcessing_cls(CLAs_Obj.NXMacroTemplate_DPNE);
            JF_ToolsFile.JF_FileProcessing_cls FP_TemplateParsed_Obj = new JF_ToolsFile.JF_FileProcessing_cls("");
            string macrofFileNameWithoutXLine_str = "";
            // Worked example: with the two find limits at 20 and 30, Max gives 30, and 30 * 1.1 *
            // 1000 gives 33000. That value goes to every title search below as its minimum time
            // since process start.
            int minSecSinceProcessStart_i = Convert.ToInt32(Math.Max(CLAs_Obj.NXFindCondition10_TitlesNoPart_MaxSEC, CLAs_Obj.NXFindCondition20_TitleLike_MaxSEC) * 1.1 * 1000d);
            int FileCount = 0;
            int i = 0;
            // Loop count passed unchanged to every Shell_GetProcessWithTitle call. The search's
            // own time limit is given separately in each call.
            int DoWaitLoopCount = 1000;

            // The template is read once for all objects, and its read result becomes the return
            // value. That result is tested only when job data is present, where a failed read
            // aborts with JM-999001.
            FP_TemplateCur_Obj.FileReadAllText();
            JF_Return_Obj = FP_TemplateCur_Obj.Result;

            JobDataObjectsPackage_cls JobData1ToProcess_Obj = new JobDataObjectsPackage_cls();

            // With job data present, the three checks below stop at the first failure: each writes
            // a result file with its code and returns. Passing all of them writes the result file
            // once with an empty code before any object is processed.
            if (CLAGlobal.Instance.JobData1ToProcess.JobData_Obj != null)
            {
                if (!JF_Return_Obj.ResultIsEverythingOk)
                {
                    JF_Return_Obj.ErrMsg = "nothing done";
                    Controller.Tools.JobData1ToProcessReadUpdateResults_and_WriteToNewTarget(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml, "JM-999001", "", "");
                    return JF_Return_Obj;
                }
                if (!File.Exists(UGRaf_File_Obj.File_DPNE))
                {
                    JF_Return_Obj.ErrMsg = @"fnf:'%UGII_ROOT_DIR%\ugraf.exe'";
                    Controller.Tools.JobData1ToProcessReadUpdateResults_and_WriteToNewTarget(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml, "JM-999002", "", JF_Return_Obj.ResultMsgEvaluate);
                    return JF_Return_Obj;
                }
                if (!File.Exists(ugs_routerPrg_FileDef.File_DPNE))
                {
                    JF_Return_Obj.ErrMsg = @"fnf:'%UGII_ROOT_DIR%\ugs_router.exe'";
                    Controller.Tools.JobData1ToProcessReadUpdateResults_and_WriteToNewTarget(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml, "JM-999003", "", JF_Return_Obj.ResultMsgEvaluate);
                    return JF_Return_Obj;
                }
                Controller.Tools.JobData1ToProcessReadUpdateResults_and_WriteToNewTarget(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml, "", "", "");
                // The local package refers to the global job data. Result fields set in the loop
                // are therefore the ones the final interpretation and JobData2Result_Write read.
                JobData1ToProcess_Obj = CLAGlobal.Instance.JobData1ToProcess;
            }
            else
            {
                // Without job data, one object is built from the command-line object name. Its
                // puid is blanked, and its id, name and description are taken from the parsed
                // name, so the loop runs exactly once.
                ObjectData_cls ObjectData_Obj = new ObjectData_cls();

                ObjectData_Obj.ResetToDefaultValues();
                ObjectData_Obj.ProcessData_Obj.ResetToDefaultValues();
                ObjectData_Obj.ObjectCliName = CLAs_Obj.ObjectCliName;
                ObjectData_Obj.ObjectIr.i_puid = "";
                ObjectData_Obj.ObjectId = ObjectData_Obj.ObjectIr.ItemName;
                ObjectData_Obj.ObjectName = ObjectData_Obj.ObjectCliNameParse_Obj.ObjectName;
                ObjectData_Obj.ObjectDescription = ObjectData_Obj.ObjectCliNameParse_Obj.ObjectName;

                JobData1ToProcess_Obj.ObjectDataSet_Obj.Add(new ObjectDataUniqueIdentifier_cls(), ObjectData_Obj);
            }

            // Shared across all iterations: each process lookup overwrites it, and the result
            // switch and both close steps read whatever was stored last.
            Controller.Tools.Shell_GetProcess_Res Shell_GetProcess_ReturnObj_Old = new Controller.Tools.Shell_GetProcess_Res();

            foreach (ObjectData_cls ObjectData_ObjEntry in JobData1ToProcess_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectData_ObjCur = ObjectData_ObjEntry;
                // An exception anywhere in this block marks only the current object with
                // JM-999051. The loop then still runs that object's close or wait steps and moves
                // on to the next object.
                try
                {
                    // Each step sets its own code on entry, so a failure or exception leaves the
                    // code of the step that was running.
                    ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999000";
                    ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:Check if NX(ugraf.exe) is running]");
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.NotPrint, "NX Integation", ObjectData_ObjCur.IsIntegrationType.ToString());
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "NX Part", ObjectData_ObjCur.ObjectStrucCompactInfoForOutput);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Step", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg);

                    // The pattern is NXTitle followed by a wildcard. The result decides below
                    // whether NX must be started, or, in router mode, closed first.
                    Shell_GetProcess_ReturnObj_Old = Controller.Tools.Shell_GetProcess(UGRaf_File_Obj.File_DPNE, CLAs_Obj.NXTitle + "*", DoPreciseFind_p: true);

                    // NX is started here only if no matching process was found, OpenNxOnStart is
                    // set and router mode is off. The non-short-circuit & still evaluates all
                    // three operands.
                    if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r == null & CLAs_Obj.OpenNxOnStart & !(CLAs_Obj.ExecuteMacroViaUGRouter))
                    {
                        cmdParamUGRaf_Str = "";
                        // Launch options are added only when u is non-empty, and g is appended
                        // only in that case. Trim removes padding at the ends, so the launch gets
                        // an empty string when nothing was added.
                        if ((CLAGlobal.Instance.u ?? "") != "")
                        {
                            cmdParamUGRaf_Str = string.Format("-pim=yes -u={0}  {2}", CLAGlobal.Instance.u, CLAGlobal.Instance.p_pf_PwOptGet, CLAs_Obj.NXUgrafParamExtended);
                            if ((CLAGlobal.Instance.g ?? "") != "")
                                cmdParamUGRaf_Str += " " + String.Format("-g={0}", CLAGlobal.Instance.g);
                        }

                        cmdParamUGRaf_Str = cmdParamUGRaf_Str.Trim();

                        ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999010";
                        ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:Start NX(ugraf.exe)]");

                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Step", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg);

                        Process.Start(UGRaf_File_Obj.File_DPNE, cmdParamUGRaf_Str);

                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Sleep (msec)", CLAs_Obj.NXAfterAction_WaitTime_Msec);

                        // Fixed pause of NXAfterAction_WaitTime_Msec milliseconds after the
                        // launch. No process search runs until it ends.
                        System.Threading.Thread.Sleep(CLAs_Obj.NXAfterAction_WaitTime_Msec);

                        Controller.Tools.Pause("On Step:" + ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg);
                    }

                    bool NXReady_bol = true;
                    // In router mode, an NX found by the search above is shut down before
                    // ugs_router.exe is started. Any exception during the close is swallowed, so
                    // it never changes the object's code.
                    if (CLAs_Obj.ExecuteMacroViaUGRouter)
                    {
                        if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r != null)
                        {
                            try
                            {
                                Shell_GetProcess_ReturnObj_Old.Process_Obj_r.CloseMainWindow();
                                bool NXAppClosedWell_bol = false;
                                // Polls up to 30 times, 2 seconds apart. Polls 1 to 14 take about
                                // 28 seconds, the 15th kills the process if it is still running,
                                // and the remaining polls wait for it to exit, for about 60
                                // seconds in all.
                                for (int DoCount = 1; DoCount <= 30; DoCount++)
                                {
                                    if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r.HasExited)
                                    {
                                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Program '{0}' was successfully closed", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                                        NXAppClosedWell_bol = true;
                                        break;
                                    }
                                    if (DoCount == 15)
                                    {
                                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Program '{0}' will be killed", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                                        Shell_GetProcess_ReturnObj_Old.Process_Obj_r.Kill();
                                    }
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Waiting for exit of program '{0}'", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                                    System.Threading.Thread.Sleep(new TimeSpan(0, 0, 2));
                                }
                                if (!NXAppClosedWell_bol)
                                {
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Program '{0}' was not successfully closed", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                                }
                            }
                            catch (Exception)
                            {
                            }
                            finally
                            {
                                // Close releases the Process handle whether or not the program
                                // exited. The handle is released in every path through the try
                                // block, including the kill.
                                if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r != null)
                                {
                                    try
                                    {
                                        Shell_GetProcess_ReturnObj_Old.Process_Obj_r.Close();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without the router, an NX whose title shows no loaded part must be found
                        // within NXFindCondition10_TitlesNoPart_MaxSEC seconds. Otherwise the
                        // object gets JM-999011 and every loading step below is skipped.
                        Shell_GetProcess_ReturnObj_Old = Controller.Tools.Shell_GetProcessWithTitle(UGRaf_File_Obj.File_DPNE, DoWaitLoopCount, minSecSinceProcessStart_i, CLAs_Obj.NXFindCondition10_TitlesNoPart, DoPreciseFind_p: false, MaxWaitTimeMSec_i: CLAs_Obj.NXFindCondition10_TitlesNoPart_MaxSEC * 1000);
                        if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r == null)
                        {
                            ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999011";
                            ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:ERR NX is not started - or- part was loaded befor. Please start NX befor without loading a part]");
                            NXReady_bol = false;
                        }
                    }

                    if (NXReady_bol)
                    {
                        string ObjectCliName_Str = ObjectData_ObjCur.ObjectCliName;
                        // The fourth character of the object name is taken as the separator.
                        // Example: in aaa|bbb|master|ccc|ddd the separator is |, the name contains
                        // |master|, and the first four parts give aaa|bbb|master|ccc. A name
                        // shorter than four characters, or one with fewer than four parts, throws
                        // here and is caught as JM-999051.
                        char NameSep_chr = ObjectCliName_Str.ToCharArray()[3];
                        if (ObjectCliName_Str.Contains(NameSep_chr.ToString() + "master" + NameSep_chr.ToString()))
                        {
                            string ObjectCliNameShort_Str = "";
                            for (int PartCount = 0; PartCount <= 3; PartCount++)
                            {
                                ObjectCliNameShort_Str += ObjectCliName_Str.Split(new char[] { NameSep_chr })[PartCount] + NameSep_chr.ToString();
                            }
                            ObjectCliName_Str = ObjectCliNameShort_Str.TrimEnd(new char[] { NameSep_chr });
                        }

                        // With LoadObjectViaMacro, ugs_router.exe gets -ugm with only a message.
                        // Otherwise the shortened part name is written into a bookmark file, and
                        // that file's path is passed after -ugm.
                        if (ObjectData_ObjCur.IsIntegrationType == IntegrationType_enum.TC)
                        {
                            if (CLAs_Obj.LoadObjectViaMacro)
                            {
                                arguments_to_prog_Str = string.Format(@"-ugm -message=""{0}""", "JC opening NX Part:" + ObjectCliName_Str);
                            }
                            else
                            {
                                string XMLBKFile = "<Bookmark>\r\n" +
                                    " <Generator>iMAN/Portal Bookmark Generator</Generator>\r\n" +
                                    " <Config>\r\n" +
                                    "  <Partname>" + ObjectCliName_Str + "</Partname>\r\n" +
                                    " </Config>\r\n" +
                                    "</Bookmark>";
                                // The bookmark path is %TEMP% plus a fixed name, extended by
                                // ParsePath_NExtendWithDateAndTime in the YYMMDDHM format. The
                                // file is written in code page 1252.
                                string bookmarkPathName_Str = JF_ToolsFile.ParsePath_NExtendWithDateAndTime(JF_ToolsString.StringEnvironValuesGet(Path.Combine("%TEMP%", "ugs_router_JobMgrTemp.bkm")), new DateTime(1900, 1, 1), JF_ToolsFile.DateTimeFormat_enum.Format_YYMMDDHM);

                                File.WriteAllText(bookmarkPathName_Str, XMLBKFile, System.Text.Encoding.GetEncoding(1252));
                                arguments_to_prog_Str = string.Format(@"-ugm ""{0}"" -message=""{1}""", bookmarkPathName_Str, "JC opening NX Part:" + ObjectCliName_Str);
                            }
                            // The item name is the text that the later title searches expect to
                            // see in the NX window once the part is loaded.
                            macrofFileNameWithoutXLine_str = ObjectData_ObjCur.ObjectIr.ItemName;
                            if (CLAs_Obj.ExecuteMacroViaUGRouter)
                            {
                                // In router mode the launch options follow -opts, and g is added
                                // only when it is non-empty.
                                arguments_to_prog_Str += string.Format(" -opts -u={0} {1}", CLAGlobal.Instance.u, CLAGlobal.Instance.p_pf_PwOptGet);
                                if ((CLAGlobal.Instance.g ?? "") != "")
                                    arguments_to_prog_Str += " -g=" + CLAGlobal.Instance.g;
                            }
                        }
                        else
                        {
                            // Outside TC the part is opened by its file path with -ug. Its file
                            // name with extension is the text the title searches expect.
                            arguments_to_prog_Str = string.Format(@"-ug ""{0}"" -message=""{1}""", ObjectData_ObjCur.ObjectFs_DPNE, "JC opening NX Part:" + ObjectCliName_Str);

                            macrofFileNameWithoutXLine_str = JF_ToolsFile.ParsePath_NE(ObjectData_ObjCur.ObjectFs_DPNE);
                            if (CLAs_Obj.ExecuteMacroViaUGRouter)
                            {
                                arguments_to_prog_Str += string.Format(" -opts");
                            }
                        }

                        // In router mode, the parsed template is written beside the original. Its
                        // name is the template name, a three-digit counter, the object name with
                        // forbidden characters replaced by _, and the template extension. Example:
                        // template Macro.txt, counter 0 and object P100 give Macro_000_P100.txt.
                        if (CLAs_Obj.ExecuteMacroViaUGRouter)
                        {
                            // create temp macro file parsed
                            FP_TemplateParsed_Obj.FileDef.File_DPNE = Path.Combine(FP_TemplateCur_Obj.FileDef.File_DP, string.Format("{0}_{1}_{2}{3}", FP_TemplateCur_Obj.FileDef.File_N, FileCount.ToString("000"), JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectData_ObjCur.ObjectCliName, "_"), FP_TemplateCur_Obj.FileDef.File_E));
                            FP_TemplateParsed_Obj.ListOfString_AddRange(FP_TemplateCur_Obj.ListOfString);
                            // Each template line has its placeholders filled. A line that then
                            // names an existing file, either as given or relative to the template
                            // folder, is treated as an include: a filled copy is written beside it
                            // and the line is replaced by that copy's path. Example: inc.txt for
                            // object P100 becomes inc_P100.txt.
                            for (i = 0; i <= FP_TemplateParsed_Obj.ListOfString.Count - 1; i++)
                            {
                                FP_TemplateParsed_Obj.ListOfString[i] = FillGitterVar(FP_TemplateParsed_Obj.ListOfString[i], ObjectData_ObjCur);
                                string MakrotString_f_DPNE = "";
                                if (File.Exists(FP_TemplateParsed_Obj.ListOfString[i]))
                                {
                                    MakrotString_f_DPNE = FP_TemplateParsed_Obj.ListOfString[i];
                                }
                                else
                                {
                                    MakrotString_f_DPNE = Path.Combine(FP_TemplateCur_Obj.FileDef.File_DP, FP_TemplateParsed_Obj.ListOfString[i]);
                                }
                                if (File.Exists(MakrotString_f_DPNE))
                                {
                                    string VarsIninclFile_DPNE = Path.Combine(JF_ToolsFile.ParsePath_DP(MakrotString_f_DPNE), string.Format("{0}_{1}{2}", JF_ToolsFile.ParsePath_N(MakrotString_f_DPNE), JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectData_ObjCur.ObjectCliName, "_"), JF_ToolsFile.ParsePath_E(MakrotString_f_DPNE)));
                                    ReplaceGitterVarsOfFile(MakrotString_f_DPNE, VarsIninclFile_DPNE, ref ObjectData_ObjCur);
                                    FP_TemplateParsed_Obj.ListOfString[i] = VarsIninclFile_DPNE;
                                }
                            }
                            // The parsed lines are written with FileWriteAllText(false). The file
                            // is then passed to ugs_router.exe with -key:, followed by the
                            // extended ugraf parameters.
                            FP_TemplateParsed_Obj.FileWriteAllText(false);
                            arguments_to_prog_Str = arguments_to_prog_Str + string.Format(@" -key:""{0}"" {1}", FP_TemplateParsed_Obj.FileDef.File_DPNE, CLAs_Obj.NXUgrafParamExtended);
                        }

                        ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999030";
                        ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:load NX.Part via ugs_router.exe]");
                        // The two branches differ only in form: a labelled Step value when job
                        // data is present, and a plain Step message when it is not.
                        if (CLAGlobal.Instance.JobData1ToProcess.JobData_Obj != null)
                        {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Step", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg);
                        }
                        else
                        {
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Step: {0}", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg));
                        }

                        if (CLAs_Obj.ExecuteMacroViaUGRouter)
                        {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "NXMacExe", "load NX.Part and execute macro via ugs_router.exe");
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Program", ugs_routerPrg_FileDef.File_DPNE);
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Arguments", arguments_to_prog_Str);
                            Process.Start(ugs_routerPrg_FileDef.File_DPNE, arguments_to_prog_Str);

                            // With WaitForNxCloseOnEnd, the NX title search waits at most 3
                            // seconds. Otherwise the code first waits for a title showing the
                            // part, then for a title with no part. Example:
                            // NXFindCondition20_TitleLike NX and file p1.prt give NX*p1.prt*; if
                            // the setting ended in *, the doubled ** would be collapsed by
                            // Replace.
                            if (CLAs_Obj.WaitForNxCloseOnEnd)
                                Shell_GetProcess_ReturnObj_Old = Controller.Tools.Shell_GetProcessWithTitle(UGRaf_File_Obj.File_DPNE, DoWaitLoopCount, minSecSinceProcessStart_i, (CLAs_Obj.NXTitle + "*").Replace("**", "*"), DoPreciseFind_p: true, MaxWaitTimeMSec_i: 3000);
                            else
                            {
                                Shell_GetProcess_ReturnObj_Old = Controller.Tools.Shell_GetProcessWithTitle(UGRaf_File_Obj.File_DPNE, DoWaitLoopCount, minSecSinceProcessStart_i, (CLAs_Obj.NXFindCondition20_TitleLike + "*" + macrofFileNameWithoutXLine_str + "*").Replace("**", "*"), DoPreciseFind_p: true, MaxWaitTimeMSec_i: CLAs_Obj.NXFindCondition20_TitleLike_MaxSEC * 1000);
                                Shell_GetProcess_ReturnObj_Old = Controller.Tools.Shell_GetProcessWithTitle(UGRaf_File_Obj.File_DPNE, DoWaitLoopCount, minSecSinceProcessStart_i, CLAs_Obj.NXFindCondition10_TitlesNoPart, DoPreciseFind_p: false, MaxWaitTimeMSec_i: CLAs_Obj.NXFindCondition10_TitlesNoPart_MaxSEC * 1000);
                            }

                            // In router mode the object is marked OK once ugs_router.exe has
                            // started and the searches have returned, regardless of what they
                            // found. The result switch below is skipped in this mode.
                            ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "0";
                            ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:OK {0}]", FP_TemplateCur_Obj.FileDef.File_NE);
                        }
                        else
                        {
                            // Without the router, ugs_router.exe only loads the part into the
                            // running NX. Success means a title containing the part is found
                            // within NXFindCondition20_TitleLike_MaxSEC seconds; otherwise the
                            // object gets JM-999031.
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "NXMacExe", "load NX.Part and execute macro via ugs_router.exe");
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Program", ugs_routerPrg_FileDef.File_DPNE);
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Arguments", arguments_to_prog_Str);
                            Process.Start(ugs_routerPrg_FileDef.File_DPNE, arguments_to_prog_Str);

                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Sleep (msec)", CLAs_Obj.NXAfterAction_WaitTime_Msec);

                            System.Threading.Thread.Sleep(CLAs_Obj.NXAfterAction_WaitTime_Msec);

                            Controller.Tools.Pause("On Step:" + ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg);
                            Shell_GetProcess_ReturnObj_Old = Controller.Tools.Shell_GetProcessWithTitle(UGRaf_File_Obj.File_DPNE, DoWaitLoopCount, minSecSinceProcessStart_i, (CLAs_Obj.NXFindCondition20_TitleLike + "*" + macrofFileNameWithoutXLine_str + "*").Replace("**", "*"), DoPreciseFind_p: true, MaxWaitTimeMSec_i: CLAs_Obj.NXFindCondition20_TitleLike_MaxSEC * 1000);
                            if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r == null)
                            {
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999031";
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:ERR NX did not load the part via ugs_router.exe]");
                            }
                            else
                            {
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999040";
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:MSG Fill-Macro-Template]");
                                if (CLAGlobal.Instance.JobData1ToProcess.JobData_Obj != null)
                                {
                                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Step", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg);
                                }
                                else
                                {
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Step: {0}", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg));
                                }

                                // create temp macro file parsed
                                FileCount += 1;
                                // The counter is raised before naming, so the first parsed file in
                                // this mode ends in _001. The file goes to the job root folder,
                                // and here include lines are not expanded, unlike in router mode.
                                FP_TemplateParsed_Obj.FileDef.File_DPNE = Path.Combine(CLAGlobal.Instance.JobRoot_DP, string.Format("{0}_{1}_{2}{3}", FP_TemplateCur_Obj.FileDef.File_N, FileCount.ToString("000"), JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectData_ObjCur.ObjectCliName, "_"), FP_TemplateCur_Obj.FileDef.File_E));
                                FP_TemplateParsed_Obj.ListOfString_AddRange(FP_TemplateCur_Obj.ListOfString);
                                for (i = 0; i <= FP_TemplateParsed_Obj.ListOfString.Count - 1; i++)
                                {
                                    FP_TemplateParsed_Obj.ListOfString[i] = FillGitterVar(FP_TemplateParsed_Obj.ListOfString[i], ObjectData_ObjCur);
                                }
                                FP_TemplateParsed_Obj.FileWriteAllText(false);

                                // Eight quoted arguments are passed: the NX title, the fixed text
                                // $InfoTxt, the integration type, then the item name or file path,
                                // the revision, the object name or the folder, the item name or
                                // the folder (TC values first, file-based values second), and last
                                // the path of the template as read. The surrounding spaces are
                                // trimmed.
                                NXMacroRouter_Arguments_To_Prog_Str = string.Format(" \"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" \"{6}\" \"{7}\" ",
                                    CLAs_Obj.NXTitle,
                                    "$InfoTxt",
                                    ObjectData_ObjCur.IsIntegrationType.ToString(),
                                    ObjectData_ObjCur.IsIntegrationType == IntegrationType_enum.TC ? ObjectData_ObjCur.ObjectIr.ItemName : ObjectData_ObjCur.ObjectFs_DPNE,
                                    ObjectData_ObjCur.ObjectIr.Rev,
                                    ObjectData_ObjCur.IsIntegrationType == IntegrationType_enum.TC ? ObjectData_ObjCur.ObjectName : JF_ToolsFile.ParsePath_DP(ObjectData_ObjCur.ObjectFs_DPNE),
                                    ObjectData_ObjCur.IsIntegrationType == IntegrationType_enum.TC ? ObjectData_ObjCur.ObjectIr.ItemName : JF_ToolsFile.ParsePath_DP(ObjectData_ObjCur.ObjectFs_DPNE),
                                    FP_TemplateCur_Obj.FileDef.File_DPNE).Trim();

                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999041";
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:excute NXMacroRouter.exe]");
                                if (CLAGlobal.Instance.JobData1ToProcess.JobData_Obj != null)
                                {
                                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Step", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg);
                                }
                                else
                                {
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Step: {0}", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg));
                                }

                                bool WaitForExit_bol = false;
                                string StdOut_Str = "";
                                string StdErr_Str = "";
                                // Runs NXMacroRouter.exe with a limit of NXMacroRuns_MaxSEC
                                // seconds. Its result replaces the method's return value, while
                                // the object's code stays JM-999041 until the result switch sets
                                // another one.
                                JF_Return_Obj = Controller.Tools.ShellExecute("NXMacroRouter", NXMacroRouter_Exe_FileDef.File_DPNE, NXMacroRouter_Arguments_To_Prog_Str, ref WaitForExit_bol, ref StdOut_Str, ref StdErr_Str, CLAs_Obj.NXMacroRuns_MaxSEC * 1000, null, null, "", "", "");
                                if (CLAGlobal.Instance.JobData1ToProcess.JobData_Obj != null)
                                {
                                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Sleep (msec)", CLAs_Obj.NXAfterAction_WaitTime_Msec);
                                }
                                else
                                {
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Step: {0}", ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg));
                                }

                                // The fixed pause before the final title search, taken whether or
                                // not the router call succeeded.
                                System.Threading.Thread.Sleep(CLAs_Obj.NXAfterAction_WaitTime_Msec);
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "Program: {0}");

                                Controller.Tools.Pause("On Step:" + ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg);
                                // The final search looks for an NX title with no part loaded. The
                                // result switch reads this outcome: FoundYesWithTitel gives code
                                // 0, FoundYesButWrongTitel gives JM-999062, and FoundNo gives
                                // JM-999061.
                                Shell_GetProcess_ReturnObj_Old = Controller.Tools.Shell_GetProcessWithTitle(UGRaf_File_Obj.File_DPNE, DoWaitLoopCount, minSecSinceProcessStart_i, CLAs_Obj.NXFindCondition10_TitlesNoPart, DoPreciseFind_p: false, MaxWaitTimeMSec_i: CLAs_Obj.NXFindCondition10_TitlesNoPart_MaxSEC * 1000);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999051";
                    ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:EXP:{0}]", ex.Message);
                }

                // The switch reads whichever search result was stored last in this iteration. If
                // an exception cut the try block short, the switch is skipped and its code kept.
                if (!CLAs_Obj.ExecuteMacroViaUGRouter && ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode != "JM-999051")
                {
                    switch (Shell_GetProcess_ReturnObj_Old.Shell_GetProcess_Enum_r)
                    {
                        case Controller.Tools.Shell_GetProcess_enum.FoundNo:
                            {
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999061";
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:ERR {0}]", "NX or macro did NOT run");
                                break;
                            }

                        case Controller.Tools.Shell_GetProcess_enum.FoundYesWithTitel:
                            {
                                // find yes
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "0";
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:OK {0}]", FP_TemplateCur_Obj.FileDef.File_NE);
                                break;
                            }

                        case Controller.Tools.Shell_GetProcess_enum.FoundYesButWrongTitel:
                            {
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999062";
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg = string.Format("[NXMacExe:ERR {0}]", "Macro did NOT run");
                                break;
                            }

                        case Controller.Tools.Shell_GetProcess_enum.ProcessStoppedByUserViaQKey:
                            {
                                // A stop by the user keeps any code already set and appends the
                                // search message. It then blocks until C is pressed.
                                // Console.KeyAvailable throws when console input is redirected;
                                // that lands in the catch, which prints the exception and lets
                                // processing continue.
                                if ((ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode ?? "") == "")
                                {
                                    ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = "JM-999063";
                                }
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg += string.Format("[NXMacExe:{0}]", Shell_GetProcess_ReturnObj_Old.Shell_GetProcess_ReturnObj.ResultMsg);
                                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Stop happend via", Shell_GetProcess_ReturnObj_Old.Shell_GetProcess_ReturnObj.ResultMsg);
                                ConsoleKeyInfo keyInfo = new ConsoleKeyInfo();
                                try
                                {
                                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "to continue please press", "Key:C");
                                    do
                                    {
                                        while (Console.KeyAvailable == false)
                                            System.Threading.Thread.Sleep(10);
                                        if (Console.KeyAvailable)
                                            keyInfo = Console.ReadKey(true);

                                    }
                                    while (!(keyInfo.Key == ConsoleKey.C));
                                }
                                catch (Exception ex)
                                {
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "Press Key:C"));
                                }
                                break;
                            }
                    }
                }

                // Closing NX ends this object's work: continue skips the wait-for-close step. When
                // no process was stored by the last search, the close is skipped as well.
                if (CLAs_Obj.CloseNxOnEnd)
                {
                    if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r == null)
                        continue;
                    try
                    {
                        Shell_GetProcess_ReturnObj_Old.Process_Obj_r.CloseMainWindow();
                        bool NXAppClosedWell_bol = false;
                        // Same timing as the router-mode close: the kill comes at poll 15, after
                        // about 28 seconds, and the code gives up after poll 30. Exceptions are
                        // swallowed, so they never change the object's code.
                        for (int DoCount = 1; DoCount <= 30; DoCount++)
                        {
                            if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r.HasExited)
                            {
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Program '{0}' was successfully closed", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                                NXAppClosedWell_bol = true;
                                break;
                            }
                            if (DoCount == 15)
                            {
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Program '{0}' will be killed", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                                Shell_GetProcess_ReturnObj_Old.Process_Obj_r.Kill();
                            }
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Waiting for exit of program '{0}'", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                            System.Threading.Thread.Sleep(new TimeSpan(0, 0, 2));
                        }
                        if (!NXAppClosedWell_bol)
                        {
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Program '{0}' was not successfully closed", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r != null)
                        {
                            try
                            {
                                Shell_GetProcess_ReturnObj_Old.Process_Obj_r.Close();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    continue;
                }

                // Checks for an NX window matching NXTitle and waits about 3 seconds between
                // checks. During each wait the inner loop reads keys, and Q ends the waiting
                // early. Only the waiting ends; the next object is still processed.
                if (CLAs_Obj.WaitForNxCloseOnEnd)
                {
                    while (true)
                    {
                        Shell_GetProcess_ReturnObj_Old = Controller.Tools.Shell_GetProcess(UGRaf_File_Obj.File_DPNE, CLAs_Obj.NXTitle + "*", DoPreciseFind_p: true);
                        if (Shell_GetProcess_ReturnObj_Old.Process_Obj_r == null)
                        {
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Program '{0}' was successfully closed", JF_ToolsFile.ParsePath_NE(UGRaf_File_Obj.File_DPNE)));
                            break;
                        }
                        else
                        {
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Waiting for exit of program '{0}'", Shell_GetProcess_ReturnObj_Old.Process_Obj_r.ProcessName));
                            ConsoleKeyInfo keyInfo = new ConsoleKeyInfo();
                            System.Diagnostics.Stopwatch StopWatch_Obj = new System.Diagnostics.Stopwatch();
                            StopWatch_Obj.Start();
                            bool DoQuitOnStart_bol = false;
                            do
                            {
                                if (Console.KeyAvailable)
                                {
                                    keyInfo = Console.ReadKey(true);
                                    if (keyInfo.Key == ConsoleKey.Q)
                                    {
                                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.NotPrint, string.Format("Stopped by User via Q-Key at:{0}", DateTime.Now.ToString()));
                                        DoQuitOnStart_bol = true;
                                        break;
                                    }
                                }
                            }
                            while (!(StopWatch_Obj.ElapsedMilliseconds > 3000L));
                            if (DoQuitOnStart_bol)
                                break;
                        }
                    }
                }
            }

            // With job data present, every object in the global job data gets the job's state
            // column and an interpreted state and end time. The job's end time is then set, and
            // JobData2Result_Write supplies the return value.
            if (CLAGlobal.Instance.JobData1ToProcess.JobData_Obj != null)
            {
                ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
                foreach (ObjectData_cls ObjectData_ObjEntry in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls ObjectData_ObjCur = ObjectData_ObjEntry;
                    ObjectData_ObjCur.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    ObjectData_ObjCur.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_ObjCur, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    ObjectData_ObjCur.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }

                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write();
            }
            else
            {
                // Without job data, a new default result is returned. This drops the template read
                // result and any NXMacroRouter result stored earlier.
                JF_Return_Obj = new JF_Return_cls();
            }

            return JF_Return_Obj;
        }



        /// <summary>
        /// Writes a copy of fileTemp_DPNE_p to fileNew_DPNE_p with every line passed through
        /// FillGitterVar. The object is passed by ref but is only read. The output path is set
        /// directly on a processing object created with an empty path.
        /// </summary>
        public void ReplaceGitterVarsOfFile(string fileTemp_DPNE_p, string fileNew_DPNE_p, ref ObjectData_cls ObjectData_ObjCur_p)
        {
            JF_ToolsFile.JF_FileProcessing_cls FP_TempCur_Obj = new JF_ToolsFile.JF_FileProcessing_cls(fileTemp_DPNE_p);

            FP_TempCur_Obj.FileReadAllText();
            JF_ToolsFile.JF_FileProcessing_cls FP_TempParsed_Obj = new JF_ToolsFile.JF_FileProcessing_cls("");
            FP_TempParsed_Obj.FileDef.File_DPNE = fileNew_DPNE_p;
            FP_TempParsed_Obj.ListOfString_AddRange(FP_TempCur_Obj.ListOfString);
            for (int i = 0; i <= FP_TempParsed_Obj.ListOfString.Count - 1; i++)
            {
                FP_TempParsed_Obj.ListOfString[i] = FillGitterVar(FP_TempParsed_Obj.ListOfString[i], ObjectData_ObjCur_p);
            }
            FP_TempParsed_Obj.FileWriteAllText(false);
        }

        /// <summary>
        /// Each placeholder is replaced only when its value is non-empty, so a line can keep a
        /// literal #IrPuid# when the puid is blank. Example: ItemName P100 and Rev A turn
        /// #ItemId#-#IrId# into P100-A. An exception, such as one from a null ObjectIr, is printed,
        /// and the line is returned with the replacements made so far.
        /// </summary>
        public string FillGitterVar(string TextLine_p, ObjectData_cls ObjectData_Obj_p)
        {
            string TextLine_Str = TextLine_p;
            try
            {
                ObjectData_cls ObjectData_ObjCur = ObjectData_Obj_p;
                if (!string.IsNullOrEmpty(ObjectData_ObjCur.ObjectId))
                    TextLine_Str = TextLine_Str.Replace("#ObjectId#", ObjectData_ObjCur.ObjectId);
                if (!string.IsNullOrEmpty(ObjectData_ObjCur.ObjectIr.ItemName))
                    TextLine_Str = TextLine_Str.Replace("#ItemId#", ObjectData_ObjCur.ObjectIr.ItemName);
                if (!string.IsNullOrEmpty(ObjectData_ObjCur.ObjectIr.Rev))
                    TextLine_Str = TextLine_Str.Replace("#IrId#", ObjectData_ObjCur.ObjectIr.Rev);
                if (!string.IsNullOrEmpty(ObjectData_ObjCur.ObjectIr.ItemNameRev))
                    TextLine_Str = TextLine_Str.Replace("#ItemRev#", ObjectData_ObjCur.ObjectIr.ItemNameRev);
                if (!string.IsNullOrEmpty(ObjectData_ObjCur.ObjectIr.ir_puid))
                    TextLine_Str = TextLine_Str.Replace("#IrPuid#", ObjectData_ObjCur.ObjectIr.ir_puid);
                if (!string.IsNullOrEmpty(ObjectData_ObjCur.ObjectFs_DPNE))
                    TextLine_Str = TextLine_Str.Replace("#ObjectFs_DPNE#", ObjectData_ObjCur.ObjectFs_DPNE);
                // #ObjectFs_DP# is replaced by the folder part of the same path. It is not a
                // substring of #ObjectFs_DPNE#, so the order of these two replacements does not
                // change the result.
                if (!string.IsNullOrEmpty(ObjectData_ObjCur.ObjectFs_DPNE))
                    TextLine_Str = TextLine_Str.Replace("#ObjectFs_DP#", JF_ToolsFile.ParsePath_DP(ObjectData_ObjCur.ObjectFs_DPNE));
                // Clears only the local variable; the caller's object is unchanged.
                ObjectData_ObjCur = null;
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Error on repleacing gitter vars");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }
            return TextLine_Str;
        }
    }
}
