/*
 * Runs sub-action 1 over every object in the job's first data set and records a result per object.
 * Run first copies a default result group, holding sections KEY1 and KEY2, and an optional group
 * into each object's process data. It then calls RunForObject for each object. That method times
 * the work, creates a per-object temp directory under the job root and, while the object's default
 * group is still OK, starts an external program with item, revision and credential arguments. The
 * program's exit code turns the object's KEY1 section into an error or OK. Run always ends by
 * writing the job result data and returns that write's result, with any caught exception
 * reattached.
 */
using System;
using System.IO;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using JobManager.CmdTools;
using JobManager.CmdTools.Contracts;
// own arguments_CLAs.vb namespace: JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM
using JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM;
using static JobManager.CmdTools.Controller.Tools;
using JobManagerResultSections;

namespace JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM
{
    public class SubAction1_and_EVAL_cls
    {

        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Template group copied into every object's process data; RSec1 and RSec2 are its
        /// sections. RSec1's key is later used to find each object's own copy of KEY1.
        /// </summary>
        JobManagerResultSections.ResultSecs_cls ResGroupDefault;
        JobManagerResultSections.ResultSec_cls RSec1;
        JobManagerResultSections.ResultSec_cls RSec2;
        // optional - for special results
        JobManagerResultSections.ResultSecs_cls ResGroup02_Optional;

        #region "Init"
        public SubAction1_and_EVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            ResGroupDefault = new JobManagerResultSections.ResultSecs_cls("GrDef", "0");
            RSec1 = ResGroupDefault.AddNewResultSection("KEY1", "0");
            RSec2 = ResGroupDefault.AddNewResultSection("KEY2", "0");

            // Second template group; it starts with no sections of its own, and Run adds KEY1 to
            // it.
            ResGroup02_Optional = new JobManagerResultSections.ResultSecs_cls("Gr01", "-1");

            CLAs_Obj = CLAs_Obj_p;
            // Called once at construction; its body currently has no statements.
            ResetToDefaultValues();
        }

        #region Values
        public void ResetToDefaultValues()
        {
        }

