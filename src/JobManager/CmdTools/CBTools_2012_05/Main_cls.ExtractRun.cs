/*
 * Runs an external NX CheckBox extraction for one job: it prepares an output directory, picks a
 * start target, writes an input list, composes a command line, exports settings as process
 * environment variables and launches the program with a timeout. NxCheckBoxExtractRun drives that
 * sequence and calls NXCB_ProgBinL_exe_Org and NXCB_Script_Org to locate the two possible start
 * targets. The locator and the main method both assign the shared Result_NXCBExtractProcess_r, so
 * each later assignment replaces the result object an earlier step left there. CBDurationAnalyse
 * separately turns run timestamps into duration entries on an object's extended result text and,
 * optionally, in an Excel file.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Management;
using System.IO;
using System.Xml.Serialization;
using JobManager.CmdTools.CheckBox;
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Contracts;
using CheckBoxConfigSettings;
using JobManagerResultSections;
namespace JobManager.CmdTools.CBTools_2012_05
{
    // *********************
    // Main Class
    //   main entry

    public partial class Main_cls : ICmdTool
    {
        // Methoden
        // ... starten/processen
        // ... - Start (Main)
        public JF_Return_cls NxCheckBoxExtractRun(ref JobDataObjectsPackage_cls JobData1ToProcess_pr, ref ObjectData_cls ObjectDataSet_pr, ResultSec_cls RSec_CB_p)
        {
            Initialise();
            string shellOut = "";
            string shellErr = "";
            JF_FileDef_cls NXCBProg_ProgBinL_exe;
            JF_FileDef_cls NXCBScript_Org;
            TimeSpan ShellMaxDuration;
            // The configured limit is in seconds; it is converted to whole milliseconds only when
            // the process is launched.
            ShellMaxDuration = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
            // ***********************************************
            // ***                          ******************* 
            // *** Setting + Ini Variables ******************* 
            // ***                          ******************* 
            // ***********************************************

            // setting CBPara_outdir
            string NXCB_CBDataAndProcessSubDir = CLAs_Obj.NXCB_CBDataAndProcessSubDir_pp;
            // NxCB_Process_DP takes the subdirectory by reference and may change it. The possibly
            // changed value is written back next so that later readers of CLAs_Obj see the same
            // subdirectory the process path was built from.
            string NXCB_Process_DP = NxCB_Process_DP(ref NXCB_CBDataAndProcessSubDir);
            CLAs_Obj.NXCB_CBDataAndProcessSubDir_pp = NXCB_CBDataAndProcessSubDir;
            // The output directory is the single location for the input list, log, result, CGM
            // output and temp directories set below.
            CLAs_Obj.CBPara_outdir = NXCB_Process_DP;

            // setting NXCB prog to start
            JF_FileDef_cls NXCBStart_Org = new JF_FileDef_cls("");

            // i:search from NX (for example $(UGII_BASE_DIR)\CheckBox\bin) 
            NXCBProg_ProgBinL_exe = NXCB_ProgBinL_exe_Org(CLAs_Obj.NXCB_exe_NE);

            // ii:search from job scripts customer
            NXCBScript_Org = NXCB_Script_Org(CLAs_Obj.NXCB_CustomStart_cmd_NE);

            // This is only a default: both branches of the selection below replace it. The
            // executable lookup above has already searched for and copied the executable, even
            // when the script ends up being used.
            NXCBStart_Org = NXCB_Script_Org(CLAs_Obj.NXCB_CustomStart_cmd_NE);

            // **********************
            // * Checkbox.exe Env Set
            CLAGlobal.Instance.UGII_LOAD_OPTIONS_NE = CLAs_Obj.NXCB_UGII_LOAD_OPTIONS_NE;
            // These values are copied onto the shared global instance before the run, so anything
            // that reads them there sees this job's settings.
            CLAGlobal.Instance.UGII_LOCAL_USER_DEFAULTS_NE = CLAs_Obj.NXCB_UGII_LOCAL_USER_DEFAULTS_NE;

            // ***********************************************
            // ***                                ************
            // *** Start NXCB via Script / NXCB ************
            // ***                                ************
            // ***********************************************

            try
            {

                // iii:select of ranking i or ii
                // entry no (i) -> NXCB.exe should usable outside Jobmanager: CHeckBox\bin or CustomerBinFolder at first
                if (NXCBScript_Org.File_Exists == true)
                {
                    // A customer script found under the job root takes precedence over the copied
                    // executable. The suffix added to Descr shows which path was taken in the
                    // "NXCB start via" printout.
                    NXCBStart_Org = NXCBScript_Org;
                    NXCBStart_Org.JF_Info_Obj.Descr += "Script";
                }

                //   entry no (ii) -> part creation should usable outside Jobmanager: NXCB.cmd in JobManagerMain first
                else
                {
                    NXCBStart_Org = NXCBProg_ProgBinL_exe;
                    NXCBStart_Org.JF_Info_Obj.Descr += "Exe";
                }

                Tools.PrintLine(Tools.PrintType_enum.DoPrint, '~');
                Tools.Pause("Start NxCheckBoxExtractRun", false);

                // ********************************
                // * Create dir
                JF_ToolsFile.DirCreate(CLAs_Obj.CBPara_outdir);

                // ...Time to go ready                
                CLAs_Obj.CBPara_partListGen = Path.Combine(CLAs_Obj.CBPara_outdir, "01-NXCBInputList.txt");

                // The file names are fixed and numbered. For example, an output directory
                // C:\run\job1 gives C:\run\job1\02-NXCBLog.txt here. The result path is kept on
                // the global instance rather than on CLAs_Obj.
                CLAs_Obj.CBPara_log = Path.Combine(CLAs_Obj.CBPara_outdir, "02-NXCBLog.txt");
                CLAGlobal.Instance.CBPara_result = Path.Combine(CLAs_Obj.CBPara_outdir, "03-NXCBResult.csv");

                // CGM extraction writes into the same output directory. The -ExtractCGM_toDir
                // argument below uses the same value.
                CLAs_Obj.CBPara_ExtractCGM_toDir = CLAs_Obj.CBPara_outdir;

                // ********************************
                // * CBinputparams
                Result_NXCBExtractProcess_r = NXCBInputListGen(ref JobData1ToProcess_pr, ref ObjectDataSet_pr, CLAs_Obj.NXNativParts_DP);

                // ********************************
                // * NXCB Start
                if (Result_NXCBExtractProcess_r.ResultIsEverythingOk)
                {
                    // Every fragment ends with a space. The final trailing space is removed by
                    // Trim when the string is passed to the launch, so the program receives, for
                    // example, -partList="…" -log="…" -result="…" -outdir="…" followed by the base
                    // job parameters.
                    var stringBuilder = new StringBuilder();
                    #region Compose param
                    stringBuilder.Append($"-partList=\"{CLAs_Obj.CBPara_partListGen}\" ");
                    stringBuilder.Append($"-log=\"{CLAs_Obj.CBPara_log}\" ");
                    stringBuilder.Append($"-result=\"{CLAGlobal.Instance.CBPara_result}\" ");
                    stringBuilder.Append($"-outdir=\"{CLAs_Obj.CBPara_outdir}\" ");
                    stringBuilder.Append($"{CLAs_Obj.NXCB_JobParaBase} ");
                    // The CGM parameters and their target directory are added only when a CGM
                    // parameter string is configured. With null or empty, no CGM argument is
                    // passed at all.
                    if (!string.IsNullOrEmpty(CLAs_Obj.NXCB_JobParaCgm))
                    {
                        stringBuilder.Append($"{CLAs_Obj.NXCB_JobParaCgm} " + $"-ExtractCGM_toDir=\"{CLAs_Obj.CBPara_outdir}\" ");
                    }
                    // Only the TC schema adds arguments: -pim plus user, password and group from
                    // the global instance. NATIV, SAP and any other value leave the argument
                    // string unchanged.
                    switch (CBConfig_Settings_Obj.JobMgrDataOrg_FileNameSchema)
                    {
                        case IntegrationType_enum.TC:
                            stringBuilder.Append($"-pim=\"yes\" -u=\"{CLAGlobal.Instance.u}\" -p=\"{CLAGlobal.Instance.p}\" -g=\"{CLAGlobal.Instance.g}\" ");
                            break;
                        case IntegrationType_enum.NATIV:
                            break;
                        case IntegrationType_enum.SAP:
                            break;
                        default:
                            break;
                    }
                    #endregion
                    // **********
                    // * print
                    Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "##- - - - NX", "##- - Settings - -##");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NX Version", CLAGlobal.Instance.NXVerInfo2Full);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NX ENV:UGII_BASE_DIR", CLAGlobal.Instance.UGII_BASE_DIR);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NX ENV:UGII_NXBIN_DIR", CLAGlobal.Instance.UGII_NXBIN_DIR);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NX ENV:UGII_ROOT_DIR", CLAGlobal.Instance.UGII_ROOT_DIR);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NX ENV:UGII_LOAD_OPTIONS", CLAGlobal.Instance.UGII_LOAD_OPTIONS_ENVSet());
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NX ENV:UGII_LOCAL_USER_DEFAULTS", CLAGlobal.Instance.UGII_LOCAL_USER_DEFAULTS_ENVSet());
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NX cache ENV:JobMgr_NXCachePath_DP", CLAs_Obj.NXNativeCachePath_Use_DP);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "##- - - - CBMgr", "##- - Settings - -##");
                    // Variables are set at process scope so that the program started later from
                    // this process can read them. The print calls around them only echo the
                    // values.
                    JF_Tools_OS.SetEnvironmentVariables(CLAGlobal.Instance.CBConfigXml, EnvironmentVariableTarget.Process, "JobMgr_CBMgrConfigXml_DPNE");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CBMgr ENV:JobMgr_CBMgrConfigXml_DPNE", CLAGlobal.Instance.CBConfigXml);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CBMgr ENV:JobMgr_CBMgrUsesCBVerDef", CLAs_Obj.CBMgrConfigXml_usesCBVer);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CBMgr ENV:JobMgr_BinL_DP", GlobalTools_OS.BinL_DP());
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CBMgr ENV:JobMgr_NxDataToProcess_DP", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CBMgr ENV:JobMgr_NxDataProcessed_DP", JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "##- - - - NXCB", "##- - Prog - -##");
                    JF_Tools_OS.SetEnvironmentVariables(NXCBProg_ProgBinL_exe.File_DPNE, EnvironmentVariableTarget.Process, "NXCB_ProgBinL_exe_DPNE");
                    JF_Tools_OS.SetEnvironmentVariables(NXCBProg_ProgBinL_exe.File_NE, EnvironmentVariableTarget.Process, "NXCB_ProgBin_exe_NE");
                    JF_Tools_OS.SetEnvironmentVariables(NXCBScript_Org.File_DPNE, EnvironmentVariableTarget.Process, "NXCB_CustomStart_cmd_DPNE");
                    JF_Tools_OS.SetEnvironmentVariables(NXCBScript_Org.File_DPNE, EnvironmentVariableTarget.Process, "NXCB_CustomStart_cmd_NE");
                    // One value is exported under two variable names, and both names are printed
                    // below.
                    JF_Tools_OS.SetEnvironmentVariables(CLAs_Obj.CBPara_outdir, EnvironmentVariableTarget.Process, "NXCB_Para_outdir", "JobMgr_Log_DP");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB result dir ENV:JobMgr_Log_DP", CLAs_Obj.CBPara_outdir);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB result dir ENV:NXCB_Para_outdir", CLAs_Obj.CBPara_outdir);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB.exe wildcard search", CLAs_Obj.NXCB_exe_NE);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB.exe BinL ENV:NXCB_ProgBinL_exe_DPNE", NXCBProg_ProgBinL_exe.File_DPNE);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB.cmd ENV:NXCB_CustomStart_cmd_NE", CLAs_Obj.NXCB_CustomStart_cmd_NE);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB.cmd ENV:NXCB_CustomStart_cmd_DPNE", NXCBScript_Org.File_DPNE);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB start via:" + NXCBStart_Org.JF_Info_Obj.Descr, NXCBStart_Org.File_DPNE);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "##- - - - NXCB", "##- - Parameter:Basic - -##");
                    // The mass-properties flag is always exported as "True", whatever the job
                    // settings are.
                    JF_Tools_OS.SetEnvironmentVariables("True", EnvironmentVariableTarget.Process, "NXCB_ANALYZE_NORMALIZED_MASS_PROPS");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB ENV: spec env varriable", " NXCB_ANALYZE_NORMALIZED_MASS_PROPS=true");
                    JF_Tools_OS.SetEnvironmentVariables(CLAs_Obj.NXCB_JobParaBase, EnvironmentVariableTarget.Process, "NXCB_JobParaBase");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB ENV:NXCB_JobParaBase", CLAs_Obj.NXCB_JobParaBase);
                    JF_Tools_OS.SetEnvironmentVariables(CLAs_Obj.NXCB_JobParaCgm, EnvironmentVariableTarget.Process, "NXCB_JobParaCgm");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NXCB ENV:NXCB_JobParaCgm", CLAs_Obj.NXCB_JobParaCgm);
                    // The complete argument string, as it will be passed to the program, is also
                    // exported as NXCB_ParamsAll.
                    JF_Tools_OS.SetEnvironmentVariables(stringBuilder.ToString(), EnvironmentVariableTarget.Process, "NXCB_ParamsAll");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "##- - - - NXCB", "##- - Parameter:All - -##");
                    // Only the exact -p="<password>" fragment is replaced with asterisks in the
                    // printed copy. The exported variable and the real arguments keep the actual
                    // value.
                    Tools.PrintParam(Tools.PrintType_enum.DoPrint, stringBuilder.ToString().Replace($"-p=\"{CLAGlobal.Instance.p}\"", "-p=\"***\""));

                    // ********************************
                    // * var          
                    JF_Tools_OS.PathEnvCleanUp(true);

                    // Operating-system and NX temporary/working directories are pointed at the
                    // output directory, so files from the run are gathered there. The TC temp
                    // directory is redirected only for the TC schema.
                    GlobalTools_OS.OS_TMP_DIR_SET(CLAs_Obj.CBPara_outdir);
                    GlobalTools_NX.NX_DIR_SET(CLAs_Obj.CBPara_outdir);
                    if (CBConfig_Settings_Obj.JobMgrDataOrg_FileNameSchema == IntegrationType_enum.TC)
                    {
                        GlobalTools_TC.TC_TMP_DIR_SET(CLAs_Obj.CBPara_outdir);

                    }

                    // ********************************
                    // * start
                    bool shellWait = true;
                    // Timeout example: 90.5 s becomes 90500 ms after Floor and Round. A limit
                    // above Int32.MaxValue milliseconds, about 24.8 days, makes Convert.ToInt32
                    // throw OverflowException, which the catch below handles. The launch result
                    // replaces the input-list result.
                    Result_NXCBExtractProcess_r = Tools.ShellExecute($"NXCB Extract:{CLAs_Obj.NXCB_StepDescrInfo}", NXCBStart_Org.File_DPNE, stringBuilder.ToString().Trim(), ref shellWait, ref shellOut, ref shellErr, Convert.ToInt32(Math.Round(Math.Floor(ShellMaxDuration.TotalMilliseconds))), null, null);
                }
                else
                {
                    // When input list generation fails, nothing is launched. The returned result
                    // is the one from the input list step.
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ERR:RUN NXCB script", Result_NXCBExtractProcess_r.ResultMsgEvaluate);
                }
            }

            catch (Exception Exc)
            {

                // Exceptions are not rethrown. The message is printed and the exception is
                // attached to the current shared result, which is then returned like any other
                // outcome.
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", Exc.Message);
                Result_NXCBExtractProcess_r.Ex = Exc;
            }

            // **********************************
            // * ende
            return Result_NXCBExtractProcess_r;

        }

        /// <summary>
        /// Searches the customer CheckBox Bin directory, including subdirectories, for the first
        /// file matching the given name. It copies that directory and the executable into the BinL
        /// directory and returns a definition pointing at the BinL copy. Failures are reported
        /// through the shared result object and not through an exception.
        /// </summary>
        private JF_FileDef_cls NXCB_ProgBinL_exe_Org(string NXCBSearch_exe_NE_p)
        {
            String CBDir;
            JF_FileDef_cls NXCB_CBDir_Bin_exe_Org = new JF_FileDef_cls("");
            JF_FileDef_cls NXCB_ProgBinL_exe_Org = new JF_FileDef_cls("");
            // The search root comes from the global server settings. The same directory is also
            // the source for the directory copy below.
            CBDir = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CheckBox_Bin;

            NXCB_CBDir_Bin_exe_Org.File_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(CBDir, NXCBSearch_exe_NE_p);

            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "NXCB.exe search in Dir", CBDir);
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "NXCB.exe search via", NXCBSearch_exe_NE_p);

            // When nothing is found, the returned definition still holds an empty path. The caller
            // only learns of this through ErrMsg and File_Exists.
            if (NXCB_CBDir_Bin_exe_Org.File_Exists == false)
            {
                Result_NXCBExtractProcess_r.ErrMsg = $"fnf:{NXCBSearch_exe_NE_p} in dir:{CBDir}";
                return NXCB_ProgBinL_exe_Org; // ganz am anfang geht nicht Job setzen bzw AfterError aufschlagen lassen

            }
            else
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "NXCB.exe found CheckBox\\Bin", NXCB_CBDir_Bin_exe_Org.File_DPNE);

                // ********************************
                // * Copy from job scripts customer (like $(JobRoot_DP)\20_JobScripts\CheckBox\Bin\ ) to prog
                NXCB_ProgBinL_exe_Org.File_DPNE = Path.Combine(GlobalTools_OS.BinL_DP(), NXCB_CBDir_Bin_exe_Org.File_NE);
                // The directory copy is filtered by a pattern matching names that start with "msv"
                // and run to the first ".dll". Its result is replaced by the next assignment, so
                // only the executable copy decides success.
                Result_NXCBExtractProcess_r = JF_ToolsFile.DirCopyUpdate(CBDir, GlobalTools_OS.BinL_DP(), "msv(?:(?!\\.dll)(?:.|\\n))*\\.dll");
                Result_NXCBExtractProcess_r = JF_ToolsFile.FileCopySnyc(NXCB_CBDir_Bin_exe_Org.File_DPNE, NXCB_ProgBinL_exe_Org.File_DPNE);
                if (!Result_NXCBExtractProcess_r.ResultIsEverythingOk)
                {
                    Result_NXCBExtractProcess_r.ResultMsgAdd($"ISSUE Copy file:{NXCB_CBDir_Bin_exe_Org.File_DPNE} to:{NXCB_ProgBinL_exe_Org.File_DPNE}");
                    // Even after a failed copy, the BinL path is returned. Callers must check the
                    // shared result, not merely whether a path is set.
                    return NXCB_ProgBinL_exe_Org;
                }
                else
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "NXCB.exe OK in BinL", NXCB_ProgBinL_exe_Org.File_DPNE);
                    return NXCB_ProgBinL_exe_Org;
                }
            }
        }

        /// <summary>
        /// Looks up the customer start script anywhere below the job root by name and returns the
        /// first match. The caller uses File_Exists on the returned definition to choose between
        /// the script and the executable.
        /// </summary>
        private JF_FileDef_cls NXCB_Script_Org(string NXCBScript_NE_p)
        {
            JF_FileDef_cls NXCBScript_Org = new JF_FileDef_cls("");

            NXCBScript_Org.File_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobRoot_DP, NXCBScript_NE_p);

            return NXCBScript_Org;
        }

        /// <summary>
        /// Computes load, update and extract durations from the CheckBox run data. Each one is
        /// appended to the object's extended result text as [key:value], and their sum is appended
        /// as the entire-run entry.
        /// </summary>
        private void CBDurationAnalyse(ref ObjectData_cls ObjectDataSetCur_Obj, ref Data_cls CbData_obj_p)
        {
            Double CBDurationLoad = 0;
            Double CBDurationUpdate = 0;
            Double CBDurationExtract = 0;
            double CBDurationEntireRun_Sec = 0;

            // *** Duration
            CBDurationLoad = CBDurationGet(CbData_obj_p.Data.RunData.StartLoadPartDateTime_AsDateTime, CbData_obj_p.Data.RunData.EndLoadPartDateTime_AsDateTime, LoadDurationKey);
            // The "N2" format uses the current culture: two decimals and group separators, so
            // 1234.5 is written as 1,234.50 under an English culture.
            ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultExtendedData += $"[{LoadDurationKey}:{CBDurationLoad.ToString("N2")}]";
            CBDurationUpdate = CBDurationGet(CbData_obj_p.Data.RunData.StartUpdateDateTime_AsDateTime, CbData_obj_p.Data.RunData.EndUpdateDateTime_AsDateTime, UpdateDurationKey);
            ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultExtendedData += $"[{UpdateDurationKey}:{CBDurationUpdate.ToString("N2")}]";
            // The extract duration spans from the run start in RunData to the end time in
            // RunDataPerformance, unlike the other two, which use start/end pairs from RunData.
            CBDurationExtract = CBDurationGet(CbData_obj_p.Data.RunData.StartDateTime_AsDateTime, CbData_obj_p.Data.RunDataPerformance.EndDateTime_AsDateTime, ExtractDurationKey);
            ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultExtendedData += $"[{ExtractDurationKey}:{CBDurationExtract.ToString("N2")}]";
            // The entire duration is a sum, not a measured span. For example, 10.5 + 2.25 + 30
            // gives 42.75, written as [EntireKey:42.75].
            CBDurationEntireRun_Sec = CBDurationLoad + CBDurationUpdate + CBDurationExtract;
            ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultExtendedData += $"[{EntireDurationKey}:{CBDurationEntireRun_Sec.ToString("N2")}]";
            // The Excel file is updated only when the configuration enables it. It receives the
            // same four values already appended to the result text.
            if (CBConfig_Settings_Obj.CBDurationToExcel)
            {
                ExcelDurationFileUpdate(CBDurationEntireRun_Sec, CBDurationLoad, CBDurationUpdate, CBDurationExtract, ref ObjectDataSetCur_Obj);
            }
        }
    }

}
