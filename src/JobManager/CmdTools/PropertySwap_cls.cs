/*
 * Changes a property value on a job's items and item revisions by writing their names to an input
 * file, running an external program set in CLAGlobal, and reading that program's log back onto
 * each job object. Run takes the objects from CLAGlobal.Instance.JobData1ToProcess and hands them
 * to PropertySwapExecute, which runs the input-file, execution and parse stages in that order. It
 * then stamps process state and end times and writes the job result. Three result sections (IF,
 * PS, RP) are shared state. Each stage runs only while ResultSecs_Obj.EntireResOK() is true, and a
 * stage that fails sets its section to ERR with a code. ResultToObjectSet copies the combined
 * codes of all sections onto each object.
 */
#pragma warning disable 0157, 1591, 1701

namespace JobManager.CmdTools
{
    /*
     * The purpose of this process is to run a job that changes the value of a property
     * from one value to another on the job's items and item revisions.
     * 
     * The Process:
     * A. Gen input file. Input file is IR Names with one entry per line
     * 
     * B. Execute external exe
     * 
     * C. Result Log is parsed and put back to JobMgr
     */

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Xml.Schema;

    using Microsoft.VisualBasic;

    using VALSALOR.Tools; // This class has basic tools for many program functions

    using VALSALOR.PlmJobManager.JobServer;

    using JobManager.CmdTools.Controller;

    using JobManagerResultSections;

    using JobManager.CmdTools.CustomCmdTools_2016_04;

    /// <summary>
    /// One instance serves one job run, because the result sections keep the codes written by
    /// earlier stages. Call ResetToDefaultValues before reusing an instance.
    /// </summary>
    public class PropertySwap_cls
    {

        // Create Objects
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Holds the three sections below; its combined codes and messages become each object's
        /// process result.
        /// </summary>
        private ResultSecs_cls ResultSecs_Obj;
        /// <summary>
        /// Input-file stage section; it gets code 101 when the input file cannot be written.
        /// </summary>
        private ResultSec_cls InputFile_ResultSec_Obj;
        /// <summary>
        /// Execution stage section; it gets the program's nonzero result code, or 201 when
        /// launching the program throws.
        /// </summary>
        private ResultSec_cls PropertySwap_ResultSec_Obj;
        /// <summary>
        /// Log-parse stage section; it gets codes 301 to 305, and the parse loop resets it for each
        /// object.
        /// </summary>
        private ResultSec_cls ResultParse_ResultSec_Obj;

        /// <summary>
        /// The CLAs object supplies JobTemp_DP, Prop1 and Prop2 for every stage, so it must be
        /// filled in before Run.
        /// </summary>
        public PropertySwap_cls(ref CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
            this.ResetToDefaultValues();
        }

        /// <summary>
        /// Builds a fresh container and re-adds the sections in IF, PS, RP order, each starting at
        /// code "0" and message "OK".
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("PropertySwap", "0001");

            // Clearing first means the container holds exactly the three sections added below,
            // whatever the constructor created.
            ResultSecs_Obj.ResultSec_Objs.Clear();

            InputFile_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("IF", "0", "OK", false);
            PropertySwap_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("PS", "0", "OK", false);
            ResultParse_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("RP", "0", "OK", false);
        }

