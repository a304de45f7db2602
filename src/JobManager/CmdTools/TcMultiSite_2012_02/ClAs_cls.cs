/*
 * Holds the options for the multi-site sub actions of a job as typed properties and fills them
 * from a command line. The constructor presets three string options to empty and keeps the global
 * settings object. It then hands itself to the shared parser, which assigns the properties tagged
 * with the Param attribute; the parser's result goes into hasAnyValideArguments. GetByXml is a
 * second way in: it loads a sub action settings XML found relative to the global job root, turns
 * its parameter list into command line arguments and runs them through the same constructor. Every
 * property is a plain get and set over its own backing field, with no checks on the value.
 */
#region Imports
using System;
using System.IO;
using System.Web;
using System.Windows.Forms;
using System.Collections.Generic;

using JobManager.CmdTools.DomainModel;


using JobManager.CmdTools.Contracts;
using VALSALOR.Tools;

using VALSALOR.Tools.CLA;
#endregion

namespace JobManager.CmdTools.TcMultiSite_2012_02
{
    /// <summary>
    /// This is the Commandline Arguments class
    /// </summary>
    public class ClAs_cls : VALSALOR.Tools.CLA.CLA_Base_cls
    {
        #region ' *** contructor & destructor ***

        /// <summary>
        /// Global settings object given by the caller; GetByXml always passes the shared
        /// CLAGlobal.Instance here.
        /// </summary>
        private ICLAGlobal CLAGlobal_Obj;

        /// <summary>
        /// This is the Constructor. It parses the given commandline arguments into this instance.
        /// </summary>
        public ClAs_cls(CommandLineArguments commandlineArguments, ICLAGlobal claGlobal)
        {
            // These three options start as empty strings instead of null, so if the parser leaves
            // them unset, callers reading them get an empty string. The other string options get
            // no value in the constructor and stay null unless something assigns them.
            DataShareCmdOutputLog_DPNE = "";
            ImportUpdateListDir_DP = "";
            TCSiteId = "";

            // Set before the parse call, so the field holds the given object even when parsing
            // assigns no property at all.
            CLAGlobal_Obj = claGlobal;
            // The parser takes its target as a ref object, so this instance goes through a local
            // object variable. Because the class is a reference type, property writes made through
            // that variable land on this same instance.
            object thisObj = this;
            // The parse runs after the presets above, so any value parsed from the command line
            // overwrites them. Its return value is kept in the inherited hasAnyValideArguments
            // flag.
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);

        }




