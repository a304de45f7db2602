/*
 * Runs a DXF/DWG export for the objects of the current job and records a result for each one.
 * First one UgTo2D export pass runs over all objects. Then RunForObject handles each object in
 * turn: it builds result sections, creates a per-object temp directory and points temp-related
 * environment variables at it, runs the configured shell program on each UgTo2D prt file, and
 * moves the produced files to an archive directory. The fields actResultSecs_obj and
 * actDxfDwgResultSec_obj are replaced at the start of every RunForObject call and are read by
 * DxfDwgExportExecute and MoveToArchive, so those two methods depend on RunForObject having set
 * them for the same object. After all objects are processed, Run interprets each object's process
 * state, stamps end times and writes the job result.
 */
using System;
using System.Collections.Generic;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools;
using JobManager.CmdTools.Controller;
using JobManagerResultSections;

namespace JobManager.CmdTools
{
    public class DxfDwgExport_cls
    {

        /// <summary>
        /// Settings object handed in at construction. It supplies the temp root, the output
        /// extension, the shell program, its arguments and time limit, the archive directory and
        /// the archive-log flag.
        /// </summary>
        private NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;

        /// <summary>
        /// Result collection for the object being processed. MoveToArchive appends its "MtA"
        /// section to this same instance, so that section appears in what RunForObject returns.
        /// </summary>
        private ResultSecs_cls actResultSecs_obj;
        /// <summary>
        /// The "DxfDwg" section starts with code "0". Its code and message are overwritten at each
        /// failure point, so only the last error set for an object remains.
        /// </summary>
        private ResultSec_cls actDxfDwgResultSec_obj;


        /// <summary>
        /// Only the reference is stored. Reassigning the caller's variable later does not affect
        /// this instance, even though the parameter is passed by ref.
        /// </summary>
        public DxfDwgExport_cls(ref NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }

        public JF_Return_cls Run()
        {
            JF_Return_cls jfReturn_obj = new JF_Return_cls();
            JF_Return_cls ugTo2DReturn_obj = new JF_Return_cls();




            //######== start =======##############################################
            List<ObjectData_cls> ObjectDataSetToProcess = new List<ObjectData_cls>();
            // The object values are copied into a list because UgTo2DExport_cls.Run takes the list
            // by ref.
            ObjectDataSetToProcess.AddRange(CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values);
            // UgTo2D runs once for all objects before the per-object loop. Its single return code
            // is passed to every RunForObject call, so a non-zero code marks the UgTo2D section of
            // every object as failed.
            ugTo2DReturn_obj = UgTo2DExport_cls.Run(ref ObjectDataSetToProcess, ref CLAs_Obj);




            foreach (ObjectData_cls ObjectDataSet_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // A foreach iteration variable cannot be passed by ref, so it is copied to a local
                // first.
                ObjectData_cls ObjectDataSetCur_Obj = ObjectDataSet_Obj;
                ResultSecs_cls resultSecs_obj = RunForObject(ref ObjectDataSetCur_Obj, ref ugTo2DReturn_obj);

                ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultMsg = resultSecs_obj.EntireResMsg(false);
                ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultCode = resultSecs_obj.EntireResCodes(false, ':');
                // The warning flag is written only when the whole result is OK. Otherwise the
                // value it already had stays in place.
                if (resultSecs_obj.EntireResOK())
                {
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultHasWarning = resultSecs_obj.EntireResHasWRN();
                }
            }

            // State interpretation runs in a second loop, after every object's result fields have
            // been filled. Each object first receives the job's process state column.
            ProcessStateInterpreted_cls interpreter = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls ObjectDataSet_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectDataSetCur_Obj = ObjectDataSet_Obj;
                ObjectDataSetCur_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                ObjectDataSetCur_Obj.ObjectProcStateColStatusCur = interpreter.ProcessStateInterpreted(ref ObjectDataSetCur_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                // End times are stamped per object and then for the whole job, after the export
                // and archive steps.
                ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            }
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;

            //######== end =======##############################################

            return CLAGlobal.Instance.JobData2Result_Write();
        }

