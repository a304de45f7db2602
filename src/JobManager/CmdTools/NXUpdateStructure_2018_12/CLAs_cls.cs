using System;
using System.Collections.Generic;
using System.Collections;
using System.IO; 
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using VALSALOR.Tools.CLA;
using VALSALOR.Tools;
using JobManager.CmdTools.DomainModel;
using static VALSALOR.Tools.CLA.Tools;

namespace JobManager.CmdTools.NXUpdateStructure_2018_12
{
    /// <summary>
    /// Settings for the NXUpdateStructure_2018_12 tool. Each public property marked with Param is
    /// one argument; the Param values give its default, a documentation-only list of possible
    /// values, a description and the display name.
    /// </summary>
    public class CLAs_cls : JobManager.CmdTools.CLAGlobals
    {
        #region CommandLineAguments Defintion

        //10 - NXCheckBox settings 
     
        #region NXCheckBox settings 

        private const string SeperatorValue = "- - - - - - -";
        /// <summary>
        /// Shared by every separator property. These properties carry no setting and only mark the
        /// start of a parameter group in the listing.
        /// </summary>
        private const string SeperatorDescr = "Please dont insert value it is a paramter - group - seperator";
        private string _CiCOSetting10Seperator;
        /// <summary>
        /// Group header: the DisplayName number orders the group, and the value is always the
        /// separator constant.
        /// </summary>
        [Param(SeperatorValue, //Default - Using Constant Value
             SeperatorValue,//  definine values for possible value list
             SeperatorDescr,
             DisplayName = "10 - - - CiCo settings - - -")]//This is not the real displayname it is the art of a paramter group
        public string CiCOSetting10Seperator { //Hier wird der Parameter gruppe definiert
            get { return _CiCOSetting10Seperator; }
            set { _CiCOSetting10Seperator = value; }
        }  


        /// <summary>
        /// Relative to the JobScripts_DP root. The empty default means no program is set unless one
        /// is passed.
        /// </summary>
        private string _ShellExecProg_DPNE;
        [Param("",  // defaults  
             "/Tools/tool.exe", //define your possible value list here - has no affect to checks - for documentation mostly
             "relative path, root path is JobScripts_DP",
             DisplayName = "11 - ShellExecProg_DPNE")]
        public string ShellExecProg_DPNE
        {
            get
            {
                return _ShellExecProg_DPNE;
            }

            set
            {
                _ShellExecProg_DPNE = value;
            }
        }

        //--#ParamON_3
        private string _onlyIfCoUserNotLoggedin;
        /// <summary>
        /// Default "yes". The possible-value list is documentation only, so any other string is
        /// accepted here and must be handled by the consumer.
        /// </summary>
        [Param("yes",  // defaults  
                     "yes | no", //define your possible values here - has no affect to checks - for documentation mostly
                     "If Yes Process just runs when CO User is not logged in TC",
                     DisplayName = "12 - onlyIfCoUserNotLoggedin")]
        public string onlyIfCoUserNotLoggedin 
        {
            get {
                return _onlyIfCoUserNotLoggedin;
            }

            set {
                _onlyIfCoUserNotLoggedin = value;
            }
        }



        private string _NXCBSetting12Seperator;
        [Param(SeperatorValue, //Default - Using Constant Value
             SeperatorValue,//  definine values for possible value list
             SeperatorDescr,
             DisplayName = "20 - - - NXCheckBox CB12 settings - - -")]//This is not the real displayname it is the art of a paramter group
        public string NXCBSetting12Seperator { 
            get { return _NXCBSetting12Seperator; }
            set { _NXCBSetting12Seperator = value; }
        }  

        private string _NxCB1_exe_NE;
        /// <summary>
        /// This is the one tool parameter with a non-empty default; the second list entry is an
        /// alternative executable name, not a fallback.
        /// </summary>
        [Param("NxCheckBox_64_11_V.2.0.1.23.exe", //Default - Using Constant Value
             "NxCheckBox_64_11_V.2.0.1.23.exe;NxCheckBox_64_12_V.2.0.1.23.exe", // define values for possible value list
             "NXCheckBox.exe file for NXCB1 extract \r\n#Doc: ENV: %NxCheckBox_program_exe_NE% contains filename",
             DisplayName = "21 NXCB1 - NXCheckBox.exe")]
        public string NxCB1_exe_NE {
            get
            {
                return _NxCB1_exe_NE;
            }

            set
            {
                _NxCB1_exe_NE = value;
            }
        }

        //--#ParamON_3
        private string _NXCBSetting12NxCheckBox_JobPara;
        /// <summary>
        /// Empty by default. The "#Defaults:" text is only shown as documentation and is never
        /// applied as a value.
        /// </summary>
        [Param("",  // defaults  
                     "#Defaults: -DetailOption=25,26 -Accuracy=.9999 -UpdateAllViews -UpdateAllFeatures", //define your possible values here - has no affect to checks - for documentation mostly
                     "defines NXCB12 parameter\r\nDocumentations see #JobScriptMinus1_DP#\\Documentation\\..",
                     DisplayName = "23 NXCheckBox parameter")]
        public string NXCBSetting12NxCheckBox_JobPara {
            get {
                return _NXCBSetting12NxCheckBox_JobPara;
            }

            set {
                _NXCBSetting12NxCheckBox_JobPara = value;
            }
        }