        /// <summary>
        /// Run command. 
        /// The programmer has to know what to return, this is the thing
        /// </summary>
        /// <returns></returns>
        public JF_Return_cls Run()
        {
            JF_Return_cls JF_Return_Obj = new JF_Return_cls();
            List<ObjectData_cls> ObjectDataList1 = default(List<ObjectData_cls>);
            ProcessStateInterpreted_cls procStateObj = default(ProcessStateInterpreted_cls);

            try
            {
                // Takes a snapshot list of the job objects. The stages change the objects in it,
                // but the list itself is not replaced.
                ObjectDataList1 = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.ToList();
                this.PropertySwapExecute(ref ObjectDataList1);

                //==============================
                // Sets results in CLAGlobal.Instance.JobData1ToProcess global
                procStateObj = new ProcessStateInterpreted_cls();
                foreach (ObjectData_cls objectDataItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls ObjectData_Obj1 = objectDataItem;

                    // Process Steps Info
                    ObjectData_Obj1.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;

                    // Current Object Status
                    ObjectData_Obj1.ObjectProcStateColStatusCur = procStateObj.ProcessStateInterpreted(ref ObjectData_Obj1, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                    // An end time still equal to the reset date means no stage stamped the object,
                    // so it gets the current time.
                    if (DateTime.Compare(ObjectData_Obj1.ProcessData_Obj.ProcessTimeEnd, JF_ToolsFile.JF_DateReset) == 0)
                        ObjectData_Obj1.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            }
            catch (Exception ex)
            {
                // Return Info
                JF_Return_Obj.Ex = ex;
            }


            // The exception is saved because JF_Return_Obj is replaced by the result of writing
            // the job data. It is put back only when that write returns an object, so a null
            // return also drops the exception.
            Exception runEx = JF_Return_Obj.Ex;
            JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write();
            if (runEx != null && JF_Return_Obj != null)
                JF_Return_Obj.Ex = runEx;

            return JF_Return_Obj;
        }

        private void PropertySwapExecute(ref List<ObjectData_cls> ObectDataList_p)
        {
            // Each Tools.Pause call marks a stage boundary.
            Tools.Pause("Before generating input file");

            // Stays empty when the input stage is skipped. In that case the execution stage below
            // is also gated off and never receives it.
            string inputFile_DPNE = "";

            if (ResultSecs_Obj.EntireResOK())
            {
                inputFile_DPNE = InputFileGen(ref ObectDataList_p);
                // InputFileGen already sets code 101 when the write fails, so both paths leave the
                // IF section at ERR/101.
                if (inputFile_DPNE == null)
                {
                    // Failed generating
                    InputFile_ResultSec_Obj.ResMsg = "ERR";
                    InputFile_ResultSec_Obj.ResCode = "101"; // Failed generating input file
                }
            }

            Tools.Pause("Before executing property swap");

            // When this gate fails, each object gets the current combined codes now. The else
            // branch after parsing sets them again, so the last call decides the final end time.
            if (ResultSecs_Obj.EntireResOK())
            {
                this.PropertySwapExecute(inputFile_DPNE);
            }
            else
            {
                // Procs wasn't performed
                foreach (ObjectData_cls objectDataItem in ObectDataList_p)
                {
                    ObjectData_cls obdata = objectDataItem;
                    this.ResultToObjectSet(ref obdata);
                }
            }

            Tools.Pause("Before parsing results");

            // When earlier stages failed, the objects get codes without a log link, because the
            // log search only happens inside ResultLogParse.
            if (ResultSecs_Obj.EntireResOK())
            {
                ResultLogParse(ref ObectDataList_p);
            }
            else
            {
                // Procs wasn't performed
                foreach (ObjectData_cls objectDataItem in ObectDataList_p)
                {
                    ObjectData_cls obdata = objectDataItem;
                    this.ResultToObjectSet(ref obdata);
                }
            }
        }

        /// <summary>
        /// Returns the full path of the written input file, or null when the write reports a
        /// failure. Its result gates the execution stage.
        /// </summary>
        private string InputFileGen(ref List<ObjectData_cls> ObjectDataList_p)
        {
            //Return variable
            string returnResult = default(string);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start InputFileGen: RUN");

            // The file name is fixed, so each run writes the same file in JobTemp_DP.
            string inputFileName = "PropertySwap_InputFile.txt";
            string inputFile_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, inputFileName);

            // A failure to create the folder is only printed here. The file write below is where
            // the stage reports its failure.
            if (Directory.Exists(CLAs_Obj.JobTemp_DP) == false)
            {
                try
                {
                    Directory.CreateDirectory(CLAs_Obj.JobTemp_DP);
                }
                catch (Exception ex)
                {
                    // Maintained info
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err creating dir", CLAs_Obj.JobTemp_DP);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception", ex);
                }
            }

            StringBuilder fileContent_SB = new StringBuilder();

            foreach (ObjectData_cls ObjectData_Obj in ObjectDataList_p)
            {
                // Lets try get the iR names; these are expected to exist
                String IRName = "";
                // Items contribute their name and revisions their name-with-revision; datasets and
                // other classes add no line. For example, a list holding one I, one IR and one DS
                // object gives a two-line file.
                switch (ObjectData_Obj.ObjectClass)
                {
                    case "I":
                        IRName = ObjectData_Obj.ObjectIr.ItemName;
                        break;

                    case "IR":
                        IRName = ObjectData_Obj.ObjectIr.ItemNameRev;
                        break;

                    case "DS":
                        // DataSet
                        break;
                    default:
                        break;
                }

                // Objects with an empty name are skipped, so the file can end up empty when no
                // items or revisions are present.
                if (string.IsNullOrEmpty(IRName) == false)
                {
                    fileContent_SB.AppendLine(IRName);
                }
            }

            JF_ToolsFile.JF_FileProcessing_cls JF_ToolsFile_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(inputFile_DPNE);

            JF_ToolsFile_Obj.ListOfString_AddString(fileContent_SB.ToString());

            JF_ToolsFile_Obj.FileWriteAllText(false);

            // Only a write that reports success returns the path. Otherwise the caller gets null.
            if (JF_ToolsFile_Obj.Result.ResultIsEverythingOk == true)
            {
                returnResult = inputFile_DPNE;
            }
            else
            {
                // Maintained info
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err writing file", inputFile_DPNE);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err msg", JF_ToolsFile_Obj.Result.ErrMsg);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception", JF_ToolsFile_Obj.Result.Ex);

                InputFile_ResultSec_Obj.ResMsg = "ERR";
                InputFile_ResultSec_Obj.ResCode = "101";
            }

