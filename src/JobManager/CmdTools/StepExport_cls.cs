using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.IO;
using static JobManager.CmdTools.Controller.Tools;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManagerResultSections;
namespace JobManager.CmdTools
{
    public class StepExport_cls
    {
        NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;
        ResultSecs_cls actResultSecs_obj;
        ResultSec_cls actStepResultSec_obj;
        // The CLA_Obj to this class
        public StepExport_cls(ref NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }
        ///////////////////
        public JF_Return_cls Run()
        {
            var rRet = new JF_Return_cls();

            // First pass: export each object and copy its overall result message and codes into
            // its process data. The warning flag is set only when the whole result is OK.
            foreach (ObjectData_cls objectDataSetItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectDataSetCur_Obj = objectDataSetItem;
                // process for each Object-Data-Set
                // ' Done: Make a RunForObject (that is called from Run) Make Error handling inside RunForObject, so that all containers are
                // ' running cleanly; write the process_status areas:
                var resultSecs_Obj = RunForObject(ref ObjectDataSetCur_Obj);
                ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultMsg = resultSecs_Obj.EntireResMsg(false);
                ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultCode = resultSecs_Obj.EntireResCodes(false, ':');
                if (resultSecs_Obj.EntireResOK())
                {
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultHasWarning = resultSecs_Obj.EntireResHasWRN();
                }
            }

            // ######
            var processStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            // Done: Make resultchecks and process statevalidizations:
            foreach (ObjectData_cls objectDataSetItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectDataSetCur_Obj = objectDataSetItem;
                ObjectDataSetCur_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                ObjectDataSetCur_Obj.ObjectProcStateColStatusCur = processStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }

            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            // All objects are written back together once processing is done.
            return CLAGlobal.Instance.JobData2Result_Write();
        }


        //////////////////////////////////
        /// <summary>
        ///  This function runs one object
        /// </summary>
        /// <param name="ObjectData_ObjCur_p"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public ResultSecs_cls RunForObject(ref ObjectData_cls ObjectData_ObjCur_p)
        {
            PrintMsg(PrintType_enum.DoPrint, "");
            PrintMsg(PrintType_enum.DoPrint, string.Format("############# Start Step Export for [{0}] #############", ObjectData_ObjCur_p.ObjectCliName));

            // ########
            actResultSecs_obj = new ResultSecs_cls("STEP", "STE-0001");

            // The STEP section starts with code "0". Each failure below overwrites the code, so
            // the last failure wins.
            actStepResultSec_obj = new ResultSec_cls("STEP");
            actStepResultSec_obj.ResCode = "0";
            actResultSecs_obj.ResultSec_Objs.Add(actStepResultSec_obj);

            // ' Get temp-dir of this process
            string tempDir_DP = TempDirGet(ref ObjectData_ObjCur_p);

            // Done: Check temp dir
            if (!Directory.Exists(tempDir_DP))
            {
                actStepResultSec_obj.ResCode = "STE-0002";            // "ERR: JobTemp dir does not exist";
                actStepResultSec_obj.ResMsg = "ERR: JobTemp dir does not exist";
            }
            // ###

            // Done: Set the temporary variables of this process
            if (actResultSecs_obj.EntireResOK())
                TempVariablesSet(tempDir_DP);

            // Done: Process the UG export
            if (actResultSecs_obj.EntireResOK() & CLAs_Obj.StepExportViaUGExport)
                UGExportExecute(ref ObjectData_ObjCur_p);

            // Done: Call execution of the export process
            if (actResultSecs_obj.EntireResOK())
                StepExportExecute(ref ObjectData_ObjCur_p);

            // Done: Delete the prt files in UGExport dir of this process
            if (CLAs_Obj.StepExportViaUGExport)
                PrtFilesDelete(ref ObjectData_ObjCur_p);

            // Done: Process the result evaluation
            if (actResultSecs_obj.EntireResOK())
                EvalResult(ref ObjectData_ObjCur_p, tempDir_DP);

            // Done: Process the MoveToArchive
            if (actResultSecs_obj.EntireResOK())
                MoveToArchive(ref ObjectData_ObjCur_p, tempDir_DP);

            PrintMsg(PrintType_enum.DoPrint, string.Format("############# End Step Export for [{0}]   #############", ObjectData_ObjCur_p.ObjectCliName));

            return actResultSecs_obj;
        }