        private string _NXCBSetting12NxCheckBox_cgmExtract_JobPara;
        [Param("",  // defaults  
                     "#Defaults: -Cgm_Def_Color_Option=3 -Sheet=_All_,_with_view_", //define your possible values here - has no affect to checks - for documentation mostly
                     "defines NXCB12 parameter\r\n#Doc: Documentations see #JobScriptMinus1_DP#\\Documentation\\..",
                     DisplayName = "24 NXCheckBox cgm extract parameter")]
        public string NXCBSetting12NxCheckBox_cgmExtract_JobPara {
            get {
                return _NXCBSetting12NxCheckBox_cgmExtract_JobPara;
            }

            set {
                _NXCBSetting12NxCheckBox_cgmExtract_JobPara = value;
            }
        }
        //--#ParamON_3
        private string _NXCBSetting12config12Xml;
        /// <summary>
        /// The description names CBMgrConfig_CB12.xml as the default, but the Param default is
        /// empty, so the consumer must supply that fallback if it is wanted.
        /// </summary>
        [Param("",  // defaults  
                     "#Defaults: CBMgrConfig_CB12.xml", //define your possible values here - has no affect to checks - for documentation mostly
                     "Name of NXCheckBox config file for CB12 [Default:CBMgrConfig_CB12.xml]\r\n#Doc:File is located in folder %JobMgr_Root_DP%\\02-BinClient.Custom\\..",
                     DisplayName = "25 NXCheckBox CBMgrConfig_CB12.xml file")]
        public string NXCBSetting12config12Xml {
            get {
                return _NXCBSetting12config12Xml;
            }

            set {
                _NXCBSetting12config12Xml = value;
            }
        }

        //--#ParamON_4
        private string _NXCBSetting12CustomStartScript_NE;
        [Param("",  // defaults  
                     "#Defaults: NXCB_CustomStart.cmd", //define your possible values here - has no affect to checks - for documentation mostly
                     "defines custom script to run NXCheckBox actions",
                     DisplayName = "26 NXCheckBox script file (_NE)")]
        public string NXCBSetting12CustomStartScript_NE {
            get {
                return _NXCBSetting12CustomStartScript_NE;
            }

            set {
                _NXCBSetting12CustomStartScript_NE = value;
            }
        }

        //--#ParamON_3
        private string _NXCB1Extract_SubActionSettingsXml;
        /// <summary>
        /// The display numbers 21 to 24 are reused by other properties (for example "23" here and
        /// on the NXCheckBox parameter), so the display order within this group can be ambiguous.
        /// </summary>
        [Param("",  // defaults  
                     "P2.2-*.xml", //define your possible values here - has no affect to checks - for documentation mostly
                     "Name of NXCheckBox SubAction Settings file for CB1\r\n",
                     DisplayName = "22 CB1 Extr Pre Data")]
        public string NXCB1Extract_SubActionSettingsXml {
            get {
                return _NXCB1Extract_SubActionSettingsXml;
            }

            set {
                _NXCB1Extract_SubActionSettingsXml = value;
            }
        }

        //--#ParamON_3
        private string _NXCB2Extract_SubActionSettingsXml;
        [Param("",  // defaults  
                     "P2.3-*.xml", //define your possible values here - has no affect to checks - for documentation mostly
                     "Name of NXCheckBox SubAction Settings file for CB2\r\n",
                     DisplayName = "23 CB2 Extr Pre Data")]
        public string NXCB2Extract_SubActionSettingsXml {
            get {
                return _NXCB2Extract_SubActionSettingsXml;
            }

            set {
                _NXCB2Extract_SubActionSettingsXml = value;
            }
        }

        /// <summary>
        /// The possible-value pattern P2.3-*.xml is the same as for the CB2 settings file; it is
        /// documentation only.
        /// </summary>
        private string _TcBOMExtract_SubActionSettingsXml;
        //--#ParamON_3
        [Param("",  // defaults  
                     "P2.3-*.xml", //define your possible values here - has no affect to checks - for documentation mostly
                     "Name of TcBOMExtract SubAction Settings file TC Extract",
                     DisplayName = "21 TcExtract SubActionSettingsXml")]
        public string TcBOMExtract_SubActionSettingsXml {
            get {
                return _TcBOMExtract_SubActionSettingsXml;
            }

            set {
                _TcBOMExtract_SubActionSettingsXml = value;
            }
        }



        //--#ParamON_3 
        private string _SendMail_SubActionSettingsXml_DPNE_p;
        [Param("",  // defaults  
                     "P5-*.xml", //define your possible values here - has no affect to checks - for documentation mostly
                             @"Name of SendMail SubAction Settings file MailCmd",
                     DisplayName = "24 SendMail SubActionSettingsXml")]
        public string SendMail_SubActionSettingsXml_DPNE_p {
            get {
                return _SendMail_SubActionSettingsXml_DPNE_p;
            }

            set {
                _SendMail_SubActionSettingsXml_DPNE_p = value;
            }
        }
        #endregion


