/*
 * Runs an external data-share program over the job objects of one output class, once for each
 * mapped owning user, and records each object's outcome in the global job data. Run picks the
 * objects from CLAGlobal, groups them through UserMapping_cls and calls RunDataShare for each
 * group. Each group then goes through three steps in a fixed order: an input list is written, the
 * program is started with that list, and its report, syslog files and import/export logs are read
 * back into each object's process data. The four result sections are fields rebuilt for each
 * group, so each group's messages and codes are built only from its own steps. Results are copied
 * back to the matching job data entries, and Run finishes by writing the job result through
 * CLAGlobal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VALSALOR.PlmJobManager;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.TcMultiSite_2012_02;
using JobManagerResultSections;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Works as a one-shot runner: it is built with the parsed arguments, and Run then drives every
    /// mapped-user group through the same result-section fields.
    /// </summary>
    internal class DataShare_cls
    {
        /// <summary>
        /// Stored through the constructor and exposed by the property; nothing else in this class
        /// reads it.
        /// </summary>
        private string _VersionStamp;

        /// <summary>
        /// Parsed job arguments that every step reads: ClassOutType selects objects and matching,
        /// ClassOutContent shapes the input list, and the mapping file and log directories come
        /// from here too.
        /// </summary>
        private JobManager.CmdTools.TcMultiSite_2012_02.ClAs_cls _CLA_Obj;
        private UserMapping_cls _UserMappingObj;
        /// <summary>
        /// Container for the four sections below; it is replaced in RunDataShare, and its combined
        /// codes and messages become each object's result.
        /// </summary>
        private ResultSecs_cls ResultSecs_Obj;
        /// <summary>
        /// Set to code 100 and "ERR" when the input list file cannot be written.
        /// </summary>
        private ResultSec_cls InputFile_ResultSec_Obj;
        /// <summary>
        /// Holds the program's result code, or 201 when starting it throws.
        /// </summary>
        private ResultSec_cls DataShare_ResultSec_Obj;
        /// <summary>
        /// Reset for each object while the report is read: 0 means SUCCESS, 1 means not listed, 2
        /// means the line reported a failure, and 3 means the report file is missing.
        /// </summary>
        private ResultSec_cls ResultParse_ResultSec_Obj;
        /// <summary>
        /// Overwritten by each syslog file parsed, so the last parsed file decides its message.
        /// </summary>
        private ResultSec_cls Syslog_ResultSec_Obj;
        /// <summary>
        /// Last syslog outcome as plain text, later put into the messages of objects that are added
        /// from the import log.
        /// </summary>
        private string syslogResult;
        public string VersionStamp
        {
            get
            {
                return _VersionStamp;
            }
            set
            {
                _VersionStamp = value;
            }
        }
        public JobManager.CmdTools.TcMultiSite_2012_02.ClAs_cls CLA_Obj
        {
            get
            {
                return _CLA_Obj;
            }
            set
            {
                _CLA_Obj = value;
            }
        }
        public UserMapping_cls UserMappingObj
        {
            get
            {
                return _UserMappingObj;
            }
            set
            {
                _UserMappingObj = value;
            }
        }

        /// <summary>
        /// syslogResult starts as "OK", so objects added before any syslog file is parsed still get
        /// "[TcSyslog:OK]".
        /// </summary>
        public DataShare_cls(ClAs_cls cla_obj_p, string VersionStamp_p)
        {
            syslogResult = "OK";
            CLA_Obj = cla_obj_p;
            VersionStamp = VersionStamp_p;
        }

        /// <summary>
        /// Runs every user group and then returns the result of writing job data 2; objects of
        /// other classes are neither sent nor updated here.
        /// </summary>
        public JF_Return_cls Run()
        {
            var Res = new JF_Return_cls();

            // Case-insensitive filter: for example, a ClassOutType of "ir" keeps objects whose
            // class is "IR" or "Ir".
            var objectsData_List = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(o => o.ObjectClass.ToUpper().Equals(CLA_Obj.ClassOutType.ToUpper())).ToList();

            // The mapping file decides how objects are grouped by owning user; each key of the
            // returned collection is a user name or the "UsersNotMapped" group.
            UserMappingObj = new UserMapping_cls(CLA_Obj.UserMappingFile_DPNE);
            var mappedUsersObjectsCollection = UserMappingObj.ObjectsToProcessGet(objectsData_List);

            foreach (var kvp_objectsCollection in mappedUsersObjectsCollection)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "DataShare Start", $"++++ For Mapped User [{kvp_objectsCollection.Key}] ++++++++++++++++++++++++++++", true);

                string mappedUser = kvp_objectsCollection.Key;
                List<ObjectData_cls> objectsToProcess_p = kvp_objectsCollection.Value;

                // The list is passed by ref because AnalyseImportAndExportLogs can append objects
                // to it for this group.
                RunDataShare(mappedUser, ref objectsToProcess_p);

                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "DataShare End", $"++++ For Mapped User [{kvp_objectsCollection.Key}] ++++++++++++++++++++++++++++", true);
            }

            Res = CLAGlobal.Instance.JobData2Result_Write();
            return Res;
        }

        /// <summary>
        /// Builds fresh result sections, then writes the list, runs the program and evaluates the
        /// output; each step needs the file written by the step before it.
        /// </summary>
        public void RunDataShare(string mappedUser_p, ref List<ObjectData_cls> objectsToProcess_p)
        {
            // Replacing the sections here keeps a failure in one user group out of the result
            // codes of the next group.
            ResultSecs_Obj = new ResultSecs_cls("DataShare", "0001");
            ResultSecs_Obj.ResultSec_Objs.Clear();
            InputFile_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("InpFile", "0", "OK");
            DataShare_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("DataShare", "0", "OK");
            ResultParse_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("ResFile", "0", "OK");
            Syslog_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Syslog", "0", "OK");

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "InputListGen", "Start", true);
            String inputList_file_DPNE = InputListGen(ref objectsToProcess_p, mappedUser_p);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "InputListGen", "End", true);

            Tools.Pause(verbose_p: false);

            // Both reports sit in the same folder as the input list, which is the user's temp
            // directory; the syslog and export-log searches later look in this folder.
            var DataShare_Report_DPNE = Path.Combine(JF_ToolsFile.ParsePath_DP(inputList_file_DPNE), "02-DataShare.log");
            var DataShare_CmdOutput_Report_DPNE = Path.Combine(JF_ToolsFile.ParsePath_DP(inputList_file_DPNE), "03-CMDOutputReport.log");

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "DataShare Execute", "Start", true);
            DataShareExecute(inputList_file_DPNE, DataShare_Report_DPNE, DataShare_CmdOutput_Report_DPNE, mappedUser_p);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "DataShare Execute", "End", true);

            Tools.Pause(verbose_p: false);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "DataShare Eval Res", "Start", true);
            DataShareEval(ref objectsToProcess_p, DataShare_Report_DPNE, DataShare_CmdOutput_Report_DPNE, mappedUser_p);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "DataShare Eval Res", "End", true);

            Tools.Pause(verbose_p: false);
        }

        /// <summary>
        /// Gives each mapped user a subfolder of the job temp directory, so parallel groups do not
        /// share input lists or reports.
        /// </summary>
        private string JobTempDirGet(string mappedUser_p)
        {
            string jobtemp_dir = Path.Combine(CLAGlobal.Instance.JobTemp_DP, mappedUser_p);

            if (!Directory.Exists(jobtemp_dir))
            {
                try
                {
                    Directory.CreateDirectory(jobtemp_dir);
                }
                catch (Exception ex)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ERR creating dir", jobtemp_dir);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception", ex.ToString());
                }
            }

            return jobtemp_dir;
        }

        /// <summary>
        /// Writes one line per distinct object into "01-InputList.txt" and returns its full path
        /// even when the write fails.
        /// </summary>
        private string InputListGen(ref List<ObjectData_cls> objectsToProcess_p, string mappedUser_p)
        {
            string inputList_file_DPNE = Path.Combine(JobTempDirGet(mappedUser_p), "01-InputList.txt");

            var inputList_string = new List<string>();

            foreach (ObjectData_cls o in objectsToProcess_p)
            {
                string DSline;
                DSline = "";
                // With content "ID", type "I" writes "ABC123" and type "IR" writes "ABC123/A";
                // with "PUID" the object's PUID is written. Any other combination leaves the line
                // empty.
                switch (CLA_Obj.ClassOutContent.ToUpper())
                {
                    case "ID":
                        switch (CLA_Obj.ClassOutType.ToUpper())
                        {
                            case "I":
                                DSline = o.ObjectIr.ItemName;
                                break;
                            case "IR":
                                DSline = $"{o.ObjectIr.ItemName}/{o.ObjectIr.Rev}";
                                break;
                        }

                        break;
                    case "PUID":
                        DSline = o.ObjectPuid;
                        break;
                }
                // Duplicates are dropped in first-seen order; two revisions of one item in "I"
                // mode give one line.
                if (!inputList_string.Contains(DSline))
                    inputList_string.Add(DSline);
            }

            var inputFile_Obj = new JF_ToolsFile.JF_FileProcessing_cls(inputList_file_DPNE);

            foreach (var dcCLI_name in inputList_string)
                inputFile_Obj.ListOfString_AddString(dcCLI_name);
            inputFile_Obj.FileWriteAllText(false);
            // A failed write marks only the InpFile section; the program is still started with
            // this path.
            if (!inputFile_Obj.Result.ResultIsEverythingOk)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ERR writing file", inputList_file_DPNE);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception", inputFile_Obj.Result.Ex.ToString());

                InputFile_ResultSec_Obj.ResCode = "100";
                InputFile_ResultSec_Obj.ResMsg = "ERR";
            }

            return inputList_file_DPNE;
        }

        /// <summary>
        /// Starts the external program for one user group and appends its standard output and
        /// standard error to the two report files.
        /// </summary>
        private void DataShareExecute(
            string inputFile_DPNE_p,
            string logFile_DPNE,
            string CmdOutput_Report_DPNE_p,
            string mappedUser_p
        )
        {
            // The temp variables point into the user's folder before the start, so a program
            // started afterwards inherits them.
            TempVariablesSet(JobTempDirGet(mappedUser_p));

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, $"Start {JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)} execution");

            // Surrounding quotes are trimmed from the configured arguments before the report, list
            // file and login options are appended.
            string arguments = CLAGlobal.Instance.ShellExecArguments.Trim('\"').Trim('\'');
            arguments += $" -report=\"{logFile_DPNE}\" -filename=\"{inputFile_DPNE_p}\" ";
            arguments += $" -u=\"{CLAGlobal.Instance.u}\" -p=\"{CLAGlobal.Instance.p}\" -g=\"{CLAGlobal.Instance.g}\"";

            // The owning user is passed only for a real mapped user, not for the "UsersNotMapped"
            // group or an empty name.
            if (!mappedUser_p.Equals("UsersNotMapped") & !string.IsNullOrEmpty(mappedUser_p))
            {
                arguments += $" -owning_user=\"{mappedUser_p}\"";
            }

            string ShellExecute_out_StdOut = "";
            string ShellExecute_out_StdErr = "";


            // Seconds are turned into milliseconds: 600 s gives 600000. The checked cast throws on
            // values above Int32.MaxValue, which lands in the catch below as code 201.
            var maxDuration_TS = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            var CmdOutput_Report_Error_DPNE = Path.Combine(JobTempDirGet(mappedUser_p), "04-CMDOutputReportError.log");
            // The Verbose flag is what gets passed by ref as the blnWaitingForExit argument.
            bool ShellExecute_p_throwExceptionIfError = CLAGlobal.Instance.Verbose ? true : false;
            VALSALOR.Tools.JF_Return_cls Res = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // handling stdOutput and stdError
                Res = Tools.ShellExecute(
                    "DataShare",
                    CLAGlobal.Instance.ShellExecProg_DPNE,
                    arguments,
                    blnWaitingForExit: ref ShellExecute_p_throwExceptionIfError,
                    CMDOut: ref ShellExecute_out_StdOut,
                    CMDError: ref ShellExecute_out_StdErr,
                    ShellDurationMaxInMilliSec: checked((int)Math.Round(Math.Floor(maxDuration_TS.TotalMilliseconds)))
                );
                // A non-zero result copies that number into the DataShare section, so it appears
                // in every object's combined code.
                if (Res.ResultCode != 0)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, $"{JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)} res code", Res.ResultCode);
                    DataShare_ResultSec_Obj.ResMsg = "ERR";
                    DataShare_ResultSec_Obj.ResCode = Res.ResultCode.ToString();
                }
            }
            catch (Exception ex)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, $"ex on executing {JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)}", ex);
                DataShare_ResultSec_Obj.ResMsg = "ERR";
                DataShare_ResultSec_Obj.ResCode = "201";
            }
            // waiting a moment to make the report file accessible to all again
            System.Threading.Thread.Sleep(500);
            try
            {
                // AppendAllText creates the file if it is missing and otherwise adds to it, so
                // output from earlier runs in the same folder stays.
                File.AppendAllText(CmdOutput_Report_DPNE_p, ShellExecute_out_StdOut);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"Error on writing file: {CmdOutput_Report_DPNE_p}");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }

            try
            {
                File.AppendAllText(CmdOutput_Report_Error_DPNE, ShellExecute_out_StdErr);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"Error on writing file: {CmdOutput_Report_Error_DPNE}");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, $"End {JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)} execution");
        }

        /// <summary>
        /// Sets each object's result from the report and syslog files, adds log-analysis remarks,
        /// and copies the results to the job data.
        /// </summary>
        private void DataShareEval(
            ref List<ObjectData_cls> objectsToProcess_p,
            string DataShare_Report_DPNE_p,
            string DataShare_CmdOutput_Report_DPNE_p,
            string mappedUser_p
        )
        {
            // A missing report marks every object with the combined codes, including ResFile code
            // 3, without searching for its line.
            if (DataShare_Report_DPNE_p.Equals("") | !File.Exists(DataShare_Report_DPNE_p))
            {
                ResultParse_ResultSec_Obj.ResCode = "3";
                ResultParse_ResultSec_Obj.ResMsg = @"ERR: no DS report";
                foreach (var o in objectsToProcess_p)
                {
                    o.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes();
                    o.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg();

                    if (!(string.IsNullOrEmpty(DataShare_Report_DPNE_p)))
                        o.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(DataShare_Report_DPNE_p);

                    o.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                }
            }
            else
            {
                var DataShareReport_File_Obj = new JF_ToolsFile.JF_FileProcessing_cls(DataShare_Report_DPNE_p);
                DataShareReport_File_Obj.FileReadAllText();
                // If the read fails, no object gets a result from this branch; only the log
                // analysis and the copy below run.
                if (DataShareReport_File_Obj.Result.ResultIsEverythingOk)
                {
                    foreach (var objectToProcess in objectsToProcess_p)
                    {
                        var o = objectToProcess;
                        // Reset for each object, so an object with no matching line keeps code 1
                        // while the combined codes are taken for it.
                        ResultParse_ResultSec_Obj.ResCode = "1";
                        ResultParse_ResultSec_Obj.ResMsg = "ERR:Object not listed in:" + DataShareReport_File_Obj.FileDef.File_NE;
                        // Compare the file with the input list
                        foreach (string dshareFile_line in DataShareReport_File_Obj.ListOfString)
                        {
                            string dshareFile_line_local = dshareFile_line.Trim().ToUpper();
                            string CLI_ObjLine_Itemid = o.ObjectIr.ItemName.Trim().ToUpper();
                            if (CLA_Obj.ClassOutType.ToUpper().Equals("IR"))
                                CLI_ObjLine_Itemid = o.ObjectIr.ItemNameRev.Trim().ToUpper();
                            string CLI_ObjLine_objectname = o.ObjectName.Trim().ToUpper();

                            // line may start with the item id or with the object name
                            if (LineStartsWithToken(dshareFile_line_local, CLI_ObjLine_Itemid) | LineStartsWithToken(dshareFile_line_local, CLI_ObjLine_objectname))
                            {
                                if (dshareFile_line_local.EndsWith("SUCCESS"))
                                {
                                    o.ProcessData_Obj.ProcessResultCode = "0";

                                    ResultParse_ResultSec_Obj.ResMsg = "OK";
                                    ResultParse_ResultSec_Obj.ResCode = "0";
                                }
                                else
                                {
                                    // Cuts off whichever token matched and keeps the rest: for
                                    // "ABC123 FAILED X" the part "FAILED X" is passed to the
                                    // helper with ' ' and ':' and then prefixed with "ERR:".
                                    int matched_Length = LineStartsWithToken(dshareFile_line_local, CLI_ObjLine_Itemid) ? CLI_ObjLine_Itemid.Length : CLI_ObjLine_objectname.Length;
                                    ResultParse_ResultSec_Obj.ResCode = "2";
                                    ResultParse_ResultSec_Obj.ResMsg = "ERR:" + JF_ToolsString.StringReplaceMultipleCharsWithOneChar(dshareFile_line_local.Substring(matched_Length).Trim(), ' ', ':');
                                }

                                // Only the first matching line counts for an object.
                                break;
                            }
                        }

                        // Every syslog file in the report folder is read for every object, so each
                        // object's warning flag depends on all of them.
                        string[] syslogList = Directory.GetFiles(JF_ToolsFile.ParsePath_DP(DataShare_Report_DPNE_p), "*.syslog", SearchOption.TopDirectoryOnly);
                        for (int j = 0, loopTo = syslogList.Length - 1; j <= loopTo; j++)
                        {
                            string syslogFile = syslogList[j];
                            ParseDataShareSyslogFile(syslogFile, ref o);
                        }

                        // The final code and message are the combined values of all four sections
                        // at this moment, so they include the DataShare section's program result.
                        o.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes();
                        o.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg();

                        if (!string.IsNullOrEmpty(DataShare_Report_DPNE_p))
                            o.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(DataShare_Report_DPNE_p);

                        o.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                    }
                }
            }

            // Runs after the per-object results are set because it appends "[Log:...]" remarks to
            // them and may add objects to the list.
            AnalyseImportAndExportLogs(ref objectsToProcess_p, mappedUser_p);
            // copy process results to the matching objects of the job data

            foreach (var obj1 in objectsToProcess_p)
            {
                foreach (var obj2 in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var ObjMatch_boo = false;
                    switch ((CLA_Obj.ClassOutType.ToUpper()))
                    {
                        case "I":
                            {
                                if (obj1.ObjectIr.ItemName.Equals(obj2.ObjectIr.ItemName))
                                    ObjMatch_boo = true;

                                break;
                            }

                        case "IR":
                            {
                                if (obj1.ObjectIr.ItemNameRev.Equals(obj2.ObjectIr.ItemNameRev))
                                    ObjMatch_boo = true;

                                break;
                            }
                    }

                    if (ObjMatch_boo)
                    {
                        obj2.ProcessData_Obj.ProcessResultCode = obj1.ProcessData_Obj.ProcessResultCode;
                        obj2.ProcessData_Obj.ProcessResultMsg = obj1.ProcessData_Obj.ProcessResultMsg;
                        obj2.ProcessData_Obj.ProcessResultExtendedData = obj1.ProcessData_Obj.ProcessResultExtendedData;
                        obj2.ProcessData_Obj.ProcessResultLink = obj1.ProcessData_Obj.ProcessResultLink;
                        obj2.ProcessData_Obj.ProcessState = obj1.ProcessData_Obj.ProcessState;
                        obj2.ProcessData_Obj.ProcessResultHasWarning = obj1.ProcessData_Obj.ProcessResultHasWarning;
                    }
                }
            }
        }

        /// <summary>
        /// True only when the token starts the line and is followed by whitespace or the line's
        /// end. With "ABC123/A SUCCESS", the token "ABC123/A" matches but "ABC12" does not, because
        /// the next character is '3'.
        /// </summary>
        private static bool LineStartsWithToken(string line_p, string token_p)
        {
            // An empty token never matches; otherwise every line would match an empty object name.
            if (string.IsNullOrEmpty(token_p) || !line_p.StartsWith(token_p))
                return false;
            return line_p.Length == token_p.Length || char.IsWhiteSpace(line_p[token_p.Length]);
        }

        /// <summary>
        /// Sets the four temp-folder variables for this process only; child processes started later
        /// inherit them by default.
        /// </summary>
        private void TempVariablesSet(string tempDir_DP_p)
        {
            Environment.SetEnvironmentVariable(variable: "UGII_TMP_DIR", value: tempDir_DP_p, target: EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable(variable: "UGII_UGSOLIDS_TMP", value: tempDir_DP_p, target: EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable(variable: "TC_TMP_DIR", value: tempDir_DP_p, target: EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable(variable: "IMAN_TMP_DIR", value: tempDir_DP_p, target: EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Marks the object with a warning when any line of the syslog contains the lookup-stub
        /// failure text, compared in upper case.
        /// </summary>
        private void ParseDataShareSyslogFile(string syslogFile_DPNE_p, ref ObjectData_cls ObjectDataItem_Obj)
        {
            try
            {
                bool syslogErrorFound;
                syslogErrorFound = false;
                var fileContent = File.ReadAllLines(syslogFile_DPNE_p);
                for (int l = 0, loopTo = fileContent.Length - 1; l <= loopTo; l++)
                {
                    if (fileContent[l].ToUpper().Contains("Failed to look up stub for object reference".ToUpper()))
                    {
                        syslogErrorFound = true;
                    }
                }

                // The flag stays set once raised, but the section message and syslogResult are
                // overwritten by each file parsed.
                if (syslogErrorFound)
                {
                    Syslog_ResultSec_Obj.ResMsg = "ERR";
                    syslogResult = "ERR";
                    ObjectDataItem_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
                }
                else
                {
                    Syslog_ResultSec_Obj.ResMsg = "OK";
                    syslogResult = "OK";
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Compares the export log from the user's temp folder with a matching import log, adds
        /// "[Log:...]" remarks to each object, and appends objects for imported ids that were not
        /// in the list.
        /// </summary>
        public void AnalyseImportAndExportLogs(ref List<ObjectData_cls> ObjectData_Obj_list_p, string mappedUser_p)
        {

            // Nothing happens unless both the job temp directory and the import logs directory are
            // set.
            if (!CLA_Obj.JobTemp_DP.Equals("") & !CLA_Obj.ImportLogsDir_DP.Equals(""))
            {
                // Delete old files from import logs directory older than 5 hours
                if (DateTime.Now.Hour == 4 | DateTime.Now.Hour == 16)
                {
                    DeleteOldFiles(CLA_Obj.ImportLogsDir_DP);
                }
                try
                {
                    // find export log file in current temp job directory
                    string ExportLogFile_Path = "";
                    // The first "data_share*.log" found under the user's temp folder counts as the
                    // export log; an empty result means none was found.
                    ExportLogFile_Path = JF_ToolsFile.FileFindFirstFileInSubDir(JobTempDirGet(mappedUser_p), "data_share*.log");
                    ImportExportLogAnalyse_cls importExportLogAnalyse_Obj = null;
                    if (ExportLogFile_Path.Equals("") == false)
                    {
                        // look for corresponding import log file
                        string[] files = Directory.GetFiles(CLA_Obj.ImportLogsDir_DP, "idsm*.log", SearchOption.TopDirectoryOnly);
                        for (int i = 0, loopTo = files.Length - 1; i <= loopTo; i++)
                        {
                            string path = files[i];
                            try
                            {
                                string fileContent = File.ReadAllText(path);
                                foreach (ObjectData_cls objLine in ObjectData_Obj_list_p)
                                {
                                    string ObjName = objLine.ObjectIr.ItemName.ToUpper();
                                    if (CLA_Obj.ClassOutType.ToUpper().Equals("IR"))
                                        ObjName = objLine.ObjectIr.ItemNameRev.ToUpper();

                                    if (fileContent.Contains(ObjName))
                                    {
                                        importExportLogAnalyse_Obj = new ImportExportLogAnalyse_cls(path, ExportLogFile_Path, CLA_Obj.JobTemp_DP);
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }

                    // No analyser means either no export log or no import log that names an
                    // object; the warning says which one.
                    if (importExportLogAnalyse_Obj is null)
                    {
                        // no log file found, set warning to all objects
                        string ResultMessage = "";
                        if (ExportLogFile_Path.Equals(""))
                        {
                            ResultMessage = "No export log file found";
                        }
                        else
                        {
                            ResultMessage = "No import log file found";
                        }

                        foreach (var objLine in ObjectData_Obj_list_p)
                        {
                            objLine.ProcessData_Obj.ProcessResultHasWarning = true;
                            var argLine = objLine.ProcessData_Obj;
                            argLine.ProcessResultMsg += "[Log:WRN:" + ResultMessage + "]";
                        }
                    }
                    else if (importExportLogAnalyse_Obj.logsAreEqual)
                    {
                        foreach (var objLine in ObjectData_Obj_list_p)
                        {
                            string ObjName = objLine.ObjectIr.ItemName.Trim().ToUpper();
                            if (CLA_Obj.ClassOutType.ToUpper().Equals("IR"))
                                ObjName = objLine.ObjectIr.ItemNameRev.Trim().ToUpper();

                            if (importExportLogAnalyse_Obj.importedItemIds.Contains(ObjName.Split(' ')[0]))
                            {
                                // An import match with an empty parsed export log still gets a
                                // warning instead of "[Log:OK]".
                                if (importExportLogAnalyse_Obj.exportLog_ParsedLines.Count > 0)
                                {
                                    var argLine1 = objLine.ProcessData_Obj;
                                    argLine1.ProcessResultMsg += "[Log:OK]";
                                    importExportLogAnalyse_Obj.importedItemIds.Remove(ObjName.Split(' ')[0]);
                                }
                                else
                                {
                                    var argLine2 = objLine.ProcessData_Obj;
                                    argLine2.ProcessResultMsg += "[Log:WRN:No export log data found]";
                                    importExportLogAnalyse_Obj.importedItemIds.Remove(ObjName.Split(' ')[0]);
                                    objLine.ProcessData_Obj.ProcessResultHasWarning = true;
                                }
                            }
                            else
                            {
                                // The link points to the missing-objects file in the analyser's
                                // temp subfolder, under the "#JobLog_lnk#" prefix.
                                objLine.ProcessData_Obj.ProcessResultHasWarning = true;

                                var argLine3 = objLine.ProcessData_Obj;
                                argLine3.ProcessResultMsg += "[Log:WRN: Item ID is not listed in import log!]";
                                objLine.ProcessData_Obj.ProcessResultLink = Path.Combine(Path.Combine("#JobLog_lnk#", importExportLogAnalyse_Obj.tempDirName), importExportLogAnalyse_Obj.missingObjectsAtImportLog_NE);
                            }
                        }
                    }
                    else
                    {
                        // When the logs differ, every object gets a warning: either "not all
                        // imported" if its id is in the import log, or "not listed" if it is not.
                        foreach (var objLine in ObjectData_Obj_list_p)
                        {
                            string ObjName = objLine.ObjectIr.ItemName.Trim().ToUpper();
                            if (CLA_Obj.ClassOutType.ToUpper().Equals("IR"))
                                ObjName = objLine.ObjectIr.ItemNameRev.Trim().ToUpper();

                            if (importExportLogAnalyse_Obj.importedItemIds.Contains(ObjName))
                            {
                                objLine.ProcessData_Obj.ProcessResultHasWarning = true;

                                var argLine4 = objLine.ProcessData_Obj;
                                argLine4.ProcessResultMsg += "[Log:WRN:Not all objects were imported (look at JobLink)]";
                                importExportLogAnalyse_Obj.importedItemIds.Remove(ObjName.Split(' ')[0]);
                                objLine.ProcessData_Obj.ProcessResultLink = Path.Combine(Path.Combine("#JobLog_lnk#", importExportLogAnalyse_Obj.tempDirName), importExportLogAnalyse_Obj.missingObjectsAtImportLog_NE);
                            }
                            else
                            {
                                objLine.ProcessData_Obj.ProcessResultHasWarning = true;
                                var argLine5 = objLine.ProcessData_Obj;
                                argLine5.ProcessResultMsg += "[Log:WRN: Item ID is not listed in import log!]";
                                objLine.ProcessData_Obj.ProcessResultLink = Path.Combine(Path.Combine("#JobLog_lnk#", importExportLogAnalyse_Obj.tempDirName), importExportLogAnalyse_Obj.missingObjectsAtImportLog_NE);
                            }
                        }
                    }

                    // Ids left after the removals above become new objects in the list, so they
                    // also reach the job data copy in DataShareEval.
                    if (importExportLogAnalyse_Obj != null && importExportLogAnalyse_Obj.importedItemIds is not null && importExportLogAnalyse_Obj.importedItemIds.Count > 0)
                    {

                        // For all items in log which is not in input list, new entries in objects list are created
                        foreach (string id in importExportLogAnalyse_Obj.importedItemIds)
                        {
                            var objNew = new ObjectData_cls();
                            objNew.ObjectCliName = ObjectCliName_cls.get_ItemIdCLI_gen(id);
                            // Added objects are always of class I, whatever the job's ClassOutType
                            // is.
                            objNew.ObjectClass = ObjectClass_enum.I.ToString(); // Only objects of class type I can be changed
                            objNew.ObjectFromSiteID = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnSiteID;
                            objNew.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                            objNew.ProcessData_Obj.ProcessOnComputer = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnComputer;
                            if (importExportLogAnalyse_Obj.logsAreEqual)
                            {
                                // Added objects get code 0 and a message built from the latest
                                // syslogResult; a warning and a link are added only when the logs
                                // differ.
                                objNew.ProcessData_Obj.ProcessResultMsg = "[DSR:OK NL][TcSyslog:" + syslogResult + "][Log:OK]";
                                objNew.ProcessData_Obj.ProcessResultCode = "0";
                            }
                            else
                            {
                                objNew.ProcessData_Obj.ProcessResultMsg = "[DSR:OK NL][TcSyslog:" + syslogResult + "][Log:WRN:Not all objects were imported (look at JobLink)]";
                                objNew.ProcessData_Obj.ProcessResultHasWarning = true;
                                objNew.ProcessData_Obj.ProcessResultCode="0";
                                objNew.ProcessData_Obj.ProcessResultLink = Path.Combine(Path.Combine("#JobLog_lnk#", importExportLogAnalyse_Obj.tempDirName), importExportLogAnalyse_Obj.missingObjectsAtImportLog_NE);
                            }

                            ObjectData_Obj_list_p.Add(objNew);
                        }
                    }
                }
                catch (Exception ex)
                {
                    foreach (var objLine in ObjectData_Obj_list_p)
                    {
                        objLine.ProcessData_Obj.ProcessResultHasWarning = true;
                        var argLine6 = objLine.ProcessData_Obj;
                        argLine6.ProcessResultMsg += "[Log:EX:" + ex.Message + "]";
                    }
                }
            }
        }

        /// <summary>
        /// Deletes top-level files in the folder that were created five hours ago or earlier;
        /// errors are ignored for each file and for the whole folder.
        /// </summary>
        public void DeleteOldFiles(string directoryName_p)
        {
            try
            {
                DateTime timelimit = DateTime.Now;
                DateTime end = timelimit.AddHours(-5d);
                var directory = new DirectoryInfo(directoryName_p);
                foreach (FileInfo fileToDelete in directory.GetFiles("*.*", SearchOption.TopDirectoryOnly))
                {
                    // A file exactly at the limit is deleted: at 16:10 the limit is 11:10, so a
                    // file created at 11:00 goes and one created at 12:00 stays.
                    int res = DateTime.Compare(fileToDelete.CreationTime, end);
                    if (res > 0)
                        continue;
                    try
                    {
                        fileToDelete.Delete();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
