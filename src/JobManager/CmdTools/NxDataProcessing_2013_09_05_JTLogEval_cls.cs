/*
 * Classifies the outcome of a data-generation run by scanning its log file against a fixed rule
 * table. It then writes the chosen rule's code, warning flag, message and log link back to the
 * object being processed. The constructor builds the rule table through Initial, and
 * JTLogFileParse reuses it on every call. The field ResCLR_Obj carries the chosen rule from the
 * scan to the write-back within one call. Only lines after a row of slashes are matched, and the
 * first line that yields a non-UNK rule ends the scan and applies that rule's job-control status
 * entries.
 */
using System;
using VALSALOR.Tools;

using Microsoft.VisualBasic;
using Microsoft.Win32;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.JobControl_2018_10;
using JobManagerResultSections;
using JobManagerResultClassification;

namespace JobManager.CmdTools
{
    public class NxDataProcessing_2013_09_05_JTLogEval_cls
    {
        /// <summary>
        /// Prefix shared by every rule's Key and wrapped into the written messages; a match of the
        /// success rule, for example, is written as "[JTLog:OK]".
        /// </summary>
        private const string JTLogKeyName = "JTLog:";
        private ResultClassificationEngine_cls ResCl_Obj;
        /// <summary>
        /// Rule chosen by the latest parse: it starts as the UNK rule and is replaced either by a
        /// matching rule or by the EXP rule.
        /// </summary>
        private ResultClassiRule_cls ResCLR_Obj;
        private JF_Return_cls _Result_r;

        private JF_Return_cls Result_r
        {
            get
            {
                return _Result_r;
            }

            set
            {
                _Result_r = value;
            }
        }

        public NxDataProcessing_2013_09_05_JTLogEval_cls()
        {
            ResCl_Obj = null;
            Result_r = new JF_Return_cls();
            Initial();
        }

        /// <summary>
        /// Creates a new engine and fills its rule list with seven rules, all keyed by
        /// JTLogKeyName. Calling it again swaps in a new engine rather than adding to the old
        /// engine's list.
        /// </summary>
        public void Initial()
        {
            ResCl_Obj = new ResultClassificationEngine_cls();
            {
                var withBlock = ResCl_Obj.ResultClassi_Obj;
                {
                    var withBlock1 = withBlock.ResultClassiRules_Obj;

                    ResultClassiRule_cls newRule_Obj;
                    newRule_Obj = new ResultClassiRule_cls();
                    {
                        var withBlock2 = newRule_Obj;
                        withBlock2.Name = "Success JT Data";
                        withBlock2.Key = JTLogKeyName;
                        withBlock2.ResultStatus = ResultStatus_enum.OK;
                        withBlock2.ConditionTextContainsKey = "Successfully generated jt data";
                        withBlock2.ConditionTextMatchesKey = "";
                        withBlock2.ResultCode = "0";
                        withBlock2.ResultMsg = "OK";
                    }

                    withBlock1.Add(newRule_Obj);
                    newRule_Obj = new ResultClassiRule_cls();
                    {
                        var withBlock3 = newRule_Obj;
                        withBlock3.Name = "No JT Generated";
                        withBlock3.Key = JTLogKeyName;
                        withBlock3.ResultStatus = ResultStatus_enum.OK;
                        withBlock3.ConditionTextContainsKey = "JT file is not generated for the input part";
                        withBlock3.ConditionTextMatchesKey = "";
                        withBlock3.ResultCode = "0";
                        withBlock3.ResultMsg = "WRN: No JT generated";
                        withBlock3.ResultHasWaring = true;
                    }

                    withBlock1.Add(newRule_Obj);
                    newRule_Obj = new ResultClassiRule_cls();
                    {
                        var withBlock4 = newRule_Obj;
                        // This rule has no condition text and status UNK, so JTLogFileParse takes
                        // it as the starting result. It stays the result, with code "1", when the
                        // marker never appears or no later line matches another rule.
                        withBlock4.Name = "No Res.";
                        withBlock4.Key = JTLogKeyName;
                        withBlock4.ResultStatus = ResultStatus_enum.UNK;
                        withBlock4.ConditionTextContainsKey = "";
                        withBlock4.ConditionTextMatchesKey = "";
                        withBlock4.ResultCode = "1";
                        withBlock4.ResultMsg = "No Result found in JT.Log (Please check JT.log)";
                    }

                    withBlock1.Add(newRule_Obj);
                    newRule_Obj = new ResultClassiRule_cls();
                    {
                        var withBlock5 = newRule_Obj;
                        // Chosen only in the catch block of JTLogFileParse, which writes its code
                        // "2". Without a result section, the message written is built from the
                        // exception text rather than from "#EX.MSG#".
                        withBlock5.Name = "EXP happend";
                        withBlock5.Key = JTLogKeyName;
                        withBlock5.ResultStatus = ResultStatus_enum.EXP;
                        withBlock5.ConditionTextContainsKey = "";
                        withBlock5.ConditionTextMatchesKey = "";
                        withBlock5.ResultCode = "2";
                        withBlock5.ResultMsg = "#EX.MSG#";
                    }

                    withBlock1.Add(newRule_Obj);
                    newRule_Obj = new ResultClassiRule_cls();
                    {
                        var withBlock6 = newRule_Obj;
                        withBlock6.Name = "JT not upd. in TC";
                        withBlock6.Key = JTLogKeyName;
                        withBlock6.ResultStatus = ResultStatus_enum.ERR;
                        withBlock6.ConditionTextContainsKey = "JT file could not be Updated in TC";
                        withBlock6.ConditionTextMatchesKey = "";
                        withBlock6.ResultCode = "4";
                        // The message equals the searched text, so a match writes that sentence
                        // wrapped as "[JTLog:...]".
                        withBlock6.ResultMsg = withBlock6.ConditionTextContainsKey;
                    }

                    withBlock1.Add(newRule_Obj);
                    newRule_Obj = new ResultClassiRule_cls();
                    {
                        var withBlock7 = newRule_Obj;
                        withBlock7.Name = "part has no 3D Geometrie";
                        withBlock7.Key = JTLogKeyName;
                        // Status WRN but code "0" together with the warning flag, so this case is
                        // reported as a pass with a warning rather than as a failure.
                        withBlock7.ResultStatus = ResultStatus_enum.WRN;
                        withBlock7.ConditionTextContainsKey = "Did not need to generate jt data for";
                        withBlock7.ConditionTextMatchesKey = "";
                        withBlock7.ResultCode = "0";
                        withBlock7.ResultMsg = withBlock7.ConditionTextContainsKey + " (because part has no 3D Geometrie)";
                        withBlock7.ResultHasWaring = true;
                    }

                    withBlock1.Add(newRule_Obj);
                    newRule_Obj = new ResultClassiRule_cls();
                    {
                        var withBlock8 = newRule_Obj;
                        withBlock8.Name = "failed to load part";
                        withBlock8.Key = JTLogKeyName;
                        withBlock8.ResultStatus = ResultStatus_enum.ERR;
                        withBlock8.ConditionTextContainsKey = "";
                        // Matched by pattern rather than by substring. For a line such as "Failed
                        // to load part: x [D:\parts\a1.prt]", the group captures
                        // "D:\parts\a1.prt", which the $1 in ResultMsgExtData refers to.
                        withBlock8.ConditionTextMatchesKey = @".*Failed to load part:.*\[(.*\.prt)]";
                        withBlock8.ResultCode = "5";
                        withBlock8.ResultMsg = "Failed to load part";
                        withBlock8.ResultMsgExtData = "Failed to load part: $1";
                        withBlock8.ResultHasWaring = false;
                    }

                    withBlock1.Add(newRule_Obj);
                }
            }
        }

