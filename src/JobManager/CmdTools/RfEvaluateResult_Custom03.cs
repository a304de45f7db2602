/*
 * Checks an ownership-change log for each job object, records the outcome on that object's process
 * data, and then writes the job result. EvaluateResult reads the log named by
 * CLAGlobal.Instance.LogFile; if the file is missing, every object gets a "Log:fnf" message and
 * code "02". If the log exists, parseResultsFromLog finds the log section for each object's item
 * and revision and judges it by two ownership lines. One ResultSec_cls, RSecSyArrFixOwner, is
 * shared by all objects, and its code and message are overwritten per object. A result code that
 * is not "0" is never replaced.
 */
using System;
using System.Text;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.RefileTc_2012_01;
using Microsoft.VisualBasic.CompilerServices;
using JobManagerResultSections;

namespace JobManager.CmdTools
{
    public class RfEvaluateResult_Custom03
    {
        JobManager.CmdTools.RefileTc_2012_01.CLAs_cls CLAs_Obj;

        /// <summary>
        /// Shared across all objects; a path that sets only ResMsg reuses the ResCode left by the
        /// previous object.
        /// </summary>
        JobManagerResultSections.ResultSec_cls RSecSyArrFixOwner;
        /// <summary>
        /// Bound to the log path at construction, so CLAGlobal.Instance.LogFile must be set before
        /// this class is created.
        /// </summary>
        JF_ToolsFile.JF_FileProcessing_cls FixOwerlog_fp;

        public RfEvaluateResult_Custom03(JobManager.CmdTools.RefileTc_2012_01.CLAs_cls cla)
        {
            RSecSyArrFixOwner = new ResultSec_cls("ArrSetOw");
            FixOwerlog_fp = new JF_ToolsFile.JF_FileProcessing_cls(CLAGlobal.Instance.LogFile);

            CLAs_Obj = cla;
        }
        //-------------------------------------------------------------------------------------
        public JF_Return_cls EvaluateResult()
        {
            JF_Return_cls JF_Return_Obj = new JF_Return_cls();
            try
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "PLM2020 SyArr fixOwnerLog", CLAGlobal.Instance.LogFile + "..", false);
                bool flag = FixOwerlog_fp.FileDef.File_Exists;
                // When the log exists, its lines are read once here and rescanned from the top for
                // every object.
                if (flag)
                {
                    FixOwerlog_fp.FileReadAllText();
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "OK ff");

