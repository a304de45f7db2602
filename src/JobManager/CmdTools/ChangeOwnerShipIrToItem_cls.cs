/*
 * Changes the owner and group of the item revisions in the current job to those of their matching
 * items by driving an external command-line program. Run sorts the job objects by class and then
 * starts one run of ChangeOwnerShipProcessExecute, which has three gated steps. InputFileGen
 * writes a numbered input file, ChangeOwnerExecute launches the program, and ResultLogParse reads
 * its log for each revision. Each step runs only while ResultSecs_Obj reports every section OK,
 * and ResultToObjectSet copies each revision's result from those sections into the job set. If the
 * log ends before a revision's result, the revisions not yet evaluated go into a new numbered run;
 * afterwards the item objects are dropped and the result file is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools
{
    /// <summary>
    /// An instance carries state across runs. Run fills the class lists, the result sections live
    /// until ResetToDefaultValues is called, and the line-number map is replaced on each run.
    /// </summary>
    public class ChangeOwnerShipIrToItem_cls
    {
        #region members

        /// <summary>
        /// Command-line settings used throughout. JobTemp_DP is the folder for every generated
        /// input, log and output file, and the ChangeOwner members supply the header template,
        /// program path, base arguments and timeout.
        /// </summary>
        private JobManager.CmdTools.CustomCmdTools_2016_04.CLAs_cls CLAs_Obj;

        /// <summary>
        /// Result sections whose combined code and message become each object's result. EntireResOK
        /// on this set decides whether each step of a run is executed.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResultSecs_Obj;
        /// <summary>
        /// Input-file section, set to 101 ERR when the input file cannot be written.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls InputFile_ResultSec_Obj;
        /// <summary>
        /// Program section, set to 201 ERR when the program leaves no log file behind.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls ChangeOwner_ResultSec_Obj;
        /// <summary>
        /// Log-parse section. It is replaced by a fresh OK instance for each revision, so one
        /// revision's parse result is not carried into the next.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls ResultParse_ResultSec_Obj;

        private List<ObjectData_cls> objectDataSet_objs;
        private List<ObjectData_cls> objectItemRev_objs;
        private List<ObjectData_cls> objectItem_objs;

        private Dictionary<VALSALOR.PlmJobManager.JobServer.ObjectData_cls, int> currentItemRevsAndInputLineNumbersDict;

        #endregion

        #region constructor

        /// <summary>
        /// Stores the arguments object as given and starts with empty lists and map.
        /// ResetToDefaultValues then builds the three result sections.
        /// </summary>
        public ChangeOwnerShipIrToItem_cls(ref JobManager.CmdTools.CustomCmdTools_2016_04.CLAs_cls CLAs_Obj_p)
        {
            objectDataSet_objs = new List<ObjectData_cls>();
            objectItemRev_objs = new List<ObjectData_cls>();
            objectItem_objs = new List<ObjectData_cls>();

            currentItemRevsAndInputLineNumbersDict = new Dictionary<ObjectData_cls, int>();

            this.CLAs_Obj = CLAs_Obj_p;

            ResetToDefaultValues();
        }

        /// <summary>
        /// Replaces the whole result set with a new one holding the IF, CO and RP sections, each at
        /// code 0 and OK.
        /// </summary>
        public void ResetToDefaultValues()
        {
            this.ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("ChangeOwnerIrToI", "0001");
            // Clearing first leaves only the three sections added below in the set.
            this.ResultSecs_Obj.ResultSec_Objs.Clear();
            this.InputFile_ResultSec_Obj = this.ResultSecs_Obj.AddNewResultSection("IF", "0", "OK");
            this.ChangeOwner_ResultSec_Obj = this.ResultSecs_Obj.AddNewResultSection("CO", "0", "OK");
            this.ResultParse_ResultSec_Obj = this.ResultSecs_Obj.AddNewResultSection("RP", "0", "OK");
        }

        #endregion

        #region methods

        /// <summary>
        /// Returns the result of writing the result file. An exception thrown while processing is
        /// not rethrown; it is attached to the returned object's Ex instead.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls JF_returnobj = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // look at job objset

                foreach (ObjectData_cls ObjectDataSet_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // The class string decides the list; any other value falls through the switch
                    // and is ignored.
                    switch (ObjectDataSet_Obj.ObjectClass)
                    {
                        case "DS":
                            {
                                objectDataSet_objs.Add(ObjectDataSet_Obj);
                                break;
                            }
                        case "IR":
                            {
                                objectItemRev_objs.Add(ObjectDataSet_Obj);
                                break;
                            }
                        case "I":
                            {
                                objectItem_objs.Add(ObjectDataSet_Obj);
                                break;
                            }
                    }
                }

                // A missing revision or item class is only reported and the user is prompted.
                // Processing continues either way.
                if (objectItemRev_objs.Count == 0)
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "No ItemRevision objects have been found in the Job.");
                    Controller.Tools.Pause("Please add ItemRev objects to the job packet.", false);
                }
                if (objectItem_objs.Count == 0)
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "No Item objects have been found in the Job.");
                    Controller.Tools.Pause("Please add Item objects to the job packet.", false);
                }

                // Starts run 1 with a copy of the revision list.
                ChangeOwnerShipProcessExecute(objectItemRev_objs.ToList());

                ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
                // After all runs, every object in the job set, not only the revisions, gets its
                // process-state column and interpreted status recomputed.
                foreach (ObjectData_cls objectDataCur_obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls objectDataInQuestion_obj = objectDataCur_obj;
                    objectDataInQuestion_obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    objectDataInQuestion_obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectDataInQuestion_obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    // An end time equal to the placeholder constructed here counts as unset.
                    // Objects that never received a result, such as items and datasets, get the
                    // current time.
                    if (DateTime.Compare(objectDataInQuestion_obj.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0 )
                    {
                        objectDataInQuestion_obj.ProcessData_Obj.ProcessTimeEnd = System.DateTime.Now;
                    }
                }

                // Stamps the end of the whole job after every object has been updated.
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = System.DateTime.Now;
            }
            catch (Exception ex)
            {
                // The exception is kept so the item clean-up and the result-file write below still
                // happen.
                JF_returnobj.Ex = ex;
            }

            // construct the ResultSections

            foreach (ObjectData_cls jrr in objectItem_objs.ToList())
            {
                try
                {
                    // Items only supply the owner and group for the input file. They are taken out of both
                    // the job set and the result set before the result file is written. First
                    // throws when no entry matches, and that exception is ignored here.
                    KeyValuePair<ObjectDataUniqueIdentifier_cls, ObjectData_cls> kvp = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.First(x => x.Value.ObjectPuid == jrr.ObjectPuid & x.Value.ObjectClass == "I");

                    VALSALOR.PlmJobManager.JobServer.ObjectDataUniqueIdentifier_cls key = kvp.Key;

                    // remove the item from the job object set
                    CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Remove(key);

                    // clean up the result
                    CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Remove(key);
                }
                catch (Exception ex)
                {
                    // let it be
                }
            }

            // write result file
            Exception runEx = JF_returnobj.Ex;
            // Writing the result file replaces JF_returnobj, so the processing exception saved
            // just above is put back on the new return object. If the write returns null, null is
            // returned.
            JF_returnobj = CLAGlobal.Instance.JobData2Result_Write();
            if (runEx != null && JF_returnobj != null)
            {
                JF_returnobj.Ex = runEx;
            }

            return JF_returnobj;
        }

        /// <summary>
        /// Performs one numbered run for the given revisions. index_p numbers the pauses and every
        /// file of the run; for example, run 2 uses ChangeOwnerInputIr_2.txt and
        /// ChangeOwnerLog_2.log in JobTemp_DP. ResultLogParse may call back here with index_p + 1,
        /// so runs recurse until no unevaluated revisions remain.
        /// </summary>
        private void ChangeOwnerShipProcessExecute(List<ObjectData_cls> ItemRevObjects_p, int index_p = 1)
        {
            // Pauses between steps are numbered with the run, so a user can tell which run is
            // about to proceed.
            Controller.Tools.Pause(string.Format("Before generating input file [{0} run]", index_p.ToString()));

            string InputFile_DPNE = "";
            // generate input file
            if (this.ResultSecs_Obj.EntireResOK())
            {
                InputFile_DPNE = this.InputFileGen(ref ItemRevObjects_p, index_p);
                // A null path means the write failed. Setting IF to 101 ERR makes EntireResOK
                // false, so both later steps are skipped.
                if (InputFile_DPNE == null)
                {
                    this.InputFile_ResultSec_Obj.ResMsg = "ERR";
                    this.InputFile_ResultSec_Obj.ResCode = "101";
                }
            }

            Controller.Tools.Pause(string.Format("Before executing change owner [{0} run]", index_p.ToString()));

            //// execute change owner
            string LogFile_DPNE = "";
            if (this.ResultSecs_Obj.EntireResOK())
            {
                // The log path is built only when the program will actually run; otherwise it
                // stays empty.
                LogFile_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, string.Format("ChangeOwnerLog_{0}.log", index_p.ToString()));
                ChangeOwnerExecute(InputFile_DPNE, LogFile_DPNE, index_p);
            }
            else
            {
                {
                    // An earlier step failed, so each revision gets the combined error result now.
                    // LogFile_DPNE is still empty here, so no log link is set.
                    foreach (ObjectData_cls objectDataset_obj in ItemRevObjects_p)
                    {
                        ResultToObjectSet(objectDataset_obj, LogFile_DPNE);
                    }
                }
            }

            //// parse log
            Controller.Tools.Pause(string.Format("Before parse results [{0} run]", index_p.ToString()));
            // Parsing runs only if the program step left the sections OK. A missing log (CO 201)
            // sends every revision to the branch below instead.
            if (this.ResultSecs_Obj.EntireResOK())
            {
                ResultLogParse(LogFile_DPNE, index_p);
            }
            else
            {
                {
                    // Reached whenever any section is not OK. If the branch above was also taken,
                    // each revision's result is set a second time with the same values.
                    foreach (ObjectData_cls objectDataset_obj in ItemRevObjects_p)
                    {
                        ResultToObjectSet(objectDataset_obj, LogFile_DPNE);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the input file for one run and records each revision's line number. Returns the
        /// file's full path, or null when writing failed. A temp folder that cannot be created is
        /// only reported, and the write result below decides the return value.
        /// </summary>
        private string InputFileGen(ref List<ObjectData_cls> ItemRevObjects_p, int index_p)
        {
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Start InputFileGen: RUN {0}", index_p.ToString()));

            // A new map replaces the old one, so only this run's revisions are matched when its
            // log is parsed.
            currentItemRevsAndInputLineNumbersDict = new Dictionary<ObjectData_cls, int>();
            currentItemRevsAndInputLineNumbersDict.Clear();

            // The run index in the name keeps each run's input file separate.
            string inputFromThisLog_FN = string.Format("ChangeOwnerInputIr_{0}.txt", index_p.ToString());
            string inputFromThisLog_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, inputFromThisLog_FN);

            if ((! System.IO.Directory.Exists(CLAs_Obj.JobTemp_DP)))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(CLAs_Obj.JobTemp_DP);
                }
                catch (Exception ex)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Err creating dir", CLAs_Obj.JobTemp_DP);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "Exception", ex);
                }
            }

            System.Text.StringBuilder input_strbldr = new System.Text.StringBuilder();

            // file comments "#(comments)" and empty lines will be ignored during parsing
            input_strbldr.AppendLine(CLAs_Obj.ChangeOwnerInputFileHeader);

            int recordid = 2;

            foreach (ObjectData_cls jrr in ItemRevObjects_p)
            {
                // Pairs the revision with the first item of the same item name. If none matches,
                // itemObject is null and reading its owner throws, which ends processing in Run's
                // try block.
                ObjectData_cls itemObject = objectItem_objs.Find(x => x.ObjectClass.Equals("I") & x.ObjectIr.ItemName.Equals(jrr.ObjectIr.ItemName));

                // The header also acts as the line template. Its leading '!' and '~' are removed,
                // then the column names ItemID, RevID, Owner and Group are replaced by this
                // revision's values. The owner and group are taken from the item, not from the revision.
                string curLine = CLAs_Obj.ChangeOwnerInputFileHeader.TrimStart('!').TrimStart('~');
                // Example: a header '!~ItemID RevID Owner Group' for item A1, revision B, item
                // owner u1 and group g1 gives the line 'A1 B u1 g1'.
                curLine = curLine.Replace("ItemID", jrr.ObjectIr.ItemName);
                curLine = curLine.Replace("RevID", jrr.ObjectIr.Rev);
                curLine = curLine.Replace("Owner", itemObject.ObjectOwner);
                curLine = curLine.Replace("Group", itemObject.ObjectGroup);
                input_strbldr.AppendLine(curLine);

                // we are keeping track of the object, so we need to know, where it is located in the input file
                // need this for further investigations

                currentItemRevsAndInputLineNumbersDict.Add(jrr, recordid);

                // Keeps the counter equal to the line number of the next revision in the file.
                recordid = recordid + 1;
            }

            // The whole text is written in one go, and ResultIsEverythingOk decides between
            // returning the path and returning null.
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessingObj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(inputFromThisLog_DPNE);
            JF_FileProcessingObj.ListOfString_AddString(input_strbldr.ToString());
            JF_FileProcessingObj.FileWriteAllText(false);
            if (JF_FileProcessingObj.Result.ResultIsEverythingOk)
            {
                return inputFromThisLog_DPNE;
            }
            else
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Err writing file", inputFromThisLog_DPNE);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Err msg", JF_FileProcessingObj.Result.ErrMsg);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "Exception", JF_FileProcessingObj.Result.Ex);
                return null;
            }
        }

        /// <summary>
        /// Runs the external program on the input file with this run's log and repeat-file paths
        /// and the session credentials, waiting up to the configured seconds. It saves the
        /// program's console output and marks CO as 201 ERR if the log file was not produced. A
        /// nonzero exit code or an exception while starting is only printed.
        /// </summary>
        private void ChangeOwnerExecute(string inputFile_DPNE_p, string logFile_DPNE_p, int index_p)
        {
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Start ChangeOwnerExecute: RUN {0}", index_p.ToString()));

            string logFileRepeat_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, string.Format("ChangeOwnerRepeat_{0}.rep", index_p.ToString()));


            // Base arguments come first. The -i, -o and -r paths are appended as they are, while
            // -u, -p and -g are placed in double quotes after escaping.
            string arguments_str = CLAs_Obj.ChangeOwnerShipArguments;
            arguments_str = arguments_str + string.Format(" -i={0} -o={1} -r={2}", inputFile_DPNE_p, logFile_DPNE_p, logFileRepeat_DPNE);
            arguments_str = arguments_str + string.Format(" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\"", ArgumentValueEscape(CLAGlobal.Instance.u), ArgumentValueEscape(CLAGlobal.Instance.p), ArgumentValueEscape(CLAGlobal.Instance.g));

            string prog_std_out = "";
            string prog_err_out = "";

            // Example: a ChangeOwnerShipDurationSEC of 90 gives 90000 ms for ShellExecute. Floor
            // drops fractions of a millisecond before the conversion to int.
            TimeSpan duration_ts = TimeSpan.FromSeconds(CLAs_Obj.ChangeOwnerShipDurationSEC);

            string cmdJob_log_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, string.Format("CmdJobLog_{0}.txt", index_p.ToString()));
            string cmdJob_errorOutput_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, string.Format("CmdErrorOutputLog_{0}.txt", index_p.ToString()));

            // The program's console is shown only in verbose mode.
            bool show_console = CLAGlobal.Instance.Verbose ? true : false;

            VALSALOR.Tools.JF_Return_cls JF_returnobj = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                JF_returnobj =
                    Controller.Tools.ShellExecute(
                    "Change owner ship IR to I",
                    CLAs_Obj.ChangeOwnerShipProg_DPNE,
                    arguments_str,
                    ref show_console,
                    ref prog_std_out,
                    ref prog_err_out,
                    Convert.ToInt32(Math.Round(Math.Floor(duration_ts.TotalMilliseconds)))
                    );
                if (JF_returnobj.ResultCode != 0)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "change owner prog res code", JF_returnobj.ResultCode);
                }
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ex on executing change owner", ex);
            }

            // Waits one second after the program returns before the output files are written and
            // the log is checked.
            System.Threading.Thread.Sleep(1000);

            // write remain log files to job request folder of modifier
            try
            {
                // AppendAllText creates the file if it is missing and appends otherwise. A write
                // error is printed and does not stop the run.
                System.IO.File.AppendAllText(cmdJob_log_DPNE, prog_std_out);
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", cmdJob_log_DPNE));
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }
            try
            {
                System.IO.File.AppendAllText(cmdJob_errorOutput_DPNE, prog_err_out);
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", cmdJob_errorOutput_DPNE));
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }

            // The log file's existence is the only success test for this step; the exit code does
            // not change the result.
            if ((! System.IO.File.Exists(logFile_DPNE_p)))
            {
                this.ChangeOwner_ResultSec_Obj.ResCode = "201";
                this.ChangeOwner_ResultSec_Obj.ResMsg = "ERR";
            }

            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("End ChangeOwnerExecute: RUN {0}", index_p.ToString()));
        }

        /// <summary>
        /// Escapes a value placed between double quotes on the command line, following the usual
        /// Windows argument-parsing rules for quotes and backslashes. Non-string values are
        /// converted with Convert.ToString first.
        /// </summary>
        private static string ArgumentValueEscape(object value_p)
        {
            // escape a value that is placed inside double quotes on the command line
            string value_str = Convert.ToString(value_p);
            // Doubles any backslashes directly before a double quote and escapes the quote. For
            // example, a"b becomes a\"b and x\" becomes x\\\".
            value_str = System.Text.RegularExpressions.Regex.Replace(value_str, @"(\\*)""", @"$1$1\""");
            // Doubles trailing backslashes so they do not escape the closing quote the caller
            // adds. For example, dir\ becomes dir\\.
            value_str = System.Text.RegularExpressions.Regex.Replace(value_str, @"(\\+)$", @"$1$1");
            return value_str;
        }

        /// <summary>
        /// Reads the run's log and sets a result for every revision in the map, using a fresh RP
        /// section for each. Per revision it finds the item line by record id, then the revision
        /// line, and maps the outcome to 0 OK or error codes 310 to 315. If the log ends early, it
        /// starts a new run for the rest. If the log cannot be read or parsing throws, every
        /// revision of the run gets the resulting error.
        /// </summary>
        private void ResultLogParse(string LogFile_DPNE_p, int index_p)
        {
            // Working copy of this run's revisions. Each evaluated revision is removed from it, so
            // what remains when the log ends early is the set to run again.
            List<ObjectData_cls> ItemRevObjects_objs = currentItemRevsAndInputLineNumbersDict.Keys.ToList();

            // rename Syslogs
            TCNXSyslogFilesMove(index_p);

            // Any exception while parsing sets RP to 302 ERR and falls through to the loop at the
            // end of the method.
            try
            {
                VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessingObj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(LogFile_DPNE_p);
                JF_FileProcessingObj.FileReadAllText();
                if (JF_FileProcessingObj.Result.ResultIsEverythingOk)
                {
                    foreach (KeyValuePair<ObjectData_cls, int> kvp in currentItemRevsAndInputLineNumbersDict)
                    {
                        // reset result parse section
                        this.ResultSecs_Obj.ResultSec_Objs.Remove(this.ResultParse_ResultSec_Obj);
                        // Resetting here means IF and CO keep their states while RP reflects only
                        // this revision's log lines.
                        this.ResultParse_ResultSec_Obj = new JobManagerResultSections.ResultSec_cls("RP", "0", "OK", false);
                        this.ResultSecs_Obj.ResultSec_Objs.Add(this.ResultParse_ResultSec_Obj);

                        ObjectData_cls objectDataset_obj = kvp.Key;

                        string objectIdInLog = string.Format("({0})", kvp.Value.ToString("D4"));
                        string curLineRev = null;
                        // Takes the first line for this record that mentions the item name
                        // together with ITEM and FOUND. This matches ITEM FOUND lines as well as
                        // ITEM NOT FOUND lines.
                        string curLineItems = JF_FileProcessingObj.ListOfString.Find(line => line.StartsWith(objectIdInLog) & line.Contains(objectDataset_obj.ObjectIr.ItemName) & line.Contains("ITEM") & line.Contains("FOUND"));
                        
                        if (string.IsNullOrEmpty(curLineItems))
                        {
                            // error no item found in TC 

                            // check for special case, where item was not found but item rev was specified in the input file

                            string curLine = JF_FileProcessingObj.ListOfString.Find(line => line.StartsWith(objectIdInLog) & line.Contains(string.Format("{0} / {1}", objectDataset_obj.ObjectIr.ItemName, objectDataset_obj.ObjectIr.Rev)) & line.Contains("REV FOUND"));
                            // With no item line but a 'name / rev' REV FOUND line, that one line
                            // serves as both the item line and the revision line, so the next-line
                            // lookup below is skipped.
                            if (!string.IsNullOrEmpty(curLine))
                            {
                                curLineItems = curLine;
                                curLineRev = curLine;
                                // End of Special Case - continue REV FOUND
                            }
                            else
                            {
                                // ITEM NOT FOUND and REV NOT FOUND
                                this.ResultParse_ResultSec_Obj.ResCode = "310";
                                this.ResultParse_ResultSec_Obj.ResMsg = "ERR:not found in log";

                                // Neither kind of line exists for this record. The revision gets
                                // 310 and counts as evaluated.
                                this.ResultToObjectSet(objectDataset_obj, LogFile_DPNE_p);

                                ItemRevObjects_objs.Remove(objectDataset_obj);

                                continue;
                            }
                        }

                        if (curLineItems.Contains("ITEM NOT FOUND"))
                        {
                            // error ITEM NOT FOUND
                            // specific exception

                            this.ResultParse_ResultSec_Obj.ResCode = "314";
                            // Code 314. The message is replaced by the text of the error block
                            // after the item line when such a block is found.
                            this.ResultParse_ResultSec_Obj.ResMsg = "ERR:item not found in tc";

                            // try to scrape the url [ITK__GetItemFromAttribute] and the msg from log
                            try
                            {
                                List<string> logLines = JF_FileProcessingObj.ListOfString;
                                // ErrorLineGet returns an empty string when no ERROR line is
                                // found. The pattern does not match an empty string, so the
                                // default message stays.
                                string ErrLine = ErrorLineGet(curLineItems, ref logLines);
                                // [ITK__GetItemFromAttribute] No item found with the identifier '103437xx0'.
                                string pattern = @"^.*?\[.*?](.*)$";
                                // The pattern keeps everything after the first bracketed tag. For
                                // '... [ITK__GetItemFromAttribute] No item found.' the message
                                // becomes 'No item found'.
                                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(ErrLine, pattern);
                                if (match.Success && match.Groups != null && match.Groups.Count > 1)
                                {
                                    this.ResultParse_ResultSec_Obj.ResMsg = match.Groups[1].Value.Trim().Trim('.');
                                }
                                else { }
                            }
                            catch (Exception ex)
                            {

                            }

                            this.ResultToObjectSet(objectDataset_obj, LogFile_DPNE_p);

                            ItemRevObjects_objs.Remove(objectDataset_obj);
                        }
                        else
                        {
                            // ok, item found
                            // further possibilities: ITEM FOUND plus REV FOUND, ITEM FOUND plus REV NOT FOUND

                            try
                            {
                                if (curLineRev == null)
                                {
                                    // The revision result is expected on the line right after the
                                    // item line. If the item line is the log's last line, the
                                    // index is out of range, the exception is swallowed and
                                    // curLineRev stays null.
                                    curLineRev = JF_FileProcessingObj.ListOfString[JF_FileProcessingObj.ListOfString.IndexOf(curLineItems) + 1];
                                }
                            }
                            catch (Exception ex)
                            {
                            }

                            // No revision line means the program stopped before finishing this
                            // record. The revision gets 311 and RP is reset. The revisions not yet
                            // evaluated in this loop go to a new run numbered index_p + 1, and
                            // they receive their results only from that run.
                            if (string.IsNullOrEmpty(curLineRev))
                            {
                                this.ResultParse_ResultSec_Obj.ResCode = "311";
                                this.ResultParse_ResultSec_Obj.ResMsg = "ERR:process aborted";

                                this.ResultToObjectSet(objectDataset_obj, LogFile_DPNE_p);

                                ItemRevObjects_objs.Remove(objectDataset_obj);

                                this.ResultSecs_Obj.ResultSec_Objs.Remove(this.ResultParse_ResultSec_Obj);
                                this.ResultParse_ResultSec_Obj = new JobManagerResultSections.ResultSec_cls("RP", "0", "OK", false);
                                this.ResultSecs_Obj.ResultSec_Objs.Add(this.ResultParse_ResultSec_Obj);
                                if (ItemRevObjects_objs.Count > 0)
                                {
                                    ChangeOwnerShipProcessExecute(ItemRevObjects_objs, (index_p + 1));
                                }
                                // Returning here also skips the fallback loop at the end of the
                                // method.
                                return;
                            }

                            // Cases are checked in order: REV NOT FOUND (315), a REV UPDATE Failed
                            // line for this name and revision (312), REV UPDATED (0 OK), and
                            // anything else (313).
                            if (curLineRev.Contains("REV NOT FOUND"))
                            {
                                this.ResultParse_ResultSec_Obj.ResCode = "315";
                                this.ResultParse_ResultSec_Obj.ResMsg = "ERR:item rev not found in tc";

                                // try to scrape the url [ITK__GetItemFromAttribute] and the msg from log
                                try
                                {
                                    List<string> logLines = JF_FileProcessingObj.ListOfString;
                                    // The error block is searched from the item line, which in the
                                    // special case above is the revision line itself.
                                    string ErrLine = ErrorLineGet(curLineItems, ref logLines);
                                    // [ITK__GetItemFromAttribute] No item found with the identifier '103437xx0'.
                                    string pattern = @"^.*?\[.*?](.*)$";
                                    System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(ErrLine, pattern);
                                    if (match.Success && match.Groups != null && match.Groups.Count > 1)
                                    {
                                        this.ResultParse_ResultSec_Obj.ResMsg = match.Groups[1].Value.Trim().Trim('.');
                                    }
                                    else { }
                                }
                                catch (Exception ex)
                                {

                                }


                                this.ResultToObjectSet(objectDataset_obj, LogFile_DPNE_p);

                                ItemRevObjects_objs.Remove(objectDataset_obj);
                            }
                            else if (curLineRev.Contains(string.Format("{0} / {1}", objectDataset_obj.ObjectIr.ItemName, objectDataset_obj.ObjectIr.Rev)) & curLineRev.Contains("REV UPDATE Failed"))
                            {
                                this.ResultParse_ResultSec_Obj.ResCode = "312";
                                this.ResultParse_ResultSec_Obj.ResMsg = "ERR";

                                // try to scrape the url [ITK__GetItemFromAttribute] and the msg from log
                                try
                                {
                                    List<string> logLines = JF_FileProcessingObj.ListOfString;
                                    // Here the error block is searched from the revision line.
                                    string ErrLine = ErrorLineGet(curLineRev, ref logLines);
                                    // PLMFD-11166-ChangeOwnerShip-234 Attempt to alter owner of revision '604563' of item '604563' failed with return code 512
                                    string pattern = @"^.*?\[ITK.*? (.*?)]: (.*)$";
                                    // The pattern takes the token after the first space in an
                                    // [ITK... bracket as the code and the text after ']: ' as the
                                    // message. For example, '[ITKcall 42]: Alter failed.' gives
                                    // code 42 and message 'Alter failed', replacing 312.
                                    System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(ErrLine, pattern);
                                    if (match.Success && match.Groups != null && match.Groups.Count > 2)
                                    {
                                        this.ResultParse_ResultSec_Obj.ResCode = match.Groups[1].Value;
                                        this.ResultParse_ResultSec_Obj.ResMsg = match.Groups[2].Value.Trim().Trim('.');
                                    }
                                    else { }
                                }
                                catch (Exception ex)
                                {

                                }

                                this.ResultToObjectSet(objectDataset_obj, LogFile_DPNE_p);

                                ItemRevObjects_objs.Remove(objectDataset_obj);
                            }
                            else if (curLineRev.Contains(string.Format("{0} / {1}", objectDataset_obj.ObjectIr.ItemName, objectDataset_obj.ObjectIr.Rev)) & curLineRev.Contains("REV UPDATED"))
                            {
                                // Success clears RP to 0 OK, so the combined result shows OK if IF
                                // and CO are OK too.
                                this.ResultParse_ResultSec_Obj.ResCode = "0";
                                this.ResultParse_ResultSec_Obj.ResMsg = "OK";

                                this.ResultToObjectSet(objectDataset_obj, LogFile_DPNE_p);

                                ItemRevObjects_objs.Remove(objectDataset_obj);
                            }
                            else
                            {
                                // ERR: but still look at options
                                // - either owner of item not modifiable 
                                // - or item rev to be modified not found

                                this.ResultParse_ResultSec_Obj.ResCode = "313";
                                // Code 313 covers any revision line that matches none of the
                                // expected texts.
                                this.ResultParse_ResultSec_Obj.ResMsg = "ERR: unk, check log";

                                this.ResultToObjectSet(objectDataset_obj, LogFile_DPNE_p);

                                ItemRevObjects_objs.Remove(objectDataset_obj);
                            }
                        }
                    }
                    // Every revision was handled from a readable log, so the fallback below is
                    // skipped.
                    return;
                }
                else
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "err reading log file", LogFile_DPNE_p);

                    // The log file could not be read; code 301 applies to every revision through
                    // the fallback loop.
                    this.ResultParse_ResultSec_Obj.ResCode = "301";
                    this.ResultParse_ResultSec_Obj.ResMsg = "ERR";
                }
            }
            catch (Exception ex)
            {
                // Code 302. Revisions already given a result inside the loop are overwritten by
                // the fallback below.
                this.ResultParse_ResultSec_Obj.ResCode = "302";
                this.ResultParse_ResultSec_Obj.ResMsg = "ERR";

                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on parsing log: {0}", LogFile_DPNE_p));
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.ToString());
            }

            // log could not be evaluated: set the result for all objects of this run

            foreach (KeyValuePair<ObjectData_cls, int> kvp in currentItemRevsAndInputLineNumbersDict)
            {
                // Reached only after 301 or 302. Every revision of this run gets the combined
                // error result with a link to the log.
                ObjectData_cls curObjOutofLoop = kvp.Key;

                this.ResultToObjectSet(curObjOutofLoop, LogFile_DPNE_p);
            }
        }

        /// <summary>
        /// Finds the error text in the info block that follows a given log line. The block is
        /// bounded by two lines containing '------'. Returns the block's last inner line if it
        /// contains ERROR, otherwise an empty string.
        /// </summary>
        private string ErrorLineGet(string CurrentLine_p, ref List<string> LogFileLines_p)
        {
            string errLine = "";
            try
            {
                // IndexOf finds the first equal line. If the line is not in the list it returns
                // -1; the first access then throws, and the caught exception leaves an empty
                // result.
                int itemLineIndex = LogFileLines_p.IndexOf(CurrentLine_p);
                bool errInfoFound = false;
                for (int k = itemLineIndex; k <= LogFileLines_p.Count - 1; k++)
                {
                    string curLine = LogFileLines_p[k];
                    // The first '------' line opens the block and the next one closes it. Lines
                    // before the block are skipped.
                    if (curLine.Contains("------") & ! errInfoFound)
                    {
                        // first line of INFOs
                        errInfoFound = true;
                    }
                    else if (curLine.Contains("------") & errInfoFound)
                    {
                        // last line of INFOs
                        break;
                    }
                    else if (errInfoFound)
                    {
                        // line of the info, which contains error etc
                        errLine = curLine;
                    }
                    else
                    {
                        // search next line
                    }
                }

                // Only the last line inside the block is kept. For example, a block whose last
                // line lacks ERROR yields an empty string even if an earlier line had it.
                if (! errLine.Contains("ERROR"))
                {
                    errLine = "";
                }
            }
            catch (Exception ex)
            {

            }

            return errLine;
        }

        /// <summary>
        /// Moves the program's and the server's log files out of JobTemp_DP into a folder named for
        /// the run. The next run's search therefore finds only that run's own logs.
        /// </summary>
        private void TCNXSyslogFilesMove(int index_p)
        {
            // The pattern is ParsePath_N of the program path followed by *log, searched only in
            // the top level of JobTemp_DP.
            string filterTcxLogs = string.Format("{0}*log", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CLAs_Obj.ChangeOwnerShipProg_DPNE));
            System.Collections.ObjectModel.ReadOnlyCollection<string> allChangeOwnerLogs_roc = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.JobTemp_DP, filterTcxLogs, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            string filterModuleLogs = "tcserver*log";
            System.Collections.ObjectModel.ReadOnlyCollection<string> syslog_roc = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.JobTemp_DP, filterModuleLogs, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            List<string> tocopy_objs = new List<string>();
            // Each search result may be null and is added only when present.
            if (allChangeOwnerLogs_roc != null)
            {
                tocopy_objs.AddRange(allChangeOwnerLogs_roc);
            }
            if (syslog_roc != null)
            {
                tocopy_objs.AddRange(syslog_roc);
            }

            // create a dir 
            string SyslogDir_str = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, string.Format("Syslog_RUN{0}", index_p.ToString()));
            try
            {
                // CreateDirectory does nothing if the folder already exists. Any error is ignored.
                System.IO.Directory.CreateDirectory(SyslogDir_str);
            }
            catch (Exception ex)
            {

            }

            foreach (string file in tocopy_objs)
            {
                try
                {
                    string tofile = System.IO.Path.Combine(SyslogDir_str, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(file));
                    // A file that cannot be moved, for example because the target name already
                    // exists, stays where it is.
                    System.IO.File.Move(file, tofile);
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Copies the current result onto the job-set object with the same PUID: code and message
        /// from EntireResCodes and EntireResMsg of the whole result set, a log link when a path is
        /// given, and the end time. First throws if no object in the job set has that PUID, and the
        /// exception reaches the caller.
        /// </summary>
        private void ResultToObjectSet(VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataset_obj_p, string logFile_DPNE_p = "")
        {
            KeyValuePair<ObjectDataUniqueIdentifier_cls, ObjectData_cls> kvp = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.First(entry => entry.Value.ObjectPuid == objectDataset_obj_p.ObjectPuid);
            ObjectData_cls objectDataAssociatedItem_obj = kvp.Value;

            objectDataAssociatedItem_obj.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes();
            objectDataAssociatedItem_obj.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg();
            if (!string.IsNullOrEmpty(logFile_DPNE_p))
            {
                // Callers pass an empty path when no log was produced, so no link is set in that
                // case.
                objectDataAssociatedItem_obj.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(logFile_DPNE_p);
            }
            objectDataAssociatedItem_obj.ProcessData_Obj.ProcessTimeEnd = System.DateTime.Now;

            objectDataAssociatedItem_obj = null;
        }

        #endregion


    }
}
