/*
 * Drives one external property-update run for the dataset objects held in the global job result.
 * RfUpdateImanFileProps.Run gathers the unique item-revision ids of non-replica datasets into a
 * CSV input list, launches the configured executable on that list (or fabricates result lines in
 * test mode), then reads the CSV result log back. It folds each dataset's result code and message
 * into that dataset's process data, stamps end times and writes the job result. The three working
 * files are named from the class key inside the job temp directory and are shared by the step
 * methods through fields, so ResetToDefaultValues must run before Run. The other classes are plain
 * holders for lists of object data and input-list items.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.IO.Compression;
using System.ServiceModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
namespace JobManager.CmdTools.PartUtility_2018_04
{
    /// <summary>
    /// Holds two lists of object data; the constructor starts both empty, so neither is null unless
    /// a caller assigns null through a setter.
    /// </summary>
    public class ObjectsToRefile_cls
    {
        private List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> _ObjectsSOList;
        private List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> _ObjectsROList;

        public ObjectsToRefile_cls()
        {
            ObjectsSOList = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
            ObjectsROList = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
        }

        public List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObjectsSOList
        {
            get
            {
                return _ObjectsSOList;
            }

            set
            {
                _ObjectsSOList = value;
            }
        }

        public List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObjectsROList
        {
            get
            {
                return _ObjectsROList;
            }

            set
            {
                _ObjectsROList = value;
            }
        }
    }

    /// <summary>
    /// Wraps a list of input-list items, created empty by the constructor.
    /// </summary>
    public class InputListIR_cls
    {
        private List<InputListItem_cls> _ItemInputList;

        public InputListIR_cls()
        {
            ItemInputList = new List<InputListItem_cls>();
        }

        public List<InputListItem_cls> ItemInputList
        {
            get
            {
                return _ItemInputList;
            }

            set
            {
                _ItemInputList = value;
            }
        }

        /// <summary>
        /// Projects each item's NameForRfInputList in list order; duplicates and empty names are
        /// kept, and an empty list yields an empty result.
        /// </summary>
        public List<string> CliNamesListGet()
        {
            List<string> iresult = new List<string>();

            foreach (InputListItem_cls InputListItem_Obj in ItemInputList) {
                iresult.Add(InputListItem_Obj.NameForRfInputList);
            }
            return iresult;
        }
    }

    public class InputListItem_cls
    {
        private string _item;
        private string _rev;
        private string _NameForRfInputList;

        /// <summary>
        /// Every string property starts as an empty string rather than null, so readers can call
        /// string methods on them without a null check.
        /// </summary>
        public InputListItem_cls()
        {
            item = "";
            rev = "";
            NameForRfInputList = "";
        }
        #region Properties s
        public string item
        {
            get
            {
                return _item;
            }

            set
            {
                _item = value;
            }
        }

        public string rev
        {
            get
            {
                return _rev;
            }

            set
            {
                _rev = value;
            }
        }

        public string NameForRfInputList
        {
            get
            {
                return _NameForRfInputList;
            }

            set
            {
                _NameForRfInputList = value;
            }
        }
        #endregion
    }

    public class RfUpdateImanFileProps
    {
        private string ClassKey;
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// StepCur counts the step headers printed by Run, and StepsN is the total shown beside it.
        /// </summary>
        int StepCur;
        int StepsN;
        JF_ToolsFile.JF_FileProcessing_cls IrList_fp;
        JF_ToolsFile.JF_FileProcessing_cls Log_fp;
        JF_ToolsFile.JF_FileProcessing_cls ProcessLog_fp;

        /// <summary>
        /// The working file paths are fixed here from the options object, while the executable
        /// path, options and class key used in result codes are read again later from CLAs_Obj.
        /// </summary>
        public
        RfUpdateImanFileProps(
            ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;

            ResetToDefaultValues();
        }
        private
        void
        ResetToDefaultValues()
        {
            ClassKey = "UpdImanFileProp";
            if (!string.IsNullOrEmpty(CLAs_Obj.UpdateImanFileProps_EXE_DPNE)) {
                ClassKey = JF_ToolsFile.ParsePath_N(CLAs_Obj.UpdateImanFileProps_EXE_DPNE);
            }
            // Whatever the two lines above chose, ClassKey ends up as the configured
            // UpdateImanFileProps_ClassKey, which names the working files and prefixes error
            // messages.
            ClassKey = CLAs_Obj.UpdateImanFileProps_ClassKey;

            // With a class key of K the three files are _Rf31_K_InputList.txt, _Rf32_K_Process.log
            // and _Rf33_K_Result.log, each combined with JobTemp_DP.
            string FileName =
               string.Format("_Rf31_{0}_InputList.txt", ClassKey);
            IrList_fp = new JF_ToolsFile.JF_FileProcessing_cls(Path.Combine(CLAs_Obj.JobTemp_DP, FileName));

            FileName =
               string.Format("_Rf32_{0}_Process.log", ClassKey);
            ProcessLog_fp = new JF_ToolsFile.JF_FileProcessing_cls(Path.Combine(CLAs_Obj.JobTemp_DP, FileName));

            FileName =
               string.Format("_Rf33_{0}_Result.log", ClassKey);
            Log_fp = new JF_ToolsFile.JF_FileProcessing_cls(Path.Combine(CLAs_Obj.JobTemp_DP, FileName));

            // StepCur restarts at 0 and Run adds one before each step header.
            StepsN = 3;
            StepCur = 0;
        }

        /// <summary>
        /// Runs the steps in a fixed order and passes the same result object through each. Step 2
        /// is skipped when step 1 leaves ResultIsEverythingOk false, but evaluation and the result
        /// write always happen, so objects still get an interpreted state and end times after a
        /// failed input list.
        /// </summary>
        public
        JF_Return_cls
        Run(
            ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            StepCur += 1;

            // The header shows the executable and the three file names before any step runs.
            Tools.PrintLine(Tools.PrintType_enum.DoPrintMSG, '-', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Processing",
               string.Format("Update TC File Props via:{0}", JF_ToolsFile.ParsePath_NE(CLAs_Obj.UpdateImanFileProps_EXE_DPNE)),
               true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Process Dir",
               string.Format("{0}", CLAs_Obj.JobTemp_DP),
               true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "InputList.txt",
               string.Format("{0}", IrList_fp.FileDef.File_NE),
               true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Process.log",
               string.Format("{0}", ProcessLog_fp.FileDef.File_NE),
               true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Result.log",
               string.Format("{0}", Log_fp.FileDef.File_NE),
               true);

            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step: {0}/{1} Create input List", StepCur, StepsN),
               string.Format(":{0}", IrList_fp.FileDef.File_NE),
               true);
            // Step 1 writes the input list, and its result decides below whether the executable is
            // launched.
            Return_Obj_pr = S1_CreateIrInputList(ref Return_Obj_pr);

            StepCur += 1;
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step:{0}/{1} RUN", StepCur, StepsN),
               string.Format("{0}", CLAs_Obj.UpdateImanFileProps_EXE_DPNE),
               true);
            if (Return_Obj_pr.ResultIsEverythingOk) {
                Return_Obj_pr = S2_RUN_UpdateImanFileProps(ref Return_Obj_pr);
            }
            else {
                // The skip reason comes from ErrMsg, which S1 fills with a ClassKey.ProcName
                // prefix when no IR qualified.
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step:{0}/{1} RUN", StepCur, StepsN),
                   string.Format("NO because:{0}", Return_Obj_pr.ErrMsg),
                   true);
            }

            StepCur += 1;
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step:{0}/{1} Evaluate process log", StepCur, StepsN),
            string.Format("{0} ...",Log_fp.FileDef.File_NE),
            false);
            // Evaluation runs even when step 2 was skipped, and it then reads whatever result log
            // is found at Log_fp.
            Return_Obj_pr = S3_Evaluate(ref Return_Obj_pr);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "DONE", true);

            StepCur += 1;
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step:{0}/{1} write results to", StepCur, StepsN),
               "JobData2Result.xml...",
               false);

            // One interpreter instance is reused for every object; each object's status is
            // computed from its own data plus the job data, and its process end time is set to
            // now.
            VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Item in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Values) {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj = ObjectData_Item;
                ObjectData_Obj.ObjectProcStateColStatusCur =
                   ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Obj, CLAGlobal.Instance.JobData2Result.JobData_Obj);

                ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }
            // The job end time is set after the per-object times, then the whole JobData2Result is
            // written once.
            CLAGlobal.Instance.JobData2Result.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            CLAGlobal.Instance.JobData2Result_Write(CLAGlobal.Instance.JobData2Result);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "DONE", true);
            return Return_Obj_pr;
        }

        /// <summary>
        /// Collects the IR of each dataset that is neither a replica nor missing an ir_puid. The
        /// IRs are keyed by ir_puid so each appears once even when several datasets share it, and
        /// the first dataset seen supplies the Ir_cls that is kept.
        /// </summary>
        private
        JF_Return_cls
        S1_CreateIrInputList(
            ref JF_Return_cls Return_Obj_pr)
        {
            string ProcName = "S1_CreateIrInputList";

            Dictionary<string, VALSALOR.PlmJobManager.JobServer.Ir_cls> Ir_Obj_d = new Dictionary<string, VALSALOR.PlmJobManager.JobServer.Ir_cls>();

            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Values) {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "add IR of DS to List", string.Format("{0}.: ", ObjectData_Obj.ObjectCliNameForOutput),
                   false);
                // Replica datasets are left out of the input list; S3 later marks them OK without
                // needing a log line.
                if (ObjectData_Obj.ObjectIsReplicaObject) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintMSG, string.Format("NO because DS is a 'Replica' from Site:{0}", ObjectData_Obj.ObjectIsOwingSiteObject),
                    true);
                }
                else if (string.IsNullOrEmpty(ObjectData_Obj.ObjectIr.ir_puid)) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("NO because DS is missing IR.puid:{0}", ObjectData_Obj.ObjectCliNameFromSiteIdForOutput),
                        true);
                }
                else {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, string.Format("YES because DS has Rf.Rescode:{0}", ObjectData_Obj.ProcessData_Obj.ProcessResultCode),
                     true);
                    if (!(Ir_Obj_d.ContainsKey(ObjectData_Obj.ObjectIr.ir_puid))) {
                        Ir_Obj_d.Add(ObjectData_Obj.ObjectIr.ir_puid, ObjectData_Obj.ObjectIr);
                    }
                }
            }

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "Create input list", "",
               false);
            // Each unique IR becomes one CSV line of ir_puid then ItemNameRev; for example, two
            // datasets under one IR plus one under another give two lines.
            if ((Ir_Obj_d.Count > 0)) {
                foreach (VALSALOR.PlmJobManager.JobServer.Ir_cls Ir_Obj in Ir_Obj_d.Values) {
                    JF_ToolsFile.csv_cls.csvLine_cls csvLine_Obj = new JF_ToolsFile.csv_cls.csvLine_cls();
                    csvLine_Obj.csvRowCell.Add(string.Format("{0}", Ir_Obj.ir_puid));
                    csvLine_Obj.csvRowCell.Add(string.Format("{0}", Ir_Obj.ItemNameRev));
                    IrList_fp.csvLine_ObjAdd(csvLine_Obj);
                }
                // The lines are written to the input list file in one call, only after every IR
                // has been added.
                IrList_fp.FileWriteAllText(false);

                Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, string.Format("YES : with {0} (IRs) to process", IrList_fp.nLines),
                    true);
            }
            else {
                // With no usable IR no file is written; ErrMsg is printed bare, then prefixed for
                // the caller, as in K.S1_CreateIrInputList Create input list:NO because ...
                Return_Obj_pr.ErrMsg = "NO because 'NO Data' found to add to Inputlist";
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, Return_Obj_pr.ErrMsg,
                   true);
                Return_Obj_pr.ErrMsg = string.Format("{0}.{1} Create input list:{2}", ClassKey, ProcName, Return_Obj_pr.ErrMsg);
            }

            return Return_Obj_pr;
        }

        /// <summary>
        /// Escapes a value that will sit inside double quotes under the usual Windows argument
        /// parsing rules. Backslashes before a quote are doubled and the quote gets its own
        /// backslash; trailing backslashes are doubled so they cannot escape the closing quote. For
        /// example ab"c becomes ab\"c, x\"y becomes x\\\"y and d:\dir\ becomes d:\dir\\. Null or
        /// empty values come back unchanged.
        /// </summary>
        private static string ArgValueEscape(string Value_p)
        {
            if (string.IsNullOrEmpty(Value_p)) { return Value_p; }
            // The pattern matches a run of backslashes, possibly empty, followed by a quote, and
            // $1$1 writes that run twice.
            string iresult = System.Text.RegularExpressions.Regex.Replace(Value_p, "(\\\\*)\"", "$1$1\\\"");
            // Only backslashes at the very end are doubled here, because the caller appends the
            // closing quote right after the value.
            return System.Text.RegularExpressions.Regex.Replace(iresult, "(\\\\+)$", "$1$1");
        }

        /// <summary>
        /// Builds the command line and, outside test mode, launches the executable. Any exception
        /// is caught and printed, and ResultCode is set to 1 on the passed-in result, so Run still
        /// goes on to evaluation.
        /// </summary>
        private
        JF_Return_cls
        S2_RUN_UpdateImanFileProps( ref JF_Return_cls Return_Obj_pr)
        {
            string ProcName = "S2_RUN_UpdateImanFileProps";
            JF_Return_cls Return_Obj = new JF_Return_cls();

            try {
                //-- Additional Parameter
                //-- Input List File
                //-- Out / Logfile
                //-- Other options
                string ParameterStr =
                   string.Format("-IrList=\"{0}\" -Log=\"{1}\"",
                      IrList_fp.FileDef.File_DPNE, Log_fp.FileDef.File_DPNE);

                // The g, u and p values are appended only when non-empty, each wrapped in quotes
                // after ArgValueEscape.
                if (!string.IsNullOrEmpty(CLAGlobal.Instance.g)) {
                    ParameterStr = ParameterStr +
                        string.Format(" -g=\"{0}\"", ArgValueEscape(CLAGlobal.Instance.g));
                }
                if (!string.IsNullOrEmpty(CLAGlobal.Instance.u)) {
                    ParameterStr = ParameterStr +
                        string.Format(" -u=\"{0}\"", ArgValueEscape(CLAGlobal.Instance.u));
                }
                if (!string.IsNullOrEmpty(CLAGlobal.Instance.p)) {
                    ParameterStr = ParameterStr +
                        string.Format(" -p=\"{0}\"", ArgValueEscape(CLAGlobal.Instance.p));
                }
                if (!string.IsNullOrEmpty(CLAs_Obj.UpdateImanFileProps_EXE_Options)) {
                    // Free-form options are appended as given, with each pair of single quotes
                    // turned into a double quote, so -x=''a b'' becomes -x="a b".
                    ParameterStr = ParameterStr + " " + CLAs_Obj.UpdateImanFileProps_EXE_Options.Replace("''", "\"");
                }
                //-- allow to add a path to PATH env var
                if (!string.IsNullOrEmpty(CLAs_Obj.UpdateImanFileProps_EXE_addPath)) {
                    // The PATH change is made before the environment is printed and before the
                    // executable is started.
                    JF_Tools_OS.PathInsertPath2(CLAs_Obj.UpdateImanFileProps_EXE_addPath, false, true, true, "");
                }

                Tools.PrintXValEnvPath(Tools.PrintType_enum.Verbose);
                // Outside test mode the shell result replaces the caller's result, so its codes
                // reach Run. The call passes ShellWait as true, the ShellMaxDurationSEC_to_mSEC
                // limit and the process log path.
                if (!CLAGlobal.Instance.Test) {
                    string ProcessName = ProcName.Replace("_", " ");
                    bool ShellWait = true;
                    string ShellStdOut = null;
                    string ShellStdErr = null;
                    Return_Obj = Tools.ShellExecute(ProcessName,
                                    CLAs_Obj.UpdateImanFileProps_EXE_DPNE, ParameterStr,
                                    ref ShellWait, ref ShellStdOut, ref ShellStdErr,
                                    CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC, null, 1000, ProcessLog_fp.FileDef.File_DPNE, "", "");
                    Return_Obj_pr = Return_Obj;
                }
                else {
                    // Test mode prints the parameters with the -p value shown as ***. It finds
                    // that value by matching the exact escaped fragment appended above.
                    string ParameterStrForLog = !string.IsNullOrEmpty(CLAGlobal.Instance.p)
                        ? ParameterStr.Replace(string.Format(" -p=\"{0}\"", ArgValueEscape(CLAGlobal.Instance.p)), " -p=\"***\"")
                        : ParameterStr;
                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Parameter", ParameterStrForLog,
                        true);
                    // Test mode fabricates result-log lines for dataset objects only, in the
                    // column order S3_Evaluate reads: IR puid, dataset puid, code, message, item
                    // revision, name. Each dataset puid gets 13 extra characters, and S3 cuts that
                    // cell to 14 characters before matching.
                    int icx = 0;
                    foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Values) {
                        icx += 1;
                        if (ObjectData_Obj.ObjectClass == VALSALOR.PlmJobManager.JobServer.ObjectClass_enum.DS.ToString()) {
                            JF_ToolsFile.csv_cls.csvLine_cls csvLine_Obj = new JF_ToolsFile.csv_cls.csvLine_cls();
                            csvLine_Obj.csvRowCell.Add(string.Format("{0}", ObjectData_Obj.ObjectIr.ir_puid));
                            csvLine_Obj.csvRowCell.Add(string.Format("{0}AAAAAAAAAAAAA", ObjectData_Obj.ObjectPuid));  //-- 13+1
                            // icx counts every object, not only datasets. When
                            // EveryTimeDoEvaluate(icx, 2) is true, the loop ends, this half-built
                            // line is not added, and later datasets get no fabricated line.
                            if (JF_Tools.EveryTimeDoEvaluate(icx, 2)) {
                                break;
                            }
                            csvLine_Obj.csvRowCell.Add("0");
                            csvLine_Obj.csvRowCell.Add("OK");
                            csvLine_Obj.csvRowCell.Add(string.Format("{0}", ObjectData_Obj.ObjectIr.ItemNameRev));
                            csvLine_Obj.csvRowCell.Add(string.Format("{0}", ObjectData_Obj.ObjectName));
                            Log_fp.csvLine_ObjAdd(csvLine_Obj);
                        }  //-- DS
                    }  //-- ObjectData_Obj
                }
            }
            catch (Exception ex) {
                // The exception is printed and the error code is set on the returned result.
                string ErrMsg = string.Format("EX In:{0}.{1}", ClassKey, ProcName);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ErrMsg, true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
                // Return_Obj_pr, not the local result, carries the error code back, and ErrMsg is
                // left as it was.
                Return_Obj_pr.ResultCode = 1;
            }
            return Return_Obj_pr;
        }

        /// <summary>
        /// Builds the same key that S3_Evaluate builds inline from a log line: cell 0, a hyphen,
        /// then cell 1 cut to 14 characters. For example, I1 and D12345678901234567 give
        /// I1-D1234567890123. A null line gives an empty string, and a non-null line needs at least
        /// two cells.
        /// </summary>
        private
        string
        S3_Evaluate_GetDictKey(
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p,
            JF_ToolsFile.csv_cls.csvLine_cls csvLine_p)
        {
            string iresult = "";

            if (csvLine_p != null) {
                string ircpuid = csvLine_p.csvRowCell[0];
                string datasetpuid = csvLine_p.csvRowCell[1];
                if (datasetpuid.Length > 14) { datasetpuid = datasetpuid.Substring(0, 14); }  //-13 chars + 1 overflow

                iresult = string.Format("{0}-{1}", ircpuid, datasetpuid);
            }
            return iresult;
        }

        /// <summary>
        /// Loads the result log into a dictionary, then walks the dataset objects and records each
        /// one's result message and, on failure, its result code. The passed-in result is returned
        /// unchanged.
        /// </summary>
        private
        JF_Return_cls
        S3_Evaluate(
            ref JF_Return_cls Return_Obj_pr)
        {
            // Loading fills Log_fp.csv_Obj, whose parsed lines are read below.
            Log_fp.FileReadAllText();
            Dictionary<string, JF_ToolsFile.csv_cls.csvLine_cls> LogD_Obj = new Dictionary<string, JF_ToolsFile.csv_cls.csvLine_cls>();

            foreach (JF_ToolsFile.csv_cls.csvLine_cls csvLine_Obj in Log_fp.csv_Obj.csvLines) {
                // Lines with fewer than six cells are skipped, and for duplicate keys the first
                // line wins.
                if ((csvLine_Obj.csvRowCell.Count >= 6)) {
                    string ircpuid = csvLine_Obj.csvRowCell[0];
                    string datasetpuid = csvLine_Obj.csvRowCell[1];
                    if (datasetpuid.Length > 14) { datasetpuid = datasetpuid.Substring(0, 14); }  //-13 chars + 1 overflow

                    string dictkey = string.Format("{0}-{1}", ircpuid, datasetpuid);

                    if ((!LogD_Obj.ContainsKey(dictkey))) {
                        LogD_Obj.Add(dictkey, csvLine_Obj);
                    }
                }
            }

            // One result section is reused for every dataset. It is reset and given code 0 before
            // each lookup, so a dataset with no log line that is not a replica also keeps code 0.
            JobManagerResultSections.ResultSecs_cls ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls(CLAs_Obj.UpdateImanFileProps_ClassKey, "1");
            JobManagerResultSections.ResultSec_cls ResultSec_Obj = ResultSecs_Obj.AddNewResultSection(CLAs_Obj.UpdateImanFileProps_ClassKey, "0", "~", false);
            JF_ToolsFile.csv_cls.csvLine_cls csvLine_Obj_g = new JF_ToolsFile.csv_cls.csvLine_cls();
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Ifc in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Values) {
                if (ObjectData_Ifc.ObjectClass == VALSALOR.PlmJobManager.JobServer.ObjectClass_enum.DS.ToString()) {
                    ResultSec_Obj.ResetToDefaultValues();
                    ResultSec_Obj.ResCode = "0";

                    // This key uses the full ObjectPuid, while log keys were cut to 14 characters,
                    // so a match needs ObjectPuid to equal the logged dataset puid after that cut.
                    string dictkey = string.Format("{0}-{1}", ObjectData_Ifc.ObjectIr.ir_puid, ObjectData_Ifc.ObjectPuid);
                    if ((LogD_Obj.TryGetValue(dictkey, out csvLine_Obj_g))) {
                        // Cell 2 of the matched log line becomes the section code and cell 3 its
                        // message.
                        ResultSec_Obj.ResCode = csvLine_Obj_g.csvRowCell[2];
                        ResultSec_Obj.ResMsg = csvLine_Obj_g.csvRowCell[3];
                        //-- set OK because ip was already up to date
                        if (ResultSec_Obj.ResMsg.Contains("No action Required"))
                        {
                            ResultSec_Obj.ResMsg = "OK:No action Required";
                            ResultSec_Obj.ResCode = "0";
                        }
                    }
                    else if (ObjectData_Ifc.ObjectIsReplicaObject) {
                        // Replicas have no log line because S1 left them out of the input list.
                        ResultSec_Obj.ResCode = "0";  //-- O is OK !
                        ResultSec_Obj.ResMsg = "np is RO";
                    }

                    // The section message is appended to any earlier process message rather than
                    // replacing it.
                    ObjectData_Ifc.ProcessData_Obj.ProcessResultMsg = ObjectData_Ifc.ProcessData_Obj.ProcessResultMsg + ResultSecs_Obj.EntireResMsg(false);
                    //--check Error
                    if ((!ResultSecs_Obj.EntireResOK())) {
                        // Failure codes accumulate. With class key K and code 5, a result code of
                        // 0 becomes K-5, while an existing A-2 becomes A-2;K-5.
                        if ((ObjectData_Ifc.ProcessData_Obj.ProcessResultCode == "0")) {
                            ObjectData_Ifc.ProcessData_Obj.ProcessResultCode = string.Format("{0}-{1}", CLAs_Obj.UpdateImanFileProps_ClassKey, ResultSec_Obj.ResCode);
                        }
                        else {
                            ObjectData_Ifc.ProcessData_Obj.ProcessResultCode = ObjectData_Ifc.ProcessData_Obj.ProcessResultCode + string.Format(";{0}-{1}", CLAs_Obj.UpdateImanFileProps_ClassKey, ResultSec_Obj.ResCode);
                        }
                    }
                }
            }

            return Return_Obj_pr;
        }
    }
}