        #endregion
        #endregion
        public VALSALOR.Tools.JF_Return_cls Run(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {

            Exception Run_Ex = null;
            try
            {
                #region "Group01 => this result shold be displayed only in case of an error in special condition"
                // Adding RSec1 here puts the KEY1 section into the optional template before any
                // copies are made, so each object's optional group includes it.
                ResGroup02_Optional.AddResultSection(RSec1);
                foreach (var ObjectData_Cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var PD = ObjectData_Cur.ProcessData_Obj;
                    // Each object gets copies of both templates; the two calls differ only in
                    // their first flag.
                    PD.ResGroupCopyAdd(ref ResGroupDefault, true, true);
                    PD.ResGroupCopyAdd(ref ResGroup02_Optional, false, true);
                }
                #endregion

                #region "Group03 - Exec Objects Actions"
                // This loop starts only after every object has its result groups. An exception
                // escaping RunForObject ends the loop, and the remaining objects are not
                // processed.
                foreach (var ObjectData_Cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var ObjectData_Obj = ObjectData_Cur;
                    RunForObject(ref ObjectData_Obj);
                }

                #endregion

            }
            catch (Exception ex)
            {
                Return_Obj_pr.Ex = ex;
                // Kept separately because the result object is replaced below.
                Run_Ex = ex;
            }
            // at last write the result data storage
            Return_Obj_pr = CLAGlobal.Instance.JobData2Result_Write();
            // JobData2Result_Write returns a new object, which drops the Ex set in the catch
            // block, so the exception is attached again here.
            if (Run_Ex != null)
                Return_Obj_pr.Ex = Run_Ex;
            return Return_Obj_pr;
        }

        /// <summary>
        /// Process start and end times are recorded even when the object's default group is already
        /// not OK and the action is skipped.
        /// </summary>
        public void RunForObject(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_p)
        {


            #region  Action
            // ********* ##################  ACTION ###################
            PrintLine(PrintType_enum.DoPrint, '.');
            PrintObjectValue(PrintType_enum.DoPrint, "Start XXXX Action for", ObjectData_p.ObjectCliName);
            // ********* ##################  ACTION ###################

            ObjectData_p.ProcessData_Obj.ProcessTimeStart = Microsoft.VisualBasic.DateAndTime.Now;
            // je nach action eigenes Temp verzeichnis unter dem JOB_ROOT anlegen
            string ExpoProcessTemp_DP = this.TempDirGet(ref ObjectData_p);
            PrintObjectValue(PrintType_enum.Verbose, "Proc. Temp DP", ExpoProcessTemp_DP);
            // The temp-directory setting is changed only for objects whose default results are all
            // OK.
            if (ObjectData_p.ProcessData_Obj.ResGroups.Default.EntireResOK())
                GlobalTools_PLM.TCNXOS_TMP_DIR_SET(ExpoProcessTemp_DP);
            #region "Exec Action for Object""
            if (ObjectData_p.ProcessData_Obj.ResGroups.Default.EntireResOK())
            {
                ExecuteObject(ref ObjectData_p, ref ExpoProcessTemp_DP);
            }
            #endregion

            ObjectData_p.ProcessData_Obj.ProcessTimeEnd = Microsoft.VisualBasic.DateAndTime.Now;
            // ********* ##################  ACTION ###################
            PrintObjectValue(PrintType_enum.DoPrint, "End XXX for", ObjectData_p.ObjectCliName);
            // ********* ##################  ACTION ###################
            #endregion
        }

        /// <summary>
        /// Builds JobRoot_DP plus "ItemName_Rev_Type", with characters not allowed in file names
        /// replaced by "_"; for example item P100, rev A and type master give "P100_A_master". If
        /// creation fails, the error is printed and the path is still returned.
        /// </summary>
        private string TempDirGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            string tempDir = Path.Combine(CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}_{2}", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev, ObjectDataSetCur_Obj_p.ObjectUgMaster_Type), "_"));

            try
            {
                // CreateDirectory does nothing if the directory already exists.
                Directory.CreateDirectory(tempDir);
            }
            catch (Exception ex)
            {
                PrintObjectValue(PrintType_enum.DoPrintERR, "Error on creating directory", tempDir);
                PrintObjectValue(PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
            }
            return tempDir;
        }

        private void ExecuteObject(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_p, ref string ExpoProcessTemp_DP_p)
        {
            string FullScriptLog_DPNE = XXX_Action_file_DPNE_Get(ref ObjectData_p, ExpoProcessTemp_DP_p);
            // one para. log file per object
            string Para_log_DPNE = Para_log_DPNE_Get(ref ObjectData_p, ExpoProcessTemp_DP_p);

            // **** exec shell command
            var ExecError_DP = "";
            var shellStdError_s = "";
            // The timeout is configured in seconds; for example 90 becomes 90000 ms when it is
            // passed to ShellExecute below.
            TimeSpan ShellMaxDuration_TS = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
            string CmdJobLog_DPNE = CmdJobLogGet(ExpoProcessTemp_DP_p);
            string CmdErrorOutputLog_DPNE = CmdErrorOutputLogGet(ExpoProcessTemp_DP_p);
            // If no program path is configured, a default is resolved by expanding %TC_ROOT% and
            // written back into the global setting, so every later object reuses it.
            if (CLAGlobal.Instance.ShellExecProg_DPNE.Trim() == "")
                CLAGlobal.Instance.ShellExecProg_DPNE = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(@"%TC_ROOT%\bin\XX.exe");
            // For item P100, rev A this gives -item="P100" -rev="A" -transfermode="P100".
            var ShellExecFile_Args = string.Format("-item=\"{0}\" -rev=\"{1}\"", ObjectData_p.ObjectCliNameParse_Obj.Item, ObjectData_p.ObjectCliNameParse_Obj.Rev);
            ShellExecFile_Args += $" -transfermode=\"{ObjectData_p.ObjectCliNameParse_Obj.Item}\"";
            // Extra arguments are appended with their surrounding single quotes stripped and no
            // separating space added, so the configured value must start with one.
            if (CLAGlobal.Instance.ShellExecArguments.Trim() != "")
                ShellExecFile_Args += CLAGlobal.Instance.ShellExecArguments.Trim('\'');
            // ################ -u"uu1" -p"pp1" -g"gg1" ###################################
            ShellExecFile_Args += string.Format(" -u=\"{0}\" {1} -g=\"{2}\"", CLAGlobal.Instance.u, CLAGlobal.Instance.p_pf_PwOptGet, CLAGlobal.Instance.g);
            VALSALOR.Tools.JF_Return_cls ret = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool bStdOutputDisplayPrint = false;
                // The checked cast throws OverflowException for a timeout above int.MaxValue
                // milliseconds (about 24.8 days); the catch below records that exception on KEY1.
                ret = JobManager.CmdTools.Controller.Tools.ShellExecute(
                            "xx_Action:" + ObjectData_p.ObjectCliNameParse_Obj.ItemRev,
                            CLAGlobal.Instance.ShellExecProg_DPNE,
                           ShellExecFile_Args,
                           ref bStdOutputDisplayPrint
                           , ref ExecError_DP
                           , ref shellStdError_s
                           , checked((int)Math.Round(Math.Floor(ShellMaxDuration_TS.TotalMilliseconds)))
                          );
                // A nonzero exit code marks the object's KEY1 section with code "0001" and a
                // message such as "ERR:3" for exit code 3. Exit code 0 sets the section to its
                // default OK state.
                if (ret.ResultCode != 0)
                {
                    // **** Falls das Skript schlecht verläuft, protokollieren wir das separat
                    // **** Res-Gruppe Laden
                    var ResGr = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSec1.Key);
                    ResGr.ResCode = "0001"; // "0001"ist belegt mit ERROR
                    ResGr.ResMsg = "ERR:" + ret.ResultCode;
                }
                else
                {
                    // **** Erfolg-Melden
                    ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec1.Key).SetDefaultOk();
                }
            }
            catch (Exception ex)
            {
                PrintObjectValue(PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
                // Any exception during the shell run is recorded on the object's KEY1 section, so
                // Run's loop continues with the next object.
                ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSec1.Key).SetDefaultException(ex);
            }

        }

        private string Para_log_DPNE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            // The format string has no placeholders, so the item and revision are ignored and
            // every object gets "01_ExpoXML_Log.txt" inside its own temp directory.
            return System.IO.Path.Combine(tempDir_DP_p, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(String.Format("01_ExpoXML_Log.txt", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev), "_"));
        }

        private string CmdJobLogGet(string tempDir_DP_p)
        {
            // Fixed file name inside the object's temp directory.
            return System.IO.Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }

        private string XXX_Action_file_DPNE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string ExpoProcessTemp_DP)
        {
            return System.IO.Path.Combine(ExpoProcessTemp_DP, Para_xml_file_NE_Get(ref ObjectDataSetCur_Obj_p));
        }

        public static string Para_xml_file_NE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // Gives "ItemName_Rev.xml" with forbidden characters replaced by "_"; for example item
            // P100, rev A gives "P100_A.xml".
            return VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}.xml", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev), "_");
        }

    }

}
