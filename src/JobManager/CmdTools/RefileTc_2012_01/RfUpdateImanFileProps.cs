/*
 * Runs an external command-line tool over the dataset objects of the current job and merges its
 * per-object results back into the job's result data. Run performs the steps in order. S1 writes a
 * CSV input list of unique IR puids. S2 launches the tool with that list and a result log path, or
 * in test mode builds result lines in memory. S3 reads the result log and merges codes and
 * messages into each DS object's process data, and a final step interprets each object's state and
 * writes JobData2Result. All steps share CLAGlobal.Instance.JobData2Result and the three file
 * handles created in ResetToDefaultValues, so the constructor must run before Run.
 */
using VALSALOR.PlmJobManager.JobServer;
using static VALSALOR.Tools.JF_ToolsFile;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.RefileTc_2012_01;
using JobManagerResultSections;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace JobManager.CmdTools.RefileTc_2012_01
{
    /// <summary>
    /// StepCur is only reset in ResetToDefaultValues, so a second Run call on the same instance
    /// continues the step numbering from where the first ended.
    /// </summary>
    public class RfUpdateImanFileProps
    {
        /// <summary>
        /// Key used in the file names and in error message prefixes.
        /// </summary>
        private string ClassKey;
        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// StepCur and StepsN are used only in the printed "Step: n/m" headers.
        /// </summary>
        private int StepCur;
        private int StepsN;
        /// <summary>
        /// Input list for the tool, filled and written by S1.
        /// </summary>
        private JF_FileProcessing_cls IrList_fp;
        /// <summary>
        /// Result log path, passed to the tool as -Log and read back as CSV by S3.
        /// </summary>
        private JF_FileProcessing_cls Log_fp;
        /// <summary>
        /// Receives the tool's process output through ShellExecute.
        /// </summary>
        private JF_FileProcessing_cls ProcessLog_fp;

        /// <summary>
        /// Keeps the caller's settings object and derives names and paths from it at once, so later
        /// changes to its fields do not move the files.
        /// </summary>
        public RfUpdateImanFileProps(ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }
        /// <summary>
        /// Builds three file paths in JobTemp_DP named from ClassKey: for a class key K they are
        /// _Rf31_K_InputList.txt, _Rf32_K_Process.log and _Rf33_K_Result.log.
        /// </summary>
        private void ResetToDefaultValues()
        {
            ClassKey = "UpdImanFileProp";
            if (Operators.CompareString(CLAs_Obj.UpdateImanFileProps_EXE_DPNE, "", false) != 0)
            {
                ClassKey = JF_ToolsFile.ParsePath_N(this.CLAs_Obj.UpdateImanFileProps_EXE_DPNE);
            }
            ClassKey = this.CLAs_Obj.UpdateImanFileProps_ClassKey;
            string str = string.Format("_Rf31_{0}_InputList.txt", ClassKey);
            IrList_fp = new JF_FileProcessing_cls(Path.Combine(CLAs_Obj.JobTemp_DP, str));
            str = string.Format("_Rf32_{0}_Process.log", ClassKey);
            ProcessLog_fp = new JF_FileProcessing_cls(Path.Combine(CLAs_Obj.JobTemp_DP, str));
            str = string.Format("_Rf33_{0}_Result.log", ClassKey);
            Log_fp = new JF_FileProcessing_cls(Path.Combine(CLAs_Obj.JobTemp_DP, str));
            StepsN = 3;
            StepCur = 0;
        }

        /// <summary>
        /// Runs the four steps in sequence and returns the status object it was given, or the one
        /// S2 replaced it with. Only S2 is skipped when the status is not OK after S1; evaluation
        /// and the result write always run.
        /// </summary>
        public JF_Return_cls Run(ref JF_Return_cls Return_Obj_pr)
        {
            StepCur++;
            Tools.PrintLine(Tools.PrintType_enum.DoPrintMSG, '-', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Processing", string.Format("Update TC File Props via:{0}", JF_ToolsFile.ParsePath_NE(CLAs_Obj.UpdateImanFileProps_EXE_DPNE)), true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Process Dir", string.Format("{0}", CLAs_Obj.JobTemp_DP), true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "InputList.txt", string.Format("{0}", IrList_fp.FileDef.File_NE), true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Process.log", string.Format("{0}", ProcessLog_fp.FileDef.File_NE), true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Result.log", string.Format("{0}", Log_fp.FileDef.File_NE), true, "");
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step: {0}/{1} Create input List", StepCur, StepsN), string.Format(":{0}", IrList_fp.FileDef.File_NE), true, "");
            Return_Obj_pr = S1_CreateIrInputList(ref Return_Obj_pr);
            int num = StepCur + 1;
            StepCur = num;
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step:{0}/{1} RUN", StepCur, StepsN), string.Format("{0}", CLAs_Obj.UpdateImanFileProps_EXE_DPNE), true, "");
            // Skips the external tool when the status is not OK, for example after S1 found
            // nothing to list, and prints ErrMsg as the reason.
            if (Return_Obj_pr.ResultIsEverythingOk)
            {
                Return_Obj_pr = S2_RUN_UpdateImanFileProps(ref Return_Obj_pr);
            }
            else
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step:{0}/{1} RUN", StepCur, StepsN), string.Format("NO because:{0}", Return_Obj_pr.ErrMsg), true, "");
            }
            num = StepCur + 1;
            StepCur = num;
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step:{0}/{1} Evaluate process log", StepCur, StepsN), string.Format("{0} ...", Log_fp.FileDef.File_NE), false, "");
            // Runs even after a skipped or failed S2, so every DS object still gets a result
            // section from whatever result log can be read.
            Return_Obj_pr = S3_Evaluate(ref Return_Obj_pr);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "DONE", true, "");
            num = StepCur + 1;
            StepCur = num;
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Step:{0}/{1} write results to", StepCur, StepsN), "JobData2Result.xml...", false, "");
            ProcessStateInterpreted_cls stateInterpreted = new ProcessStateInterpreted_cls();
            // Each object's state column is recomputed from its process data and the job data
            // after S3 has merged codes, then the object is stamped with an end time.
            foreach (ObjectData_cls objectData in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectData_cls = objectData;
                objectData_cls.ObjectProcStateColStatusCur = stateInterpreted.ProcessStateInterpreted(ref objectData_cls, CLAGlobal.Instance.JobData2Result.JobData_Obj);
                objectData_cls.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }
            // The job end time is set before writing, so the written JobData2Result carries it.
            CLAGlobal.Instance.JobData2Result.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            CLAGlobal.Instance.JobData2Result_Write(CLAGlobal.Instance.JobData2Result);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "DONE", true, "");
            return Return_Obj_pr;
        }

        /// <summary>
        /// Collects the IR of every non-replica object with a non-empty ir_puid and writes them as
        /// two-column CSV lines: puid, then ItemNameRev.
        /// </summary>
        private JF_Return_cls S1_CreateIrInputList(ref JF_Return_cls Return_Obj_pr)
        {
            string subName = "S1_CreateIrInputList";
            Dictionary<string, Ir_cls> dictionary = new Dictionary<string, Ir_cls>();
            foreach (ObjectData_cls objectData in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectData_cls = objectData;
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "add IR of DS to List", string.Format("{0}.: ", objectData_cls.ObjectCliNameForOutput), false, "");
                if (objectData_cls.ObjectIsReplicaObject)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintMSG, string.Format("NO because DS is a 'Replica' from Site:{0}", objectData_cls.ObjectIsOwingSiteObject), true, "");
                }
                else if (Operators.CompareString(objectData_cls.ObjectIr.ir_puid, "", false) == 0)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("NO because DS is missing IR.puid:{0}", objectData_cls.ObjectCliNameFromSiteIdForOutput), true, "");
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, string.Format("YES because DS has Rf.Rescode:{0}", objectData_cls.ProcessData_Obj.ProcessResultCode), true, "");
                    // Several objects can share one IR. The first object's IR is kept and later
                    // duplicates are dropped, so three objects on IR puid X give a single input
                    // line.
                    if (!dictionary.ContainsKey(objectData_cls.ObjectIr.ir_puid))
                    {
                        dictionary.Add(objectData_cls.ObjectIr.ir_puid, objectData_cls.ObjectIr);
                    }
                }
            }
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "Create input list", "", false, "");
            // With nothing to list, no file is written and ErrMsg is set, prefixed with ClassKey,
            // the method name and "Create input list:", for Run to report.
            if (dictionary.Count > 0)
            {
                foreach (Ir_cls ir in dictionary.Values)
                {
                    Ir_cls ir_cls = ir;
                    csv_cls.csvLine_cls csvLine_Obj = new csv_cls.csvLine_cls();
                    csvLine_Obj.csvRowCell.Add(string.Format("{0}", ir_cls.ir_puid));
                    csvLine_Obj.csvRowCell.Add(string.Format("{0}", ir_cls.ItemNameRev));
                    IrList_fp.csvLine_ObjAdd(csvLine_Obj);
                }
                IrList_fp.FileWriteAllText(false);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, string.Format("YES : with {0} (IRs) to process", IrList_fp.nLines), true, "");
            }
            else
            {
                Return_Obj_pr.ErrMsg = "NO because 'NO Data' found to add to Inputlist";
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, Return_Obj_pr.ErrMsg, true, "");
                Return_Obj_pr.ErrMsg = string.Format("{0}.{1} Create input list:{2}", ClassKey, subName, Return_Obj_pr.ErrMsg);
            }
            return Return_Obj_pr;
        }

        /// <summary>
        /// Builds the command line and launches the tool, or in test mode fabricates result lines.
        /// It returns the caller's status when the local result reports everything OK, and
        /// otherwise returns the local result.
        /// </summary>
        private JF_Return_cls S2_RUN_UpdateImanFileProps(ref JF_Return_cls Return_Obj_pr)
        {
            string subName = "S2_RUN_UpdateImanFileProps";
            JF_Return_cls jf_Return_cls = new JF_Return_cls();
            try
            {
                // Both paths are quoted so directories with spaces survive, giving
                // -IrList="...\_Rf31_K_InputList.txt" -Log="...\_Rf33_K_Result.log".
                string Parameter = string.Format("-IrList=\"{0}\" -Log=\"{1}\"", IrList_fp.FileDef.File_DPNE, Log_fp.FileDef.File_DPNE);
                // Each of g, u and p is appended as its own quoted switch, and only when it is
                // non-empty.
                if (Operators.CompareString(CLAGlobal.Instance.g, "", false) != 0)
                {
                    Parameter = Parameter + string.Format(" -g=\"{0}\"", CLAGlobal.Instance.g);
                }
                if (Operators.CompareString(CLAGlobal.Instance.u, "", false) != 0)
                {
                    Parameter = Parameter + string.Format(" -u=\"{0}\"", CLAGlobal.Instance.u);
                }
                if (Operators.CompareString(CLAGlobal.Instance.p, "", false) != 0)
                {
                    Parameter = Parameter + string.Format(" -p=\"{0}\"", CLAGlobal.Instance.p);
                }
                // Extra options are appended verbatim except that each pair of single quotes
                // becomes a double quote, so -x=''a b'' becomes -x="a b".
                if (Operators.CompareString(CLAs_Obj.UpdateImanFileProps_EXE_Options, "", false) != 0)
                {
                    Parameter = Parameter + " " + CLAs_Obj.UpdateImanFileProps_EXE_Options.Replace("''", "\"");
                }
                // Passed to JF_Tools_OS.PathInsertPath2 before the launch below.
                if (Operators.CompareString(this.CLAs_Obj.UpdateImanFileProps_EXE_addPath, "", false) != 0)
                {
                    JF_Tools_OS.PathInsertPath2(CLAs_Obj.UpdateImanFileProps_EXE_addPath, false, true, true, "");
                }
                Tools.PrintXValEnvPath(Tools.PrintType_enum.Verbose);
                // Outside test mode the tool runs synchronously, bounded by
                // ShellMaxDurationSEC_to_mSEC, with its output going to the process log file.
                if (!CLAGlobal.Instance.Test)
                {
                    string SubName = subName.Replace("_", " ");
                    string FileName = CLAs_Obj.UpdateImanFileProps_EXE_DPNE;
                    string Arguments = Parameter;
                    bool WaitForExit = true;
                    string RedirStdOut2File = null;
                    string RedirStdErr2File = null;
                    int ShellMaxDuration_mSEC = CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC;
                    string ExitCode_expected = null;
                    int? sleep_mseconds = 1000;
                    string ProcessLog_DPNE = ProcessLog_fp.FileDef.File_DPNE;
                    string ProcessLog_Append2File = "";
                    string WorkDir = "";
                    // The ShellExecute result becomes jf_Return_cls and so decides the return
                    // value at the end.
                    jf_Return_cls = Tools.ShellExecute(SubName, FileName, Arguments, ref WaitForExit, ref RedirStdOut2File, ref RedirStdErr2File, ShellMaxDuration_mSEC, ExitCode_expected, sleep_mseconds, ProcessLog_DPNE, ProcessLog_Append2File, WorkDir);
                }
                else
                {
                    // In test mode nothing is launched. The parameter line is printed with the p
                    // value replaced by *** so that value does not appear in the output.
                    string ParameterLog = Parameter;
                    if (Operators.CompareString(CLAGlobal.Instance.p, "", false) != 0)
                    {
                        ParameterLog = ParameterLog.Replace(string.Format(" -p=\"{0}\"", CLAGlobal.Instance.p), " -p=\"***\"");
                    }
                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Parameter", ParameterLog, true, "");
                    int value = 0;
                    // Builds result-log-shaped CSV lines for DS objects in memory on Log_fp, using
                    // the column order S3 reads: IR puid, object puid, code, message, ItemNameRev,
                    // name.
                    foreach (ObjectData_cls objectData in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Values)
                    {
                        ObjectData_cls objectData_cls = objectData;
                        value++;
                        if (Operators.CompareString(objectData_cls.ObjectClass, ObjectClass_enum.DS.ToString(), false) == 0)
                        {
                            csv_cls.csvLine_cls _csvLine_cls = new csv_cls.csvLine_cls();
                            _csvLine_cls.csvRowCell.Add(string.Format("{0}", objectData_cls.ObjectIr.ir_puid));
                            _csvLine_cls.csvRowCell.Add(string.Format("{0}AAAAAAAAAAAAA", objectData_cls.ObjectPuid));
                            if (JF_Tools.EveryTimeDoEvaluate(value, 2L))
                            {
                                break;
                            }
                            _csvLine_cls.csvRowCell.Add("0");
                            _csvLine_cls.csvRowCell.Add("OK");
                            _csvLine_cls.csvRowCell.Add(string.Format("{0}", objectData_cls.ObjectIr.ItemNameRev));
                            _csvLine_cls.csvRowCell.Add(string.Format("{0}", objectData_cls.ObjectName));
                            Log_fp.csvLine_ObjAdd(_csvLine_cls);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception is reported with the class key and method name and turned into
                // ResultCode 1 instead of escaping to Run. The ProjectData calls record and then
                // clear the Visual Basic error state around this handling.
                ProjectData.SetProjectError(exc);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("EX In:{0}.{1}", ClassKey, subName), true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exc.Message, true, "");
                jf_Return_cls.ResultCode = 1;
                ProjectData.ClearProjectError();
            }
            return jf_Return_cls.ResultIsEverythingOk ? Return_Obj_pr : jf_Return_cls;
        }

        /// <summary>
        /// Builds the same key S3_Evaluate builds inline: the first cell, a dash, and at most 14
        /// characters of the second cell. It returns an empty string for a null line and needs at
        /// least two cells otherwise.
        /// </summary>
        private string S3_Evaluate_GetDictKey(ObjectData_cls ObjectData_Obj_p, csv_cls.csvLine_cls csvLine_p)
        {
            string result = "";
            if (csvLine_p != null)
            {
                string text = csvLine_p.csvRowCell[0];
                string text2 = csvLine_p.csvRowCell[1];
                if (text2.Length > 14)
                {
                    text2 = text2.Substring(0, 14);
                }
                result = string.Format("{0}-{1}", text, text2);
            }
            return result;
        }

        /// <summary>
        /// Indexes the tool's result log by key, then gives each DS object a result code and
        /// message and merges them into its process data.
        /// </summary>
        private JF_Return_cls S3_Evaluate(ref JF_Return_cls Return_Obj_pr)
        {
            this.Log_fp.FileReadAllText();
            Dictionary<string, csv_cls.csvLine_cls> dictionary = new Dictionary<string, csv_cls.csvLine_cls>();
            foreach (csv_cls.csvLine_cls csvLine_cls in this.Log_fp.csv_Obj.csvLines)
            {
                // Lines with fewer than six cells are ignored, and the first line for each key
                // wins.
                if (csvLine_cls.csvRowCell.Count >= 6)
                {
                    string text = csvLine_cls.csvRowCell[0];
                    string text2 = csvLine_cls.csvRowCell[1];
                    // The second cell is cut to 14 characters, so ABCDEFGHIJKLMNOP becomes
                    // ABCDEFGHIJKLMN and the key is puid1-ABCDEFGHIJKLMN.
                    if (text2.Length > 14)
                    {
                        text2 = text2.Substring(0, 14);
                    }
                    string text3 = string.Format("{0}-{1}", text, text2);
                    if (!dictionary.ContainsKey(text3))
                    {
                        dictionary.Add(text3, csvLine_cls);
                    }
                }
            }
            // One result section is created and reused for every object, and it is reset at the
            // top of each pass so values do not carry over.
            ResultSecs_cls resultSecs_cls = new ResultSecs_cls(CLAs_Obj.UpdateImanFileProps_ClassKey, "1");
            ResultSec_cls resultSec_cls = resultSecs_cls.AddNewResultSection(CLAs_Obj.UpdateImanFileProps_ClassKey, "0", "~", false);
            csv_cls.csvLine_cls csvLine_cls2 = new csv_cls.csvLine_cls();
            foreach (ObjectData_cls objectData in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectData_cls = objectData;
                if (Operators.CompareString(objectData_cls.ObjectClass, ObjectClass_enum.DS.ToString(), false) == 0)
                {
                    resultSec_cls.ResetToDefaultValues();
                    resultSec_cls.ResCode = "0";
                    // The lookup pairs the object's IR puid with its full ObjectPuid, so only log
                    // lines whose stored key part equals that puid match.
                    string text3 = string.Format("{0}-{1}", objectData_cls.ObjectIr.ir_puid, objectData_cls.ObjectPuid);
                    if (dictionary.TryGetValue(text3, out csvLine_cls2))
                    {
                        resultSec_cls.ResCode = csvLine_cls2.csvRowCell[2];
                        resultSec_cls.ResMsg = csvLine_cls2.csvRowCell[3];
                        // Any message containing "No action Required" is treated as success with
                        // code 0, whatever code the tool gave.
                        if (resultSec_cls.ResMsg.Contains("No action Required"))
                        {
                            resultSec_cls.ResMsg = "OK:No action Required";
                            resultSec_cls.ResCode = "0";
                        }
                    }
                    else if (objectData_cls.ObjectIsReplicaObject)
                    {
                        resultSec_cls.ResCode = "0";
                        resultSec_cls.ResMsg = "np is RO";
                    }
                    ObjectProcessData_cls processData_Obj = objectData_cls.ProcessData_Obj;
                    ObjectProcessData_cls obj = processData_Obj;
                    // The section's message is appended to whatever earlier steps left in
                    // ProcessResultMsg.
                    processData_Obj.ProcessResultMsg = obj.ProcessResultMsg + resultSecs_cls.EntireResMsg(false);
                    // A failing section is recorded as ClassKey-ResCode. With class key K and
                    // ResCode 5, an existing code 0 becomes K-5, while an existing X-2 becomes
                    // X-2;K-5, keeping earlier failures.
                    if (!resultSecs_cls.EntireResOK())
                    {
                        if (Operators.CompareString(objectData_cls.ProcessData_Obj.ProcessResultCode, "0", false) == 0)
                        {
                            objectData_cls.ProcessData_Obj.ProcessResultCode = string.Format("{0}-{1}", CLAs_Obj.UpdateImanFileProps_ClassKey, resultSec_cls.ResCode);
                        }
                        else
                        {
                            ObjectProcessData_cls processData_Obj2 = objectData_cls.ProcessData_Obj;
                            obj = processData_Obj2;
                            processData_Obj2.ProcessResultCode = obj.ProcessResultCode + string.Format(";{0}-{1}", CLAs_Obj.UpdateImanFileProps_ClassKey, resultSec_cls.ResCode);
                        }
                    }
                }
            }
            // Returns the status unchanged; outcomes go only into the object data.
            return Return_Obj_pr;
        }
    }
}
