/*
 * Renames a batch of PLM items by running an external command-line program. Run takes the job's
 * objects and writes one "old;new" line per item into a text file in the job temp directory. It
 * then starts the program configured in CLAGlobal with that file and escaped -u, -p and -g values,
 * and matches one result line per item in the log the program leaves beside the input file. Three
 * result sections (IF, TCR, RP) in ResultSecs_Obj carry state between these stages, and a stage
 * runs only while EntireResOK still reports success. Their combined codes and messages are copied
 * onto the objects, then each object's process state is interpreted and the job result is written
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using System.IO;
using System.Security;
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools
{
    public class PLMEasyBatchRenameForItem_cls
    {        
        /// <summary>
        /// Settings object; it supplies the temp directory JobTemp_DP, the rename format and the
        /// optional prefix and suffix to strip from new ids.
        /// </summary>
        private CmdTools.CustomCmdTools_2016_04.CLAs_cls CLAs_Obj;
        /// <summary>
        /// Container of the three stage sections below; its combined codes and messages are what
        /// ResultToObjectSet writes onto each object.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResultSecs_Obj;
        /// <summary>
        /// One section per stage: input file generation, the external rename run, and log parsing.
        /// A stage marks failure by setting ResMsg to ERR and a code: IF uses 101, TCR uses 201 or
        /// the program's exit code, and RP uses 301 to 305.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls InputFile_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls TcpbRename_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls ResultParse_ResultSec_Obj;               

        /// <summary>
        /// Keeps the caller's settings object and builds fresh result sections, so a new instance
        /// starts with every stage at 0/OK.
        /// </summary>
        public PLMEasyBatchRenameForItem_cls(ref CmdTools.CustomCmdTools_2016_04.CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        /// <summary>
        /// Rebuilds the container under the name TcpbRename and adds IF, TCR and RP in that order,
        /// each at code 0 and message OK; calling it again discards earlier errors.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("TcpbRename", "0001");
            ResultSecs_Obj.ResultSec_Objs.Clear();
            InputFile_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("IF", "0", "OK", false);
            TcpbRename_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("TCR", "0", "OK", false);
            ResultParse_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("RP", "0", "OK", false);
        }

        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls Result_o = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // Snapshot list of the job's objects; the same object instances are updated
                // through it, while the write-back loop below walks the dictionary values
                // directly.
                var objectDataList = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.ToList();

                // Exec
                this.TcpbRenameExecute(ref objectDataList);

                // Writeback ObjectProcStateCol               
                VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcessStateInterpreted_obj = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
                // After the rename, every object gets the job's process-state column and a status
                // interpreted from its own data and the job data.
                foreach (var ObjectData_obj_roE in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var ObjectData_obj_roE_Kv = ObjectData_obj_roE;
                    ObjectData_obj_roE_Kv.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    ObjectData_obj_roE_Kv.ObjectProcStateColStatusCur = ProcessStateInterpreted_obj.ProcessStateInterpreted(ref ObjectData_obj_roE_Kv, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                    // Fill out missing elapsed time vals
                    if (DateTime.Compare(ObjectData_obj_roE_Kv.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0)
                    {
                        // An end time still equal to the placeholder date compared above means no
                        // stage stamped this object, so it gets the current time.
                        ObjectData_obj_roE_Kv.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                    }
                }
                // The whole job's end time is stamped only when every step above completed without
                // throwing.
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;
            }
            catch (Exception ex)
            {
                // The exception is held instead of rethrown, so the job result below is still
                // written.
                Result_o.Ex = ex;
            }

            Exception runEx = Result_o.Ex;
            // JobData2Result_Write returns a new result object that would drop the captured
            // exception; it is reattached so the caller still sees the failure.
            Result_o = CLAGlobal.Instance.JobData2Result_Write();
            if (runEx != null)
                Result_o.Ex = runEx;

            return Result_o;
        }

        /// <summary>
        /// Runs the three stages in order, each later one gated by EntireResOK. When a stage has
        /// already failed, every object receives the combined error codes without a log link, once
        /// in the run stage and again in the parse stage; the later call's end time is the one
        /// kept.
        /// </summary>
        private void TcpbRenameExecute(ref List<ObjectData_cls> ObectDataList_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint);
            Tools.Pause("Before generating input file");

            string inputFile_DPNE = "";
            if (ResultSecs_Obj.EntireResOK())
            {
                // InputFileGen returns null when the file could not be written, after already
                // setting IF to 101; the check below sets the same values.
                inputFile_DPNE = InputFileGen(ref ObectDataList_p);
                if (inputFile_DPNE == null)
                {
                    InputFile_ResultSec_Obj.ResMsg = "ERR";
                    InputFile_ResultSec_Obj.ResCode = "101";
                }
            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint);
            Tools.Pause("Before executing tcpb rename");
            // Execute rename procedure
            if (ResultSecs_Obj.EntireResOK())
            {
                // Overload taking the file path; it starts the external program and fills the TCR
                // section.
                TcpbRenameExecute(inputFile_DPNE);
            }
            else
            {
                foreach (var ObjectData_loc in ObectDataList_p)
                {
                    var ObjectData_obj = ObjectData_loc;
                    ResultToObjectSet(ref ObjectData_obj);
                }
            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint);
            Tools.Pause("Before parsing results");
            // Parse temp results
            if (ResultSecs_Obj.EntireResOK())
            {
                // The input path is passed because the log file name is derived from it.
                ResultLogParse(ref ObectDataList_p, inputFile_DPNE);
            }
            else
            {
                foreach (var ObjectData_loc in ObectDataList_p)
                {
                    var ObjectData_obj = ObjectData_loc;
                    ResultToObjectSet(ref ObjectData_obj);
                }
            }
        }

        /// <summary>
        /// Writes one line per object, formatted as current name;new name, to
        /// TcpbRename_InputFile.txt in the job temp directory. Returns the full path, or null if
        /// the write failed; for item 4711 renamed to NEW_4711 the line reads 4711;NEW_4711.
        /// </summary>
        private string InputFileGen(ref List<ObjectData_cls> ObjectDataList_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start InputFileGen");

            string inputFileName_2Gen = "TcpbRename_InputFile.txt";
            string inputFile_DPNE = Path.Combine(CLAs_Obj.JobTemp_DP, inputFileName_2Gen);

            if (!Directory.Exists(CLAs_Obj.JobTemp_DP))
            {
                try
                {
                    Directory.CreateDirectory(CLAs_Obj.JobTemp_DP);
                }
                catch (Exception ex)
                {
                    // A failure to create the directory is only printed; the write below then
                    // fails and is reported through its own result.
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err creating dir", CLAs_Obj.JobTemp_DP);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception", ex);
                }
            }

            // Lines are gathered in one buffer and written once; their order follows the object
            // list.
            StringBuilder sb_OutputLines = new StringBuilder();
            foreach (var objectData in ObjectDataList_p)
            {
                string itemIdNew = NewItemIdGet(objectData.ObjectIr.ItemName);
                string plmRenameLineEntry = string.Format("{0};{1}", objectData.ObjectIr.ItemName, itemIdNew);

                if (!string.IsNullOrEmpty(plmRenameLineEntry))
                {
                    sb_OutputLines.AppendLine(plmRenameLineEntry);
                }
            }

            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessing_Obj_loc = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(inputFile_DPNE);
            JF_FileProcessing_Obj_loc.ListOfString_AddString(sb_OutputLines.ToString());
            JF_FileProcessing_Obj_loc.FileWriteAllText(false);

            string inputFile_DPNE_o = null;    // Set null to detect errors
            // The outcome of the write is read from Result rather than from an exception.
            if (JF_FileProcessing_Obj_loc.Result.ResultIsEverythingOk)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "End InputFileGen");
                inputFile_DPNE_o = inputFile_DPNE;
            }
            else
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err writing file", inputFile_DPNE);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err msg", JF_FileProcessing_Obj_loc.Result.ErrMsg);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception", JF_FileProcessing_Obj_loc.Result.Ex);

                InputFile_ResultSec_Obj.ResMsg = "ERR";
                InputFile_ResultSec_Obj.ResCode = "101";

                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "End InputFileGen");
            }

            return inputFile_DPNE_o;
        }

        /// <summary>
        /// Builds the new id by putting the current id into ItemRenameFormat, then stripping the
        /// configured prefix and suffix. Example: format NEW_#ItemId#, id 4711 and suffix 1 give
        /// NEW_4711, which ends with 1 and becomes NEW_471.
        /// </summary>
        private string NewItemIdGet(string ItemId_p)
        {
            string ItemIdNew_o = CLAs_Obj.ItemRenameFormat.Replace("#ItemId#", ItemId_p);

            // Prefix and suffix are tested against the substituted result, not the original id,
            // and each is removed at most once.
            if (!string.IsNullOrEmpty(CLAs_Obj.RemovePrefixFromItem))
            {
                if (ItemIdNew_o.StartsWith(CLAs_Obj.RemovePrefixFromItem))
                {
                    ItemIdNew_o = ItemIdNew_o.Substring(CLAs_Obj.RemovePrefixFromItem.Length);
                }
            }

            if (!string.IsNullOrEmpty(CLAs_Obj.RemoveSuffixFromItem))
            {
                if (ItemIdNew_o.EndsWith(CLAs_Obj.RemoveSuffixFromItem))
                {
                    ItemIdNew_o = ItemIdNew_o.Substring(0, ItemIdNew_o.Length - CLAs_Obj.RemoveSuffixFromItem.Length);
                }
            }

            return ItemIdNew_o;
        }

        /// <summary>
        /// Escapes a value for use inside double quotes on a command line; null or empty is
        /// returned unchanged.
        /// </summary>
        private static string CmdArgValueEscape(string value_p)
        {
            if (string.IsNullOrEmpty(value_p))
            {
                return value_p;
            }
            // Backslashes right before a quote are doubled and the quote itself escaped: ab"c
            // becomes ab\"c, and a\"b becomes a\\\"b.
            string escaped = Regex.Replace(value_p, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they cannot escape the closing quote the caller
            // adds: C:\tmp\ becomes C:\tmp\\.
            return Regex.Replace(escaped, @"(\\+)$", "$1$1");
        }

        private void TcpbRenameExecute(string inputFile_DPNE_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Start {0} execution", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)));

            // Surrounding double quotes and then single quotes are trimmed from the configured
            // arguments before the file argument is appended, so "-x -y" becomes -x -y.
            string shellExecArguments = CLAGlobal.Instance.ShellExecArguments.Trim('"').Trim('\'') + string.Format(" -file=\"{0}\"", CmdArgValueEscape(inputFile_DPNE_p));
            shellExecArguments = shellExecArguments + string.Format(" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\"", CmdArgValueEscape(CLAGlobal.Instance.u), CmdArgValueEscape(CLAGlobal.Instance.p), CmdArgValueEscape(CLAGlobal.Instance.g));

            string stdOut = "";
            string stdErr = "";

            // TimeSpan
            TimeSpan timeSpan_loc = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            string logPath = Path.Combine(CLAs_Obj.JobTemp_DP, "CmdJobLog.txt");
            string logErr = Path.Combine(CLAs_Obj.JobTemp_DP, "CmdErrorOutputLog.txt");

            bool ShellHideScreen = CLAGlobal.Instance.Verbose ? true : false;
            VALSALOR.Tools.JF_Return_cls Result_Shell_Obj = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // The limit is ShellMaxDurationSEC converted to milliseconds, e.g. 300 seconds
                // gives 300000; stdOut and stdErr are filled by reference.
                Result_Shell_Obj = Tools.ShellExecute("Item Rename", CLAGlobal.Instance.ShellExecProg_DPNE, shellExecArguments, ref ShellHideScreen, ref stdOut, ref stdErr, (int)Math.Round(Math.Floor(timeSpan_loc.TotalMilliseconds)));
                // A nonzero exit code becomes the TCR code itself, so exit code 3 appears as 3 in
                // the combined result.
                if (Result_Shell_Obj.ResultCode != 0)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "s res code", Result_Shell_Obj.ResultCode, true);
                    TcpbRename_ResultSec_Obj.ResMsg = "ERR";
                    TcpbRename_ResultSec_Obj.ResCode = Result_Shell_Obj.ResultCode.ToString();
                }
            }
            catch (Exception ex)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, string.Format("ex on executing {0}", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), ex, true);
                // An exception while starting or waiting on the program maps to 201.
                TcpbRename_ResultSec_Obj.ResMsg = "ERR";
                TcpbRename_ResultSec_Obj.ResCode = "201";                
            }

            // Write output logs
            System.Threading.Thread.Sleep(1 * 1000);

            // Both logs are appended, so repeated runs in the same temp directory pile up in the
            // same files; write failures are printed but change no result section.
            try
            {
                File.AppendAllText(logPath, stdOut);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", logPath), true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }

            try
            {
                File.AppendAllText(logErr, stdErr);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", logErr), true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("End {0} execution", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), true);
        }

        /// <summary>
        /// Reads the program's log and sets RP for each object in turn, writing each object's
        /// result right after its own match. When any stage has already failed, it writes the
        /// combined codes and a log link onto all objects without matching.
        /// </summary>
        private void ResultLogParse(ref List<ObjectData_cls> ObjectDataList_p, string inputFile_DPNE_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start log file parsing");                       
            
            // The log sits beside the input file with a fixed extension added, e.g.
            // TcpbRename_InputFile.txt.TCPB_BATCH_RENAME_ITEM.LOG.
            string logFile_DPNE = string.Format("{0}.TCPB_BATCH_RENAME_ITEM.LOG", inputFile_DPNE_p);
            if (!File.Exists(logFile_DPNE))
            {
                // A missing log sets 301, but the read below still runs and ReadAllLines then
                // throws, so the code ends as 302.
                ResultParse_ResultSec_Obj.ResCode = "301";
                ResultParse_ResultSec_Obj.ResMsg = "ERR";
            }

            List<string> logLines = new List<string>();
            try
            {
                logLines.AddRange(System.IO.File.ReadAllLines(logFile_DPNE));
            }
            catch (Exception ex)
            {
                Tools.PrintObjectValue( Tools.PrintType_enum.DoPrintERR, "ERR on reading file", logFile_DPNE);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Excpetion", ex.Message);
                ResultParse_ResultSec_Obj.ResCode = "302";
                ResultParse_ResultSec_Obj.ResMsg = "ERR";
            }

            if (!ResultSecs_Obj.EntireResOK())
            {
                foreach (var ObjectData_loc in ObjectDataList_p)
                {
                    var ObjectData_obj = ObjectData_loc;
                    ResultToObjectSet(ref ObjectData_obj, logFile_DPNE);
                }
                return;
            }
            else
            {
                // Parse from shell log
                foreach (var ObjectData_loc in ObjectDataList_p)
                {
                    var ObjectData_obj = ObjectData_loc;
                    // RP is reset to 303 at the start of each object, so one item's failure does
                    // not carry over to the next.
                    ResultParse_ResultSec_Obj.ResCode = "303";
                    ResultParse_ResultSec_Obj.ResMsg = "ERR";
                    string itemIdNew = NewItemIdGet(ObjectData_obj.ObjectIr.ItemName);

                    string resultLine_Suffix = string.Format( "Rename: {0}", ObjectData_obj.ObjectIr.ItemName);
                    if(!string.IsNullOrEmpty(resultLine_Suffix))
                    {
                        string resultLine = ResultLogLineGet(logLines, resultLine_Suffix, itemIdNew);
                        if (!string.IsNullOrEmpty(resultLine))
                        {
                            // Takes the text after the first ==> marker; a line such as Rename:
                            // 4711 <-> NEW_4711 ==> ok gives ok, which counts as OK in any letter
                            // case.
                            string resultLine_postStart = resultLine.Substring(resultLine.IndexOf("==>") + 3).Trim();
                            if (resultLine_postStart.ToUpper().StartsWith("OK"))
                            {
                                ResultParse_ResultSec_Obj.ResCode = "0";
                                ResultParse_ResultSec_Obj.ResMsg = "OK";
                            }
                            else
                            {
                                // Any other text after the marker becomes the message, e.g. ==>
                                // Failed: locked gives code 305 with message Failed: locked.
                                ResultParse_ResultSec_Obj.ResCode = "305";
                                ResultParse_ResultSec_Obj.ResMsg = resultLine_postStart;
                            }
                        }
                        else
                        {
                            // No matching line for this item gives 304.
                            ResultParse_ResultSec_Obj.ResCode = "304";
                            ResultParse_ResultSec_Obj.ResMsg = "ERR";
                        }
                    }

                    // Called inside the loop so that RP holds this item's outcome when the
                    // combined result is copied.
                    ResultToObjectSet(ref ObjectData_obj, logFile_DPNE);
                }
            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "End log file parsing",true);
        }

        /// <summary>
        /// Returns the first log line holding the result for one item, or an empty string if none
        /// is found. The result may sit on the matching line itself or on the line right after it.
        /// </summary>
        private string ResultLogLineGet(List<string> logLines_p, string resultLineSuffix_p, string itemIdNew_p)
        {
            string resultLine_o = "";

            int lineIndex_loc = 0;
            foreach (var line_loc in logLines_p)
            {
                // The single & evaluates all three tests; a line must start with the Rename: text,
                // contain <-> and contain the new id.
                if (line_loc.StartsWith(resultLineSuffix_p)
                    & line_loc.Contains("<->")
                    & line_loc.Contains(itemIdNew_p)
                    )
                {
                    if (line_loc.Contains("==>"))
                    {
                        resultLine_o = line_loc;
                        break;
                    }
                    else
                    {
                        // When the marker is not on the matching line, the next line is taken,
                        // trimmed, if it starts with ==>; otherwise the search goes on with later
                        // lines.
                        if (logLines_p.Count > (lineIndex_loc + 1))
                        {
                            string nextLine = logLines_p[lineIndex_loc + 1].Trim();
                            if (nextLine.StartsWith("==>"))
                            {
                                resultLine_o = nextLine;
                                break;
                            }
                        }
                    }
                }
                lineIndex_loc += 1;
            }
            return resultLine_o;
        }

        /// <summary>
        /// Copies the combined codes and messages of all sections onto one object and stamps its
        /// end time with the current time.
        /// </summary>
        private void ResultToObjectSet(ref ObjectData_cls objectDataset_obj_p, string logFile_DPNE_p = "")
        {
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_cls_Obj = objectDataset_obj_p;
            ObjectData_cls_Obj.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes();
            ObjectData_cls_Obj.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg();

            if (!string.IsNullOrEmpty(logFile_DPNE_p))
            {
                // The link is set only when a log path is given, so calls made after an earlier
                // stage failed leave it unchanged.
                ObjectData_cls_Obj.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(logFile_DPNE_p);
            }                                                
            ObjectData_cls_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            ObjectData_cls_Obj = null;
        }
    }
}