        // Done: ParseUnigraphicsPart: Create the temp-directory if necessary and return it
        private string TempDirGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // The folder name is built from item, revision and master type, with forbidden
            // characters replaced by "_". Two objects sharing all three share one folder and its
            // logs.
            string returnValue = Path.Combine(CLAs_Obj.JobTemp_DP, JF_ToolsFile.FileNameRemoveForbiddenChars($"{ObjectDataSetCur_Obj_p.ObjectIr.ItemName}_{ObjectDataSetCur_Obj_p.ObjectIr.Rev}_{ObjectDataSetCur_Obj_p.ObjectUgMaster_Type}", "_"));
            // Done: Create the temp-dir:
            try
            {
                // A failure here is only printed. The caller finds the missing folder through its
                // Directory.Exists check.
                Directory.CreateDirectory(returnValue);
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, "Error on creating directory: " + returnValue);
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }

            return returnValue;
        }


        // ' Done: ParseUnigraphicsPart: Delete the prt files in the UGExport directory of this process
        private void PrtFilesDelete(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            System.Collections.ObjectModel.ReadOnlyCollection<string> PrtFiles_Strings_ListObj;
            try
            {
                // Only top-level .prt files are removed. A failure on one file is logged and the
                // loop carries on with the rest.
                PrtFiles_Strings_ListObj = JF_ToolsFile.FileFindAllFilesInSubDir(UGExportDirGet(ref ObjectDataSetCur_Obj_p), "*.prt", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                if (PrtFiles_Strings_ListObj != null && PrtFiles_Strings_ListObj.Count > 0)
                {
                    // Done: Clean up the prt-files in this job directory
                    foreach (string prtfile in PrtFiles_Strings_ListObj)
                    {
                        try
                        {
                            System.IO.File.Delete(prtfile);
                        }
                        catch (Exception ex)
                        {
                            PrintMsg(PrintType_enum.DoPrintERR, "Error on deleting file: " + prtfile);
                            PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Calling UGExportDirGet again here may create the folder again while building the
                // message.
                PrintMsg(PrintType_enum.DoPrintERR, "Error on getting prt files to delete in dir: " + UGExportDirGet(ref ObjectDataSetCur_Obj_p));
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }
        }

        // ' Done: ParseUnigraphicsPart: Create the UGExport-directory if necessary and return it
        private string UGExportDirGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // This must match the path TempDirGet builds, because the UG export folder sits inside
            // that temp folder.
            string returnValue = Path.Combine(CLAs_Obj.JobTemp_DP, JF_ToolsFile.FileNameRemoveForbiddenChars($"{ObjectDataSetCur_Obj_p.ObjectIr.ItemName}_{ObjectDataSetCur_Obj_p.ObjectIr.Rev}_{ObjectDataSetCur_Obj_p.ObjectUgMaster_Type}", "_"));
            returnValue = Path.Combine(returnValue, "UGExport");
            // Done: Create the temp-dir:
            try
            {
                Directory.CreateDirectory(returnValue);
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, "Error on creating directory: " + returnValue);
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }

            return returnValue;
        }

        // ' Done: ParseUnigraphicsPart: Return the file name of the UG export part
        private string UGExportFileNameNEGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            return $"{ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys}.prt";
        }

        // ' Done: ParseUnigraphicsPart: Return the full path of the UG export part
        private string UGExportFilePathAndNameDPNEGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            string returnValue;
            returnValue = System.IO.Path.Combine(UGExportDirGet(ref ObjectDataSetCur_Obj_p), UGExportFileNameNEGet(ref ObjectDataSetCur_Obj_p));

            return returnValue;
        }

        // Done: ParseUnigraphicsPart: Sets all tempory varables containing something with "temp" to a valid path
        // ' by the environment settings of this process
        private void TempVariablesSet(string tempDir_DP_p)
        {
            // Done: Set all tempory os settings to the same temporary directory
            System.Environment.SetEnvironmentVariable("temp", tempDir_DP_p, EnvironmentVariableTarget.Process);       // Windows Standard for compatability of programs that use these env-settings, yet...
            System.Environment.SetEnvironmentVariable("tmp", tempDir_DP_p, EnvironmentVariableTarget.Process);        // dito...
            System.Environment.SetEnvironmentVariable("HOME", tempDir_DP_p, EnvironmentVariableTarget.Process);       // dito...
            System.Environment.SetEnvironmentVariable("IMAN_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);       // Siemens Teamcenter PLM System
            System.Environment.SetEnvironmentVariable("UGII_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);       // Siemens Unigarphics System temp dir
            // The translator is expected to write its log through this variable, in the folder
            // where EvalResult reads it.
            System.Environment.SetEnvironmentVariable("UGII_UGSOLIDS_TMP", tempDir_DP_p, EnvironmentVariableTarget.Process);  // the env-var, that defines the path where to write the log
            System.Environment.SetEnvironmentVariable("TC_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
        }


        /// <summary>
        /// This functionmakes the repetitive tasks to start any relevant step process
        /// </summary>
        /// <param name="ObjectDataSetCur_Obj_p"></param>
        private void StepExportExecute(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // Done: Get tempdir of the actual process
            string tempDir_DP = TempDirGet(ref ObjectDataSetCur_Obj_p);
            // Done: Makes the output file-path
            string outputFile_dp = OutputFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP);
            // Done: Makes the log file -path
            string logFile_dp = StepLogFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP);

            string irName_De = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.IrNameCLI;

            // Done: Process the replaceables of the process command string
            string sCmdString = CLAs_Obj.ShellExecArguments.Trim('\'');
            // The input part, output path and log path are placed in front of the configured
            // arguments, and the login options go after them.
            string cmdFormat = "\"{0}\" o=\"{1}\" l=\"{2}\" ";
            string inputPart;
            if (!CLAs_Obj.StepExportViaUGExport)
                inputPart = irName_De;
            else
                inputPart = UGExportFilePathAndNameDPNEGet(ref ObjectDataSetCur_Obj_p);
            // Example: input "AB-1", output "C:\t\x.stp" and log "C:\t\x.log" give "\"AB-1\"
            // o=\"C:\t\x.stp\" l=\"C:\t\x.log\" " followed by the configured arguments.
            sCmdString = string.Format(cmdFormat, inputPart, outputFile_dp, logFile_dp) + sCmdString;
            sCmdString = sCmdString + string.Format(" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\"", CLAGlobal.Instance.u, CLAGlobal.Instance.p, CLAGlobal.Instance.g);

            string sStdOut = "";
            string sErrOut = "";
            TimeSpan ShellExecMaxDuration_span = TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);
            string cmdJobLog_dp = CmdJobLogGet(tempDir_DP);
            string cmdErrorOutputLog_dp = CmdErrorOutputLogGet(tempDir_DP);

            // Done: Execute the UG STEP application of this process
            try
            {
                bool waitForExit = false;
                // The timeout is passed as whole milliseconds. For example, 30 minutes becomes
                // 1800000.
                if (ShellExecute("Step Export of Part " + irName_De, CLAs_Obj.ShellExecProg_DPNE, sCmdString, ref waitForExit, ref sStdOut, ref sErrOut, (int)Math.Round(Math.Floor(ShellExecMaxDuration_span.TotalMilliseconds))).ResultCode != 0)
                {
                    // A non-zero exit code sets only the code, not a message. The log evaluation
                    // is then skipped because the result is no longer OK.
                    actStepResultSec_obj.ResCode = "STE-0004";
                }
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, "Error on export Step for:" + ObjectDataSetCur_Obj_p.ObjectCliName);
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
                actStepResultSec_obj.ResMsg = "ERR: Exeption on Executing Step export process";
                actStepResultSec_obj.ResCode = "STE-0003";
            }

            // Done: Write log after process
            try
            {
                // Output is appended, so runs that reuse the same folder build up in one file.
                File.AppendAllText(cmdJobLog_dp, sStdOut);
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, $"Error on writing file: {cmdJobLog_dp}");
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }

            try
            {
                File.AppendAllText(cmdErrorOutputLog_dp, sErrOut);
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, $"Error on writing file: {cmdErrorOutputLog_dp}");
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }

            Pause("After Step export process", false);
        }


        //     /////////////////////////////////////////////////////////////////////////////////////////////
        private void UGExportExecute(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // Done: Get tempdir of the actual process
            string UGExportDir_DP = UGExportDirGet(ref ObjectDataSetCur_Obj_p);
            string ugExportFile_NE = UGExportFileNameNEGet(ref ObjectDataSetCur_Obj_p);

            // Done: Process the replaceables of the process command string
            string sCmdString = CLAs_Obj.ShellExecArguments_StepViaUGExport.Trim('\'');
            // The part name, revision, target folder and file name come first, and the configured
            // arguments follow.
            sCmdString = string.Format("-part=\"{0}\" -rev=\"{1}\" -export_dir=\"{2}\" -file=\"{3}\" ", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev, UGExportDir_DP, ugExportFile_NE) + sCmdString;
            sCmdString = sCmdString + string.Format(" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\"", CLAGlobal.Instance.u, CLAGlobal.Instance.p, CLAGlobal.Instance.g);

            string sStdOut = "";
            string sErrOut = "";
            TimeSpan ShellExecMaxDuration_span = TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);
            string cmdJobLog_dp = CmdJobLogGet(UGExportDir_DP);
            string cmdErrorOutputLog_dp = CmdErrorOutputLogGet(UGExportDir_DP);
            // Done: ###

            // Done: Execute the UG export application of this process, that calls this application itself
            try
            {
                bool waitForExit = true;
                if (ShellExecute("UGExport of Part " + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.IrNameCLI, CLAs_Obj.ShellExecProg_DPNE_StepViaUGExport, sCmdString, ref waitForExit, ref sStdOut, ref sErrOut, (int)Math.Round(Math.Floor(ShellExecMaxDuration_span.TotalMilliseconds))).ResultCode != 0)
                {
                    actStepResultSec_obj.ResCode = "STE-UGE1";
                }
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, "Error on UG export for:" + ObjectDataSetCur_Obj_p.ObjectCliName);
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
                actStepResultSec_obj.ResMsg = "ERR: Exeption on Executing SUG export process";
                actStepResultSec_obj.ResCode = "STE-UGE2";
            }

            // Done: Write log after process
            try
            {
                File.AppendAllText(cmdJobLog_dp, sStdOut);
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, $"Error on writing file: {cmdJobLog_dp}");
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }

            try
            {
                File.AppendAllText(cmdErrorOutputLog_dp, sErrOut);
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, $"Error on writing file: {cmdErrorOutputLog_dp}");
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }


            // A missing .prt file is an error even when the exit code was 0.
            if (!File.Exists(UGExportFilePathAndNameDPNEGet(ref ObjectDataSetCur_Obj_p)))
            {
                actStepResultSec_obj.ResMsg = "ERR: file not found [" + UGExportFilePathAndNameDPNEGet(ref ObjectDataSetCur_Obj_p) + "]";
                actStepResultSec_obj.ResCode = "STE-UGE3";
            }

            // Success is also required in stdout, compared without regard to case. This check runs
            // last, so its code replaces any earlier UGExport code.
            if ((!sStdOut.ToUpper().Contains("UG_EXPORT ohne Fehler beendet".ToUpper())))
            {
                actStepResultSec_obj.ResMsg = "ERR]";
                actStepResultSec_obj.ResCode = "STE-UGE4";
            }

            Pause("After UG_EXPORT process", false);
        }



        // ''' <summary>Parses a Unigraphics STEP-Logfile and -file and sets the result of the step section</summary>
        // ''' <param name="ObjectDataSetCur_Obj_p">Actual index of the JobData_Obj._ObjectDataSet_List</param>
        // ''' <param name="tempDir_DP_p">Directory path name</param>
        // ''' <remarks></remarks>
        private void EvalResult(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            string outputFile_dp = OutputFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);
            string logFile_dp = StepLogFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);

            // Done: Extract the infos of the log-file, that the step export process derives

            try
            {
                // Done: Read info
                var iFL_lines_str = File.ReadAllLines(logFile_dp);
                int inputSolids_Int = -1;
                int outputSolidsOK_Int = -1;
                int outputSolidsWithProb_Int = -1;
                int outputSolidsNotToProcess_Int = -1;
                bool endOfTranslateReached_Int = false;
                bool errorsFound_Bool = false;
                foreach (string iFL_DE in iFL_lines_str)
                {
                    // The end-of-translation line ends the scan. Counter lines and "! ERROR" lines
                    // after it are ignored.
                    if (iFL_DE.Contains("! INFO-     End of Translation:"))
                    {
                        // "! INFO-     Created: Sun Jun  3 13:51:15 2012"
                        // "! INFO-     Data Version: 198"
                        // "! INFO-     End of Translation: Sun Jun  3 13:52:31 2012"
                        endOfTranslateReached_Int = true;
                        break;
                    }

                    // The pattern strings, including their runs of spaces, must match the
                    // translator's log text exactly. Any change in its wording leaves the counter
                    // at -1 and the part fails.
                    if (iFL_DE.Contains("! INFO-     Total number of solids input for this translation  :"))
                    {
                        // If TryParse fails, it writes 0, not -1. A count line whose number can't
                        // be read therefore still passes the "> -1" checks as zero.
                        int.TryParse(JF_ToolsString.StringFilterNumBeginnL(iFL_DE, ""), out inputSolids_Int);
                    }

                    if (iFL_DE.Contains("! INFO-     Number of solids processed without problems        :"))
                    {
                        int.TryParse(JF_ToolsString.StringFilterNumBeginnL(iFL_DE, ""), out outputSolidsOK_Int);
                    }

                    if (iFL_DE.Contains("! INFO-     Number of solids with problems output as sheets    :"))
                    {
                        int.TryParse(JF_ToolsString.StringFilterNumBeginnL(iFL_DE, ""), out outputSolidsWithProb_Int);
                    }

                    if (iFL_DE.Contains("! INFO-     Number of solids not processed                     :"))
                    {
                        int.TryParse(JF_ToolsString.StringFilterNumBeginnL(iFL_DE, ""), out outputSolidsNotToProcess_Int);
                    }

                    // Any "! ERROR" line before the end line turns an OK result into a warning. It
                    // does not turn it into a failure.
                    if (iFL_DE.Contains("! ERROR"))
                    {
                        errorsFound_Bool = true;
                    }
                }

                // Done: evaluate and conclude 
                bool returnOK = false;
                // Success needs all of these: the end-of-translation line was seen, all four
                // counters were parsed, and the STEP file exists. Each counter starts at -1, so a
                // count line missing from the log keeps the result off the success path. Because
                // of the break above, counters printed after the end line are never read.
                if (endOfTranslateReached_Int & inputSolids_Int > -1 & outputSolidsOK_Int > -1 & outputSolidsWithProb_Int > -1 & outputSolidsNotToProcess_Int > -1 & File.Exists(OutputFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP_p)))
                {
                    // It is a clean pass only when every input solid came out without problems and
                    // none was turned into a sheet or skipped. Example: input 12, clean 12, sheets
                    // 0, skipped 0 gives OK.
                    if (inputSolids_Int == outputSolidsOK_Int & outputSolidsWithProb_Int == 0 & outputSolidsNotToProcess_Int == 0)
                    {
                        returnOK = true;
                    }
                    else if (outputSolidsNotToProcess_Int == 0 & outputSolidsWithProb_Int > 0)
                    {
                        errorsFound_Bool = true;
                        returnOK = true;
                    }
                }

                // Message:
                if ((returnOK && File.Exists(outputFile_dp)))
                {
                    if (errorsFound_Bool)
                    {
                        actStepResultSec_obj.ResMsg = "WRN";
                        actStepResultSec_obj.ResHasWRN = true;
                    }
                    else
                    {
                        actStepResultSec_obj.ResMsg = "OK";
                    }
                }
                else
                {
                    actStepResultSec_obj.ResMsg = "ERR";
                    actStepResultSec_obj.ResCode = "STE-0005";
                }
            }
            catch (Exception ex)
            {
                actStepResultSec_obj.ResMsg = "ERR";
                actStepResultSec_obj.ResCode = "STE-0006";
                PrintMsg(PrintType_enum.DoPrintERR, "Error on parsing file: " + logFile_dp);
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }

            // The log path is stored as the result link even when parsing failed. A later
            // successful archive move overwrites it with the archive path.
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = JobLog_lnkGen(logFile_dp);
        }

        // ''' <summary>Move a file that contains a Unigraphics STEP-part to an archive </summary>
        // ''' <param name="ObjectDataSetCur_Obj_p">Actual index of the JobData_Obj._ObjectDataSet_List</param>
        // ''' <remarks></remarks>
        private void MoveToArchive(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            // Done: Get Archive dir path

            // ' Done: Decide which archive path is custom overruling or standard
            string archiveDir_DP = "";
            // A custom archive folder takes priority. Otherwise the folder is derived from the
            // data root. If neither is set, nothing is moved and no MtA section is added.
            if ((!string.IsNullOrEmpty(CLAs_Obj.CustomMoveToArchive_DP)))
            {
                archiveDir_DP = CLAs_Obj.CustomMoveToArchive_DP;
            }
            else if ((!string.IsNullOrEmpty(CLAGlobal.Instance.JobMgrDataOrg_Root_DP)))
            {
                archiveDir_DP = JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectDataSetCur_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP);
            }

            if ((!string.IsNullOrEmpty(archiveDir_DP)))
            {
                // Done: Main loop for all actions

                // Done: Prepare the debugging log-writing
                var newActMoveResSec_obj = new ResultSec_cls("MtA");

                // The MtA section is added to the shared result set, so a copy failure marks the
                // whole object as not OK.
                actResultSecs_obj.ResultSec_Objs.Add(newActMoveResSec_obj);
                newActMoveResSec_obj.ResMsg = "";
                newActMoveResSec_obj.ResCode = "0";

                // Done: Make the target dir (of the next process)
                if (!Directory.Exists(archiveDir_DP))
                {
                    try
                    {
                        // A failure to create the folder is only logged. The copy below then fails
                        // and records STE-0007.
                        Directory.CreateDirectory(archiveDir_DP);
                    }
                    catch (Exception ex)
                    {
                        PrintMsg(PrintType_enum.DoPrintERR, "Error on creating dir: " + archiveDir_DP);
                        PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
                    }
                }

                // Done: Prepare the file paths to copy
                var copyFilesPathStrings_List = new List<string>();
                string outputFile_dp = OutputFileGet(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);
                copyFilesPathStrings_List.Add(outputFile_dp);

                // Done: Process these files to archive
                foreach (string copyFile_FP in copyFilesPathStrings_List)
                {
                    // Only the .stp file is in the list. A missing source file is skipped without
                    // setting an error.
                    if (File.Exists(copyFile_FP))
                    {
                        string targetFile_FP = Path.Combine(archiveDir_DP, JF_ToolsFile.ParsePath_NE(copyFile_FP));

                        var jfActName_Obj = NxDataProcessing_2013_09_06_Custom01_cls.ActionNameEnum.FileToArchive;
                        if (File.Exists(targetFile_FP))
                        {
                            jfActName_Obj = NxDataProcessing_2013_09_06_Custom01_cls.ActionNameEnum.ReplacedInArchive;
                        }
                        var jfActState_Obj = NxDataProcessing_2013_09_06_Custom01_cls.ActionStateEnum.ERR;
                        try
                        {
                            // The file is copied and then deleted instead of moved, so an existing
                            // archive file is overwritten. A failed delete still counts as OK.
                            File.Copy(copyFile_FP, targetFile_FP, true);
                            if (copyFile_FP.Equals(outputFile_dp))
                            {
                                ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = targetFile_FP;
                            }

                            try
                            {
                                File.Delete(copyFile_FP);
                            }
                            catch (Exception ex2)
                            {
                                PrintMsg(PrintType_enum.DoPrintERR, "Error on deleting file: " + copyFile_FP);
                                PrintMsg(PrintType_enum.DoPrintEXC, ex2.Message);
                            }

                            jfActState_Obj = NxDataProcessing_2013_09_06_Custom01_cls.ActionStateEnum.OK;
                        }
                        catch (Exception ex)
                        {
                            PrintMsg(PrintType_enum.DoPrintERR, "Error on copying file: " + copyFile_FP + " -> " + targetFile_FP);
                            PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
                            newActMoveResSec_obj.ResMsg = "ERR";
                            newActMoveResSec_obj.ResCode = "STE-0007";
                        }

                        // Done: Enter the file-copy log to the "MoveToArchive.txt"
                        if (CLAs_Obj.MoveToArchiveLogWrite_Custom01)
                        {
                            NxDataProcessing_2013_09_06_Custom01_cls.MoveToArchiveLog(ref ObjectDataSetCur_Obj_p, jfActName_Obj, jfActState_Obj, "Step Export", copyFile_FP, archiveDir_DP, targetFile_FP);
                        }
                    }
                }

                // Done: Post-evaluations
                if (newActMoveResSec_obj.ResOk)
                    newActMoveResSec_obj.ResMsg = "OK";
            }
        }


        /// <summary>
        /// Helper function to create the log of the actual step  process
        /// </summary>
        /// <param name="ObjectDataSetCur_Obj_p"></param>
        /// <param name="tempDir_DP_p"></param>
        /// <returns></returns>
        /// <remarks>The logfile contains all informations about the process of a step-file-creation</remarks>
        private string StepLogFileGet(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            // The log name leaves out the master type, unlike the folder name.
            return Path.Combine(tempDir_DP_p, JF_ToolsFile.FileNameRemoveForbiddenChars($"{ObjectDataSetCur_Obj_p.ObjectIr.ItemName}_{ObjectDataSetCur_Obj_p.ObjectIr.Rev}_stp_gen.log", "_"));
        }


        private string CmdJobLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }



        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }


        /// <summary>
        /// Function to give a path-name of the actual job step
        /// </summary>
        /// <param name="ObjectDataSetCur_Obj_p"></param>
        /// <param name="tempDir_DP_p"></param>
        private string OutputFileGet(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, OutputFileNameGet(ref ObjectDataSetCur_Obj_p));
        }

        /// <summary>
        /// Function to give a name of the actual step file
        /// </summary>
        /// <param name="ObjectDataSetCur_Obj_p"></param>
        public static string OutputFileNameGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            return JF_ToolsFile.FileNameRemoveForbiddenChars($"{ObjectDataSetCur_Obj_p.ObjectIr.ItemName}_{ObjectDataSetCur_Obj_p.ObjectIr.Rev}.stp", "_");
        }
    }
}
