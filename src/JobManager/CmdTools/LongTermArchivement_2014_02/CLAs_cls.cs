/*
 * Holds the settings for one run of the long-term archiving job tool as typed properties, one per
 * named parameter. Each property carries a Param attribute with a first value of the property's
 * own type, an example text and a description. An instance is built in one of two ways: from an
 * already split command line through the constructor, or from a sub-action settings XML file
 * through GetByXml, which turns the file's parameter list into the same argument object and then
 * calls the constructor. The constructor hands the instance to ApplCLAs_Parse and keeps only its
 * boolean outcome, in hasAnyValideArguments. SubAction_Enum then maps the raw SubAction text onto
 * a fixed set of steps, falling back to UnKown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using VALSALOR.PlmJobManager;
using VALSALOR.Tools.CLA;
using Microsoft.VisualBasic;
using System.Data.SqlClient;
using File = System.IO.File;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using VALSALOR.PlmJobManager.JobServer;
using CommandLineArguments_cls = JobManager.CmdTools.DomainModel.CommandLineArguments;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.LongTermArchivement_2014_02
{
    /// <summary>
    /// hasAnyValideArguments is assigned below but not declared in this class, so it comes from the
    /// CLAGlobals base chain along with whatever else callers read from there.
    /// </summary>
    public class CLAs_cls : CLAGlobals
    {
        /// <summary>
        /// Backing fields for the properties below, each read and written only through its matching
        /// property. None has an initializer, so strings start as null, bools as false and ints as
        /// 0 until a setter runs. A value such as ZipTimeout's 120000 therefore only arrives
        /// through a setter, never from this declaration.
        /// </summary>
        string _SubAction;
        string _SubDir;
        string _FileSubDir;
        bool _Delete;
        bool _Test;
        string _InputList;
        string _StepLogFile;
        string _CheckMateLogFile;
        string _Convert_Report_Settings;
        string _CadIqTool;
        string _CompareModelFile;
        string _PartOutDirnameFile;
        string _CadiqJobFolder;
        string _CadiqTempFolder;
        string _ResultLinkSearchPattern;
        string _MoveToSipInputFile;
        string _ResultLinkFor;
        bool _Validate_JT;
        string _LT_PRJ_White_List_NE;
        string _RelStatusWhiteList_Validate;
        string _RelStatusWhiteList_Ingest;
        string _TC_LT_SETTINGS_WIN_DP;
        string _TC_LT_SETTINGS_UNIX_DP;
        string _TC_LT_REPORT_TEMPLATE_NE;
        bool _DELETE_SIP_DP;
        string _LT_ORGPARTICIPANTNAME_White_List;
        string _LT_ItemName_White_List;
        string _LT_RevName_Black_List;
        string _LtPiTemplate_DPNE;
        string _ZipTool_DPNE;
        string _ZipType;
        /// <summary>
        /// Milliseconds, going by the ZipTimeout description, so the attribute's 120000 equals two
        /// minutes.
        /// </summary>
        int _ZipTimeout;
        /// <summary>
        /// Seconds, unlike ZipTimeout. The attribute's 0 means no wait before the retrieve call.
        /// </summary>
        int _Delay_for_HTTP_Retrieve_Call_Sec;
        string _LtTcAipIngest_DP;
        string _LtTcAipRetrieval_DP;
        string _TC_ENT_WEB_CONNECTION;
        string _HTTP_REQUEST_BASE_STRG;
        string _HTTP_REQUEST_BASE_STRG_RETRIEVE;
        string _CleanUpSIP_List;
        string _DItxt_PowerShellScript_DPNE;
        string _DItxt_Arguments;
        string _ReportLTStatusDetailToTC_PowerShellScript_DPNE;
        string _ReportLTStatusDetailToTC_Arguments;
        string _ObjectCliName;
        int _CustomErrResultCodeBit;
        int _MaxLotarStatusDetailLength;
        bool _SKIPUpload;
        bool _SKIPCheckUploaded;
        string _TC_LT_IngestFileList;
        string _TC_LT_IngestCheckFileList;
        /// <summary>
        /// Minutes, as the name states. Both checking windows use 3 as their attribute's first
        /// value.
        /// </summary>
        int _TimeForCheckingUploadState_min;
        int _TimeForCheckingDownloadState_min;
        bool _CopyOnly;

        /// <summary>
        /// Takes arguments that are already split into a collection. No member is set directly
        /// here; every value comes through ApplCLAs_Parse.
        /// </summary>
        public CLAs_cls(CommandLineArguments_cls commandlineArguments)
        {
            // ApplCLAs_Parse takes its target by ref as object, and this cannot be passed by ref,
            // so the reference goes through a local. Member changes the parser makes on this
            // instance show up on it. If the parser assigned a different object to the parameter,
            // only the local would change.
            object thisObject = this;
            // The boolean result is stored rather than thrown on, so construction finishes even
            // when no argument matched; that flag is the only trace of the parse outcome this
            // class keeps.
            hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObject);
        }

        /// <summary>
        /// Second entry point, for parameters stored in a sub-action settings XML file instead of
        /// on the command line.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // The given name is first resolved by SettingsXmlFileDPNEGet against JobRoot_DP from
            // the CLAGlobal singleton, so the resulting file path depends on that global job root
            // as well as on the argument. The false flag is passed to ReadFromXml as is.
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls objActionSettings =
                SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p,
                CLAGlobal.Instance.JobRoot_DP), false);
            // The parameter strings from the XML are wrapped read-only and put into the same
            // argument type the command line uses, so both sources reach the parser in the same
            // form.
            var commandlineArguments = new CommandLineArguments_cls(objActionSettings.ParamListOfStringGet().AsReadOnly());
            // Because the XML route ends in the ordinary constructor, hasAnyValideArguments means
            // the same thing for both routes.
            return new CLAs_cls(commandlineArguments);
        }

        /// <summary>
        /// Raw sub-action text as it was parsed. Code that branches on the step should read
        /// SubAction_Enum, which matches this text against the enum member names.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "MoveToArchive/StepLogFileParsing", "defines the sub action of 'LongTermArchivement_2014_02'", null)]
        public string SubAction
        {
            get { return _SubAction; }
            set { _SubAction = value; }
        }

        /// <summary>
        /// Recomputed on every read, not cached, so it follows any later change to SubAction.
        /// </summary>
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums SubActionEnumReturn;
                // This Enum.Parse overload is case-sensitive. It also accepts numeric text and
                // comma-joined names. For example, "MoveToArchive" gives 1, "3" gives
                // CheckMateLogFileEval, and "MoveToArchive, StepLogFileEval" ORs 1 and 2 into 3,
                // which also reads back as CheckMateLogFileEval. Numeric text outside the members,
                // such as "42", parses without error to an unnamed value rather than to UnKown.
                try { SubActionEnumReturn = (SubAction_Enums)Enum.Parse(typeof(SubAction_Enums), SubAction); }
                catch (Exception) { SubActionEnumReturn = SubAction_Enums.UnKown; }
                return SubActionEnumReturn;
            }
        }
        /// <summary>
        /// Member names double as the accepted SubAction text, and the explicit numbers are what
        /// numeric SubAction text maps to. Renaming or renumbering a member therefore changes which
        /// inputs select which step.
        /// </summary>
        public enum SubAction_Enums
        {
            /// <summary>
            /// Zero serves both as the fallback for text that fails to parse and as the default
            /// value of the enum type.
            /// </summary>
            UnKown = 0,
            MoveToArchive = 1,
            StepLogFileEval = 2,
            CheckMateLogFileEval = 3,
            CadiqLogFileEval = 4,
            CadiqTools = 5,
            LTIngestU = 6,
            LTIngestTC_ZipGen = 7,
            LTIngestTC = 8,
            LTRetrieveTC = 9,
            LTIngestU_New = 10
        }
        /// <summary>
        /// Kept as plain text; this class does no path joining or existence check on it, nor on
        /// FileSubDir.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "LOTAR", "defines JobManager Data Org sub directory", null)]
        public string SubDir
        {
            get { return _SubDir; }
            set { _SubDir = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "DirectModel", "optional, defines a sub directory where the files should be copied to", null)]
        public string FileSubDir
        {
            get { return _FileSubDir; }
            set { _FileSubDir = value; }
        }
        /// <summary>
        /// Plain switch whose attribute first value, false, matches the field default, as with
        /// Test, Validate_JT, DELETE_SIP_DP and the other bool settings.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "", "when set, files will be deleted from the archive", null)]
        public bool Delete
        {
            get { return _Delete; }
            set { _Delete = value; }
        }
        [VALSALOR.Tools.CLA.Tools.Param(false, "", "set this parameter sets specific variables for test environment for developing", null)]
        public bool Test
        {
            get { return _Test; }
            set { _Test = value; }
        }

        /// <summary>
        /// Only the path is stored; the file is not opened or checked here, and the same holds for
        /// every file and folder path setting in this class.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\imput\\list.txt", "input list file, with the list of files that will be perfomed in this action", null)]
        public string InputList
        {
            get { return _InputList; }
            set { _InputList = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\steplog\\file.log", "step log file path and name", null)]
        public string StepLogFile
        {
            get { return _StepLogFile; }
            set { _StepLogFile = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\chekmate\\file.log", "check mate log file path and name", null)]
        public string CheckMateLogFile
        {
            get { return _CheckMateLogFile; }
            set { _CheckMateLogFile = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\settings\\csv\\file.csv", "convert and report file path and name", null)]
        public string Convert_Report_Settings
        {
            get { return _Convert_Report_Settings; }
            set { _Convert_Report_Settings = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "CreateInputFiles", "specifies the cadiq tool", null)]
        public string CadIqTool
        {
            get { return _CadIqTool; }
            set { _CadIqTool = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\comparemodelfile.txt", "compare model file for cadiq job", null)]
        public string CompareModelFile
        {
            get { return _CompareModelFile; }
            set { _CompareModelFile = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\partoutdirnamefile.txt", "part out dir name file for cadiq job", null)]
        public string PartOutDirnameFile
        {
            get { return _PartOutDirnameFile; }
            set { _PartOutDirnameFile = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\cadiq\\job\\folder", "path and directory to the cadiq job folder", null)]
        public string CadiqJobFolder
        {
            get { return _CadiqJobFolder; }
            set { _CadiqJobFolder = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\cadiq\\temp\\folder", "path and directory to the cadiq temp folder", null)]
        public string CadiqTempFolder
        {
            get { return _CadiqTempFolder; }
            set { _CadiqTempFolder = value; }
        }

        /// <summary>
        /// Kept as a single pattern string; no wildcard syntax is checked when it is set.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "*prt_stp.icq", "Result link will be set to the file where the searchpattern matches, when file not found, result link will be set to de archive directory", null)]
        public string ResultLinkSearchPattern
        {
            get { return _ResultLinkSearchPattern; }
            set { _ResultLinkSearchPattern = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\path\\to\\movetosip\\input\\file.txt", "move to sip input file path (when set the file will be created)", null)]
        public string MoveToSipInputFile
        {
            get { return _MoveToSipInputFile; }
            set { _MoveToSipInputFile = value; }
        }

        /// <summary>
        /// Free text. The attribute lists cadiq, checkmate and translation, but the setter accepts
        /// any string, including null.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "cadiq // checkmate // translation", "defines where the result link is for (cadiq // checkmate // translation), use for moveToArchive, when LotarReportDir is set", null)]
        public string ResultLinkFor
        {
            get { return _ResultLinkFor; }
            set { _ResultLinkFor = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param(false, "true / false", "if set, jt files will be validated and compared", null)]
        public bool Validate_JT
        {
            get { return _Validate_JT; }
            set { _Validate_JT = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\path\\to\\lotar\\projectWhite\\list.txt", "name and extention of the lotar project white list", null)]
        public string LT_PRJ_White_List_NE
        {
            get { return _LT_PRJ_White_List_NE; }
            set { _LT_PRJ_White_List_NE = value; }
        }

        /// <summary>
        /// The example shows a semicolon-separated list. This class keeps the whole list as one raw
        /// string and never splits, trims or deduplicates it; the same applies to the other white
        /// and black lists, CleanUpSIP_List and the ingest mask lists.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "stat1;state2", "parameter that contains the lotar staus list for validation", null)]
        public string RelStatusWhiteList_Validate
        {
            get { return _RelStatusWhiteList_Validate; }
            set { _RelStatusWhiteList_Validate = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "stat1;stat2", "parameter that contains the lotar staus list for ingest", null)]
        public string RelStatusWhiteList_Ingest
        {
            get { return _RelStatusWhiteList_Ingest; }
            set { _RelStatusWhiteList_Ingest = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\path\\to\\lotar\\report\\template", "path to the lotar settings for windows", null)]
        public string TC_LT_SETTINGS_WIN_DP
        {
            get { return _TC_LT_SETTINGS_WIN_DP; }
            set { _TC_LT_SETTINGS_WIN_DP = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\path\\to\\lotar\\report\\template", "path to the lotar settings for unix", null)]
        public string TC_LT_SETTINGS_UNIX_DP
        {
            get { return _TC_LT_SETTINGS_UNIX_DP; }
            set { _TC_LT_SETTINGS_UNIX_DP = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "TC-Report.txt", "name and extention of the teamcenter lotar report template", null)]
        public string TC_LT_REPORT_TEMPLATE_NE
        {
            get { return _TC_LT_REPORT_TEMPLATE_NE; }
            set { _TC_LT_REPORT_TEMPLATE_NE = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param(false, "true/false", "if set, sip dir will be deleted", null)]
        public bool DELETE_SIP_DP
        {
            get { return _DELETE_SIP_DP; }
            set { _DELETE_SIP_DP = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "item1;item2", "parameter that contains the lotar item name whitelist", null)]
        public string LT_ORGPARTICIPANTNAME_White_List
        {
            get { return _LT_ORGPARTICIPANTNAME_White_List; }
            set { _LT_ORGPARTICIPANTNAME_White_List = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "item1;item2", "parameter that contains participant name whitelist", null)]
        public string LT_ItemName_White_List
        {
            get { return _LT_ItemName_White_List; }
            set { _LT_ItemName_White_List = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "item1;item2", "parameter that contains the lotar revision blacklist", null)]
        public string LT_RevName_Black_List
        {
            get { return _LT_RevName_Black_List; }
            set { _LT_RevName_Black_List = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\path\\to\\the\\lt\\pi\\template\\file.txt", "path to the LTPiTemplate file", null)]
        public string LtPiTemplate_DPNE
        {
            get { return _LtPiTemplate_DPNE; }
            set { _LtPiTemplate_DPNE = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\path\\to\\the\\zipTool.exe", "path to the zip tool", null)]
        public string ZipTool_DPNE
        {
            get { return _ZipTool_DPNE; }
            set { _ZipTool_DPNE = value; }
        }

        /// <summary>
        /// Among the string settings, this is the only one whose attribute first value is not
        /// empty: "zip".
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("zip", "zip|7z|gzip...", "zip file type", null)]
        public string ZipType
        {
            get { return _ZipType; }
            set { _ZipType = value; }
        }

        /// <summary>
        /// The unit is milliseconds, so a wait of five minutes is written as 300000, not 5. The
        /// setter accepts zero or negative numbers unchanged.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(120000, "120000", "timeout for zip process in milliseconds", null)]
        public int ZipTimeout
        {
            get { return _ZipTimeout; }
            set { _ZipTimeout = value; }
        }

        /// <summary>
        /// Whole seconds in an int; fractions cannot be expressed, and the setter sets no upper
        /// bound.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(0, "0", "timeout before calling http retrieve request (default is 0)", null)]
        public int Delay_for_HTTP_Retrieve_Call_Sec
        {
            get { return _Delay_for_HTTP_Retrieve_Call_Sec; }
            set { _Delay_for_HTTP_Retrieve_Call_Sec = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\path\\to\\the\\LtTcAipIngest\\Dir", "path to the LtTcAipIngest directory", null)]
        public string LtTcAipIngest_DP
        {
            get { return _LtTcAipIngest_DP; }
            set { _LtTcAipIngest_DP = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\path\\to\\the\\LtTcAipRetrieval\\Dir", "path to the LtTcAipRetrieval directory", null)]
        public string LtTcAipRetrieval_DP
        {
            get { return _LtTcAipRetrieval_DP; }
            set { _LtTcAipRetrieval_DP = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "http://tc-web.example/httpconnector/test", "tc enterprise web connection", null)]
        public string TC_ENT_WEB_CONNECTION
        {
            get { return _TC_ENT_WEB_CONNECTION; }
            set { _TC_ENT_WEB_CONNECTION = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "", "http request base string for ingest in tc", null)]
        public string HTTP_REQUEST_BASE_STRG
        {
            get { return _HTTP_REQUEST_BASE_STRG; }
            set { _HTTP_REQUEST_BASE_STRG = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "", "http request base string for retrieval from tc", null)]
        public string HTTP_REQUEST_BASE_STRG_RETRIEVE
        {
            get { return _HTTP_REQUEST_BASE_STRG_RETRIEVE; }
            set { _HTTP_REQUEST_BASE_STRG_RETRIEVE = value; }
        }

        /// <summary>
        /// Several masks share one string, separated by semicolons as in the example "*.iql;*.t*".
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "*.iql;*.t*", "list of file names or wildcards, to delete the files in the sip dir, sepperated by semicolon. (files will only be deleted in top dir)", null)]
        public string CleanUpSIP_List
        {
            get { return _CleanUpSIP_List; }
            set { _CleanUpSIP_List = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "", "get DI.txt powershell script path/name", null)]
        public string DItxt_PowerShellScript_DPNE
        {
            get { return _DItxt_PowerShellScript_DPNE; }
            set { _DItxt_PowerShellScript_DPNE = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "", "powershell parameters for get DI.txt file", null)]
        public string DItxt_Arguments
        {
            get { return _DItxt_Arguments; }
            set { _DItxt_Arguments = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "", "ReportLTStatusDetailToTC powershell script path/name", null)]
        public string ReportLTStatusDetailToTC_PowerShellScript_DPNE
        {
            get { return _ReportLTStatusDetailToTC_PowerShellScript_DPNE; }
            set { _ReportLTStatusDetailToTC_PowerShellScript_DPNE = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "", "powershell parameters for ReportLTStatusDetailToTC file", null)]
        public string ReportLTStatusDetailToTC_Arguments
        {
            get { return _ReportLTStatusDetailToTC_Arguments; }
            set { _ReportLTStatusDetailToTC_Arguments = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "", "If objectCliName is given, then this object with the cli name will be edited", null)]
        public string ObjectCliName
        {
            get { return _ObjectCliName; }
            set { _ObjectCliName = value; }
        }

        /// <summary>
        /// Stored as given, with no range check; the attribute's first value and the field default
        /// are both 0.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(0, "1|2|3|4...", "If CustomErrResultCodeBit is given, then this result code will be added to the result code before as decimal diget, if it wasn't set before (in error cases)", null)]
        public int CustomErrResultCodeBit
        {
            get { return _CustomErrResultCodeBit; }
            set { _CustomErrResultCodeBit = value; }
        }

        /// <summary>
        /// The example values are powers of two, but any int is accepted. The attribute's first
        /// value, 0, equals the field default.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(0, "128|256|512...", "If MaxLotarStatusDetailLength is given, then the LotarStatusDetail Value length will be checkt, if it is longer than the given value, the LotarStatusDetail string will be truncated", null)]
        public int MaxLotarStatusDetailLength
        {
            get { return _MaxLotarStatusDetailLength; }
            set { _MaxLotarStatusDetailLength = value; }
        }

        /// <summary>
        /// Independent of SKIPCheckUploaded: setting only this one leaves the check switch false,
        /// and the reverse holds too.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "false|true", "If SKIPUpload is set, then the upload of the zip file to tc enterprise will be skiped in LTIngestTC script", null)]
        public bool SKIPUpload
        {
            get { return _SKIPUpload; }
            set { _SKIPUpload = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param(false, "false|true", "If SKIPCheckUploaded is set, then the download and hash value check of the zip file in tc enterprise will be skiped in LTIngestTC script", null)]
        public bool SKIPCheckUploaded
        {
            get { return _SKIPCheckUploaded; }
            set { _SKIPCheckUploaded = value; }
        }

        /// <summary>
        /// Separate from TC_LT_IngestCheckFileList even though both share the same example, so
        /// changing one list does not change the other.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "LOTAR*.zip;*.stp;*single.step", "Defines a list of filemasks that determines the files which will be uploaded from sip to tc enterprise", null)]
        public string TC_LT_IngestFileList
        {
            get { return _TC_LT_IngestFileList; }
            set { _TC_LT_IngestFileList = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "LOTAR*.zip;*.stp;*single.step", "Defines a list of filemasks that determines the files which should be downloaded from tc enterprise", null)]
        public string TC_LT_IngestCheckFileList
        {
            get { return _TC_LT_IngestCheckFileList; }
            set { _TC_LT_IngestCheckFileList = value; }
        }

        /// <summary>
        /// Minutes, with 3 as the attribute's first value. The setter also accepts 0 or negative
        /// values, and the download window below behaves the same way.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(3, "1|2|5", "Defines who long the upload state to tc enterprise will be checked", null)]
        public int TimeForCheckingUploadState_min
        {
            get { return _TimeForCheckingUploadState_min; }
            set { _TimeForCheckingUploadState_min = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param(3, "1|2|5", "Defines who long the download state from tc enterprise will be checked", null)]
        public int TimeForCheckingDownloadState_min
        {
            get { return _TimeForCheckingDownloadState_min; }
            set { _TimeForCheckingDownloadState_min = value; }
        }

        /// <summary>
        /// Another plain switch that starts false. It is read only through this property; the class
        /// itself never acts on it.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "false|true", "If CopyOnly is set, then in Move TO Archive, file will only be copied and not moved", null)]
        public bool CopyOnly
        {
            get { return _CopyOnly; }
            set { _CopyOnly = value; }
        }
    }
}
