/*
 * Runs an external export program once per object of the current job, then turns its console
 * output and the presence of the expected .x_t file into result sections, and archives the
 * exported file. Run drives all objects. RunForObject builds a fresh section set held in
 * actResultSecs_obj and actPseResultSec_obj, which every private step writes to, so those steps
 * only make sense while one object is being handled. Per object, the order is temp dir,
 * environment, execution, evaluation and archiving. The console-output file written in the temp
 * dir is how execution hands its result to evaluation.
 */
using System;
using System.Collections.Generic;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.JobControl_2018_10;
using JobManagerResultClassification;
using JobManagerResultSections;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools
{
    public class ParaSolidExport_cls
    {
        /// <summary>
        /// Settings supplied by the caller: temp root, program path, base arguments, timeout and
        /// archive options are all read from here.
        /// </summary>
        private NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;
        /// <summary>
        /// Result sections of the object currently being handled; replaced at the start of every
        /// RunForObject call.
        /// </summary>
        private ResultSecs_cls actResultSecs_obj;
        /// <summary>
        /// The "PSE" section that the export steps write to. It starts at code "0", and each
        /// failing step overwrites that with a PSE-000n code.
        /// </summary>
        private ResultSec_cls actPseResultSec_obj;



        public ParaSolidExport_cls(ref NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }


        /// <summary>
        /// The first pass runs every object and copies its combined sections into the process
        /// fields, with codes joined by ':'. The warning flag is only written when EntireResOK
        /// holds.
        /// </summary>
        public JF_Return_cls Run()
        {
            JF_Return_cls result_r = new JF_Return_cls();
            var loopTo = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values;
            foreach (ObjectData_cls myObjectDataSet_Item in loopTo)
            {
                ObjectData_cls myObjectDataSet_Obj = myObjectDataSet_Item;
                ResultSecs_cls ResSecsRep_Obj;
                ResSecsRep_Obj = RunForObject(ref myObjectDataSet_Obj);
                myObjectDataSet_Obj.ProcessData_Obj.ProcessResultMsg = ResSecsRep_Obj.EntireResMsg(false);
                myObjectDataSet_Obj.ProcessData_Obj.ProcessResultCode = ResSecsRep_Obj.EntireResCodes(false, ':');
                if (ResSecsRep_Obj.EntireResOK())
                {
                    myObjectDataSet_Obj.ProcessData_Obj.ProcessResultHasWarning = ResSecsRep_Obj.EntireResHasWRN();
                }
            }

            // States are interpreted only after every object has run. End times are then stamped,
            // and the job result is written and returned.
            var ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            var loopTo1 = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values;
            foreach (ObjectData_cls myObjectDataSet_Item in loopTo1)
            {
                ObjectData_cls myObjectDataSet_Obj = myObjectDataSet_Item;
                myObjectDataSet_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                myObjectDataSet_Obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref myObjectDataSet_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                myObjectDataSet_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }

            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            return CLAGlobal.Instance.JobData2Result_Write();
        }

        /// <summary>
        /// Each step after the temp dir check runs only while EntireResOK holds for the new section
        /// set. The exception is EvalResult, which always runs so that a message is set even after
        /// a failure; archiving needs the set to still be OK after evaluation.
        /// </summary>
        public ResultSecs_cls RunForObject(ref ObjectData_cls ObjectData_ObjCur_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("############# Start ParaSolid Export for [{0}] #############", ObjectData_ObjCur_p.ObjectCliName), true, "");
            actResultSecs_obj = new ResultSecs_cls("PSE", "PSE-0001");
            actPseResultSec_obj = new ResultSec_cls("PSE");
            actPseResultSec_obj.ResCode = "0";
            actResultSecs_obj.ResultSec_Objs.Add(actPseResultSec_obj);
            var tempDir_DP = TempDirGet(ref ObjectData_ObjCur_p);

            // Errors from CreateDirectory in TempDirGet are only printed, so existence is checked
            // here and a missing directory is recorded as PSE-0002.
            if (!System.IO.Directory.Exists(tempDir_DP))
            {
                actPseResultSec_obj.ResCode = "PSE-0002";
                actPseResultSec_obj.ResMsg = "ERR: JobTemp dir does not exist";
            }

            if (actResultSecs_obj.EntireResOK())
            {
                TempVariablesSet(tempDir_DP);
            }

            if (actResultSecs_obj.EntireResOK())
            {
                ParaSolidExportExecute(ref ObjectData_ObjCur_p);
            }

            EvalResult(ref ObjectData_ObjCur_p, tempDir_DP);

            if (actResultSecs_obj.EntireResOK())
            {
                MoveToArchive(ref ObjectData_ObjCur_p, tempDir_DP);
            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("############# End ParaSolid Export for [{0}]   #############", ObjectData_ObjCur_p.ObjectCliName), true, "");
            return actResultSecs_obj;
        }

        /// <summary>
        /// Builds JobTemp_DP\ItemName_Rev_Type with forbidden characters replaced by "_"; item
        /// "4711", rev "B" and type "master", for example, give "4711_B_master". Later calls repeat
        /// the create, which leaves an existing directory as it is.
        /// </summary>
        private string TempDirGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            string result = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}_{2}", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev, ObjectDataSetCur_Obj_p.ObjectUgMaster_Type), "_"));
            try
            {
                System.IO.Directory.CreateDirectory(result);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on creating directory: {0}", result), true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
            }

            return result;
        }

        /// <summary>
        /// Points this process's temp and home variables at the object's temp dir, so that programs
        /// started afterwards normally inherit them. They stay set until the next object overwrites
        /// them.
        /// </summary>
        private void TempVariablesSet(string tempDir_DP_p)
        {
            // Tc Related
            Environment.SetEnvironmentVariable("temp", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("tmp", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("HOME", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("IMAN_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
            // UG NX Defalut
            Environment.SetEnvironmentVariable("UGII_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("UGII_UGSOLIDS_TMP", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("TC_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Null becomes empty and each double quote gains a backslash (a"b becomes a\"b), so the
        /// value can sit inside the double-quoted options built in ParaSolidExportExecute.
        /// </summary>
        private static string ShellArgEscape(string value_p)
        {
            return (value_p ?? "").Replace("\"", "\\\"");
        }

        private void ParaSolidExportExecute(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // These are the same paths that RunForObject and EvalResult compute, since all of them
            // derive only from the object and the temp dir.
            var tempDir_DP = TempDirGet(ref ObjectDataSetCur_Obj_p);
            var outputFile_DPNE = OutputFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP);
            var infoFile_DPNE = InfoFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP);

            // The object's name uses its own split character, which is turned into '/' before
            // "/DB" becomes "@DB". With split char '#', for example, "A1#B#DB" becomes "A1/B/DB"
            // and then "A1/B@DB".
            string partName = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.IrNameCLI;
            char lobjIrNameCLI_Splch = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.SplitChar;
            if (!lobjIrNameCLI_Splch.Equals("/"))
            {
                partName = partName.Replace(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.SplitChar, '/');
                partName = partName.Replace("/DB", "@DB"); // NX2007 Aviod Custom Workpart
            }

            string myShellExecArg_Str;
            // Any surrounding single quotes are trimmed from the configured base arguments before
            // the object-specific options are appended.
            myShellExecArg_Str = CLAs_Obj.ShellExecArguments.Trim('\'');
            myShellExecArg_Str += string.Format(" -part=\"{0}\" -ExpoType=\"{1}\" -paraSolidOutPutFile=\"{2}\" -asInfoFile=\"{3}\" -u=\"{4}\" -p=\"{5}\" -g=\"{6}\"", ShellArgEscape(partName), ObjectDataSetCur_Obj_p.ObjectUgMaster_Type, ShellArgEscape(outputFile_DPNE), ShellArgEscape(infoFile_DPNE), ShellArgEscape(CLAGlobal.Instance.u), ShellArgEscape(CLAGlobal.Instance.p), ShellArgEscape(CLAGlobal.Instance.g));
            string myShellExecStdOutpuStr_Str = "";
            string myShellExecErrOutpuStr_Str = "";
            // Converts the minutes setting to whole milliseconds for the timeout; 30 minutes, for
            // example, gives 1800000.
            System.TimeSpan tempVar = System.TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);
            string cmdJobLogFile_DPNE = CmdJobLogGet(tempDir_DP);
            string cmdErrorOutputFile_DPNE = CmdErrorOutputLogGet(tempDir_DP);
            JF_Return_cls result_r = new JF_Return_cls();
            try
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Shell Execute", true, "");
                bool shellExecOption_Bool = false;
                // A nonzero return code only sets PSE-0004 here. The message is left to
                // EvalResult, which decides it from the log and the output file.
                result_r = Tools.ShellExecute(string.Format("ParaSolid Export of Part {0}", partName), CLAs_Obj.ShellExecProg_DPNE, myShellExecArg_Str, ref shellExecOption_Bool, ref myShellExecStdOutpuStr_Str, ref myShellExecErrOutpuStr_Str, (int)Math.Round(Math.Floor(tempVar.TotalMilliseconds)));
                if (result_r.ResultCode != 0)
                {
                    actPseResultSec_obj.ResCode = "PSE-0004";
                }
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on export ParaSolid for: {0}", ObjectDataSetCur_Obj_p.ObjectCliName), true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                actPseResultSec_obj.ResMsg = "ERR: Exeption on Executing ParaSolid export process";
                actPseResultSec_obj.ResCode = "PSE-0003";
            }

            // Output is appended rather than overwritten, so a rerun in the same temp dir adds to
            // the log that EvalResult later searches. Write failures are only printed.
            try
            {
                System.IO.File.AppendAllText(cmdJobLogFile_DPNE, myShellExecStdOutpuStr_Str);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", cmdJobLogFile_DPNE), true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
            }

            try
            {
                System.IO.File.AppendAllText(cmdErrorOutputFile_DPNE, myShellExecErrOutpuStr_Str);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", cmdErrorOutputFile_DPNE), true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
            }
        }

        /// <summary>
        /// If the console log cannot be read, the result is PSE-0005 and neither a message branch
        /// nor the log link below is applied. A missing temp dir also ends here, so its PSE-0002 is
        /// replaced by PSE-0005.
        /// </summary>
        private void EvalResult(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            var outputFile_DPNE = OutputFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);
            var cmdJobLogFile_DPNE = CmdJobLogGet(tempDir_DP_p);
            string cmdJobLogFile_Str = "";
            try
            {
                cmdJobLogFile_Str = System.IO.File.ReadAllText(cmdJobLogFile_DPNE);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on reading file: {0}", cmdJobLogFile_DPNE), true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                actPseResultSec_obj.ResMsg = "ERR: reading CmdJobLog";
                actPseResultSec_obj.ResCode = "PSE-0005";
                return;
            }

            // There are four outcomes, decided by a case-insensitive search for "error" in the
            // log. A clean log with the file gives "OK", and a clean log without the file gives a
            // warning. A file present despite an error gives a warning that keeps the existing
            // code, for example PSE-0004. Neither gives an error.
            if (actResultSecs_obj.EntireResOK() && !cmdJobLogFile_Str.ToUpper().Contains("Error".ToUpper()))
            {
                if (System.IO.File.Exists(outputFile_DPNE))
                {
                    actPseResultSec_obj.ResMsg = "OK";
                }
                else
                {
                    actPseResultSec_obj.ResMsg = "WRN: Export process ended successfully with no errors, but no file was exported";
                    actPseResultSec_obj.ResHasWRN = true;
                }
            }
            else if (System.IO.File.Exists(outputFile_DPNE))
            {
                actPseResultSec_obj.ResMsg = "WRN: exported ParaSolid file exists, but there was an error at the export process";
                actPseResultSec_obj.ResHasWRN = true;
            }
            else
            {
                // Code "0" here means no earlier step recorded a failure, so PSE-0006 is set; an
                // earlier code such as PSE-0003 or PSE-0004 is kept.
                if (actPseResultSec_obj.ResCode.Equals("0"))
                {
                    actPseResultSec_obj.ResCode = "PSE-0006";
                }

                actPseResultSec_obj.ResMsg = "ERR: at ParaSolid Export Process, look at J.Link";
            }

            // The link points at the console log in the temp dir; MoveToArchive replaces it with
            // the archived file when that copy succeeds.
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(cmdJobLogFile_DPNE);
        }

        /// <summary>
        /// The archive dir comes from CustomMoveToArchive_DP, or else from the data-organisation
        /// root. If both are empty, nothing is archived and no "MtA" section is added.
        /// </summary>
        private void MoveToArchive(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            string MoveToArchive_DP = "";
            if (!string.IsNullOrEmpty(CLAs_Obj.CustomMoveToArchive_DP))
            {
                MoveToArchive_DP = CLAs_Obj.CustomMoveToArchive_DP;
            }
            else if (!string.IsNullOrEmpty(CLAGlobal.Instance.JobMgrDataOrg_Root_DP))
            {
                MoveToArchive_DP = Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectDataSetCur_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP);
            }

            if (!string.IsNullOrEmpty(MoveToArchive_DP))
            {
                ResultSec_cls ResultSec_obj = new ResultSec_cls("MtA");
                actResultSecs_obj.ResultSec_Objs.Add(ResultSec_obj);
                ResultSec_obj.ResMsg = "";
                ResultSec_obj.ResCode = "0";
                if (!System.IO.Directory.Exists(MoveToArchive_DP))
                {
                    // A failed create is only printed; the copy below then throws and records
                    // PSE-0007.
                    try
                    {
                        System.IO.Directory.CreateDirectory(MoveToArchive_DP);
                    }
                    catch (Exception ex)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on creating dir: {0}", MoveToArchive_DP), true, "");
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                    }
                }

                // Only the exported .x_t file is listed. If that file is missing, it is skipped
                // without touching the section.
                var cmdLogDir_NEs = new List<string>();
                var expryFile = OutputFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);
                cmdLogDir_NEs.Add(expryFile);
                foreach (string cmdLogFile_NE in cmdLogDir_NEs)
                {
                    if (System.IO.File.Exists(cmdLogFile_NE))
                    {
                        string newFile_DPNE = System.IO.Path.Combine(MoveToArchive_DP, JF_ToolsFile.ParsePath_NE(cmdLogFile_NE));
                        var actAc = NxDataProcessing_2013_09_06_Custom01_cls.ActionNameEnum.FileToArchive;
                        if (System.IO.File.Exists(""))  // specified Dir for all logs to gether ( no used actual )
                        {
                            actAc = NxDataProcessing_2013_09_06_Custom01_cls.ActionNameEnum.ReplacedInArchive;
                        }

                        var actSt = NxDataProcessing_2013_09_06_Custom01_cls.ActionStateEnum.ERR;
                        try
                        {
                            // Copy with overwrite followed by delete acts as a move that replaces
                            // an earlier archived file of the same name. A failed delete is
                            // printed but still counts as OK.
                            System.IO.File.Copy(cmdLogFile_NE, newFile_DPNE, true);
                            if (cmdLogFile_NE.Equals(expryFile))
                            {
                                ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = newFile_DPNE;
                            }

                            try
                            {
                                System.IO.File.Delete(cmdLogFile_NE);
                            }
                            catch (Exception ex)
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on deleting file: {0}", cmdLogFile_NE), true, "");
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                            }

                            actSt = NxDataProcessing_2013_09_06_Custom01_cls.ActionStateEnum.OK;
                        }
                        catch (Exception ex)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on copying file: {0} -> {1}", cmdLogFile_NE, newFile_DPNE), true, "");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                            ResultSec_obj.ResMsg = "ERR";
                            ResultSec_obj.ResCode = "PSE-0007";
                        }

                        // The custom archive log gets one entry per listed file, in ERR state if
                        // the copy threw.
                        if (CLAs_Obj.MoveToArchiveLogWrite_Custom01)
                        {
                            NxDataProcessing_2013_09_06_Custom01_cls.MoveToArchiveLog(ref ObjectDataSetCur_Obj_p, actAc, actSt, "ParaSolid Export", cmdLogFile_NE, MoveToArchive_DP, newFile_DPNE);
                        }
                    }
                }

                if (ResultSec_obj.ResOk)
                {
                    ResultSec_obj.ResMsg = "OK";
                }
            }
        }

        /// <summary>
        /// Returns ItemName_Rev_Type_Info_ParaSolidExp.txt in the temp dir, cleaned like the temp
        /// dir name; this path is passed to the program as -asInfoFile.
        /// </summary>
        private string InfoFileGet(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}_{2}_Info_ParaSolidExp.txt", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev, ObjectDataSetCur_Obj_p.ObjectUgMaster_Type), "_"));
        }

        /// <summary>
        /// Fixed name, so each object's temp dir holds its own console log, which the execute and
        /// evaluate steps share.
        /// </summary>
        private string CmdJobLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }

        /// <summary>
        /// Joins the temp dir with OutputFileNameGet; EvalResult and MoveToArchive rebuild this
        /// same path to find what the program wrote.
        /// </summary>
        private string OutputFileGet(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, OutputFileNameGet(ref ObjectDataSetCur_Obj_p));
        }

        /// <summary>
        /// Unlike the temp dir name, this one omits the master type; item "4711" with rev "B", for
        /// example, gives "4711_B.x_t".
        /// </summary>
        public static string OutputFileNameGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            return JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}.x_t", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev), "_");
        }
    }
}