        //30 - General settings 
        #region General settings 
        //--
        private string _GeneralSettingSeperator;
        [Param(SeperatorValue, //Default - Using Constant Value
             SeperatorValue,//  definine values for possible value list
             SeperatorDescr,
             DisplayName = "30 - - - General settings - - -")]//This is not the real displayname it is the art of a paramter group
        public string GeneralSettingSeperator {
            get { return _GeneralSettingSeperator; }
            set { _GeneralSettingSeperator = value; }
        }

        //--
        private string _TCGroup;
        /// <summary>
        /// Empty means the object's own group is used for the login.
        /// </summary>
        [Param("",  // defaults  
                     "dba", //define your possible values here - has no affect to checks - for documentation mostly
                     "TC Group to login with. If empty, the group of the object will be used",
                     DisplayName = "31 TCGroup")]
        public string TCGroup {
            get {
                return _TCGroup;
            }

            set {
                _TCGroup = value;
            }
        }

        /// <summary>
        /// Empty means the default role of the chosen group is used.
        /// </summary>
        private string _Role;
        //--
        [Param("",  // defaults  
                     "Update", //define your possible values here - has no affect to checks - for documentation mostly
                     "TC Role to login withg. If empty the default role of the defined group will be used",
                     DisplayName = "32 TCRole")]
        public string Role {
            get {
                return _Role;
            }
            set {
                _Role = value;
            }
        }
        #endregion

        #region Other 
        /// <summary>
        /// Must match a SubAction_Enums name such as "UpdateStructure"; anything else resolves to
        /// UnKown.
        /// </summary>
        private string _SubAction;
        [Param("",//Default Value(s) 
             "SubAction1;SubAction2", //define your possible values here - has no affect to checks - for documentation mostly
             "defines the sub action of 'NXUpdateStructure_2018_12'")]
        public string SubAction {
            get {
                return _SubAction;
            }
            set {
                _SubAction = value;
            }
        }

        /// <summary>
        /// Maps the SubAction string to the enum. A null, empty or unmatched value makes Enum.Parse
        /// throw, and the catch turns that into UnKown, so this getter never throws.
        /// </summary>
        public SubAction_Enums SubAction_Enum {
            get { 
                try {
                    // Enum.Parse is case sensitive here, so "updatestructure" gives UnKown. A
                    // numeric string such as "1" also parses, giving UpdateStructure.
                    return (SubAction_Enums)Conversions.ToInteger(Enum.Parse(typeof(SubAction_Enums), this.SubAction));
                } catch (Exception) {
                    return SubAction_Enums.UnKown;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Fills the properties from the parsed arguments through reflection-style parsing on this
        /// object, and records whether any argument was valid.
        /// </summary>
        public CLAs_cls(CommandLineArguments commandlineArguments)
        {
            // The parse API takes the target by ref as object, so this cannot be passed directly.
            object thisObj = this;
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
        }

        /// <summary>
        /// Builds the settings from a sub-action settings XML resolved against the job root, by
        /// turning its parameter list into command line arguments.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            SubActionSettings_cls settings = SubActionSettings_cls.ReadFromXml(
                SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            CommandLineArguments args = new CommandLineArguments(settings.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(args);
        }

        /// <summary>
        /// Lists the parameters that belong to a sub action. Any sub action without a case yields
        /// nothing.
        /// </summary>
        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {
            switch (SubAction_p)
            {
                case SubAction_Enums.UpdateStructure:
                    yield return ClaParamInfo_cls.Get("CiCOSetting10Seperator");
                    yield return ClaParamInfo_cls.Get("ShellExecProg_DPNE");
                    yield return ClaParamInfo_cls.Get("onlyIfCoUserNotLoggedin");
                    yield return ClaParamInfo_cls.Get("NXCBSetting12Seperator");
                    yield return ClaParamInfo_cls.Get("TcBOMExtract_SubActionSettingsXml");
                    yield return ClaParamInfo_cls.Get("NXCB1Extract_SubActionSettingsXml");
                    yield return ClaParamInfo_cls.Get("NXCB2Extract_SubActionSettingsXml");
                    yield return ClaParamInfo_cls.Get("SendMail_SubActionSettingsXml_DPNE_p");
                    // NXCBSetting12Seperator is yielded a second time here, so callers see it
                    // twice in the sequence.
                    yield return ClaParamInfo_cls.Get("NXCBSetting12Seperator");
                    yield return ClaParamInfo_cls.Get("GeneralSettingSeperator");
                    yield return ClaParamInfo_cls.Get("TCGroup");
                    yield return ClaParamInfo_cls.Get("Role");
                    break;
            }
        }

        public enum SubAction_Enums
        {
            /// <summary>
            /// Zero is the fallback for any SubAction text that does not parse.
            /// </summary>
            UnKown = 0,
            UpdateStructure = 1
        }
    }
}
