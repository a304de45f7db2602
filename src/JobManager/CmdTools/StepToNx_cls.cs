/*
 * Converts each STEP file in the global job data into an NX part by running an external
 * translator, and records every outcome as codes in per-object result sections. Run first copies a
 * default result group into every object and calls StepPrgPrepare once; that call picks the
 * translator executable, copies its directory and the two template .prt files into a local
 * directory, and fills the file-definition fields. Only then does Run call RunForObject, and
 * through it StepToNxExecute, for each object. That method builds a temp directory and rewrites
 * the parameter file. It copies the source, runs the translator, checks its log, optionally
 * renames the part, and copies it to the target. The result sections created in the constructor
 * act as keys for ResSecGet. Results are written once at the end of Run.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic;
using JobManager.CmdTools.Controller;
using JobManagerResultSections;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.NxDataProcessing_2013_09;


namespace JobManager.CmdTools
{
    /// <summary>
    /// Holds one job's translator setup, shared by all objects; StepPrgPrepare must fill
    /// StepExeL_fd before any object is converted.
    /// </summary>
    public class StepToNx_cls
    {
        #region "Basics"

        /// <summary>
        /// Options object handed to the constructor; it supplies the step version, template paths,
        /// job temp directory, timeout and, through its indexer, the target path of each NX part.
        /// </summary>
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Builds the "GrDef" group with four sections, each starting at code "0", and empty file
        /// definitions so StepPrgPrepare can set paths on them directly. The options object is only
        /// stored; the ref parameter is not reassigned.
        /// </summary>
        public StepToNx_cls(ref CLAs_cls CLAs_Obj_p)
        {
            ResGroupDefault = new ResultSecs_cls("GrDef", "0");
            RSecStep2NX = ResGroupDefault.AddNewResultSection("St2NX", "0");
            RSecStep2NxLog = ResGroupDefault.AddNewResultSection("StLOG", "0");
            RSecNxRename = ResGroupDefault.AddNewResultSection("NxRename", "0");
            RSecNxMoveToArchiv = ResGroupDefault.AddNewResultSection("NxMove", "0");

            StepExeS_fd = new JF_FileDef_cls();
            StepExeL_fd = new JF_FileDef_cls();
            PrtTemplate_mm_ProcessL_fp = new JF_FileDef_cls();
            PrtTemplate_in_ProcessL_fp = new JF_FileDef_cls();


            // Placeholder only; Run replaces it with the result of StepPrgPrepare before it is
            // read.
            StepPrgPrepare_r = new JF_Return_cls();

            this.CLAs_Obj = CLAs_Obj_p;
        }

        /// <summary>
        /// Template group copied into every object's process data in Run, so each object owns the
        /// four sections looked up later.
        /// </summary>
        private ResultSecs_cls ResGroupDefault;
        /// <summary>
        /// Main conversion outcome; codes set on it are 10, 11, 12 and 13 in StepToNxExecute, 20 in
        /// its catch block and 90 in Run when preparation fails.
        /// </summary>
        private ResultSec_cls RSecStep2NX;
        /// <summary>
        /// Log outcome: code 14 when the translator log is missing, 06 for ERROR lines and 07 for
        /// bad solid counts in EvalLogFile.
        /// </summary>
        private ResultSec_cls RSecStep2NxLog;
        /// <summary>
        /// Rename outcome: "NO", "YES:OK" or "YES:ERR" variants, the last carrying the tool's
        /// result code.
        /// </summary>
        private ResultSec_cls RSecNxRename;
        /// <summary>
        /// Outcome of placing the part at its target path: code 15 when the old target cannot be
        /// deleted, 16 when the copy is not found afterwards.
        /// </summary>
        private ResultSec_cls RSecNxMoveToArchiv;

        private JF_Return_cls StepPrgPrepare_r;


        /// <summary>
        /// Translator executable resolved under %UGII_BASE_DIR%; its directory is the copy source
        /// and the place searched for template files.
        /// </summary>
        private JF_FileDef_cls _StepExeS_fd;
        private JF_FileDef_cls StepExeS_fd
        {
            get
            {
                return _StepExeS_fd;
            }

            set
            {
                _StepExeS_fd = value;
            }
        }

        /// <summary>
        /// The same executable name inside the local directory; this is the program StepToNxExecute
        /// actually launches.
        /// </summary>
        private JF_FileDef_cls _StepExeL_fd;
        private JF_FileDef_cls StepExeL_fd
        {
            get
            {
                return _StepExeL_fd;
            }
            set
            {
                _StepExeL_fd = value;
            }
        }

        /// <summary>
        /// Local destination of the _mm template copy, filled in StepPrgPrepare.
        /// </summary>
        private JF_FileDef_cls _PrtTemplate_mm_ProcessL_fp;
        private JF_FileDef_cls PrtTemplate_mm_ProcessL_fp
        {
            get
            {
                return _PrtTemplate_mm_ProcessL_fp;
            }
            set
            {
                _PrtTemplate_mm_ProcessL_fp = value;
            }
        }

        /// <summary>
        /// Local destination of the _in template copy, filled in StepPrgPrepare.
        /// </summary>
        private JF_FileDef_cls _PrtTemplate_in_ProcessL_fp;
        private JF_FileDef_cls PrtTemplate_in_ProcessL_fp
        {
            get
            {
                return _PrtTemplate_in_ProcessL_fp;
            }
            set
            {
                _PrtTemplate_in_ProcessL_fp = value;
            }
        }

        #endregion

        /// <summary>
        /// The returned value is the result of writing the job data, so per-object conversion
        /// failures show only in each object's result sections, not here.
        /// </summary>
        public JF_Return_cls Run()
        {
            JF_Return_cls Run_r = new JF_Return_cls();

            // Every object must hold its own copies of the four sections before any ResSecGet call
            // below, including the failure branch.
            foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectDataSetCur_Obj.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
            }

            // Preparation runs once for the whole job; all objects share the local executable and
            // templates it sets up.
            StepPrgPrepare_r = StepPrgPrepare();

            if (StepPrgPrepare_r.ResultIsEverythingOk)
            {
                // The loop copies the object into a local so it can be passed by ref; RunForObject
                // does not replace it.
                foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls ObjectDataCur_Obj = ObjectDataSetCur_Obj;
                    RunForObject(ref ObjectDataCur_Obj);
                }
            }
            else
            {
                // When preparation fails no object is converted; each gets code 90 on the
                // conversion section, plus the evaluated preparation message.
                foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ResultSec_cls ResSecCur = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NX);
                    ResSecCur.ResCode = "90";
                    ResSecCur.ResMsg = "Prg.Prepare failed";
                    ResSecCur.ResMsgExtendet.Append("Step2Nx StepPrgPrepare failed");
                    ResSecCur.ResMsgExtendet.Append(StepPrgPrepare_r.ResultMsgEvaluate);
                }
            }

            // Results are written on both branches, so a failed preparation still produces output
            // for every object.
            JF_Return_cls Write_r = CLAGlobal.Instance.JobData2Result_Write();

            return Write_r;
        }

        #region "Resoures, Prg, Setup"

        /// <summary>
        /// Chains four steps, each only after the previous succeeded: copy the executable's
        /// directory, then resolve the template names, copy _mm, then copy _in. Each copy result
        /// replaces StepPrgPrepare_r, so the first failure is what is returned. If the source
        /// executable does not exist, no copy runs and the freshly constructed return object is
        /// returned.
        /// </summary>
        public JF_Return_cls StepPrgPrepare()
        {
            JF_Return_cls StepPrgPrepare_r = new JF_Return_cls();

            // Local directory name comes from the version text plus "UG", upper-cased; for
            // example, a StepVersion of "step214" gives "STEP214UG" passed to BinL_DP.
            string sourceDir_StepFromUGPLM_DP = GlobalTools_OS.BinL_DP(string.Format("{0}UG", CLAs_Obj.StepVersion).ToUpper());
            // A separate copy is kept because only the environment-variable value gets the
            // trailing separator; the directory itself is still joined with Path.Combine below.
            string stepEnvDir_DP = sourceDir_StepFromUGPLM_DP;

            Tools.PrintLine(Tools.PrintType_enum.DoPrintMSG, Tools.PrintLineType_Enum.NextStep);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Prepare Step Prg+Resources", string.Format("StepVersion:{0}", CLAs_Obj.StepVersion), true);

            VALSALOR.Tools.JF_Tools_OS.PathInsertPathPart(sourceDir_StepFromUGPLM_DP, false);

            if (!stepEnvDir_DP.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                stepEnvDir_DP = stepEnvDir_DP + Path.DirectorySeparatorChar;
            }

            // Only the two listed versions set an executable path and a STEP*UG_DIR variable; any
            // other value leaves StepExeS_fd without a path and sets no variable.
            switch (CLAs_Obj.StepVersionEnum)
            {
                case CLAs_cls.stepVersion_Enum.step203:
                    // %UGII_BASE_DIR% is expanded by StringEnvironValuesGet. STEP203UG_DIR is set
                    // for this process only, so a translator started from here inherits it.
                    StepExeS_fd.File_DPNE = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%UGII_BASE_DIR%" + '\\' + "STEP203UG" + '\\' + "step203ug.exe");
                    Environment.SetEnvironmentVariable("STEP203UG_DIR", stepEnvDir_DP, EnvironmentVariableTarget.Process);
                    break;
                case CLAs_cls.stepVersion_Enum.step214:
                    StepExeS_fd.File_DPNE = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%UGII_BASE_DIR%" + '\\' + "STEP214UG" + '\\' + "step214ug.exe");
                    Environment.SetEnvironmentVariable("STEP214UG_DIR", stepEnvDir_DP, EnvironmentVariableTarget.Process);
                    break;
            }

            // Only the file name of the resolved executable is reused, so the program launched
            // later is the copy inside the local directory.
            StepExeL_fd.File_DPNE = Path.Combine(sourceDir_StepFromUGPLM_DP, StepExeS_fd.File_NE);

            if (StepExeS_fd.File_Exists)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Step Prg", "DirCopySync (exluding *.prt)", true);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "from app. dir", StepExeS_fd.File_DP, true);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "to job dir", sourceDir_StepFromUGPLM_DP + "...:", false);

                // Syncs the whole executable directory into the local directory, skipping files
                // that match the "(.*?).prt" pattern; the templates are copied separately below.
                StepPrgPrepare_r = JF_ToolsFile.DirCopyUpdate(StepExeS_fd.File_DP, sourceDir_StepFromUGPLM_DP, null, "(.*?).prt", true, true);

                if (StepPrgPrepare_r.ResultIsEverythingOk)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "OK", true);

                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Custom template", "NX.prt file name", true);

                    // Replace removes every "AUTO", so an empty value, "AUTO" or "AUTOAUTO" all
                    // select the search branch; a value such as "Base" selects the explicit
                    // branch.
                    if (CLAs_Obj.PrtTemplateTarget_BaseN.Replace("AUTO", "") == "")
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "find in appl. dir", StepExeS_fd.File_DP, true);

                        // Only the file name of the first *_mm.prt found under the executable
                        // directory is kept; the next line moves it into the local directory.
                        this.PrtTemplate_mm_ProcessL_fp.File_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(StepExeS_fd.File_DP, "*_mm.prt");
                        this.PrtTemplate_mm_ProcessL_fp.File_DPNE = Path.Combine(sourceDir_StepFromUGPLM_DP, PrtTemplate_mm_ProcessL_fp.File_NE);

                        this.PrtTemplate_in_ProcessL_fp.File_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(StepExeS_fd.File_DP, "*_in.prt");
                        this.PrtTemplate_in_ProcessL_fp.File_DPNE = Path.Combine(sourceDir_StepFromUGPLM_DP, PrtTemplate_in_ProcessL_fp.File_NE);
                    }
                    else
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "using para -PrtTemplateTarget_BaseN", CLAs_Obj.PrtTemplateTarget_BaseN, true);

                        // Explicit base name: "Base" gives Base_mm.prt and Base_in.prt inside the
                        // local directory.
                        this.PrtTemplate_mm_ProcessL_fp.File_DPNE = Path.Combine(sourceDir_StepFromUGPLM_DP, CLAs_Obj.PrtTemplateTarget_BaseN + "_mm.prt");
                        this.PrtTemplate_in_ProcessL_fp.File_DPNE = Path.Combine(sourceDir_StepFromUGPLM_DP, CLAs_Obj.PrtTemplateTarget_BaseN + "_in.prt");
                    }

                    #region "_mm.prt"

                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Custom template FileCopySnyc", "_mm.prt", true);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "from", CLAs_Obj.PrtTemplate_mm_DPNE, true);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "to", this.PrtTemplate_mm_ProcessL_fp.File_DPNE + "...:", false);

                    // The copy source is always the template path from the options; the search
                    // above decides only the destination file name.
                    StepPrgPrepare_r = VALSALOR.Tools.JF_ToolsFile.FileCopySnyc(CLAs_Obj.PrtTemplate_mm_DPNE, this.PrtTemplate_mm_ProcessL_fp.File_DPNE, true, false);
                    if (StepPrgPrepare_r.ResultIsEverythingOk)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "OK", true);

                        #region "_in.prt"

                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Custom template FileCopySnyc", "_in.prt", true);
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "from", CLAs_Obj.PrtTemplate_in_DPNE, true);
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "to", this.PrtTemplate_in_ProcessL_fp.File_DPNE + "...:", false);

                        // The _in template is copied only after the _mm copy succeeded; a failure
                        // here becomes the returned result.
                        StepPrgPrepare_r = VALSALOR.Tools.JF_ToolsFile.FileCopySnyc(CLAs_Obj.PrtTemplate_in_DPNE, this.PrtTemplate_in_ProcessL_fp.File_DPNE, true, false);
                        if (StepPrgPrepare_r.ResultIsEverythingOk)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "OK", true);

                            // Both copies succeeded, so the result is reset to OK before the
                            // summary print and return.
                            StepPrgPrepare_r.ResetResultValuesToOk();
                        }
                        else
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "ERR", true);
                        }

                        #endregion
                    }
                    else
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "ERR", true);
                    }

                    #endregion
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "ERR", true);
                }
            }

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Prepare Step Prg+Resources", "Result:", false);
            if (StepPrgPrepare_r.ResultIsEverythingOk)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "OK", true);
            }
            else
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, StepPrgPrepare_r.ResultMsgEvaluate, true);
            }

            return StepPrgPrepare_r;
        }

        #endregion

        #region "TcExportJob"

        /// <summary>
        /// Wraps the conversion of one object with start and end banners; all results go into the
        /// object's sections, nothing is returned.
        /// </summary>
        public void RunForObject(ref ObjectData_cls ObjectData_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "############# Start Step to NX for:[" + ObjectData_p.ObjectCliName + "] #############", true);

            StepToNxExecute(ref ObjectData_p);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "############# End Step to NX for:[" + ObjectData_p.ObjectCliName + "] #############", true);
        }

        /// <summary>
        /// Temp directory is JobTemp_DP plus the source file's base name with forbidden characters
        /// replaced by "_". For example, "bracket.stp" gives JobTemp_DP\bracket, and two objects
        /// with the same base name share one directory.
        /// </summary>
        private string JobTempForObj_DPGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            string xDirJobTempForObject = Path.Combine(CLAs_Obj.JobTemp_DP, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars((VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectDataSetCur_Obj_p.ObjectFs_NE)).ToString(), "_"));

            try
            {
                // A creation failure is only printed; the path is still returned, and later file
                // steps in it will fail instead.
                Directory.CreateDirectory(xDirJobTempForObject);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on creating directory: " + xDirJobTempForObject, true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
            }

            return xDirJobTempForObject;
        }

        /// <summary>
        /// Sets process-wide temp variables, so each object's conversion overrides those of the
        /// previous one.
        /// </summary>
        private void NxTcTempVariablesSet(string tempDir_DP_p)
        {
            #region "Set OS.TMP and NX_TEMP env. vars (mandatory)"

            GlobalTools_OS.OS_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_NX.NX_DIR_SET(tempDir_DP_p, "");

            #endregion
        }

        /// <summary>
        /// Converts one object; every failure writes a code into a section and returns at once.
        /// Those early returns also skip the log appends at the end. The appends run only when the
        /// try block completes or an exception is caught.
        /// </summary>
        private void StepToNxExecute(ref ObjectData_cls ObjectData_p)
        {
            #region "Define run related vars"

            // Example for source C:\in\bracket.stp: the base name is "bracket", the temp copy is
            // <temp>\bracket.stp, and the expected translator output is <temp>\bracket.prt.
            string GrpJobTemp_DP = JobTempForObj_DPGet(ref ObjectData_p);
            string ObjectFs_DPNE_Cur = ObjectData_p.ObjectFs_DPNE;
            string basen_forStepToNX = JF_ToolsFile.ParsePath_N(ObjectFs_DPNE_Cur);
            string filen_forStepToNX = JF_ToolsFile.ParsePath_NE(ObjectFs_DPNE_Cur);
            string Step2Nx_Part_DPNE = basen_forStepToNX + ".prt";
            string Step2Nx_tmpFile_DPNE = Path.Combine(GrpJobTemp_DP, filen_forStepToNX);
            // This becomes the d= argument: the temp directory joined with the definition file's
            // name, where the rewritten parameter file is written below.
            string Step2Nx_tmp_DP = Path.Combine(GrpJobTemp_DP, JF_ToolsFile.ParsePath_NE(CLAs_Obj.StepToNx_Def_DPNE));
            JF_ToolsFile.JF_FileProcessing_cls StepToNx_Def_tmp2_JF_FileProcessing_Obj = new JF_ToolsFile.JF_FileProcessing_cls(CLAs_Obj.StepToNx_Def_DPNE);
            // Output path of the rewritten parameter file inside the temp directory.
            string Step2Nx_Def_tmp_DPNE = Path.Combine(GrpJobTemp_DP, StepToNx_Def_tmp2_JF_FileProcessing_Obj.FileDef.File_NE);
            JF_FileDef_cls INDIVIDUAL_LIST_JF_FileDef_Obj = new JF_FileDef_cls(Path.Combine(GrpJobTemp_DP, Step2Nx_Part_DPNE));
            // Final destination of the part, looked up through the options indexer from the source
            // path and the .prt name.
            string NxFileTarget_DPNE = CLAs_Obj[ObjectFs_DPNE_Cur, Step2Nx_Part_DPNE];
            // Translator log path, built by ParsePath_NExtendAtEnd_E_Replace from the temp part
            // path with "_StepToNx" and ".log"; the LOG_FILE entry below points the translator at
            // it.
            string Step2Nx_LocalLog_DPNE = JF_ToolsFile.ParsePath_NExtendAtEnd_E_Replace(INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE, "_StepToNx", ".log");
            #endregion

            #region "No ObjectFs_Obj exists (file not found)"

            // A missing source gives code 10 "fnf"; the temp directory has already been created at
            // this point.
            if (!System.IO.File.Exists(ObjectFs_DPNE_Cur))
            {
                ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NX);
                ResSecCur.ResCode = "10";
                ResSecCur.ResMsg = "fnf";
                return;
            }

            #endregion

            #region "Create temp para file"

            // Each matching line is replaced whole, with no space after "=". For example,
            // "FILE_FILTER = *.stp" becomes "FILE_FILTER =<temp>\bracket.stp". Because of the
            // else-if chain, a line containing two keys only gets the first one.
            StepToNx_Def_tmp2_JF_FileProcessing_Obj.FileReadAllText();
            for (int I = 0; I <= StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString.Count - 1; I++)
            {
                if (StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I].Contains("FILE_FILTER ="))
                {
                    StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I] = "FILE_FILTER =" + Step2Nx_tmpFile_DPNE;
                }
                else if (StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I].Contains("INDIVIDUAL_LIST ="))
                {
                    StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I] = "INDIVIDUAL_LIST =" + INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE;
                }
                else if (StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I].Contains("LOG_FILE ="))
                {
                    StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I] = "LOG_FILE =" + Step2Nx_LocalLog_DPNE;
                }
                else if (StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I].Contains("PROCESS_PART_LIST ="))
                {
                    StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I] = "PROCESS_PART_LIST =" + Step2Nx_tmpFile_DPNE;
                }
                else if (StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I].Contains("BASE_PART_MM ="))
                {
                    // The base parts written here are the template paths from the options, not the
                    // local copies made in StepPrgPrepare.
                    StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I] = "BASE_PART_MM =" + CLAs_Obj.PrtTemplate_mm_DPNE;

                }
                else if (StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I].Contains("BASE_PART_IN ="))
                {
                    StepToNx_Def_tmp2_JF_FileProcessing_Obj.ListOfString[I] = "BASE_PART_IN =" + CLAs_Obj.PrtTemplate_in_DPNE;
                }
            }
            StepToNx_Def_tmp2_JF_FileProcessing_Obj.FileWriteAllText(Step2Nx_Def_tmp_DPNE, false);
            #endregion

            #region "Copy source file"

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Copy source Step file", "to JobTemp", true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "from", ObjectFs_DPNE_Cur, true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "to", Step2Nx_tmpFile_DPNE, true);

            try
            {
                // Overwrites a copy left from an earlier run; an exception gives code 11.
                System.IO.File.Copy(ObjectFs_DPNE_Cur, Step2Nx_tmpFile_DPNE, true);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
                ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NX);
                ResSecCur.ResCode = "11";
                ResSecCur.ResMsg = "stp copy fail";
                ResSecCur.ResMsgExtendet.Append("copy of the stp file failed");
                return;
            }
            // A copy that returns without exception but leaves no file also gives code 11.
            if (!System.IO.File.Exists(Step2Nx_tmpFile_DPNE))
            {
                ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NX);
                ResSecCur.ResCode = "11";
                ResSecCur.ResMsg = "stp copy fail";
                ResSecCur.ResMsgExtendet.Append("copy of the stp file failed");
                return;
            }
            #endregion

            #region "Create cmd line"
            string cmdLine = "";
            // The only argument is d="<path>", quoted so paths with spaces stay one argument.
            cmdLine = cmdLine + string.Format("d=\"{0}\"", Step2Nx_tmp_DP);
            #endregion

            string res_CmdJobLog = "";
            string CmdJobLog_Text = "";

            // The limit is given in minutes; the cast below throws OverflowException above
            // int.MaxValue milliseconds, that is above about 35791 minutes. The catch block turns
            // that into code 20.
            TimeSpan ShellExecMaxDuration_TS = TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);
            string CMDJobLog_DPNE = CmdJobLogGet(GrpJobTemp_DP);
            string CMDErrorOutputLog_DPNE = CmdErrorOutputLogGet(GrpJobTemp_DP);

            JF_Return_cls ExecuteStep2NX_r = new JF_Return_cls();

            try
            {

                #region "Del Step2Nx_LocalPart_DPNE"

                // Stale output is removed first, so the existence check after the translator
                // reflects this run; a false return aborts with code 12.
                if (!JF_ToolsFile.FileDelete(INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE))
                {
                    ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NX);
                    ResSecCur.ResCode = "12";
                    ResSecCur.ResMsg = "DelFiFail";
                    ResSecCur.ResMsgExtendet.Append("cannot delete temp Nx.prt file");
                    return;
                }
                #endregion

                #region "execute conversion process"

                // Test mode runs no translator; it copies the STEP file under the .prt name so the
                // later steps find a file. Unless an old log is present, test mode then stops at
                // the log check with code 14.
                if (CLAGlobal.Instance.Test)
                {
                    System.IO.File.Copy(Step2Nx_tmpFile_DPNE, Path.Combine(JF_ToolsFile.ParsePath_DP(Step2Nx_tmpFile_DPNE), Step2Nx_Part_DPNE), true);
                }
                else
                {

                    #region "Set OS.Temp and NX_Temp env. vars (mandatory)"
                    // Points the OS temp and NX temp variables at this object's temp directory
                    // before the translator starts.
                    NxTcTempVariablesSet(GrpJobTemp_DP);
                    #endregion

                    #region "ShellExecute"

                    string ShellExecText = string.Format("Step to NX {0}", NxFileTarget_DPNE);
                    bool ShellStarted = false;
                    // Success is judged below by whether the .prt file appeared, not by
                    // ExecuteStep2NX_r. The timeout is floored to whole milliseconds.
                    ExecuteStep2NX_r = Tools.ShellExecute(ShellExecText, StepExeL_fd.File_DPNE, cmdLine, ref ShellStarted, ref res_CmdJobLog, ref CmdJobLog_Text, checked((int)Math.Round(Math.Floor(ShellExecMaxDuration_TS.TotalMilliseconds))));
                    if (System.IO.File.Exists(Step2Nx_LocalLog_DPNE))
                    {
                        ObjectData_p.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(Step2Nx_LocalLog_DPNE);
                    }

                    #endregion
                }
                #endregion

                #region "Test if target file is found"

                // Output file present: the conversion section is set OK, independent of what the
                // log says.
                if (System.IO.File.Exists(INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE))
                {
                    ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NX);
                    ResSecCur.SetDefaultOk();
                    ResSecCur.ResMsg = "OK";
                }
                else
                {
                    ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NX);
                    ResSecCur.ResCode = "13";
                    ResSecCur.ResMsg = "ConvFail";
                    ResSecCur.ResMsgExtendet.Append("Step file convert failed, Nx.prt file not created");
                    return;
                }
                #endregion

                #region "prepare error output"

                // The log is required; its absence gives code 14 on the log section and stops
                // before the part is placed.
                if (System.IO.File.Exists(Step2Nx_LocalLog_DPNE))
                {
                    ObjectData_p.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(Step2Nx_LocalLog_DPNE);
                    ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NxLog);
                    ResSecCur.SetDefaultOk();
                }
                else
                {
                    ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NxLog);
                    ResSecCur.ResCode = "14";
                    ResSecCur.ResMsg = "LogFnf";
                    ResSecCur.ResMsgExtendet.Append("LogFile of the process not found in target dir");
                    return;
                }

                #endregion

                #region "Evaluate log file"

                Tools.PrintLine(Tools.PrintType_enum.DoPrintMSG, '.');
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Evaluate LogFile", "from convert process", true);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Logfile", Step2Nx_LocalLog_DPNE, true);
                // Log problems (06/07) do not stop processing; the part is still placed at the
                // target below.
                EvalLogFile(ref ObjectData_p, Log_DPNE: Step2Nx_LocalLog_DPNE, NxFileTarget_DPNE: NxFileTarget_DPNE);

                #endregion

                #region "delete existing target Nx.prt file"

                // The old target is removed before copying; a false return gives code 15 and
                // leaves the converted part only in the temp directory.
                if (!JF_ToolsFile.FileDelete(NxFileTarget_DPNE))
                {
                    ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxMoveToArchiv);
                    ResSecCur.ResCode = "15";
                    ResSecCur.ResMsg = "fnd in target dir";
                    ResSecCur.ResMsgExtendet.Append("NX.prt not deleted in target dir");
                    return;
                }
                #endregion

                #region "rename Nx part files"

                bool MoveNxPart = true;

                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Nx.prt rename need", "", false);

                // Renaming happens only when the temp part name ends in "_prt.prt",
                // case-insensitive, as for a source named bracket_prt.stp.
                if (INDIVIDUAL_LIST_JF_FileDef_Obj.File_NE.ToLower().EndsWith("_prt.prt"))
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "YES", true);

                    JF_Return_cls ExecuteStep2NX_r2 = new JF_Return_cls();
                    // The new name comes from Parse_N_StrRemoveFromEnd removing "_prt" from the
                    // file name; the same value is used as the new path's last element and as the
                    // -change_name target.
                    string new_Nx_PartBase_N = JF_ToolsFile.Parse_N_StrRemoveFromEnd(INDIVIDUAL_LIST_JF_FileDef_Obj.File_NE, "_prt");
                    JF_FileDef_cls NxNewPart_JF_FileDef_Obj = new JF_FileDef_cls();
                    NxNewPart_JF_FileDef_Obj.File_DPNE = Path.Combine(JF_ToolsFile.ParsePath_DP(INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE), new_Nx_PartBase_N);

                    string cmdLine1 = "";
                    // Resulting arguments: "<old path>" -o "<new path>" -change_name "<old name>"
                    // "<new name>".
                    cmdLine1 = cmdLine1 + string.Format("\"{0}\"", INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE);
                    cmdLine1 = cmdLine1 + string.Format(" -o \"{0}\"", NxNewPart_JF_FileDef_Obj.File_DPNE);
                    cmdLine1 = cmdLine1 + string.Format(" -change_name \"{0}\" \"{1}\"", INDIVIDUAL_LIST_JF_FileDef_Obj.File_NE, new_Nx_PartBase_N);

                    // Any file at the new path must go first. If it cannot be deleted, the rename
                    // is skipped and nothing is moved, and the code stored is the result code of a
                    // fresh, unused return object.
                    if (JF_ToolsFile.FileDelete(NxNewPart_JF_FileDef_Obj.File_DPNE))
                    {
                        string ShellExecText = string.Format("Rename PartFiles via {0}", GlobalTools_NX.ug_edit_part_names_fd.File_NE);
                        bool ShellStarted = true;
                        ExecuteStep2NX_r2 = Tools.ShellExecute(ShellExecText, GlobalTools_NX.ug_edit_part_names_fd.File_DPNE, cmdLine1, ref ShellStarted, ref res_CmdJobLog, ref CmdJobLog_Text, checked((int)Math.Round(Math.Floor(ShellExecMaxDuration_TS.TotalMilliseconds))));
                        if (ExecuteStep2NX_r2.ResultIsEverythingOk)
                        {
                            // On success the original file is removed and the file definition is
                            // redirected, so the step below copies the renamed part.
                            JF_ToolsFile.FileDelete(INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE);
                            INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE = NxNewPart_JF_FileDef_Obj.File_DPNE;
                            ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxRename);
                            ResSecCur.SetDefaultOk();
                            ResSecCur.ResMsg = "YES:OK";

                        }
                        else
                        {
                            // On a tool error, MoveNxPart stays true, so the original _prt.prt
                            // file is still copied to the target.
                            ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxRename);
                            ResSecCur.ResCode = ExecuteStep2NX_r2.ResultCode.ToString();
                            ResSecCur.ResMsg = "YES:ERR";
                            ResSecCur.ResMsgExtendet.Append(string.Format("process end with ERRORCODE:{0}", ExecuteStep2NX_r2.ResultCode.ToString()));
                        }

                    }
                    else
                    {
                        ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxRename);
                        ResSecCur.ResCode = ExecuteStep2NX_r2.ResultCode.ToString();
                        ResSecCur.ResMsg = "YES:ERR cannot delete file";
                        ResSecCur.ResMsgExtendet.Append(string.Format("cannot delete file:{0}", NxNewPart_JF_FileDef_Obj.File_DPNE));
                        MoveNxPart = false;
                    }

                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "NO", true);
                    ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxRename);
                    ResSecCur.SetDefaultOk();
                    ResSecCur.ResMsg = "NO";

                }
                #endregion

                #region "Move NxPart to ArchiveDir"

                // Despite the label this is a copy with overwrite; the temp file stays behind. A
                // throwing copy ends in the catch block with code 20.
                if (MoveNxPart)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Move Nx file", "to NxTarget dir", true);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "from", INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE, true);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "to", NxFileTarget_DPNE, true);
                    System.IO.File.Copy(INDIVIDUAL_LIST_JF_FileDef_Obj.File_DPNE, NxFileTarget_DPNE, true);

                    // Only existence after the copy is checked; a missing file gives code 16.
                    if (System.IO.File.Exists(NxFileTarget_DPNE))
                    {
                        ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxMoveToArchiv);
                        ResSecCur.SetDefaultOk();
                        ResSecCur.ResMsg = "OK";
                    }
                    else
                    {
                        ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxMoveToArchiv);
                        ResSecCur.ResCode = "16";
                        ResSecCur.ResMsg = "PrtMoveFail";
                        ResSecCur.ResMsgExtendet.Append("NX.prt move failed");
                        return;
                    }
                }

                #endregion
            }
            #region "Error block"

            catch (Exception ex)
            {
                // Code 20 is set on the conversion section even if it was already set OK before
                // the exception.
                ResultSec_cls ResSecCur = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NX);
                ResSecCur.ResCode = "20";
                ResSecCur.ResMsg = "ProcFail";
                ResSecCur.ResMsgExtendet.Append("Step2Nx process failed");
                ExecuteStep2NX_r.Ex = ex;
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, "EXP Step to NX:" + ObjectData_p.ObjectCliName, true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
            }

            #endregion


            try
            {
                // Shell output is appended, not overwritten, so the file in the temp directory
                // accumulates across runs; write errors are only printed.
                System.IO.File.AppendAllText(CMDJobLog_DPNE, res_CmdJobLog);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on writing file: " + CMDJobLog_DPNE, true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
            }

            try
            {
                // Error output goes to its own file in the same temp directory, also appended.
                System.IO.File.AppendAllText(CMDErrorOutputLog_DPNE, CmdJobLog_Text);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on writing file: " + CMDErrorOutputLog_DPNE, true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
            }
            // Pauses after every object's conversion, including those that ended in the catch
            // block.
            Tools.Pause("After Step export process", false);
            return;
        }

        #region "evaluate StepToNx logfile"

        /// <summary>
        /// Reads the translator log up to the "End of Translation" line. Any ERROR line with text
        /// sets code 06. If the end marker was seen and all four solid counts were found, the
        /// counts decide OK or code 07. Read or parse exceptions are only printed, leaving the
        /// section as it was.
        /// </summary>
        private void EvalLogFile(ref ObjectData_cls ObjectDataSetCur_Obj_p, string Log_DPNE, string NxFileTarget_DPNE)
        {
            try
            {
                string[] StepLogFile_2Check_ListOfStrings = System.IO.File.ReadAllLines(Log_DPNE);

                // -1 marks a count not yet found in the log.
                int intTotalSolids = -1;
                int intSolidsOutput = -1;
                int intSolidsErrorOut = -1;
                int intSolidsNotOut = -1;

                bool EOL = false;

                foreach (string strCur in StepLogFile_2Check_ListOfStrings)
                {
                    // Matched on the untrimmed line; lines after the end marker are ignored.
                    if (strCur.Contains("! INFO-     End of Translation:"))
                    {
                        EOL = true;
                        break;
                    }

                    string strCur2 = strCur.Trim();

                    //(! INFO-     Total number of solids input for this translation  :                1)
                    if (strCur2.Contains("! INFO-     Total number of solids input for this translation  :"))
                    {
                        // int.TryParse writes 0 when parsing fails, so an unparsable number counts
                        // as 0, not as "not found".
                        int.TryParse(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(strCur2), out intTotalSolids);
                    }

                    //(! INFO-     Number of solids processed without problems        :                1)
                    if (strCur2.Contains("! INFO-     Number of solids processed without problems        :"))
                    {
                        int.TryParse(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(strCur2), out intSolidsOutput);
                    }

                    //(! INFO-     Number of solids with problems output as sheets    :                0)
                    if (strCur2.Contains("! INFO-     Number of solids with problems output as sheets    :"))
                    {
                        int.TryParse(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(strCur2), out intSolidsErrorOut);
                    }

                    //(! INFO-     Number of solids not processed                     :                0)
                    if (strCur2.Contains("! INFO-     Number of solids not processed                     :"))
                    {
                        int.TryParse(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(strCur2), out intSolidsNotOut);
                    }

                    // A bare "! ERROR-" line is ignored; each other ERROR line sets code 06 and is
                    // appended to the extended message.
                    if (strCur2.StartsWith("! ERROR-") && strCur2 != "! ERROR-")
                    {
                        ResultSec_cls ResSecCur = ObjectDataSetCur_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NxLog);
                        ResSecCur.ResCode = "06";
                        ResSecCur.ResMsg = "Transl";
                        ResSecCur.ResMsgExtendet.AppendLine(string.Format("{0}", strCur2));
                    }
                }

                // Without the end marker the counts are not judged, and the section keeps OK from
                // the existence check or 06 from the error lines.
                if (EOL)
                {
                    // All four counts must have been found; the non-short-circuit & gives the same
                    // result here as &&.
                    if (intTotalSolids > -1 & intSolidsOutput > -1 & intSolidsErrorOut > -1 & intSolidsNotOut > -1)
                    {
                        // With the sample lines above, 1, 1, 0 and 0 give OK, and SetDefaultOk
                        // then applies even after a 06 was set. A total of 3 with 2 processed and
                        // 1 output as sheets gives code 07.
                        if (intTotalSolids == intSolidsOutput && intSolidsErrorOut == 0 && intSolidsNotOut == 0)
                        {
                            ResultSec_cls ResSecCur = ObjectDataSetCur_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NxLog);
                            ResSecCur.SetDefaultOk();
                        }
                        else
                        {
                            ResultSec_cls ResSecCur = ObjectDataSetCur_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecStep2NxLog);
                            ResSecCur.ResCode = "07";
                            ResSecCur.ResMsg = "ErrLog";
                            ResSecCur.ResMsgExtendet.AppendLine("Error in logfile. Check the logfile for more information");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on parsing file: " + Log_DPNE, true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Log path of "&lt;ItemName&gt;_&lt;Rev&gt;_stp_gen.log" in the given directory, with
        /// forbidden characters replaced by "_".
        /// </summary>
        private string StepLogFileGet(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}_stp_gen.log", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev), "_"));
        }

        /// <summary>
        /// Fixed name, so every object's temp directory gets its own CMDJobLog.txt.
        /// </summary>
        private string CmdJobLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        /// <summary>
        /// Fixed name for the shell error output file in the given directory.
        /// </summary>
        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }
    }
}
