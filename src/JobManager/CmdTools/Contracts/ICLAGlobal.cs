/*
 * Declares the job-wide state that command tools share. It covers action and title strings, log,
 * input and result file paths, job and data directories, shell-execution limits, BOM-compare
 * settings and NX environment values. It also holds the job data packages read in and written out,
 * with methods that write or delete those packages and resolve site definitions. Members with only
 * a getter can't be assigned through this contract, so their values come from the implementation.
 * Several settings pair a settable string with a get-only typed counterpart, and only the string
 * side can be changed by callers.
 */
namespace JobManager.CmdTools.Contracts
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Text;
    using VALSALOR.PlmJobManager.JobServer;
    using VALSALOR.PlmJobManager.JobServer.SettingsManager;
    using VALSALOR.Tools;
    using static VALSALOR.Tools.CLA.Tools;
    using static VALSALOR.Tools.JF_ToolsFile;


    /// <summary>
    ///this is CLAGlobal class to hold global objects ans definitions
    ///</summary>
    public interface ICLAGlobal
    {
        string Action { get; set; }

        string SubAction { get; set; }

        string Title { get; set; }

        string LogFile { get; set; }

        string MsgLog_DPNE { get; set; }

        /// <summary>
        /// Get-only, unlike MsgLog_DPNE above; callers can read it but not assign it here.
        /// </summary>
        string MsgLogUse_DPNE { get; }

        string ReturnResultCmdFile { get; set; }

        // ' --- PLM Objekt(s) or Job Manager Config Definition from App gater
        string ObjectFile { get; set; }

        // ' --- Optional Flatfile for job package 1+2 ToProceed
        string InFile1 { get; set; }

        string InFile2 { get; set; }

        string JobResultsGenericV1File { get; set; }

        string u { get; set; }

        string p { get; set; }

        string pf { get; set; }

        string p_pf_PwOptGet { get; }

        string g { get; set; }

        bool Verbose { get; set; }

        bool Test { get; set; }

        bool Pause { get; set; }

        bool PauseOnEnd { get; set; }

        bool Help { get; set; }

        [Param("", "C:\\temp\\Job1", "Defines the JobRoot directory of the current job", "JobRoot dir")]
        string JobRoot_DP { get; set; }

        /// <summary>
        /// This and JobRoot_Resources_DP have only getters, so they can't be set through
        /// ICLAGlobal.
        /// </summary>
        string JobRoot_startUp_DP { get; }

        string JobRoot_Resources_DP { get; }

        [Param("", "C:\\temp\\Job1\\01-LogFiles", "Defines where to put the JobLog files of current job", "LogRoot dir")]
        string LogRoot_DP { get; set; }

        string BOMs_eXtract_IrData_Root_DP { get; set; }

        string NamedRefsExtractDir_DP { get; set; }

        string TcData_eXtract_DP { get; set; }

        /// <summary>
        /// This string and the two BOMCompair settings below each have a get-only typed twin;
        /// assign the string, read the twin.
        /// </summary>
        string BOMCompairForProcess { get; set; }

        BOMCompairForProcess_Enum BOMCompairForProcess_Enum { get; }

        string BOMCompairBOMRefFindMethode { get; set; }

        BOMCompairBOMRefFindMethode_Enum BOMCompairBOMRefFindMethode_Enum { get; }

        string BOMCompairDoCompairOCN { get; set; }

        bool BOMCompairDoCompairOCN_do { get; }

        string JobTemp_DP { get; set; }

        string SubActionSettingsXML { get; set; }

        [Param(-1, "600", "Max duration (in sec) to excute shell program.\r\nValue <=0 no Limit\r\nValue >0 Max duration in SEC", null)]
        int ShellMaxDurationSEC { get; set; }

        [Param("", @"-opt1=Value1 -Dest_DP='%temp%\SubDir'", "Commandline Arguments for External tools.", null)]
        string ShellExecArguments { get; set; }

        [Param("", @"%ProgramFiles%\SubDir\ProgramName.exe", "Full path to external program.", null)]
        string ShellExecProg_DPNE { get; set; }

        /// <summary>
        /// Get-only, so callers can't set it directly; its value comes from the implementation.
        /// </summary>
        int ShellMaxDurationSEC_to_mSEC { get; }

        [Param(false, "true|false", "Optional: Defines if the the hash code generation of the named ref files should be switched of  (default is false, if false hashCode gen is enabled)", null)]
        bool HashCodeGenOFF { get; set; }

        [Param("", "tc10", "Optional: define from witch TCSite to extract data from. Hint SiteDef must be includet in JobData1ToProcess", null)]
        string extract_FromSiteID { get; set; }

        [Param("", @"c:\i\BOMImprecise.sql", "Optional: defines custom BOMImpreciseSQL File (default SQL file will not be used)", "Custom BOM Imprecise SQL File")]
        string CustomBOMImpreciseSQLFILE { get; set; }

        /// <summary>
        /// Typed with the DbParameter base class from System.Data.Common, so parameters from any
        /// ADO.NET provider fit.
        /// </summary>
        [Param(null, "", "Optional: defines custom BOMImpreciseSQL db parameters", null)]
        List<DbParameter> CustomBOMImpreciseSQLParameters { get; set; }

        JobDataObjectsPackage_cls JobData1ToProcess { get; set; }

        bool JobData1ToProcessDoPrint { get; set; }

        JobDataObjectsPackage_cls JobData2Result { get; set; }

        /// <summary>
        /// A call with no argument binds here with encoding null; a literal null argument matches
        /// both overloads and won't compile.
        /// </summary>
        JF_Return_cls JobData2Result_Write(Encoding encoding_p = null);

        JF_Return_cls JobData2Result_Write(JobDataObjectsPackage_cls JobDataObjectsPackage_p);

        bool JobData2ResultsDoPrint { get; set; }

        JobDataObjectsPackage_cls JobData3ResultTemp { get; set; }

        JF_Return_cls JobData3ResultTemp_Write(JobDataObjectsPackage_cls JobDataObjectsPackage_p);

        JobData4PostAction_cls JobData4PostAction { get; set; }

        /// <summary>
        /// Neither method takes arguments, so which data is read or written is decided by the
        /// implementation.
        /// </summary>
        void JobData4PostAction_ReadFromXml();

        void JobData4PostAction_Write();

        /// <summary>
        /// Looks up by an explicit site id; the next method takes no id at all.
        /// </summary>
        SiteDef_cls GetSiteDefObj(string siteId_p);

        SiteDef_cls GetSiteDefObjOfJobPackage();

        bool JobParaDoPrint { get; set; }

        string JobParaInfo { get; set; }

        string JobParaInfoForProcessCMDLine { get; set; }

        string CB_Setting_DPNE { get; set; }

        string CBConfigXml { get; set; }

        /// <summary>
        /// Get-only Settings_cls from the SettingsManager namespace; callers can't replace it.
        /// </summary>
        Settings_cls JobMgr_Settings_Obj { get; }

        string SQLConnectionString { get; set; }

        string CBPara_result { get; set; }

        string JobMgrDataOrg_Root_DP { get; set; }

        string JobMgrDataOrg_Root_Backup_DP { get; set; }

        string JobMgrDataOrg_Root_CGMStoreCustom_DP { get; set; }

        string JobMgrDataOrg_BaseNameSchema { get; set; }

        /// <summary>
        /// This and JobMgrDataOrg_RootPP1_N have no setter, unlike the other JobMgrDataOrg members.
        /// </summary>
        int JobMgrDataOrg_BaseNameItem_Lenth { get; }

        IntegrationType_enum JobMgrDataOrg_FileNameSchema { get; set; }

        string JobMgrDataOrg_RootPP1_N { get; }

        string ResultClassification_DPNE { get; set; }

        string ResultClassificationGlobal_DPNE { get; set; }

        string ResultClassificationCustom_DPNE { get; set; }

        // --- NX return command file
        string RfLog_DPNE { get; set; }

        string RfLog_DP { get; set; }

        /// <summary>
        /// The only settable JF_FileProcessing_cls handle here; the two below are get-only.
        /// </summary>
        JF_FileProcessing_cls RfLog_fp_Obj { get; set; }

        string RfBRANELORLog_DPNE { get; set; }

        JF_FileProcessing_cls RfBRANELORLog_fp_Obj { get; }

        JF_FileProcessing_cls RfNxSysLog_fp { get; }

        string Parts_RfNONE_DP { get; set; }

        string Parts_RfDONE_DP { get; set; }

        string PartRoot_DP { get; set; }

        string UGII_LOAD_OPTIONS_DPNE { get; set; }

        /// <summary>
        /// Takes no arguments and returns a string, so its inputs come from the implementation's
        /// state.
        /// </summary>
        string UGII_LOAD_OPTIONS_ENVSet();

        string UGII_LOAD_OPTIONS_NE { get; set; }

        string UGII_LOCAL_USER_DEFAULTS_NE { get; set; }

        string UGII_LOCAL_USER_DEFAULTS_DPNE { get; set; }

        string UGII_LOCAL_USER_DEFAULTS_ENVSet();

        string UGII_SITE_DIR { get; set; }

        string UGII_BASE_DIR { get; set; }

        string UGII_ROOT_DIR { get; set; }

        string UGII_NXBIN_DIR { get; set; }

        /// <summary>
        /// The only settable member of the NX version group; the four below have only getters.
        /// </summary>
        double NXVer { get; set; }

        string NXVerUse { get; }

        string NXVerInfo1Short { get; }

        string NXVerInfo2Full { get; }

        bool NXVer11orLater { get; }

        /// <summary>
        /// The ref parameter lets the implementation overwrite the caller's variable as well as
        /// return a string.
        /// </summary>
        string GitterVarReplace(ref string CBPara_Value_p);

        /// <summary>
        /// One overload names the root directory explicitly; the other takes only the file type,
        /// leaving the directory to the implementation.
        /// </summary>
        bool JobDataXML_Delete(string JobRoot_DP_p, JobDataObjectsPackage_cls.JobDataXmlFileType JobDataXmlFileType_p);

        bool JobDataXML_Delete(JobDataObjectsPackage_cls.JobDataXmlFileType JobDataXmlFileType_p);

        string TcSQL_DP { get; set; }
    }
}