            //Return Result
            return returnResult;
        }

        private void PropertySwapExecute(string inputFile_DPNE_p)
        {
            //Print objective

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Start {0} execution", JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)));

            //Creating Argument
            String argument = CLAGlobal.Instance.ShellExecArguments.Trim('\"').Trim('\'');
            // Each value is escaped before it is placed between double quotes. -logPath is
            // JobTemp_DP, the same folder where ResultLogParse later looks for the program's log.
            argument = argument + string.Format(" -f=\"{0}\" -prop1=\"{1}\" -prop2=\"{2}\" -logPath=\"{3}\"", EscapeQuotedArg(inputFile_DPNE_p), EscapeQuotedArg(CLAs_Obj.Prop1), EscapeQuotedArg(CLAs_Obj.Prop2), EscapeQuotedArg(CLAs_Obj.JobTemp_DP));
            // The CLAGlobal values u, p and g are passed as the -u, -p and -g options.
            argument = argument + string.Format(" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\"", EscapeQuotedArg(CLAGlobal.Instance.u), EscapeQuotedArg(CLAGlobal.Instance.p), EscapeQuotedArg(CLAGlobal.Instance.g));

            string resultOut = "";
            string resultError = "";
            // The limit is given in seconds and converted to whole milliseconds for the call
            // below. For example, 90 seconds becomes 90000.
            TimeSpan timeSpan = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            string jobTempCmdJobLog_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, "CmdJobLog.txt");
            string jobTempCmdErrorOutputLog_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, "CmdErrorOutputLog.txt");
            // Verbose mode is passed by ref to Tools.ShellExecute.
            bool cmdJobLogPrint = false;
            if (CLAGlobal.Instance.Verbose)
                cmdJobLogPrint = true;

            JF_Return_cls shellResult_Obj = new JF_Return_cls();

            // Start the child process.
            try
            {
                // Execute Run shell commands
                shellResult_Obj = Tools.ShellExecute("Property Swap", CLAGlobal.Instance.ShellExecProg_DPNE, argument, ref cmdJobLogPrint, ref resultOut, ref resultError, Convert.ToInt32(Math.Round(Math.Floor(timeSpan.TotalMilliseconds))));

                //If is any problem executing the command
                if (shellResult_Obj.ResultCode != 0)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, string.Format("{0} res code", JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), shellResult_Obj.ResultCode);

                    // Shell result not OK
                    this.PropertySwap_ResultSec_Obj.ResMsg = "ERR";
                    this.PropertySwap_ResultSec_Obj.ResCode = shellResult_Obj.ResultCode.ToString();
                }
            }
            catch (Exception ex)
            {
                // Shell result not OK
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, string.Format("ex on executing {0}", JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), ex);

                // Shell result not OK
                this.PropertySwap_ResultSec_Obj.ResMsg = "ERR";
                // 201 means launching the program threw, as opposed to the program returning an
                // error code.
                this.PropertySwap_ResultSec_Obj.ResCode = "201";
            }

            // Pausing just 1 sec; this delay is here to be sure log has persisted content
            Thread.Sleep(1 * 1 * 1000);

            //Write Log
            try
            {
                // Output is appended, so the log files gather output from every run that uses the
                // same JobTemp_DP. A failed write is only printed and does not change any result
                // section.
                File.AppendAllText(jobTempCmdJobLog_DPNE, resultOut);
            }
            catch (Exception ex)
            {
                // Maintained info
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", jobTempCmdJobLog_DPNE));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }

            try
            {
                // Error output is saved the same way and also leaves the result sections as they
                // are.
                File.AppendAllText(jobTempCmdErrorOutputLog_DPNE, resultError);
            }
            catch (Exception ex)
            {
                // Maintained info
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", jobTempCmdErrorOutputLog_DPNE));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }

            //End object value
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("End {0} execution", JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)));
        }

        // Escapes a value that is placed between double quotes on a command line
        private static string EscapeQuotedArg(string value_p)
        {
            // Null becomes an empty string, so the caller always inserts text between the quotes.
            if (string.IsNullOrEmpty(value_p))
                return value_p ?? "";

            // Doubles any backslashes directly before a double quote and escapes the quote. For
            // example, say "hi" becomes say \"hi\", and a backslash followed by a quote becomes
            // three backslashes and a quote.
            string escaped = Regex.Replace(value_p, "(\\\\*)\"", "$1$1\\\"");
            // Trailing backslashes are doubled so the closing quote added by the caller is not
            // read as escaped. For example, C:\Temp\ becomes C:\Temp\\.
            escaped = Regex.Replace(escaped, "(\\\\+)$", "$1$1");
            return escaped;
        }

        private void ResultLogParse(ref List<ObjectData_cls> ObjectDataList_p)
        {
            // Begin of ResultLogParse

            // Get Log file
            string logFile_DP = CLAs_Obj.JobTemp_DP;
            // Finds the program's log by the pattern property_swap*.log starting at JobTemp_DP. An
            // empty or null result means no log was found.
            string logFile_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(logFile_DP, "property_swap*.log");

            // A missing log sets code 301 and forces the failure branch below, which gives every
            // object the combined codes.
            if (string.IsNullOrEmpty(logFile_DPNE ))
            {
                // No log file found for run?
                this.ResultParse_ResultSec_Obj.ResCode = "301";
                this.ResultParse_ResultSec_Obj.ResMsg = "ERR";
            }

            // Open file
            List<string> logFileContents_ListOfString = new List<string>();
            if (string.IsNullOrEmpty(logFile_DPNE) == false)
            {
                try
                {
                    // Option by Read all file
                    logFileContents_ListOfString.AddRange(System.IO.File.ReadAllLines(logFile_DPNE));
                }
                catch (Exception ex)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ERR on reading file", logFile_DPNE);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Excpetion", ex.Message);

                    // 302 means the log was found but could not be read. The failure branch below
                    // still attaches the log link.
                    this.ResultParse_ResultSec_Obj.ResCode = "302"; // Result file not read
                    this.ResultParse_ResultSec_Obj.ResMsg = "ERR";
                }
            }

            // Did execution environment operated well?
            if (this.ResultSecs_Obj.EntireResOK() == false)
            {
                // Doesn't look like as it is
                foreach (ObjectData_cls objectDataItem in ObjectDataList_p)
                {
                    ObjectData_cls ObjectData_Obj = objectDataItem;
                    this.ResultToObjectSet(ref ObjectData_Obj, logFile_DPNE);
                }
            }
            else
            {
                //Parse Results
                foreach (ObjectData_cls objectDataItem in ObjectDataList_p)
                {
                    ObjectData_cls ObjectData_Obj = objectDataItem;

                    // New result for a new object: items and revisions get theirs from the log below, other
                    // objects, which are not in the input file, keep OK
                    this.ResultParse_ResultSec_Obj.ResCode = "0";
                    this.ResultParse_ResultSec_Obj.ResMsg = "OK";

                    // Lets try get the item name;
                    var jobObjectId = ""; // a value, but extremely likely to be rewriten
                    // Uses the same name choice as InputFileGen, so the lookup key matches the
                    // line written to the input file.
                    switch (ObjectData_Obj.ObjectClass)
                    {
                        case "I":
                            jobObjectId = ObjectData_Obj.ObjectIr.ItemName;
                            break;

                        case "IR":
                            jobObjectId = ObjectData_Obj.ObjectIr.ItemNameRev;
                            break;

                        case "DS":
                            // DataSet
                            break;
                        default:
                            break;
                    }

                    if (string.IsNullOrEmpty(jobObjectId) == false)
                    {
                        // Object specific parse

                        // Find result line for the object
                        string resultLine = logFileContents_ListOfString.Where(line => line.StartsWith(string.Format("{0}:", jobObjectId))).FirstOrDefault();

                        // We have the line?
                        if (string.IsNullOrEmpty(resultLine) == false)
                        {
                            // Only the end of the trimmed line is checked. For example, "ABC/01:
                            // OK " counts as success.
                            if (resultLine.Trim().EndsWith("OK"))
                            {
                                // OK
                                this.ResultParse_ResultSec_Obj.ResCode = "0";
                                this.ResultParse_ResultSec_Obj.ResMsg = "OK";
                            }
                            else
                            {
                                // Err, execution failed somewhere
                                this.ResultParse_ResultSec_Obj.ResCode = "305";
                                this.ResultParse_ResultSec_Obj.ResMsg = "ERR";
                            }
                        }
                        else
                        {
                            // Err, execution failed somewhere
                            this.ResultParse_ResultSec_Obj.ResCode = "304"; // Executin failed
                            this.ResultParse_ResultSec_Obj.ResMsg = "ERR";
                        }
                    }
                    // Record results
                    this.ResultToObjectSet(ref ObjectData_Obj, logFile_DPNE);
                }// End of Parse Results

            }
            // End of ResultLogParse
        }

        /// <summary>
        /// Writes the combined codes and messages of all sections onto the object and stamps the
        /// current time. A log link is added only when a log path is given, so calls without one
        /// leave any earlier link as it was.
        /// </summary>
        private void ResultToObjectSet(ref ObjectData_cls objectDataset_obj_p, string logFile_DPNE_p = "")
        {
            // Overall result concat
            ObjectData_cls ObjectData_Obj = objectDataset_obj_p;

            // Set Overall result
            ObjectData_Obj.ProcessData_Obj.ProcessResultCode = this.ResultSecs_Obj.EntireResCodes();
            ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = this.ResultSecs_Obj.EntireResMsg();
            if (string.IsNullOrEmpty(logFile_DPNE_p) == false)
                ObjectData_Obj.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(logFile_DPNE_p);

            // .. and time
            ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;

            ObjectData_Obj = null;
        }


    }
}
