/*
 * Turns command-line arguments into settings for the GB_SAP integration step. The constructor
 * fills the attribute-marked properties through the shared parser, then builds a
 * RefileNative_2016_02 settings object from the same arguments. GetByXml offers a second entry
 * point: it reads a sub-action settings file under the job root and feeds its parameter list in as
 * if it were a command line. The derived properties work from the raw strings. SubAction becomes
 * SubAction_Enum, which ConectorCheckOutAction_Enum maps to a connector action. COLocCiMode
 * becomes a flag, and an empty NXcash_DP falls back to the refile settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using VALSALOR.Tools.CLA;
using ParamAttribute = VALSALOR.Tools.CLA.Tools.ParamAttribute;
using JobManager.CmdTools.DomainModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using JobManager.CmdTools.RefileNative_2016_02;
using GB_SAPJobMgr.JobObjects;

namespace JobManager.CmdTools.GB_SAPIntegration_2017_01
{
    /// <summary>
    /// Holds the command line settings for GB_SAPIntegration_2017_01 and a RefileNative_2016_02
    /// settings object built from the same arguments.
    /// </summary>
    public class CLAs_cls : CLAGlobals
    {
        #region Definitions
        /// <summary>
        /// Defines all SubActions
        /// </summary>
        [System.ComponentModel.Description("Defines all SubActions")]
        public enum SubAction_Enums
        {
            /// <summary>
            /// SubAction_Enum returns this zero value when the SubAction string cannot be parsed,
            /// and ConectorCheckOutAction_Enum maps it to COLoc.
            /// </summary>
            [System.ComponentModel.Description("ERROR: SubAction is unkown")]
            UnKown = 0,
            [System.ComponentModel.Description("Do GB_SAP DIS unlog")]
            GB_SAPUnlock = 0b10,
            [System.ComponentModel.Description("Do GB_SAP Export Data")]
            GB_SAPExpo = 0b100,
            [System.ComponentModel.Description("Analyse:Verschieben sich Komponenten + lassen sich alle Daten laden // NXVersion:aktuelle Produktiv-Version")]
            GB_SAPNxCBProcessVari1 = 0b1000,
            [System.ComponentModel.Description("Analyse:PartUpdate mit CheckBox Check // NXVersion: nur neue NX-Zielversion")]
            GB_SAPNxCBProcessVari2 = 0b10000,
            [System.ComponentModel.Description("Analyse: Vergleichen Aktuelle NX Version zu neuer NX Zielversion // NXVersion: akt.Produktiv-Vers + neue NX-Zielversion")]
            GB_SAPNxCBProcessVari3 = 0b100000,
            [System.ComponentModel.Description("Type: Quality Controled Update Process: Check:[Part.Load:OK/ERR][Part.Update:OK/ERR][CompMove:OK/WRN/ERR] // NXVersion: Neue NX-Zielversion")]
            GB_SAPRefileWithNxCBProcessVari4 = 0b1000000,
            [System.ComponentModel.Description("Type: Quality Controlled Refile Process 2: Check: [Part.Load:OK/ERR][CompMove:OK/WRN/ERR]")]
            GB_SAPRefileWithNxCBProcessVari5 = 0b10000000,
            /// <summary>
            /// Holds the lowest bit, 1, although it is listed last; every other named value is a
            /// distinct power of two or zero.
            /// </summary>
            [System.ComponentModel.Description("Type: GB_SAP refile (without CB test's)")]
            GB_SAPRefileProcessVari6 = 0b1,
        }
        #endregion

        #region Empty_Template
        /// <summary>
        /// Both settings objects are parsed from this argument list, so it must be stored before
        /// the parse below runs.
        /// </summary>
        public CommandLineArguments commandlineArguments_lp;
        public CLAs_cls(CommandLineArguments commandlineArguments_p)
        {
            commandlineArguments_lp = commandlineArguments_p;
            // throws an excpetion if invalide argument was found! // hint: hasAnyValideArguments is here the return value! // value is override from CommontCLAs_cls
            object v_this = this;
            // The parser takes the target as a ref object, so this instance is boxed into a local
            // first. If parsing throws, the refile settings below are never created.
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments_lp, ref v_this);
            // Built only after this object's own parse succeeds. NXcash_DP reads its cache path
            // from this object when the local value is empty.
            _CLAs_RfnObj = new JobManager.CmdTools.RefileNative_2016_02.CLAs_cls(commandlineArguments_lp);
        }

        /// <summary>
        /// Loads the sub-action settings XML found under the job root and builds the settings from
        /// its parameter list as if it were a command line.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // Resolves the settings file name against the job root directory before reading it.
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls SubActionSettings_Obj = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls
                .ReadFromXml(
                VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);

            // The parameter list is wrapped read-only and parsed by the constructor exactly like
            // real command-line arguments.
            CommandLineArguments v_clas = new CommandLineArguments(SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly());
            return new JobManager.CmdTools.GB_SAPIntegration_2017_01.CLAs_cls(v_clas);
        }

        /// <summary>
        /// Assigned only in the constructor; the property below has no setter.
        /// </summary>
        JobManager.CmdTools.RefileNative_2016_02.CLAs_cls _CLAs_RfnObj;
        public JobManager.CmdTools.RefileNative_2016_02.CLAs_cls CLAs_RfnObj
        {
            get { return (_CLAs_RfnObj); }
        }


        string _GB_SAPJobMgr_Connector_exe_DPNE;
        [ParamAttribute("", @"%JobRoot_DP%\..\BinL\GB_SAPJobMgr_Connector_exe",
            @"full path to GB_SAPJobMgr_Connector_exe")]
        public string GB_SAPJobMgr_Connector_exe_DPNE
        {
            get { return _GB_SAPJobMgr_Connector_exe_DPNE; }
            set { _GB_SAPJobMgr_Connector_exe_DPNE = value; }
        }

        string _CBConfig12Xml;
        [ParamAttribute("", "CBConfig12.xml", "Name of CheckBox config file for CB1-2 [#New: 3.1436;08.11.2017;X.Dev]")]
        public string CBConfig12Xml
        {
            get { return _CBConfig12Xml; }
            set { _CBConfig12Xml = value; }
        }

        string _CBConfig23Xml;
        [ParamAttribute("", "CBConfig23.xml", "Name of CheckBox config file for CB2-3\r\n" +
            "If value is '' then CB23 is not used [#New: 3.1436;08.11.2017;X.Dev]")]
        public string CBConfig23Xml
        {
            get { return _CBConfig23Xml; }
            set { _CBConfig23Xml = value; }
        }

        string _logon_to_sap_DPNE;
        [ParamAttribute("", @"%JobRoot_DP%\..\BinL\logon_to_SAP.xml",
            @"full path to logon_to_SAP.xml")]
        public string logon_to_sap_DPNE
        {
            get { return _logon_to_sap_DPNE; }
            set { _logon_to_sap_DPNE = value; }
        }

        /// <summary>
        /// Starts as "", which COLocCiModeActive_lp treats as TestMode.
        /// </summary>
        string _COLocCiMode = "";
        [ParamAttribute("TestMode", "TestMode/ActiveMode", "defines if process uses CO with Lock and Ci process results back to SAP\r\n" +
            "#Doc: If value = 'TestMode' Data are checked out but with NoLock // CI is Skiped  // [Default]\r\n" +
            "#Doc: If value = 'ActiveMode' then data are 'checked out with Lock' // CI back to SAP with processed data will be processed\r\n" +
            "#Doc: any other value then 'ActiveMode' is finaly 'TestMode'")]
        public string COLocCiMode
        {
            get { return _COLocCiMode; }
            set { _COLocCiMode = value; }
        }

        /// <summary>
        /// Vari6, Vari4 and Vari5 map to CI; Vari1 to Vari3 and every other value, including
        /// UnKown, map to COLoc.
        /// </summary>
        public Action_enum ConectorCheckOutAction_Enum
        {
            get
            {
                Action_enum v_Action_enum;
                // Example: SubAction "GB_SAPNxCBProcessVari2" gives COLoc and
                // "GB_SAPRefileWithNxCBProcessVari5" gives CI. GB_SAPUnlock and GB_SAPExpo have no
                // case and reach the default, COLoc.
                switch (SubAction_Enum)
                {
                    // Vari6 is the plain refile variant and maps to CI like Vari4 and Vari5.
                    case CLAs_cls.SubAction_Enums.GB_SAPRefileProcessVari6:
                        v_Action_enum = Action_enum.CI;
                        break;
                    case CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari1:
                    case CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari2:
                    case CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari3:
                        v_Action_enum = Action_enum.COLoc;
                        break;
                    case CLAs_cls.SubAction_Enums.GB_SAPRefileWithNxCBProcessVari4:
                    case CLAs_cls.SubAction_Enums.GB_SAPRefileWithNxCBProcessVari5:
                        v_Action_enum = Action_enum.CI;
                        break;
                    // Also catches values that match no named member, such as combined values from
                    // a comma-separated SubAction.
                    default:
                        v_Action_enum = Action_enum.COLoc;
                        break;
                }
                return v_Action_enum;
            }
        }

        /// <summary>
        /// Only "ActiveMode" in any letter case turns on locked check-out and check-in; any other
        /// value, including "", counts as TestMode.
        /// </summary>
        public Boolean COLocCiModeActive_lp
        {
            get
            {
                // CompareString with textCompare false compares ordinally, so case-insensitivity
                // comes only from the ToUpper call. Example: "activeMode" becomes "ACTIVEMODE" and
                // returns true, while "Active" returns false.
                if (Operators.CompareString(COLocCiMode.ToUpper(), "ACTIVEMODE", false) == 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Holds the value as set; the getter decides whether to use it or fall back.
        /// </summary>
        string NXcash_DP_lp = "";
        [ParamAttribute("", @"D:\NxCash", "path to NXCash Dir #Doc: If Value = '' then cash is disabled")]
        public string NXcash_DP
        {
            // An empty local value falls back to the refile settings' NXcash path; the empty value
            // is returned if that object is missing.
            get
            {
                string retVal;
                // A null value counts as unset just like "", so both take the refile fallback.
                if (!string.IsNullOrEmpty(NXcash_DP_lp))
                {
                    retVal = NXcash_DP_lp;
                }
                else
                {
                    // Example: with NXcash_DP set to "" and a refile path configured, the getter
                    // returns the refile path rather than "".
                    retVal = CLAs_RfnObj != null ? CLAs_RfnObj.RfEnv_JobMgr_nRfNXcash_DP : NXcash_DP_lp;
                }
                return retVal;
            }
            set { NXcash_DP_lp = value; }
        }

        bool _CheckInAdditionalRefiledParts;
        /// <summary>
        /// A bool parameter whose first attribute argument is false.
        /// </summary>
        [ParamAttribute(false, "true/false",
            "#Doc: if Option is set then additional updated/saved NX.Parts will be checked into SAP")]
        public bool CheckInAdditionalRefiledParts
        {
            get { return (_CheckInAdditionalRefiledParts); }
            set { _CheckInAdditionalRefiledParts = value; }
        }


        string _SubAction;
        [ParamAttribute("", "GB_SAPUnlock;GB_SAPDISExport;GB_SAPNxCBProcessVari1;GB_SAPNxCBProcessVari3,GB_SAPRefileWithNxCBProcessVari4;GB_SAPRefileWithNxCBProcessVari5 (not impl.);GB_SAPRefileProcessVari6,",
            @"defines the sub action of 'GB_SAPIntegration_2017_01'")]
        public string SubAction
        {
            get { return _SubAction; }
            set { _SubAction = value; }
        }
        /// <summary>
        /// Any name that Enum.Parse rejects, including null or "", yields UnKown instead of an
        /// exception. Names match case-sensitively.
        /// </summary>
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                CLAs_cls.SubAction_Enums retVal;
                try
                {
                    // Enum.Parse accepts member names, numeric strings and comma-separated names
                    // joined by bitwise OR. Example: "8" yields GB_SAPNxCBProcessVari1, and
                    // "GB_SAPUnlock,GB_SAPExpo" yields 6, which is not a named member. A number
                    // such as "99" parses without an exception, so it comes through as 99 rather
                    // than UnKown. The boxed enum is converted to an int and then cast back.
                    retVal = (CLAs_cls.SubAction_Enums)Conversions
                        .ToInteger(Enum
                        .Parse(
                        typeof(CLAs_cls.SubAction_Enums), SubAction));
                }
                catch (Exception ex)
                {
                    // The exception is discarded; callers only see UnKown and never the reason the
                    // parse failed.
                    retVal = CLAs_cls.SubAction_Enums.UnKown;
                }
                return retVal;
            }
        }

        string _CheckBox_CustomStart_DPNE;
        [ParamAttribute("", @"#JobRoot_DP#\CheckBoxSAP_CustomRun.cmd", @"defines custom script to use CheckBox Actions")]
        public string CheckBox_CustomStart_DPNE
        {
            get { return _CheckBox_CustomStart_DPNE; }
            set { _CheckBox_CustomStart_DPNE = value; }
        }
        #endregion Empty_Template
    }
}