        public ResultSecs_cls RunForObject(ref ObjectData_cls ObjectData_ObjCur_p, ref JF_Return_cls ugTo2DReturn_obj_p)
        {


            // Prints an empty line to separate this object's output from the previous object's.
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("############# Start Dxf/Dwg Export for [{0}] #############", ObjectData_ObjCur_p.ObjectCliName), true);


            // New sections are created on every call, which discards the state left by the
            // previous object.
            actResultSecs_obj = new ResultSecs_cls("DxfDwg", "DxfDwg-0001");
            actDxfDwgResultSec_obj = new ResultSec_cls("DxfDwg");
            actDxfDwgResultSec_obj.ResCode = "0";

            // UgTo2DEval gives the per-object UgTo2D section. It is forced to UgTo2D-0004 when the
            // shared UgTo2D run returned a non-zero code.
            ResultSec_cls UgTo2D_ResultSec_obj = UgTo2DExport_cls.UgTo2DEval(ref ObjectData_ObjCur_p);
            if (ugTo2DReturn_obj_p.ResultCode != 0)
            {
                UgTo2D_ResultSec_obj.ResMsg = "ERR";
                UgTo2D_ResultSec_obj.ResCode = "UgTo2D-0004";
            }
            // Section order is UgTo2D, then DxfDwg, then "MtA" if MoveToArchive adds one.
            actResultSecs_obj.ResultSec_Objs.Add(UgTo2D_ResultSec_obj);

            actResultSecs_obj.ResultSec_Objs.Add(actDxfDwgResultSec_obj);




            // TempDirGet also tries to create the directory but only logs a failure. This
            // existence check turns that failure into code DxfDwg-0002.
            string tempDir_DP = TempDirGet(ref ObjectData_ObjCur_p);
            if (!System.IO.Directory.Exists(tempDir_DP))
            {
                actDxfDwgResultSec_obj.ResCode = "DxfDwg-0002";
                actDxfDwgResultSec_obj.ResMsg = "ERR: JobTemp dir does not exist";
            }


            // Each following step runs only while the whole result is OK. A failed UgTo2D section
            // or a missing temp directory therefore skips the environment setup, the export and
            // the archive move.
            if (actResultSecs_obj.EntireResOK())
            {
                TempVariablesSet(tempDir_DP);
            }




            if (actResultSecs_obj.EntireResOK())
            {
                DxfDwgExportExecute(ref ObjectData_ObjCur_p);
            }
            if (actResultSecs_obj.EntireResOK())
            {
                MoveToArchive(ref ObjectData_ObjCur_p, tempDir_DP);
            }


            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("############# End Dxf/Dwg Export for [{0}]   #############", ObjectData_ObjCur_p.ObjectCliName), true);

