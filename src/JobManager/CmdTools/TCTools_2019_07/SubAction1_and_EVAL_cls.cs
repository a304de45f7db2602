/*
 * Runs the SetStatus sub action on every object of the current job and records each outcome in
 * result sections. The constructor builds the default group GrDef with sections KEY1 and KEY2,
 * plus the optional group Gr01. Run adds KEY1 to Gr01, copies both groups onto every object, and
 * then processes the objects one by one. For each object, RunForObject creates a temp directory
 * under the job root and, while the object's default group is OK, ExecuteObject starts an external
 * program with item, revision and credential arguments, storing the result in KEY1. The shared
 * state comes from CLAGlobal.Instance: job data, job root, shell program, extra arguments and
 * credentials.
 */
using System;
using System.Linq;
using System.Text;
using VALSALOR.Tools; // file => JF_Return_cls.cs
using VALSALOR.PlmJobManager.JobServer; // file => ObjectData_cls.cs
using JobManager.CmdTools.Controller; // file => Tools.cs
using JobManager.CmdTools.DomainModel;
using System.Management;
using System.IO;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools.TCTools_2019_07
{
    public class SubAction1_and_EVAL_cls
    {
        CLAs_cls CLAs_Obj;
        /// <summary>
        /// Resultgroup : Default, included in all sub actions for jm_actions.xml
        /// </summary>
        JobManagerResultSections.ResultSecs_cls ResGroupDefault;
        /// <summary>
        /// Result section : KEY1, included in all sub actions for jm_actions.xml
        /// </summary>
        JobManagerResultSections.ResultSec_cls RSec1;
        /// <summary>
        /// Result section : KEY2, included in all sub actions for jm_actions.xml
        /// </summary>
        JobManagerResultSections.ResultSec_cls RSec2;
        /// <summary>
        /// Group Gr01 starts with no sections; Run adds KEY1 to it before copying it onto the
        /// objects.
        /// </summary>
        JobManagerResultSections.ResultSecs_cls ResGroup02_Optional;

        public SubAction1_and_EVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            ResGroupDefault = new JobManagerResultSections.ResultSecs_cls("GrDef", "0");
            RSec1 = ResGroupDefault.AddNewResultSection("KEY1", "0");
            RSec2 = ResGroupDefault.AddNewResultSection("KEY2", "0");

            ResGroup02_Optional = new JobManagerResultSections.ResultSecs_cls("Gr01", "-1");

            CLAs_Obj = CLAs_Obj_p;

            ResetToDefaultValues();
        }

        public void ResetToDefaultValues()
        {
            
        }


        /// <summary>
        /// The ref parameter is replaced by the result of writing the job results, so the value
        /// passed in only carries an exception until that write.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            System.Exception RunEx_Loc = null;
            try
            {
        
                ResGroup02_Optional.AddResultSection(RSec1);
        
                foreach (ObjectData_cls OneObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectProcessData_cls ProcessData_Obj_Loc = OneObjectData_Obj.ProcessData_Obj;

                    // Result groups are copied onto every object before any runs, so each object
                    // reports even if a later step throws.
                    // The sections are copied with their starting code "0": an object runs only while its default group is OK.
                    ProcessData_Obj_Loc.ResGroupCopyAdd(ref ResGroupDefault, true, true);

                    ProcessData_Obj_Loc.ResGroupCopyAdd(ref ResGroup02_Optional, false, false);

            }

                // Both loops share one try block, so an exception that escapes RunForObject stops
                // all remaining objects and goes straight to the catch.
                foreach (ObjectData_cls ObjectData_Cur_Loc in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // A foreach iteration variable cannot be passed by ref, so it is copied into a
                    // local first.
                    ObjectData_cls ObjectData_Run_Loc = ObjectData_Cur_Loc;
                    RunForObject(ref ObjectData_Run_Loc);
                }

            }
            catch (System.Exception ex)
            {
                Return_Obj_pr.Ex = ex;
                RunEx_Loc = ex;
            }

            // The written job result replaces whatever the caller passed in; an exception caught
            // above is carried over onto it.
            Return_Obj_pr = CLAGlobal.Instance.JobData2Result_Write((Encoding)null);
            // If the write returns null, Run returns null and the caught exception is not carried
            // over.
            if (RunEx_Loc != null && Return_Obj_pr != null)
            {
                Return_Obj_pr.Ex = RunEx_Loc;
            }
            return Return_Obj_pr;
        }

        public void RunForObject(ref ObjectData_cls ObjectData_p)
        {
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start XXXX Action for", ObjectData_p.ObjectCliName);

            // The start and end times cover directory creation as well as the external run.
            ObjectData_p.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;

            // TempDirGet returns the path even when creating the directory failed.
            string ExpoProcessTemp_DP_Loc = TempDirGet(ref ObjectData_p);

            bool tempDirExist_Loc = System.IO.Directory.Exists(ExpoProcessTemp_DP_Loc);

            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Proc. Temp DP", ExpoProcessTemp_DP_Loc);


        
            // Both steps are skipped for any object whose default group already reports a non-OK
            // result.
            if (ObjectData_p.ProcessData_Obj.ResGroups.Default.EntireResOK())
            {
                // The environment temp directory is pointed at this object's folder before the
                // external program starts.
                GlobalTools_PLM.TCNXOS_TMP_DIR_SET(ExpoProcessTemp_DP_Loc);
            }
        

            if (ObjectData_p.ProcessData_Obj.ResGroups.Default.EntireResOK())
            {
                ExecuteObject(ref ObjectData_p, ref ExpoProcessTemp_DP_Loc);
            }

            ObjectData_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End XXX for", ObjectData_p.ObjectCliName);
        }

        private string TempDirGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // The folder name is ItemName_Rev_Type with forbidden characters replaced by "_". For
            // example, item P100, revision A and type master give JobRoot\P100_A_master, so
            // objects that match in all three share one folder.
            var dir = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}_{2}", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev, ObjectDataSetCur_Obj_p.ObjectUgMaster_Type), "_"));
            try
            {
                // CreateDirectory does nothing if the folder already exists.
                System.IO.Directory.CreateDirectory(dir);
            }
            catch (System.Exception ex)
            {
                // A failure is only logged; the caller still gets the path and carries on.
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Error on creating directory", dir);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
            }
            return dir;
        }


        private void ExecuteObject(ref ObjectData_cls ObjectData_p, ref string ExpoProcessTemp_DP_p)
        {
            string XXX_Action_file_DPNE_Loc = XXX_Action_file_DPNE_Get(ref ObjectData_p, ExpoProcessTemp_DP_p);

            string Para_log_DPNE_Loc = Para_log_DPNE_Get(ref ObjectData_p, ExpoProcessTemp_DP_p);

            string cmdOutputLog_Loc = "";
            string cmdErrorOutputLog_Loc = "";

            // The maximum shell duration is given in seconds and is turned into milliseconds
            // below.
            System.TimeSpan shellMaxDuration_Loc = System.TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            CmdJobLogGet(ExpoProcessTemp_DP_p);
            CmdErrorOutputLogGet(ExpoProcessTemp_DP_p);

            // #MARK: Build ExpoArguments
            if (CLAGlobal.Instance.ShellExecProg_DPNE.Trim() == "")
            {
                // The default path is stored back into CLAGlobal, so every later object reuses it
                // without expanding %TC_ROOT% again.
                CLAGlobal.Instance.ShellExecProg_DPNE = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%TC_ROOT%\\bin\\XX.exe");
            }

            // For item P100 and revision A, the arguments begin -item="P100" -rev="A".
            string ShellExecArguments_Loc = string.Format("-item=\"{0}\" -rev=\"{1}\"", ArgQuoteEscape(ObjectData_p.ObjectCliNameParse_Obj.Item), ArgQuoteEscape(ObjectData_p.ObjectCliNameParse_Obj.Rev));
            ShellExecArguments_Loc += $" -transfermode=\"{ArgQuoteEscape(ObjectData_p.ObjectCliNameParse_Obj.Item)}\" -rev=\"{ArgQuoteEscape(ObjectData_p.ObjectCliNameParse_Obj.Rev)}\"";

            if (CLAGlobal.Instance.ShellExecArguments.Trim() != "")
            {
                // Only single quotes at both ends are trimmed off, and no space is added, so the
                // configured text must start with its own leading space.
                ShellExecArguments_Loc += CLAGlobal.Instance.ShellExecArguments.Trim(new char[] { '\'' });
            }
            // User and group are quoted and escaped, while the password option is inserted as
            // given. For example, user jdoe and group dba add -u="jdoe" <option> -g="dba".
            ShellExecArguments_Loc += string.Format(" -u=\"{0}\" {1} -g=\"{2}\"", ArgQuoteEscape(CLAGlobal.Instance.u), CLAGlobal.Instance.p_pf_PwOptGet, ArgQuoteEscape(CLAGlobal.Instance.g));

            VALSALOR.Tools.JF_Return_cls ReturnVar_loc = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool shellExecFlag_Loc = false;
                // The checked cast throws OverflowException for durations above int.MaxValue ms
                // (2147483647 ms, about 24.8 days); the catch below records that exception on
                // KEY1.
                int xErrorOutputMaxDurationMs = checked((int)System.Math.Floor(shellMaxDuration_Loc.TotalMilliseconds));

                ReturnVar_loc = Tools.ShellExecute(string.Concat("xx_Action:", ObjectData_p.ObjectCliNameParse_Obj.ItemRev), CLAGlobal.Instance.ShellExecProg_DPNE, ShellExecArguments_Loc, ref shellExecFlag_Loc, ref cmdOutputLog_Loc, ref cmdErrorOutputLog_Loc,
                    xErrorOutputMaxDurationMs);
                // Any non-zero code marks KEY1 as failed with code "0001". For example, result
                // code 3 gives the message "ERR:3".
                if (ReturnVar_loc.ResultCode != 0)
                {
                    ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec1.Key).ResCode = "0001";
                    ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec1.Key).ResMsg = "ERR:" + ReturnVar_loc.ResultCode;
                }
                else
                {
                    ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec1.Key).SetDefaultOk(false);
                }
            }
            catch (System.Exception ex)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
                // The exception is recorded on the object's KEY1 and not rethrown, so Run moves on
                // to the next object.
                ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec1.Key).SetDefaultException(ex);
            }
        }

        /// <summary>
        /// Turns each double quote into backslash plus quote, and doubles backslashes before a
        /// quote or at the end, so a value cannot close its quoted argument; null stays null.
        /// </summary>
        private static string ArgQuoteEscape(string value_p)
        {
            // Traces: say "hi" becomes say \"hi\", a trailing a\ becomes a\\, and x\" becomes
            // x\\\".
            return value_p == null ? null : System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(value_p, @"(\\*)""", @"$1$1\"""), @"(\\+)\z", "$1$1");
        }



        private static string Para_log_DPNE_Get(ref ObjectData_cls ObjectDataSetCur_Obj_p,
            string tempDir_DP_p)
        {
            // The format string has no placeholders, so every object's log is named
            // 01_ExpoXML_Log.txt inside its own temp folder.
            return System.IO.Path.Combine(tempDir_DP_p, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("01_ExpoXML_Log.txt", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev), "_"));
        }

        /// <summary>
        /// Builds the path of the command job log in the given temp folder.
        /// </summary>
        private static string CmdJobLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        /// <summary>
        /// Builds the path of the command error-output log in the given temp folder.
        /// </summary>
        private static string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }

        private string XXX_Action_file_DPNE_Get(ref ObjectData_cls ObjectDataSetCur_Obj_p,
            string ExpoProcessTemp_DP)
        {
            // Puts the ItemName_Rev.xml file name inside the object's temp folder.
            return System.IO.Path.Combine(ExpoProcessTemp_DP, Para_xml_file_NE_Get(ref ObjectDataSetCur_Obj_p));
        }

        public static string Para_xml_file_NE_Get(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // For item P100 and revision A, this gives P100_A.xml, with forbidden characters
            // replaced by "_".
            return VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}.xml", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev), "_");
        }
    }
}
