/*
 * Holds the command-line settings of the PLM performance syslog parser action as typed properties,
 * each with a Tools.Param attribute that carries an example value and description text. The
 * constructor stores the global settings object first and then hands itself to
 * Tools.ApplCLAs_Parse, whose boolean result becomes hasAnyValideArguments. GetByXml builds the
 * same arguments from a stored sub-action settings file instead of a live command line. The
 * setters of the three path properties pass their value through CBPara_GitterVarReplace, which
 * reads CLAGlobal_Obj, so that field must be set before any of them is assigned. SubAction is kept
 * as text and converted to SubAction_Enums on every read of SubAction_Enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;

using VALSALOR.Tools.CLA;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.DomainModel;
using System.IO;


namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    public class CLAs_cls : CLA_Base_cls
    {
        /// <summary>
        /// Source of JobRoot_DP for token expansion; it is set once in the constructor and read by
        /// every expanding setter.
        /// </summary>
        private ICLAGlobal CLAGlobal_Obj;

        public CLAs_cls(CommandLineArguments  commandlineArguments,  ICLAGlobal CLAGlobal_Obj_p)
        {
            // This must run before parsing: if parsing assigns PDMPerfFile_DPNE,
            // ASMTCPerfJarFile_DPNE or ASMTCPerfLog_DP, their setters dereference this field and
            // would throw NullReferenceException while it is still null.
            CLAGlobal_Obj = CLAGlobal_Obj_p;

            // A ref argument needs an assignable variable of the parameter's type, and this cannot
            // be passed by ref, so the instance is copied into an object local first.
            object thisObj = this;
            this.hasAnyValideArguments = Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
        }

        /// <summary>
        /// The XML name and the job root of the CLAGlobal singleton are resolved to a settings file
        /// path, and the file's parameter list becomes a read-only CommandLineArguments. The
        /// ordinary constructor then parses it, with the same singleton as the global object.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls SubActionSettings_Obj;

            SubActionSettings_Obj =  VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            var CommandlineArguments = new CommandLineArguments(SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly());

            return new CLAs_cls(CommandlineArguments, CLAGlobal.Instance);
        }

        /// <summary>
        /// Lazily yields the parameter descriptors of a sub-action, and the ClaParamInfo_cls.Get
        /// calls run only while the sequence is enumerated. Only ViaCustom01ASMTCPerf has entries,
        /// six of them in the order shown. Every other value, including UnKown, gives an empty
        /// sequence.
        /// </summary>
        private static IEnumerable<VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)        
        {
            switch (SubAction_p)
            {
                case SubAction_Enums.ViaCustom01ASMTCPerf:
                    yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellExecProg_DPNE");
                    yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellExecArguments");
                    yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellMaxDurationSEC");
                    yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ASMTCPerfJarFile_DPNE");
                    yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ASMTCPerfTCUrl");
                    yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ASMTCPerfLog_DP");
                    break;
            }
        }

        /// <summary>
        /// Expands the token in place and also returns the result, so a setter can update both the
        /// ref value and its field in one expression. Example: with JobRoot_DP "D:\Jobs",
        /// "#JobRoot_DP#/JobTemp/" becomes "D:\Jobs/JobTemp/". Replace is case-sensitive, so
        /// "#jobroot_dp#" stays unchanged, and a null value throws NullReferenceException.
        /// </summary>
        public string CBPara_GitterVarReplace(ref string CBPara_Value_p)
        {
            CBPara_Value_p = CBPara_Value_p.Replace("#JobRoot_DP#", CLAGlobal_Obj.JobRoot_DP);

            return CBPara_Value_p;
        }

        //-----------------------------------------------------
        private string _SyslogFindMask;

        [Tools.Param("", "\"r:\\path\\xyz*.syslog\"", "Nx.syslog file find mask. #Doc:The first file matches will be used.", null)]
        public string SyslogFindMask 
        {
            get { return _SyslogFindMask; }
            set { _SyslogFindMask = value; }
        }

        //-----------------------------------------------------
        private string _ImportConfigXml;

        [Tools.Param("", "\"r:\\path\\PLMPerfAnalyseImportConfig.xml\"", "Path to the exported import.xml configuration of the PLMPerformanceAnalyse Tool. The .XSD Schema definition is expected with the same name in the same folder.", null)]
        public string ImportConfigXml
        {
            get { return _ImportConfigXml; }
            set { _ImportConfigXml = value; }
        }

        //-----------------------------------------------------
        private string _ImportConfigName;

        [Tools.Param("", "ConfigXYZ", "Name of the import configuration.", null)]
        public string ImportConfigName
        {
            get { return _ImportConfigName; }
            set { _ImportConfigName = value; }
        }

        //-----------------------------------------------------
        private bool _UserCount;

        [Tools.Param(false, "", "determine if TC user count is to be evaluated via list_users", null)]
        public bool UserCount
        {
            get { return _UserCount; }
            set { _UserCount = value; }
        }

        //-----------------------------------------------------
        private bool _IgnoreMultipleLoggedInUsers;

        [Tools.Param(false, "True|False", "determines if multiple logged in users with same username on the same pc should be ignored or not (default is false, should not be ignored)", null)]
        public bool IgnoreMultipleLoggedInUsers
        {
            get { return _IgnoreMultipleLoggedInUsers; }
            set { _IgnoreMultipleLoggedInUsers = value; }
        }

        //-----------------------------------------------------
        private Double LoadUpdCpuReal_SendMail_IFGT_lp= 0;

        [Tools.Param(-1, "", "determines a value, if LoadUpdCpuReal value is greater than that value an email will be send. \\n#Doc:Value -1 deaktivates mail sending.", null)]
        public Double LoadUpdCpuReal_SendMail_IFGT
        {
            get { return LoadUpdCpuReal_SendMail_IFGT_lp; }
            set { LoadUpdCpuReal_SendMail_IFGT_lp = value; }
        }

        //-----------------------------------------------------
        private Double _LoadUpdCpu_SendMail_IFGT = 0;

        [Tools.Param(-1, "", "determines a value, if LoadUpdCpu is greater than that value an email will be send. \\n#Doc:Value -1 deaktivates mail sending.", null)]
        public Double LoadUpdCpu_SendMail_IFGT
        {
            get { return _LoadUpdCpu_SendMail_IFGT; }
            set { _LoadUpdCpu_SendMail_IFGT = value; }
        }

        //-----------------------------------------------------
        private Double _TotalReal_SendMail_IFGT = 0;

        [Tools.Param(-1, "", "determines a value, if TotalReal is greater than that value an email will be send. \\n#Doc:Value -1 deaktivates mail sending.", null)]
        public Double TotalReal_SendMail_IFGT
        {
            get { return _TotalReal_SendMail_IFGT; }
            set { _TotalReal_SendMail_IFGT = value; }
        }

        //-----------------------------------------------------
        private string PDMPerfFile_DPNE_lp;[Tools.Param("", @".\JobManagerV3\90-DATA\CustomerNameShort_WorkInst_TEST\12-Data\PDMPerf\PDMPerfResultData_NX75_Tc83.csv", @"File to append PDMPerf result data.\n#Doc: Format is .csv Format", null)]
        
        public string PDMPerfFile_DPNE
        {
            get { return PDMPerfFile_DPNE_lp; }
            // Expansion happens at assignment, so the stored path keeps whatever job root was
            // current at that moment. Reading the property never expands the token again.
            set { PDMPerfFile_DPNE_lp = CBPara_GitterVarReplace(ref value); }
        }


        //-----------------------------------------------------
        private string _SubAction;
        
        [Tools.Param("", "ViaNxSyslog", 
          "Defines which SubAction (of -Action 'PLMPerfSyslogParser_2012_01') is to process. (New: 2.1106;21.08.2012;K.Sample)\r\n" +
          "\\n#Doc: Value: 'ViaNxSyslog'   Extract Perf. Data from NX.sylog file.\r\n" +
          "\\n#Doc: Value: 'ViaNxCB'       Extract Perf. Data from NXCB.xml file.\r\n" +
          "\\n#Doc: Value: 'ViaCustomProg' Get Perf data by executing custom prog.\r\n" +
          "\\n#Doc: Value: 'ViaCustom01ASMTCPerf' Get Perf data by executing ASMTCPerf prog.",
          null
          )]
        public string SubAction
        {
            get { return _SubAction; }
            set {  _SubAction = value; }
        }

        //-----------------------------------------------------
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                try
                {
                    // Enum.Parse is case-sensitive here and also accepts numeric text, so
                    // "ViaNxCB" and "2" both give ViaNxCB. "vianxcb", an unlisted name or a null
                    // SubAction throw and fall back to UnKown. Parsing runs again on every read.
                    return (SubAction_Enums)System.Enum.Parse(typeof(SubAction_Enums), this.SubAction);
                }
                catch (Exception Exc)
                {
                    return SubAction_Enums.UnKown;
                }
            }
        }

        //-----------------------------------------------------
        private string _ObjectCliName;

        [Tools.Param("", "@DB/4711/A/master", "cli name of the object", null)]
        public string ObjectCliName
        {
            get { return _ObjectCliName; }
            set { _ObjectCliName = value; }
        }

        //-----------------------------------------------------
        private string _AppDynWebHostUrl;

        [Tools.Param("", "http://AppDyn.host:8080", "App Dynamics web host url", null)]
        public string AppDynWebHostUrl
        {
            get { return _AppDynWebHostUrl; }
            set { _AppDynWebHostUrl = value; }
        }

        //-----------------------------------------------------
        private string _AppDynDefaultWebHostUrl;

        [Tools.Param("", "http://AppDyn.host:8080", "App Dynamics default web host url", null)]
        public string AppDynDefaultWebHostUrl
        {
            get { return _AppDynDefaultWebHostUrl; }
            set { _AppDynDefaultWebHostUrl = value; }
        }

        //-----------------------------------------------------
        private string _AppDynMetricName;

        [Tools.Param("", "Custom Metrics|PerfLogger", "App Dynamics metric name", null)]
        public string AppDynMetricName
        {
            get { return _AppDynMetricName; }
            set { _AppDynMetricName = value; }
        }

        //-------------------------------------------------
        public enum ASMTCPerfOperationEnum
        {
            /// <summary>
            /// Numbering starts at 1, so the enum's default value 0 matches no named member.
            /// </summary>
            ExpandHomeFolder = 1,
            ExpandUserInbox = 2,
            LoadAllProjects = 3,
            ExpandInSM=4,
            unknown=5
        }

        //-----------------------------------------------------
        private string _ASMTCPerfOperation;

        /// <summary>
        /// The first attribute argument spells the member name unknown, but the property itself
        /// stays a string and nothing here converts it to ASMTCPerfOperationEnum. The Editor
        /// attribute makes designers that honour it, such as a property grid, edit the value
        /// through ASMTCPerf_Selector_cls.
        /// </summary>
        [Tools.Param("unknown",
            "ExpandHomeFolder",
            "defines the operation, what should be measured",
            "ASMTCPerf  operation"
            )]
        [Editor(typeof(ASMTCPerf_Selector_cls), typeof(UITypeEditor))]
        public string ASMTCPerfOperation
        {
            get { return _ASMTCPerfOperation; }
            set { _ASMTCPerfOperation = value; }
        }


        //-----------------------------------------------------
        private string _ASMTCPerfJarFile_DPNE;

        [Tools.Param("", "#JobRoot_DP#/JobTemp/ASMTCPerf.jar", "defines the jar filefor bom expand process", "ASMTCPerf jar file")]
        public string ASMTCPerfJarFile_DPNE
        {
            get { return _ASMTCPerfJarFile_DPNE; }
            // This follows the same expansion rule as PDMPerfFile_DPNE, so a value written like
            // the sample reaches the getter with the job root already filled in.
            set { _ASMTCPerfJarFile_DPNE = CBPara_GitterVarReplace(ref value); }
        }

        //-----------------------------------------------------
        private string _ASMTCPerfTCUrl;

        [Tools.Param("", @"http://tcserver.example:10070/tc/", @"defines the team center url", "ASMTCPerf TC url")]
        public string ASMTCPerfTCUrl
        {
            get { return _ASMTCPerfTCUrl; }
            set { _ASMTCPerfTCUrl = value; }
        }

        //-----------------------------------------------------
        private string ASMTCPerfLog_DP_lp;

        [Tools.Param("", "#JobRoot_DP#/JobTemp/", @"Log File directory of ASMTCPerf program", "ASMTCPerf Log File dir")]
        public string ASMTCPerfLog_DP
        {
            get { return ASMTCPerfLog_DP_lp; }
            set { ASMTCPerfLog_DP_lp = CBPara_GitterVarReplace(ref value); }
        }

        //-----------------------------------------------------
        private string _ImportConfigNamesAndLogSuffix;

        /// <summary>
        /// The sample shows entries separated by '#', each made of a configuration name and a log
        /// suffix joined by '~'. The string is stored exactly as given and is not split here.
        /// </summary>
        [Tools.Param("", "Config1~Config1 Time Suffix:#Config2~Config2 Time Suffix:", 
            @"ImportConfigName an Log suffixes for ASMTCPerf in --> Config1~Config1 Time Suffix:#Config2~Config2 Time Suffix:", "TC Log in ImportConfigName and Serach Suffix")]
        public string ImportConfigNamesAndLogSuffix
        {
            get { return _ImportConfigNamesAndLogSuffix; }
            set { _ImportConfigNamesAndLogSuffix = value; }
        }

        
        //-------------------------------------------------
        public enum SubAction_Enums
        {
            /// <summary>
            /// As the first member this has value 0, and SubAction_Enum returns it for any text
            /// that fails to parse.
            /// </summary>
            UnKown,
            ViaNxSyslog,
            ViaNxCB,
            ViaCustomProg,
            ViaCustom01ASMTCPerf
        }        
    }
}