            return actResultSecs_obj;
        }




        /// <summary>
        /// Builds the temp directory name from item name, revision and object name, in that order.
        /// Each part has "/" and "\" replaced by "_" and other forbidden characters removed. For
        /// example, item "A/1", revision "B" and object "X" give JobTemp_DP\A_1_B_X. Because the
        /// result is deterministic, DxfDwgExportExecute and MoveToArchive get the same path for the
        /// same object.
        /// </summary>
        private string TempDirGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            String validInRev_RevCur = JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectDataSetCur_Obj_p.ObjectIr.ItemName.Replace("/", "_").Replace("\\", "_"), "_");
            String validInRev_ItemCur = JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectDataSetCur_Obj_p.ObjectIr.Rev.Replace("/", "_").Replace("\\", "_"), "_");
            String validInRev_ObjCur = JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectDataSetCur_Obj_p.ObjectName.Replace("/", "_").Replace("\\", "_"), "_");

            string tempDir_DP = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, string.Format("{0}_{1}_{2}", validInRev_RevCur, validInRev_ItemCur, validInRev_ObjCur));
            try
            {
                // CreateDirectory does nothing for an existing directory. A failure is only
                // logged, and the path is still returned.
                System.IO.Directory.CreateDirectory(tempDir_DP);
            }
            catch (Exception exc)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on creating directory: {0}", tempDir_DP), true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exc.Message, true);
            }

            return tempDir_DP;
        }


        /// <summary>
        /// Sets process-level variables, so they apply to this process and to programs it starts
        /// afterwards, including the export shell program. The values stay set until the next
        /// object overwrites them. On Windows the names are case-insensitive, so "temp" replaces
        /// TEMP.
        /// </summary>
        private void TempVariablesSet(string tempDir_DP_p)
        {
            Environment.SetEnvironmentVariable("temp", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("tmp", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("HOME", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("IMAN_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("UGII_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("UGII_UGSOLIDS_TMP", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("TC_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);


        }





        /// <summary>
        /// Exports each UgTo2D exported prt file of the object to dxf/dwg with the configured shell program.
        /// </summary>
        /// <param name="ObjectDataSetCur_Obj_p"></param>
        private void DxfDwgExportExecute(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            List<string> prtPaths_CL = new List<string>();
            string identifySource_ItemName = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.IrNameCLI;

            //##### get source data #####
            string tempDir_DP = TempDirGet(ref ObjectDataSetCur_Obj_p);


            // The inputs are the prt files in the UgTo2D output directory that match the object's
            // search mask, top level only. A search exception is only logged; the list stays empty
            // and no file is processed.
            string outputDir_DP = UgTo2DExport_cls.OutputDirGet();
            string fileName_SearchMask = UgTo2DExport_cls.FileName_SearchMask_get(ref ObjectDataSetCur_Obj_p); 
            try
            {
                prtPaths_CL.AddRange(JF_ToolsFile.FileFindAllFilesInSubDir(outputDir_DP, fileName_SearchMask, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly));
            }
            catch (Exception exc)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("No UgTo2D exported prt files found"), true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("search root DP: {0}", outputDir_DP), true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("filemask......: {0}", fileName_SearchMask), true);
            }



            // The time limit in minutes is converted to whole milliseconds for ShellExecute. For
            // example, 2.5 minutes becomes 150000.
            System.TimeSpan duration_TimeSpan = System.TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);

            // Both logs sit in the object's temp directory and are appended to for every prt file,
            // so the output of all files accumulates there.
            string cmdJobLog_DPNE = CmdJobLogGet(tempDir_DP);
            string cmdErrorOutputLog_DPNE = CmdErrorOutputLogGet(tempDir_DP);

            foreach (string prtPath_DP_curr in prtPaths_CL)
            {
                // ".prt" is replaced by the configured extension and only the name with extension
                // is kept. For example, out\P100_A.prt with "dxf" gives P100_A.dxf, so the output
                // is tempDir\P100_A.dxf and the log is tempDir\P100_A.log.
                string dxfOrDwgFileNameCur_DP = JF_ToolsFile.ParsePath_NE(prtPath_DP_curr.Replace(".prt", "."+CLAs_Obj.DxfDwg_Extention));
                string outFile_DP = System.IO.Path.Combine(tempDir_DP, dxfOrDwgFileNameCur_DP);
                string logFile_DP = outFile_DP.Replace("."+CLAs_Obj.DxfDwg_Extention, ".log");

                //### execute batch ###
                string CLAs_ShellString_curr = CLAs_Obj.ShellExecArguments.Trim('\'');
                // Surrounding single quotes are trimmed from the configured arguments. The quoted
                // i=, o= and l= pairs for input, output and log are then placed in front of them.
                CLAs_ShellString_curr = string.Format("i=\"{0}\" o=\"{1}\" l=\"{2}\" ", prtPath_DP_curr, outFile_DP, logFile_DP) + CLAs_ShellString_curr;



                // These start empty so that the log appends below still work when ShellExecute
                // throws.
                string execStandardOutput_Str = "";
                string execStandardError_Str = "";
                JF_Return_cls resultProcessCur_obj = new JF_Return_cls();
                try
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Shell Execute", true);
                    bool execShellFlag_bool = false;
                    resultProcessCur_obj = Tools.ShellExecute(string.Format("{0} {1}", "Dxf/Dwg Export of Part", identifySource_ItemName)
                                                        , CLAs_Obj.ShellExecProg_DPNE, CLAs_ShellString_curr,
                                                        ref execShellFlag_bool, ref execStandardOutput_Str, ref execStandardError_Str, Convert.ToInt32(Math.Round(Math.Floor(duration_TimeSpan.TotalMilliseconds))),
                                                        null, null, "", "", "");

                    // A non-zero process result gives DxfDwg-0004 and a thrown exception gives
                    // DxfDwg-0003. The loop does not stop; later prt files are still exported, but
                    // the section keeps this error.
                    if (resultProcessCur_obj.ResultCode != 0)
                    {
                        actDxfDwgResultSec_obj.ResCode = "DxfDwg-0004";
                        actDxfDwgResultSec_obj.ResMsg = "ERR: on Executing Dxf/Dwg export process";
                    }
                }
                catch (Exception exc)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on export Dxf/Dwg for: {0}", ObjectDataSetCur_Obj_p.ObjectCliName), true);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exc.Message, true);
                    actDxfDwgResultSec_obj.ResMsg = "ERR: Exeption on Executing Dxf/Dwg export process";
                    actDxfDwgResultSec_obj.ResCode = "DxfDwg-0003";
                }

                try
                {
                    // Standard output and standard error are appended even after a failed run.
                    // Write errors are only logged.
                    System.IO.File.AppendAllText(cmdJobLog_DPNE, execStandardOutput_Str);
                }
                catch (Exception e)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", cmdJobLog_DPNE), true);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                }
                try
                {
                    System.IO.File.AppendAllText(cmdErrorOutputLog_DPNE, execStandardError_Str);
                }
                catch (Exception e)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", cmdErrorOutputLog_DPNE), true);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                }




                // The output check runs only while the DxfDwg section is OK. Because the section
                // is shared across the loop, an earlier file's error also skips this block for
                // later files.
                if (actDxfDwgResultSec_obj.ResOk)
                {

                    //###### if all was ok =>  delete temp prt files #######
                    if (System.IO.File.Exists(outFile_DP))
                    {
                        actDxfDwgResultSec_obj.ResMsg = "OK";


                        // Overwritten for each file, so the result link ends up pointing at the
                        // last successfully exported file.
                        ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = outFile_DP;


                        #region delete temporary files
                        try
                        {
                            // The UgTo2D prt file is deleted only after its export file was found.
                            // A failed delete is only logged.
                            System.IO.File.Delete(prtPath_DP_curr);
                        }
                        catch (Exception e)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on deleting file: {0}", prtPath_DP_curr), true);
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                        }
                        #endregion delete temporary files

                    }
                    else
                    {
                        actDxfDwgResultSec_obj.ResMsg = "ERR: file does not exist (see extended data)";

                        // When the output is missing, the per-file log becomes the result link and
                        // the code becomes DxfDwg-0005.
                        ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = logFile_DP;
                        actDxfDwgResultSec_obj.ResCode = "DxfDwg-0005";
                        // Appended with no separator, so the messages for several missing files
                        // run together.
                        ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultExtendedData += "ERR: file [" + outFile_DP + "] does not exist";
                    }
                }

            }
        }



        /// <summary>
        /// The archive target is CustomMoveToArchive_DP when set, otherwise a directory derived
        /// from the job manager data root. If neither yields a path, nothing is moved and no "MtA"
        /// section is added.
        /// </summary>
        private void MoveToArchive(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            string moveToArchive_DP = "";
            if (!String.IsNullOrEmpty(CLAs_Obj.CustomMoveToArchive_DP))
            {
                moveToArchive_DP = CLAs_Obj.CustomMoveToArchive_DP;
            }
            else
            {
                if (!String.IsNullOrEmpty(CLAGlobal.Instance.JobMgrDataOrg_Root_DP))
                {
                    moveToArchive_DP = Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectDataSetCur_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP);
                }
            }

            if (!String.IsNullOrEmpty(moveToArchive_DP))
            {
                ResultSec_cls resSec_Obj_Cur_p;
                // The section starts at code "0". It is set to DxfDwg-0007 if any copy fails and
                // gets message "OK" only when none failed.
                resSec_Obj_Cur_p = new ResultSec_cls("MtA");
                this.actResultSecs_obj.ResultSec_Objs.Add(resSec_Obj_Cur_p);
                resSec_Obj_Cur_p.ResMsg = "";
                resSec_Obj_Cur_p.ResCode = "0";


                // A failure to create the archive directory is only logged. The copies below then
                // fail and set the error code.
                if (!System.IO.Directory.Exists(moveToArchive_DP))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(moveToArchive_DP);
                    }
                    catch (Exception exc)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on creating dir: {0}", moveToArchive_DP), true);
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exc.Message, true);
                    }
                }

                #region MoveDxfDwg
                List<string> dxfOrdwgPaths_CL = new List<string>();
                // The mask is the UgTo2D prt mask with ".prt" replaced by the export extension. It
                // is matched at the top level of the object's temp directory, where
                // DxfDwgExportExecute wrote its output.
                string fileName_SearchMask = UgTo2DExport_cls.FileName_SearchMask_get(ref ObjectDataSetCur_Obj_p).Replace(".prt", "." + CLAs_Obj.DxfDwg_Extention);
                string tempDir_DP = TempDirGet(ref ObjectDataSetCur_Obj_p);
                try
                {
                    dxfOrdwgPaths_CL.AddRange(JF_ToolsFile.FileFindAllFilesInSubDir(tempDir_DP, fileName_SearchMask, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly));
                }
                catch (Exception exc)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("No dxf/dwg files found"), true);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("search root DP: {0}", tempDir_DP), true);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("filemask......: {0}", fileName_SearchMask), true);
                }




                foreach (string curPath_DP in dxfOrdwgPaths_CL)
                {
                    if (System.IO.File.Exists(curPath_DP))
                    {
                        // The target keeps the file's name and extension inside the archive
                        // directory.
                        string toPath_DP = System.IO.Path.Combine(moveToArchive_DP, JF_ToolsFile.ParsePath_NE(curPath_DP));

                        NxDataProcessing_2013_09_06_Custom01_cls.ActionNameEnum actionName_Enum = NxDataProcessing_2013_09_06_Custom01_cls.ActionNameEnum.FileToArchive;
                        // An existing target is reported as ReplacedInArchive, because the copy
                        // below overwrites it.
                        if (System.IO.File.Exists(toPath_DP))
                        {
                            actionName_Enum = NxDataProcessing_2013_09_06_Custom01_cls.ActionNameEnum.ReplacedInArchive;
                        }

                        // The state stays ERR unless the copy succeeds.
                        NxDataProcessing_2013_09_06_Custom01_cls.ActionStateEnum actionState_Enum = NxDataProcessing_2013_09_06_Custom01_cls.ActionStateEnum.ERR;
                        try
                        {
                            // The file is copied with overwrite and then the source is deleted. A
                            // failed delete is only logged and still counts as OK, which leaves a
                            // copy in the temp directory.
                            System.IO.File.Copy(curPath_DP, toPath_DP, true);

                            try
                            {
                                System.IO.File.Delete(curPath_DP);
                            }
                            catch (Exception e_del)
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on deleting file: {0}", curPath_DP), true);
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e_del.Message, true);
                            }

                            actionState_Enum = NxDataProcessing_2013_09_06_Custom01_cls.ActionStateEnum.OK;
                        }
                        catch (Exception exc)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on copying file: {0} -> {1}", curPath_DP, toPath_DP), true);
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exc.Message, true);

                            resSec_Obj_Cur_p.ResMsg = "ERR";
                            resSec_Obj_Cur_p.ResCode = "DxfDwg-0007";
                        }



                        // When the flag is set, an archive-log entry is written for each found
                        // file, whether the copy succeeded or failed.
                        if (CLAs_Obj.MoveToArchiveLogWrite_Custom01)
                        {
                            NxDataProcessing_2013_09_06_Custom01_cls.MoveToArchiveLog(ref ObjectDataSetCur_Obj_p, actionName_Enum, actionState_Enum, "Dxf/Dwg Export", curPath_DP, moveToArchive_DP, toPath_DP );
                        }
                    }
                }//foreach (string curPath_DP in dxfOrdwgPaths_CL)
                #endregion MoveDxfDwg

                if (resSec_Obj_Cur_p.ResOk)
                {
                    resSec_Obj_Cur_p.ResMsg = "OK";
                }

            }
        }




        //=funcProc=========================================================================
        private string CmdJobLogGet(string tempDir_DP_p)
        {
            // Fixed name inside the object's temp directory. It collects the shell program's
            // standard output for all of that object's files.
            return System.IO.Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            // Fixed name inside the object's temp directory. It collects the shell program's
            // standard error for all of that object's files.
            return System.IO.Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }
        //=funcProc=========================================================================
    }//class
}//ns