                    foreach (ObjectData_cls JobAndObject_Objs_Obj2 in CLAGlobal.Instance.JobData3ResultTemp.ObjectDataSet_Obj.Values)
                    {
                        // Copied to a local because a foreach iteration variable cannot be passed
                        // by ref.
                        ObjectData_cls ObjectData_cur = JobAndObject_Objs_Obj2;
                        parseResultsFromLog(ref ObjectData_cur);
                    }
                }
                else
                {
                    RSecSyArrFixOwner.ResHasWRN = true;
                    RSecSyArrFixOwner.ResMsg = "Log:fnf";
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, RSecSyArrFixOwner.ResMsg);
                    RSecSyArrFixOwner.ResCode = "02";
                    foreach (ObjectData_cls JobAndObject_Objs_Obj in CLAGlobal.Instance.JobData3ResultTemp.ObjectDataSet_Obj.Values)
                    {
                        JobAndObject_Objs_Obj.ProcessData_Obj.ProcessResultMsg += RSecSyArrFixOwner.ResMsgEvaluated;
                        // Binary comparison (textCompare false); the code is replaced only while
                        // it is exactly "0", so an earlier non-zero code is kept.
                        bool flag_sw = Operators.CompareString(JobAndObject_Objs_Obj.ProcessData_Obj.ProcessResultCode, "0", false) == 0;
                        if (flag_sw)
                        {
                            JobAndObject_Objs_Obj.ProcessData_Obj.ProcessResultCode = RSecSyArrFixOwner.ResCodeWithSecKey('-');
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                JF_Return_Obj.Ex = Ex;
            }

            // The job result is written even after an exception; a caught exception is kept
            // on the returned result.
            Exception EvalEx = JF_Return_Obj.Ex;
            JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write(CLAGlobal.Instance.JobData3ResultTemp);
            if (EvalEx != null)
            {
                JF_Return_Obj.Ex = EvalEx;
            }
            return JF_Return_Obj;
        }
        //-------------------------------------------------------------------------------------
        private void parseResultsFromLog(ref ObjectData_cls ObjectData_cur)
        {
            // SectionMatches turns on at this object's header line; SectionIsComplet turns on at
            // the next header of any object or at an asterisk line, and the two together end the
            // scan.
            bool SectionMatches = false;
            bool SectionIsComplet = false;
            StringBuilder SectionLinesSB = new StringBuilder();
            foreach (string LogLine_Str in FixOwerlog_fp.ListOfString_LinesWithOutEmpty_TextLines)
            {
                // Matching is by substring, so the line need only contain ") ItemID=<item>" and
                // "RevisionID=<rev>"; for example, item 100 also matches a line holding ")
                // ItemID=1001".
                bool flag = LogLine_Str.Contains(string.Format(") ItemID={0}", ObjectData_cur.ObjectCliNameParse_Obj.Item)) & LogLine_Str.Contains(string.Format("RevisionID={0}", ObjectData_cur.ObjectCliNameParse_Obj.Rev));
                if (flag)
                {
                    SectionMatches = true;
                }
                else
                {
                    // Once inside the section, another object's header line ends it, and that
                    // header line is still appended below before the section is judged.
                    flag = SectionMatches & LogLine_Str.Contains(") ItemID=") & LogLine_Str.Contains("RevisionID=");
                    if (flag)
                    {
                        SectionIsComplet = true;
                    }
                }
                // A line of asterisks marks the end of this object's section once it is found.
                if (SectionMatches & LogLine_Str.StartsWith("***************************"))
                {
                    SectionIsComplet = true;
                }
                // Collects lines from the object's own header through the ending line, inclusive.
                if (SectionMatches)
                {
                    SectionLinesSB.AppendLine(LogLine_Str);
                }
                if (SectionMatches & SectionIsComplet)
                {
                    string SectionLines_str = SectionLinesSB.ToString();
                    // Success needs both the "Changed Ownership For" and the "Changing Ownership
                    // For" text, each preceded by two tabs, somewhere in the section.
                    bool flag2 = SectionLines_str.Contains("\t\tChanged Ownership For") & SectionLines_str.Contains("\t\tChanging Ownership For");
                    if (flag2)
                    {
                        RSecSyArrFixOwner.ResCode = "0";
                        RSecSyArrFixOwner.ResMsg = "OK";
                        ObjectData_cur.ProcessData_Obj.ProcessResultMsg += RSecSyArrFixOwner.ResMsgEvaluated;
                    }
                    else
                    {
                        // On failure only the code is set; no message is appended for this object.
                        RSecSyArrFixOwner.ResCode = "02";
                        bool flag2_sw = Operators.CompareString(ObjectData_cur.ProcessData_Obj.ProcessResultCode, "0", false) == 0;
                        if (flag2_sw)
                        {
                            ObjectData_cur.ProcessData_Obj.ProcessResultCode = RSecSyArrFixOwner.ResCodeWithSecKey('-');
                        }
                    }
                    // Stops at the first complete section for this object.
                    break;
                }
            }
            // Reached when no header for this object was found or the log ended before an ending
            // line; the appended message uses whatever ResCode the shared section last held.
            if (!SectionIsComplet)
            {
                RSecSyArrFixOwner.ResMsg = "WRN:np";
                ObjectData_cur.ProcessData_Obj.ProcessResultHasWarning = true;
                ObjectData_cur.ProcessData_Obj.ProcessResultMsg += RSecSyArrFixOwner.ResMsgEvaluated;
            }
        }
    }//public class RfEvaluateResult_Custom03
    //-------------------------------------------------------------------------------------
}
