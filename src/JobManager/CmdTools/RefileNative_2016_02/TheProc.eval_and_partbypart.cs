/*
 * Drives a command-line re-file converter over every part of the current job and records how each
 * run went. Run walks the job's parts in order and calls nRfRunEvalForObject for each one. That
 * method resets the shared result sections, picks a per-part temp folder, runs the converter
 * through nRfRun and then grades the converter's log in EvalResult. The steps talk to each other
 * through an nRfFiles_cls of paths and through the section fields that both write into. After the
 * loop, Run works out each part's state, fills in any end time that was never set, and writes the
 * job result.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.IO;

using System.ServiceModel;

using System.Transactions;


using VALSALOR.PlmJobManager.JobServer;

using VALSALOR;
using VALSALOR.Tools;

using JobManager.CmdTools.Controller;

using JobManagerResultSections;

namespace JobManager.CmdTools.RefileNative_2016_02
{
    /// <summary>
    /// Runs the external re-file converter for every part of the job, one after another, and grades
    /// each run from the converter's log. The result sections live in this instance and are made
    /// anew for every part, so one part's failure does not stop the next.
    /// </summary>
    public class PartByPart_and_EVAL_cls
    {
        /// <summary>
        /// Holds the settings this class reads: target folder, replace rule, extra converter
        /// parameters, program path and cache folder.
        /// </summary>
        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Built once with two fixed identifiers; only its list of sections is cleared and filled
        /// again for each part.
        /// </summary>
        private ResultSecs_cls ResultSecs_Obj;

        private ResultSec_cls MtoAr_ResultSec_Obj;
        /// <summary>
        /// Each of these points at one entry in ResultSecs_Obj's list and is pointed at a new entry
        /// by ResetToDefaultValues, so a write always lands in the current part's result.
        /// </summary>
        private ResultSec_cls nRfRun_ResultSec_Obj;
        private ResultSec_cls EvalByteBefor_ResultSec_Obj;
        private ResultSec_cls EvalByteAfter_ResultSec_Obj;
        private ResultSec_cls EvalByteDif_ResultSec_Obj;
        private ResultSec_cls nRfLogEval_ResultSec_Obj;
        private ResultSec_cls EvalDura_ResultSec_Obj;

        /// <summary>
        /// The section list is created here, and ResetToDefaultValues fills it for the first time;
        /// every part then clears and refills this same list.
        /// </summary>
        public PartByPart_and_EVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            this.ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("nRfPbyP", "nRfPbyP-0001");
            this.CLAs_Obj = CLAs_Obj_p;
            this.ResetToDefaultValues();
        }

        /// <summary>
        /// Empties the section list and adds the six sections again. The fields below then point at
        /// the new objects, so this runs before each part is processed.
        /// </summary>
        public void ResetToDefaultValues()
        {
            this.ResultSecs_Obj.ResultSec_Objs.Clear();

            nRfLogEval_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("nRfLog", "0", "~", false);
            nRfRun_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("nRfRun", "0", "~", false);
            EvalByteBefor_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("ByteBeforRf", "0", "~", false);
            EvalByteAfter_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("ByteAfterRf", "0", "~", false);
            EvalByteDif_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("ByteDifRf", "0", "~", false);
            EvalDura_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Dura", "0", "~", false);
        }

        /// <summary>
        /// Returns the result of JobData2Result_Write when everything succeeds; an exception from
        /// any step ends up in Ex instead.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            try
            {
                // A 1-based counter so the console can show "3/10" while the parts go by.
                int PartNinProcess = 0;
                foreach (var ObjectDataSetItem_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var ObjectDataSetCur_Obj = ObjectDataSetItem_Obj;
                    PartNinProcess = PartNinProcess + 1;
                    // If an exception escapes a part here, the loop stops, the catch below takes
                    // it, and the job result is not written.
                    this.nRfRunEvalForObject(ref ObjectDataSetCur_Obj, PartNinProcess, CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Count);
                }

                ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();

                //> Check ResultData and set NullTimes
                foreach (var ObjectDataSetItem_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var ObjectDataSetCur_Obj = ObjectDataSetItem_Obj;
                    // The state column must be copied onto the part before ProcessStateInterpreted
                    // runs, because that call receives the part.
                    ObjectDataSetCur_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    ObjectDataSetCur_Obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);


                    // An end time that still equals the date compared here is set to now, so every
                    // part leaves with an end time.
                    if (DateTime.Compare(ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0)
                    {
                        ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                    }
                }

                // The job's overall end time is stamped just before the result is written, so the
                // write can include it.
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;
                JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write();

            }
            catch (Exception exp)
            {
                JF_Return_Obj.Ex = exp;
            }

            return JF_Return_Obj;
        }

  
        /// <summary>
        /// Handles one part and returns the shared ResultSecs_Obj; the next call clears that same
        /// list, so a caller has to read it before processing the next part.
        /// </summary>
        public JobManagerResultSections.ResultSecs_cls nRfRunEvalForObject(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, int PartNinProcess_p, int PartsNToProcess_p)
        {
            nRfFiles_cls nRfFiles_Obj = new nRfFiles_cls();
            this.ResetToDefaultValues();

            // Separator lines are printed between parts, so none come before the first part.
            if (PartNinProcess_p > 1)
            {
                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '+', "");
                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.', "");
            }

            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Nativ Refile Part", ObjectDataSetCur_Obj_p.ObjectCliName, true, "");
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Process Part", string.Format("{0}/{1}", PartNinProcess_p, PartsNToProcess_p), true, "");
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessTimeStart = DateTime.Now;

            // The indexer builds the temp folder from the part's file name and creates it, caching
            // the path per ObjectCliName.
            nRfFiles_Obj.nRfPartTemp_DP_p = this[ObjectDataSetCur_Obj_p];
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "nRfPartTemp_DP", nRfFiles_Obj.nRfPartTemp_DP_p, true, "");

            // The indexer has just tried to create this folder, so a folder missing at this point
            // means it could not be made; the part then gets Run-0001 and the converter is not
            // run.
            if (!System.IO.Directory.Exists(nRfFiles_Obj.nRfPartTemp_DP_p))
            {
                nRfRun_ResultSec_Obj.ResCode = "Run-0001";
                nRfRun_ResultSec_Obj.ResMsg = "ERR:Create JobTemp";
            }
            else
            {
                // EntireResOK reflects every section of this part as it currently stands. The
                // converter only runs while no section reports a failure.
                if (ResultSecs_Obj.EntireResOK() == true)
                {
                    // The section codes are checked again before each step, so a step only runs
                    // while nothing has failed so far.
                    GlobalTools_PLM.NXOS_TMP_DIR_SET(nRfFiles_Obj.nRfPartTemp_DP_p);
                }

                if (ResultSecs_Obj.EntireResOK() == true)
                {
                    nRfRun(ref ObjectDataSetCur_Obj_p, nRfFiles_Obj);
                }

                // The log is graded even when nRfRun did not run or failed, so the log section can
                // add its own code next to RUN-0002 or RUN-0003.
                this.EvalResult(ref ObjectDataSetCur_Obj_p, nRfFiles_Obj);
            }

            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            try
            {
                // Duration in seconds with two decimals, e.g. a start at 10:00:00 and an end at
                // 10:00:12.345 gives "12.35" (the decimal mark follows the current culture).
                EvalDura_ResultSec_Obj.ResMsg = ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessTimeEnd.Subtract(ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessTimeStart).TotalSeconds.ToString("0.00");
            }
            catch (Exception)
            {
            }

            // Message and codes gather every section, and the codes are joined with ':'; the
            // warning flag is only set when all sections are OK.
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg(false);
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes(false, ':');
            if (ResultSecs_Obj.EntireResOK() == true) ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();

            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "P.End", ObjectDataSetCur_Obj_p.ObjectCliName, true, "");

            return ResultSecs_Obj;
        }

        /// <summary>
        /// Holds the ObjectCliName of the last lookup; it starts empty, so the first part with a
        /// non-empty name always builds its path.
        /// </summary>
        private string nRfObjRunTempDirGetLast = "";

        private string nRfObjRunTempDirGet_DP_r;

        /// <summary>
        /// Gives back the part's work folder below JobRoot_DP, named after the part file's name
        /// without extension, with forbidden characters replaced by "_". The path is rebuilt and
        /// the folder created only when ObjectCliName changes from the previous call; otherwise the
        /// cached path is returned.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("nRfObjRunTempDirGet")]
        public string this[VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p]
        {
            get
            { 
                if (nRfObjRunTempDirGetLast != ObjectDataSetCur_Obj_p.ObjectCliName)
                {
                    nRfObjRunTempDirGetLast = ObjectDataSetCur_Obj_p.ObjectCliName;
                    nRfObjRunTempDirGet_DP_r = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectDataSetCur_Obj_p.ObjectFs_NE)), "_"));
                    VALSALOR.Tools.JF_ToolsFile.DirCreate(nRfObjRunTempDirGet_DP_r);
                }
                return nRfObjRunTempDirGet_DP_r;
            }
        }


        /// <summary>
        /// Builds the converter command line, prepares the target path and environment, launches
        /// the program with a time limit, and fills the run and byte sections from what it
        /// returned.
        /// </summary>
        private void nRfRun(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p,
                            nRfFiles_cls nRfFiles_Obj_p)
        {
            string CmdLinePar = "";
            string CmdLineParSmall = "";

            string target_nf = "";
            string target_dp = "";

            string nRfChildOut = "";
            string nRfChildErr = "";

            // The time limit comes from the global ShellMaxDurationSEC; it is turned into
            // milliseconds further down.
            System.TimeSpan nRfMaxDurationTS = System.TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);              
            
            // gen nRf LOG Path
            nRfFiles_Obj_p.nRfPara_ll_nRflog_DPNE = nRflog1_DPNE_Get(nRfFiles_Obj_p.nRfPartTemp_DP_p, ref ObjectDataSetCur_Obj_p);
            // gen nRf LOG Branelor Path
            nRfFiles_Obj_p.nRfPara_branelor_nRflog_DPNE = nRflog2_branelor_DPNE_Get(nRfFiles_Obj_p.nRfPartTemp_DP_p, ref ObjectDataSetCur_Obj_p);
            // gen nRf nRfCMDStdOutputLog Path
            nRfFiles_Obj_p.CmdStdOutputLog_DPNE = CmdStdOutputLogGet(nRfFiles_Obj_p.nRfPartTemp_DP_p);
            // gen nRf nRfCMDERROutputLog Path
            nRfFiles_Obj_p.CmdErrOutputLog_DPNE = CmdERROutputLogGet(nRfFiles_Obj_p.nRfPartTemp_DP_p);

            VALSALOR.Tools.JF_FileDef_cls File_Obj = new VALSALOR.Tools.JF_FileDef_cls(ObjectDataSetCur_Obj_p.ObjectFs_DPNE);
            VALSALOR.Tools.JF_FileDef_cls Target_File_Obj = null;

            // String.Format turns a null RfTarget_DP into "", so the check below treats null and
            // empty alike.
            target_nf = String.Format("{0}", CLAs_Obj.RfTarget_DP);

            // CmdLinePar gets full quoted paths for the real call, while CmdLineParSmall is the
            // shortened form with paths shown as "..", used for printing and stored as
            // ProcessCMDLine.
            CmdLinePar = CmdLinePar + string.Format(" \"{0}\"", File_Obj.File_DPNE);

            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "source file", File_Obj.File_DPNE, true, "");
            if (target_nf != "")
            {
                // A target folder wins over the replace rule: the source file name is kept and
                // placed in that folder, e.g. source \in\a.prt with target folder \out gives
                // \out\a.prt.
                target_nf = System.IO.Path.Combine(CLAs_Obj.RfTarget_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(ObjectDataSetCur_Obj_p.ObjectFs_DPNE));
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "-o", "Using target dir", true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, " target dir", CLAs_Obj.RfTarget_DP, true, "");
            }
            else if (CLAs_Obj.RfTargetReplSource_DP != "" & CLAs_Obj.RfTargetReplSourceWith_DP != "")
            {
                // The replace rule only applies when both of its settings are non-empty; e.g.
                // replacing \in with \out turns \in\sub\a.prt into \out\sub\a.prt.
                target_nf = File_Obj.File_DPNE.Replace(CLAs_Obj.RfTargetReplSource_DP, CLAs_Obj.RfTargetReplSourceWith_DP);

                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "-o", "Using target replace roule", true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, " replace source", CLAs_Obj.RfTargetReplSource_DP, true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, " replace source with", CLAs_Obj.RfTargetReplSourceWith_DP, true, "");
            }
            
            // A separate target is used only when it differs from the source, ignoring case;
            // otherwise the converter gets no -o and works in the source's folder.
            if (target_nf != "" & File_Obj.File_DPNE.ToUpper() != target_nf.ToUpper())
            {
                target_dp = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(target_nf);

                VALSALOR.Tools.JF_ToolsFile.DirCreate(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(target_nf));
                // Only set on this branch, so EvalResult's fallback search in a subfolder is
                // limited to runs that had a separate target.
                nRfFiles_Obj_p.PartTargetRefile_DP = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(target_nf);

                CmdLinePar = CmdLinePar + string.Format(" -o \"{0}\"", target_nf);
                CmdLineParSmall = CmdLineParSmall + string.Format(" -0 ..");

                // An existing file at the target is renamed with its last write time added to its
                // name, so the converter does not write over it.
                if (System.IO.File.Exists(target_nf))
                {
                    VALSALOR.Tools.JF_FileDef_cls File_Obj_Exists = new VALSALOR.Tools.JF_FileDef_cls(target_nf);

                    System.IO.File.Move(target_nf, VALSALOR.Tools.JF_ToolsFile.ParsePath_NExtendWithDateAndTime(target_nf, File_Obj_Exists.DateTimeGet_LastWriteTime, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat_enum.Format_YYMMDDHM));
                }

                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "final target file", target_nf, true, "");

            }
            else
            {
                target_dp = File_Obj.File_DP;
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "final target file", File_Obj.File_DPNE, true, "");
            }

            if(String.IsNullOrEmpty(CLAs_Obj.RfParam)== false)
            {
                CmdLinePar = CmdLinePar + " " + CLAs_Obj.RfParam;
                CmdLineParSmall = CmdLineParSmall + " " + CLAs_Obj.RfParam;

                // When RfParam contains -convert_branelor, the branelor log path is inserted right after it.
                // Replace changes every occurrence of the flag.
                if(CmdLinePar.Contains("-convert_branelor"))
                {
                    CmdLinePar = CmdLinePar.Replace("-convert_branelor", String.Format("-convert_branelor \"{0}\"", nRfFiles_Obj_p.nRfPara_branelor_nRflog_DPNE));
                }
            }

            // The -ll log option always comes last, after any user parameters.
            CmdLinePar = CmdLinePar + String.Format(" -ll \"{0}\"", nRfFiles_Obj_p.nRfPara_ll_nRflog_DPNE);
            CmdLineParSmall = CmdLineParSmall + " -ll ..";

            VALSALOR.Tools.JF_Return_cls JF_Return_N = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // The source size is taken before the converter runs, as the baseline for the
                // difference below.
                EvalByteBefor_ResultSec_Obj.ResMsg = File_Obj.SizeInByte.ToString();

                // Process-level variables are passed on to the launched program; each folder is
                // set under two names.
                System.Environment.SetEnvironmentVariable("JobMgr_nRfSource_DP", File_Obj.File_DP, EnvironmentVariableTarget.Process);
                System.Environment.SetEnvironmentVariable("JobMgr_NxSource_DP", File_Obj.File_DP, EnvironmentVariableTarget.Process);

                System.Environment.SetEnvironmentVariable("JobMgr_nRfTarget_DP", target_dp, EnvironmentVariableTarget.Process);
                System.Environment.SetEnvironmentVariable("JobMgr_NxTarget_DP", target_dp, EnvironmentVariableTarget.Process);

                // The cache variable is only set when it is configured, so otherwise a value set
                // earlier in this process stays in place.
                if (CLAs_Obj.RfEnv_JobMgr_nRfNXcash_DP != "")
                {
                    System.Environment.SetEnvironmentVariable("JobMgr_nRfNXcash_DP", CLAs_Obj.RfEnv_JobMgr_nRfNXcash_DP, EnvironmentVariableTarget.Process);
                    System.Environment.SetEnvironmentVariable("JobMgr_NXcash_DP", CLAs_Obj.RfEnv_JobMgr_nRfNXcash_DP, EnvironmentVariableTarget.Process);
                }

                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.', "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_nRfSource_DP", System.Environment.GetEnvironmentVariable("JobMgr_nRfSource_DP"), true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_nRfTarget_DP", System.Environment.GetEnvironmentVariable("JobMgr_nRfTarget_DP"), true, "");
                if (!String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("JobMgr_nRfNXcash_DP")))
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_nRfNXcash_DP", System.Environment.GetEnvironmentVariable("JobMgr_nRfNXcash_DP"), true, "");
                }
                else
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "ENV:JobMgr_nRfNXcash_DP", "is not used", true, "");
                }


                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.', "");

                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "nRf Params", CmdLineParSmall, true, "");
                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.', "");
                ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessCMDLine = CmdLineParSmall.Trim();

                string FileName = "Nativ Rf:" + File_Obj.File_DPNE;
                string ExePath = CLAs_Obj.RfProg_Use_DPNE;
                string CmdLineArgs = CmdLinePar.Trim();
                bool outChild = false;
                // Timeout in milliseconds, e.g. 600 seconds gives 600000; a setting beyond the
                // Int32 range makes Convert.ToInt32 throw, and the catch records RUN-0003.
                int Dura = Convert.ToInt32(Math.Round(Math.Floor(nRfMaxDurationTS.TotalMilliseconds)));
                int? ExeMaxDurationMilliSec = null;


                JF_Return_N = Controller.Tools.ShellExecute(FileName, ExePath, CmdLineArgs, ref outChild, ref nRfChildOut, ref nRfChildErr, Dura, null, ExeMaxDurationMilliSec, "", "", "");

                // The output is measured at the separate target when there is one, or at the
                // source file when it was changed in place.
                if (String.IsNullOrEmpty(target_nf) == false)
                {
                    Target_File_Obj = new VALSALOR.Tools.JF_FileDef_cls(target_nf);
                }
                else
                {
                    Target_File_Obj = new VALSALOR.Tools.JF_FileDef_cls(File_Obj.File_DPNE);
                }

                nRfFiles_Obj_p.PartSourceRefile_DPNE = File_Obj.File_DPNE;
                nRfFiles_Obj_p.PartTargetRefile_DPNE = Target_File_Obj.File_DPNE;
                EvalByteAfter_ResultSec_Obj.ResMsg = Target_File_Obj.SizeInByte.ToString();
                // Size difference after minus before, e.g. 1000 bytes before and 1200 after gives
                // "200".
                EvalByteDif_ResultSec_Obj.ResMsg = (Target_File_Obj.SizeInByte - File_Obj.SizeInByte).ToString();

                // link
                ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(nRfFiles_Obj_p.nRfPara_ll_nRflog_DPNE);

                // A non-zero return from the shell call sets both byte results back to "0" and
                // records RUN-0002 with the shell's message.
                if (JF_Return_N.ResultCode != 0)
                {
                    EvalByteAfter_ResultSec_Obj.ResMsg = "0";
                    EvalByteDif_ResultSec_Obj.ResMsg = "0";

                    nRfRun_ResultSec_Obj.ResCode = "RUN-0002";
                    nRfRun_ResultSec_Obj.ResMsg = "ERR:" + JF_Return_N.ResultMsg.ToString();
                }
                else
                {
                    nRfRun_ResultSec_Obj.ResCode = "0";
                    nRfRun_ResultSec_Obj.ResMsg = "OK";
                }

            }
            catch (Exception exp)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", exp.Message, true, "");

                nRfRun_ResultSec_Obj.ResCode = "RUN-0003";
                nRfRun_ResultSec_Obj.ResMsg = "EXP:" + exp.Message;
            }
        }

        /// <summary>
        /// Searches the -ll log for the line naming the target file and grades the run from the
        /// next two lines. The result goes to the nRfLog section and to the return value, and the
        /// part's ObjectFs_DPNE is updated from the log.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls EvalResult(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p,
                                                  nRfFiles_cls nRfFiles_Obj_p)
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            string ResCode = "";
            string ResMsg = "";

            int li = 0;
            bool res_exists = false;
            bool TargetExists_bol = false;


            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls FileProcessing_nRfToRead_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(nRfFiles_Obj_p.nRfPara_ll_nRflog_DPNE);

            try
            {
              // The log is only read when nothing has been loaded yet and the file exists; a
              // missing log leaves the line list empty, which leads to nRfLog-0002.
              if(FileProcessing_nRfToRead_Obj.nLines==0 && FileProcessing_nRfToRead_Obj.FileDef.File_Exists==true)
                {
                    FileProcessing_nRfToRead_Obj.FileReadAllText();
                }


                for (li = 0; li <= FileProcessing_nRfToRead_Obj.ListOfString_LinesWithOutEmpty_TextLines.Count - 1; li++)
                {
                    string TextLine_str = FileProcessing_nRfToRead_Obj.ListOfString_LinesWithOutEmpty_TextLines[li];
                    string TextLine_CompareUpper_str = TextLine_str.ToUpper().Trim();
                    // The look-ahead index is held at the last line, so near the end of the log
                    // the next lines repeat the last one and never go past it.
                    string TextLine_Plus1_CompareUpper_str = FileProcessing_nRfToRead_Obj.ListOfString_LinesWithOutEmpty_TextLines[System.Math.Min(li + 1, FileProcessing_nRfToRead_Obj.ListOfString_LinesWithOutEmpty_TextLines.Count - 1)].ToUpper().Trim();
                    // Unlike the line above, this one is not upper-cased, so the message matches
                    // below are case-sensitive.
                    string TextLine_Plus2_CompareUpper_str = FileProcessing_nRfToRead_Obj.ListOfString_LinesWithOutEmpty_TextLines[System.Math.Min(li + 2, FileProcessing_nRfToRead_Obj.ListOfString_LinesWithOutEmpty_TextLines.Count - 1)].Trim();


                    // The first line that ends with the target's file name, ignoring case, counts
                    // as the result entry.
                    if (TextLine_CompareUpper_str.EndsWith(nRfFiles_Obj_p.PartTargetRefile_NE.ToUpper()))
                    {
                        res_exists = true;
                        // The part's path is taken from this log line using the "  File Name: "
                        // marker.
                        ObjectDataSetCur_Obj_p.ObjectFs_DPNE = VALSALOR.Tools.JF_ToolsString.StringTrimOnWordL(TextLine_str, "  File Name: ", "").Trim();
                        TargetExists_bol = System.IO.File.Exists(nRfFiles_Obj_p.PartTargetRefile_DPNE);

                        // A pass needs both a "PASS" at the end of the next line and the target
                        // file on disk.
                        if (TextLine_Plus1_CompareUpper_str.EndsWith("PASS") && TargetExists_bol == true)
                        {
                            JF_Return_Obj.ResetResultValuesToOk();
                            ResCode = "0";
                            ResMsg = "OK";
                        }
                        else
                        {
                            ResCode = "1";
                            // The message is the line two after the match, with trailing dots
                            // removed before it is compared to the known texts.
                            ResMsg = TextLine_Plus2_CompareUpper_str.TrimEnd('.');
                            if (ResMsg == "Update undo happened")
                            {
                                ResCode = "2";
                            }

                            if (ResMsg == "Read-only part is modified, it will not be possible to save the changes")
                            {
                                ResCode = "4";
                            }

                            if (ResMsg == "Internal error")
                            {
                                ResCode = "8";
                            }


                            if (ResMsg == "No function has been supplied to put up an EDU option callback")
                            {
                                ResCode = "16";
                            }

                            if (ResMsg == "Internal error: memory access violation")
                            {
                                ResCode = "32";
                            }

                            // A missing target file overrides any earlier code with 64, and its
                            // text replaces the log message.
                            if (TargetExists_bol == false)
                            {
                                TextLine_Plus2_CompareUpper_str = "Refiled Part File not found";
                                ResCode = "64";

                                if (nRfFiles_Obj_p.PartTargetRefile_DP != "")
                                {
                                    ObjectDataSetCur_Obj_p.ObjectFs_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(nRfFiles_Obj_p.PartTargetRefile_DP, nRfFiles_Obj_p.PartTargetRefile_NE);
                                }

                            }

                            // The code is joined to the untrimmed line, e.g. "Internal error."
                            // becomes ResCode 8 and ResMsg "8:Internal error.".
                            ResMsg = String.Format("{0}:{1}", ResCode, TextLine_Plus2_CompareUpper_str);
                            int DefaultResultCode = 1;
                            // The code is turned into an int and falls back to 1 when it cannot be
                            // parsed.
                            JF_Return_Obj.ResultCode = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(ResCode, ref DefaultResultCode);

                        }

                        // The loop stops at the first matching line either way; if no path was
                        // found, the bare target file name is stored.
                        if (ObjectDataSetCur_Obj_p.ObjectFs_DPNE.Trim() != "")
                        {
                            break;
                        }
                        else
                        {
                            ObjectDataSetCur_Obj_p.ObjectFs_DPNE = nRfFiles_Obj_p.PartTargetRefile_NE;
                            break;

                        }
                    }
                }

                if (res_exists == false)
                {
                    ResCode = "nRfLog-0002";
                    // Names the log by its parent folder and file name, e.g. ".\a\nRfLog1_a.txt".
                    ResMsg = String.Format("{0}", "NO nRf.Result found in:." + System.IO.Path.DirectorySeparatorChar + VALSALOR.Tools.JF_ToolsFile.ParsePath_PTop(FileProcessing_nRfToRead_Obj.FileDef.File_DPNE) + System.IO.Path.DirectorySeparatorChar + FileProcessing_nRfToRead_Obj.FileDef.File_NE);
                }

                JF_Return_Obj.ResultCodeAsString = ResCode;
                JF_Return_Obj.ResultMsg = ResMsg;

                nRfLogEval_ResultSec_Obj.ResMsg = ResMsg;
                nRfLogEval_ResultSec_Obj.ResCode = ResCode;

            }
            catch (Exception exp123)
            {
                nRfLogEval_ResultSec_Obj.ResMsg = "EXP";
                nRfLogEval_ResultSec_Obj.ResCode = "nRfLog-0001";
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "EXP", nRfFiles_Obj_p.nRfPara_ll_nRflog_DPNE, true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ex.Message", exp123.Message, true, "");
            }

            // The log link is set even after an exception, so every part points at its converter
            // log.
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(nRfFiles_Obj_p.nRfPara_ll_nRflog_DPNE);

            return JF_Return_Obj;

        }

        #region LogFile
        /* get file names */
        private string nRflog1_DPNE_Get(string tempDir_DP_p, ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // e.g. a part file a.prt in the temp folder gives nRfLog1_a.txt.
            return System.IO.Path.Combine(tempDir_DP_p, String.Format("nRfLog1_{0}.txt", VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectDataSetCur_Obj_p.ObjectFs_NE), "_")));
        }
        private string nRflog2_branelor_DPNE_Get(string tempDir_DP_p, ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, String.Format("nRfLog2_branelor_{0}.txt", VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectDataSetCur_Obj_p.ObjectFs_NE), "_")));
        }
        private string CmdStdOutputLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "zz_nRfCMDStdOutputLog.txt");
        }
        private string CmdERROutputLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "zz_nRfCMDERROutputLog.txt");
        }

        /// <summary>
        /// Holds the paths for one part; a new one is made for each part, and its values start as
        /// "" so the checks against "" work.
        /// </summary>
        public class nRfFiles_cls
        {
            public nRfFiles_cls()
            {
                this.ResetToDefaultValue();
            }

            public void ResetToDefaultValue()
            {
                nRfPartTemp_DP_p= "";
                nRfPara_ll_nRflog_DPNE = "";
                nRfPara_branelor_nRflog_DPNE = "";

                PartSourceRefile_DPNE = "";
                PartTargetRefile_DP = "";
                PartTargetRefile_DPNE = "";

                CmdStdOutputLog_DPNE = "";
                CmdErrOutputLog_DPNE = "";
            }
            private string _nRfPartTemp_DP_p;
            public string nRfPartTemp_DP_p { get { return this._nRfPartTemp_DP_p; } set { this._nRfPartTemp_DP_p = value; } }
            private string _PartSourceRefile_DPNE;
            public string PartSourceRefile_DPNE { get { return this._PartSourceRefile_DPNE; } set { this._PartSourceRefile_DPNE = value; } }
            private string _PartTargetRefile_DP;
            public string PartTargetRefile_DP { get { return this._PartTargetRefile_DP; } set { this._PartTargetRefile_DP = value; } }
            private string _PartTargetRefile_DPNE;
            public string PartTargetRefile_DPNE { get { return this._PartTargetRefile_DPNE; } set { this._PartTargetRefile_DPNE = value; } }
            /// <summary>
            /// Worked out from PartTargetRefile_DPNE on each read, so it is only meaningful after
            /// nRfRun has set that path.
            /// </summary>
            public string PartTargetRefile_NE { get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(this.PartTargetRefile_DPNE); } }
       
            private string _nRfPara_ll_nRflog_DPNE;
            public string nRfPara_ll_nRflog_DPNE { get { return this._nRfPara_ll_nRflog_DPNE; } set { this._nRfPara_ll_nRflog_DPNE = value; } }
            private string _nRfPara_branelor_nRflog_DPNE;
            public string nRfPara_branelor_nRflog_DPNE { get { return this._nRfPara_branelor_nRflog_DPNE; } set { this._nRfPara_branelor_nRflog_DPNE = value; } }
            private string _CmdStdOutputLog_DPNE;
            public string CmdStdOutputLog_DPNE { get { return this._CmdStdOutputLog_DPNE; } set { this._CmdStdOutputLog_DPNE = value; } }
            private string _CmdErrOutputLog_DPNE;
            public string CmdErrOutputLog_DPNE { get { return this._CmdErrOutputLog_DPNE; } set { this._CmdErrOutputLog_DPNE = value; } }
        }
        #endregion
    }
}