        /// <summary>
        /// This Factory-Function reads the sub action settings XML and creates an instance from its parameters
        /// </summary>
        /// <returns>The Function returns a new instance of this class built from the parameters of the settings XML</returns>
        /// 
        public static ClAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            //read sub action setting XML file
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls subActionSettings_cls = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);

            // The settings file's parameter list becomes the argument list. AsReadOnly wraps the
            // list, so CommandLineArguments receives a read-only view rather than a list it could
            // change.
            CommandLineArguments commandlineArguments = new CommandLineArguments(subActionSettings_cls.ParamListOfStringGet().AsReadOnly());

            // Uses the same CLAGlobal.Instance whose JobRoot_DP located the settings XML above, so
            // the path lookup and the new instance share one global object.
            return new ClAs_cls(commandlineArguments, CLAGlobal.Instance);
        }

        #endregion
            
        #region ' *** Propertys ***


        /// <summary>
        /// defines input list file
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "-InputList_DPNE \"%InputList_DPNE%\"", "Specifies the Input list file")]
        public string InputList_DPNE
        {
            // Getters and setters throughout this class pass values straight through; no property
            // trims, validates or normalises what it is given.
            get
            {
                return _InputList_DPNE;
            }
            set
            {
                _InputList_DPNE = value;
            }
        }
        /// <summary>
        /// Null until the parser or a caller assigns it, since the constructor gives it no preset.
        /// </summary>
        private string _InputList_DPNE;
        /// <summary>
        /// defines DataShare report file
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "-DataShare_report_DPNE \"%DataShare_report_DPNE%\"", "reads JobRoot_DP:JobData1ToProcess.xml\r\n" +
                                                                                            "#Doc: reads DataShare report file\r\n" +
                                                                                            "#Doc: evaluates results and saves them into JobRoot_DP:JobData2Result.xml")]
        public string DataShare_Report_DPNE
        {
            get
            {
                return _DataShare_Report_DPNE;
            }
            set
            {
                _DataShare_Report_DPNE = value;
            }
        }
        /// <summary>
        /// Like the other report paths here, it has no preset and stays null when no matching
        /// argument is parsed.
        /// </summary>
        private string _DataShare_Report_DPNE;
        /// <summary>
        /// defines DataSync report file
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "-DataSync_report_DPNE \"%DataSync_report_DPNE%\"", "reads JobRoot_DP:JobData1ToProcess.xml\r\n" +
                                                                                           "#Doc: Reads DataSync report file\r\n" +
                                                                                           "#Doc: Evaluates results and saves them into JobRoot_DP:JobData2Result.xml")]
        public string DataSync_Report_DPNE
        {
            get
            {
                return _DataSync_Report_DPNE;
            }
            set
            {
                _DataSync_Report_DPNE = value;
            }
        }
        /// <summary>
        /// Stored as the raw path string; nothing here checks that the report file exists.
        /// </summary>
        private string _DataSync_Report_DPNE;
        /// <summary>
        /// defines FlipTheSwitch report file
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "-FlipTheSwitch_Report_DPNE \"%FlipTheSwitch_Report_DPNE%\"", "reads JobRoot_DP:JobData1ToProcess.xml\r\n" +
                                                                                                   "#Doc: reads DataShare report file\r\n" +
                                                                                                   "#Doc: evaluates results and saves them into JobRoot_DP:JobData2Result.xml")]
        public string FlipTheSwitch_Report_DPNE
        {
            get
            {
                return _FlipTheSwitch_Report_DPNE;
            }
            set
            {
                _FlipTheSwitch_Report_DPNE = value;
            }
        }
        private string _FlipTheSwitch_Report_DPNE;
        /// <summary>
        /// defines the sub action to process
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "CBExtractInputListGen", "Defines which SubAction (of -Action 'TcMultiSite_2012_02') is to process. (New: 2.1194;19.02.2013;J.Doe)\\n" +
                                                                                            "#Doc: Value: 'DataShare'\\n" +
                                                                                            "#Doc: Value: 'DataSync'\\n" +
                                                                                            "#Doc: Value: 'FlipTheSwitch'\\n" +
                                                                                            "#Doc: Value: 'I_IR_BOM_DS_eval'\\n" +
                                                                                            "#Doc: Value: 'MultiSiteRepair'")]

        public string SubAction
        {
            get
            {
                return _SubAction;
            }
            set
            {
                _SubAction = value;
            }
        }
        /// <summary>
        /// Holds the sub action name as given. The class does not check it against the five values
        /// listed in the attribute text, so a misspelt name is stored unchanged.
        /// </summary>
        private string _SubAction;
        /// <summary>
        /// defines file in which the cmdoutput of the data share report is to be captured
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "-DataShareCmdOutputLog_DPNE", "Defines the CMD Output Logfile for the Data Share Report (New: 2.1194;04.03.2013;J.Doe)")]
        public string DataShareCmdOutputLog_DPNE
        {
            get
            {
                return _DataShareCmdOutputLog_DPNE;
            }
            set
            {
                _DataShareCmdOutputLog_DPNE = value;
            }
        }
        /// <summary>
        /// Starts as an empty string from the constructor rather than null.
        /// </summary>
        private string _DataShareCmdOutputLog_DPNE;

        /// <summary>
        /// The attribute's first argument is empty here, and the constructor likewise presets the
        /// property to an empty string.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", @"V:\JobManager\ProgEntw\Ver03\JobManagerV3\90-DATA", "Defines the Folder where the Import Update Lists will be stored (New: 2.1196;16.04.2013;J.Doe)")]
        public string ImportUpdateListDir_DP
        {
            get
            {
                return _ImportUpdateListDir_DP;
            }
            set
            {
                _ImportUpdateListDir_DP = value;
            }
        }

        private string _ImportUpdateListDir_DP;


        /// <summary>
        /// Preset to an empty string by the constructor, so a missing site id reads as empty, not
        /// null.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", @"tc8x", "Defines tc site id (New: 2.1196;16.04.2013;J.Doe)")]
        public string TCSiteId
        {
            get
            {
                return _TCSiteId;
            }
            set
            {
                _TCSiteId = value;
            }
        }

        private string _TCSiteId;
        /// <summary>
        /// defines purge input list file
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "-Purge_IrList_DPNE \"%Purge_IrList_DPNE%\"", "Reads JobRoot_DP:JobData1ToProcess.xml\r\n" +
                                                                                   "#Doc: Creates purge input file")]
        public string Purge_IrList_DPNE
        {
            get
            {
                return _Purge_IrList_DPNE;
            }
            set
            {
                _Purge_IrList_DPNE = value;
            }
        }
        /// <summary>
        /// Path of the purge input file, kept as the raw string from the arguments with no preset
        /// in the constructor.
        /// </summary>
        private string _Purge_IrList_DPNE;
        /// <summary>
        /// defines PurgeLogFile
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "-Purge_Log_DPNE \"%Purge_log_DPNE%\"", "reads JobRoot_DP:JobData1ToProcess.xml\r\n" +
                                                                              "#Doc: reads purge log file\r\n" +
                                                                              "#Doc: evaluates results and saves them into JobRoot_DP:JobData2Result.xml")]
        public string Purge_Log_DPNE
        {
            get
            {
                return _Purge_Log_DPNE;
            }
            set
            {
                _Purge_Log_DPNE = value;
            }
        }
        /// <summary>
        /// Path of the purge log; no existence check is made when it is set.
        /// </summary>
        private string _Purge_Log_DPNE;

        /// <summary>
        /// Directory options such as this one are stored as given; nothing here adds a trailing
        /// separator or makes sure the folder exists.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", @"c:\Path\TO\Job\temp", "path to job temp dir, where alle the tc log files are")]
        public string JobTemp_DP
        {
            get
            {
                return _JobTemp_DP;
            }
            set
            {
                _JobTemp_DP = value;
            }
        }
        private string _JobTemp_DP;

        /// <summary>
        /// Null unless assigned, as the constructor does not preset it.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", @"c:\Path\TO\Import\Logs\Dir", "path to dir, where the import logs are")]
        public string ImportLogsDir_DP
        {
            get
            {
                return _ImportLogsDir_DP;
            }
            set
            {
                _ImportLogsDir_DP = value;
            }
        }
        private string _ImportLogsDir_DP;

        /// <summary>
        /// The attribute's first argument is true, but the backing field starts false like any C#
        /// bool, since the constructor does not set it. The field becomes true only when assigned.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(true, "True|False", "if false, hash values of namedRef files of a dataset won't be compared (default is true)")]
        public bool HashValueCompare
        {
            get
            {
                return _HashValueCompare;
            }
            set
            {
                _HashValueCompare = value;
            }
        }
        private bool _HashValueCompare;

        /// <summary>
        /// Off unless set: the attribute's first argument and the bool field's own initial value
        /// are both false.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "True|False", "optional, if set, compare will check if named ref files exists")]
        public bool CheckIfNamedRefFileExists
        {
            get
            {
                return _CheckIfNamedRefFileExists;
            }
            set
            {
                _CheckIfNamedRefFileExists = value;
            }
        }
        private bool _CheckIfNamedRefFileExists;

        /// <summary>
        /// Independent of HashValueCompare and CheckIfNamedRefFileExists; all three are plain bools
        /// and may be set in any combination.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "True|False", "optional, if set, file size of named refs will be compared")]
        public bool CheckNamedRefFileSize
        {
            get
            {
                return _CheckNamedRefFileSize;
            }
            set
            {
                _CheckNamedRefFileSize = value;
            }
        }
        private bool _CheckNamedRefFileSize;

        [VALSALOR.Tools.CLA.Tools.Param("I", "I|IR", "defines for which type the input list should be exported, default: I (Item)")]
        public string ClassOutType
        {
            get
            {
                return _ClassOutType;
            }
            set
            {
                _ClassOutType = value;
            }
        }
        private string _ClassOutType;


        /// <summary>
        /// Same pattern as ClassOutType: ID or PUID is expected, but any string is stored.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("ID", "ID|PUID", "defines which content should be exported to the input list, default: ID")]
        public string ClassOutContent
        {
            get
            {
                return _ClassOutContent;
            }
            set
            {
                _ClassOutContent = value;
            }
        }
        private string _ClassOutContent;

        /// <summary>
        /// Stays null unless given, as the constructor gives it no preset; the attribute text calls
        /// it optional.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "tc83", "Optional: tc site id of target site for I_IR_BOM_DS extract, when this site id is given, then the site id's will be used in the report file")]
        public string TcSiteTarget
        {
            get
            {
                return _TcSiteTarget;
            }
            set
            {
                _TcSiteTarget = value;
            }
        }
        private string _TcSiteTarget;

        /// <summary>
        /// False unless assigned; per its attribute text, setting it narrows the check to the puid
        /// alone.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "true|false", "Optional: if this option is set, then only the puid of the objects will be checked")]
        public bool DontCheckMetaData
        {
            get
            {
                return _DontCheckMetaData;
            }
            set
            {
                _DontCheckMetaData = value;
            }
        }
        private bool _DontCheckMetaData;

        /// <summary>
        /// False unless assigned. Per the attribute text, when set, a differing named ref puid
        /// yields a warning instead of being the compared key.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "true|false", "Optional: if this option is set, then cli name and id and filename of named refs will be compared (not the puid), if puid is differnet, there will be a warning")]
        public bool IgnoreNamedRefPuid
        {
            get
            {
                return _IgnoreNamedRefPuid;
            }
            set
            {
                _IgnoreNamedRefPuid = value;
            }
        }
        private bool _IgnoreNamedRefPuid;

        /// <summary>
        /// False unless assigned. Per the attribute text, setting it ignores objects that exist
        /// only on the target site.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "true|false", "Optional: if this option is set, then missing objects that exist on target site, but not on source site will be ignored")]
        public bool IgnoreMissingObjectsOnSourceSite
        {
            get
            {
                return _IgnoreMissingObjectsOnSourceSite;
            }
            set
            {
                _IgnoreMissingObjectsOnSourceSite = value;
            }
        }
        private bool _IgnoreMissingObjectsOnSourceSite;

        /// <summary>
        /// Several names are packed into one semicolon-separated string, as the sample in the
        /// attribute shows; the property keeps the string whole and does not split it.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "rel1;rel2", "exclude list for dataset relations")]
        public string DSRelationExcludeList
        {
            get
            {
                return _DSRelationExcludeList;
            }
            set
            {
                _DSRelationExcludeList = value;
            }
        }
        private string _DSRelationExcludeList;

        /// <summary>
        /// Kept whole like DSRelationExcludeList. An empty or missing value is stored as is, with
        /// null when never assigned.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "Type1;type2", "exclude list for dataset types")]
        public string DSTypeExcludeList
        {
            get
            {
                return _DSTypeExcludeList;
            }
            set
            {
                _DSTypeExcludeList = value;
            }
        }
        private string _DSTypeExcludeList;

        /// <summary>
        /// Both DoNotCheck flags are false unless assigned, so per their attribute text groups and
        /// the last modifying user are checked unless a flag is set.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "true|false", "optional, if defined, groups will not be checked")]
        public bool DoNotCheckGroups
        {
            get
            {
                return _DoNotCheckGroups;
            }
            set
            {
                _DoNotCheckGroups = value;
            }
        }
        private bool _DoNotCheckGroups;

        /// <summary>
        /// Plain bool with no link to DoNotCheckGroups; either flag can be set alone.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "true|false", "optional, if defined, last mod user will not be checked")]
        public bool DoNotCheckLastModUser
        {
            get
            {
                return _DoNotCheckLastModUser;
            }
            set
            {
                _DoNotCheckLastModUser = value;
            }
        }
        private bool _DoNotCheckLastModUser;

        /// <summary>
        /// Holds only the path to the user mapping file; this class does not open or parse the
        /// file.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", @"C:\User\mapping\file.txt", "defines user mapping file (content: userOld;uderMapped)")]
        public string UserMappingFile_DPNE
        {
            get
            {
                return _UserMappingFile_DPNE;
            }
            set
            {
                _UserMappingFile_DPNE = value;
            }
        }
        /// <summary>
        /// Null unless assigned, like the other string options without a constructor preset.
        /// </summary>
        private string _UserMappingFile_DPNE;
        #endregion
    } // end of  class ClAs_cls
} // end of namespace