        public void JTLogFileParse(string JTlog_DPNE_p, ref ObjectData_cls ObjectData_Obj_p, JTGen jtGen_p, ResultSec_cls resultSec_obj_p = null)
        {
            var JTLog_FPr = new JF_ToolsFile.JF_FileProcessing_cls(JTlog_DPNE_p);
            bool JTLogTblStart_Bool = false;
            try
            {
                // Starting from the UNK rule means an empty log, or one without the marker, still
                // yields the "No Res." result with code "1".
                ResCLR_Obj = ResultClassificationEngine_cls.get_ResultClassi_GetFirstByResStat(ResCl_Obj.ResultClassi_Obj, ResultStatus_enum.UNK);
                JTLog_FPr.FileReadAllText();
                // Lines up to and including the first one starting with twelve slashes are
                // skipped; only lines after it are classified.
                foreach (string JTLogLine_Str in JTLog_FPr.ListOfString_LinesWithOutEmpty_TextLines)
                {
                    if (!JTLogTblStart_Bool)
                    {
                        if (JTLogLine_Str.StartsWith("////////////"))
                        {
                            JTLogTblStart_Bool = true;
                        }
                    }
                    else
                    {
                        // Each line is tested against the whole rule table, with UNK meaning no
                        // match. The first line giving another status ends the loop, so later
                        // lines cannot override it.
                        ResCLR_Obj = ResultClassificationEngine_cls.StringMatch(ResCl_Obj.ResultClassi_Obj, JTLogLine_Str, ResultStatus_enum.UNK);
                        if (ResCLR_Obj.ResultStatus != ResultStatus_enum.UNK)
                        {
                            foreach (JobControlActivStatus_cls myJobControlActivStatusRule in ResCLR_Obj.JobControlActivStatusRules)
                                ControlActivStatus_cls.ControlActivStatusSet(myJobControlActivStatusRule, null);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try block, including one from a status setter, replaces the
                // result with the EXP rule and keeps the exception text, for example
                // "[JTLog:EXP:Could not find file ...]".
                ResCLR_Obj = ResultClassificationEngine_cls.get_ResultClassi_GetFirstByResStat(ResCl_Obj.ResultClassi_Obj, ResultStatus_enum.EXP);
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = "[" + JTLogKeyName + "EXP:" + ex.Message + "]";
            }

            // Without a result section, the outcome goes into the process-wide fields. The message
            // is skipped for EXP so that the exception text set in the catch block survives.
            if (resultSec_obj_p is null)
            {
                var withBlock3 = ResCLR_Obj;
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = withBlock3.ResultCode;
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning = withBlock3.ResultHasWaring;
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(JTlog_DPNE_p);
                if (ResCLR_Obj.ResultStatus != ResultStatus_enum.EXP)
                {
                    ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = "[" + JTLogKeyName + withBlock3.ResultMsg + "]";
                }
            }
            else
            {
                // With a section, the outcome goes into that section of the default result group,
                // including the extended message, which among these rules only the load-failure
                // rule sets. The log link is written in both branches.
                var withBlock19 = ResCLR_Obj;
                ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(resultSec_obj_p).ResCode = withBlock19.ResultCode;
                ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(resultSec_obj_p).ResHasWRN = withBlock19.ResultHasWaring;
                ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(resultSec_obj_p).ResMsg = withBlock19.ResultMsg;
                ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(resultSec_obj_p).ResMsgExtendet.Append(withBlock19.ResultMsgExtData);
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(JTlog_DPNE_p);
            }
        }
    }
}
