/*
 * Holds the command-line parameters of the TCTools_2019_07 tool and maps them to a sub action. The
 * constructor gives the new instance to ApplCLAs_Parse, which fills the Param-attributed
 * properties, and stores whether any valid argument was found. GetByXml reaches the same
 * constructor from a settings XML file. SubAction_Enum turns the raw SubAction text into an enum
 * value that callers can switch on. SubActionParameterNamesGet lists the parameters that each sub
 * action uses.
 */
using System;
using System.Collections.Generic;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using VALSALOR.Tools.CLA;

namespace JobManager.CmdTools.TCTools_2019_07
{
    public class CLAs_cls : CLAGlobals
    {

    #region constructors
    public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments)
    {
        object thisObj_Loc = this;
        // A class instance cannot pass this by ref, so the reference is copied into a local object
        // first.
        hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj_Loc);
    }
    #endregion

    public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
    {

        // The settings file path is resolved against the global JobRoot_DP, so the job root must
        // be set before this call.
        var subActionSettings = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP),false);

            // The parameter list from the settings file becomes the argument list, just as if it
            // had been typed on the command line.
            JobManager.CmdTools.DomainModel.CommandLineArguments claArguments = new JobManager.CmdTools.DomainModel.CommandLineArguments(subActionSettings.ParamListOfStringGet().AsReadOnly());

            return new CLAs_cls(claArguments);
        }


        string _Status_StatusName;
        [VALSALOR.Tools.CLA.Tools.Param("release", "release", "Define the Status name you want to use for '02 - Status Action'", null, DisplayName = "01 - Status Name")]
        public string Status_StatusName
        {
            get { return _Status_StatusName; }
            set { _Status_StatusName = value; }
        }


        string _Status_Action;
        [VALSALOR.Tools.CLA.Tools.Param("set", "set/remove/DeleteAllStatus", "Define Status Action\r\nset.............: set '01 - Status Name'\r\nremove..........: removes '01 - Status Name'\r\nDeleteAnyStatus.: removes any status", null, DisplayName = "02 - Status Action")]
        public string Status_Action
        {
            get { return _Status_Action; }
            set { _Status_Action = value; }
        }


        string _SubAction;
        [VALSALOR.Tools.CLA.Tools.Param("", "SetStatus", "defines the sub action of 'TCTools_2019_07'", null)]
        public string SubAction
        {
            get { return _SubAction; }
            set { _SubAction = value; }
        }


        public SubAction_Enums SubAction_Enum
        {
            get
            {
                // Enum.Parse is case-sensitive here. A null SubAction throws ArgumentNullException
                // and an unmatched name throws ArgumentException, and both give UnKown. A numeric
                // string such as "1" parses to SetStatus.
                SubAction_Enums returnVar_EN;
                try
                {
                    returnVar_EN = (SubAction_Enums)Enum.Parse(typeof(SubAction_Enums), SubAction);
                }
                catch (Exception ex)
                {
                    returnVar_EN = SubAction_Enums.UnKown;
                }
                return returnVar_EN;
            }
        }
        public enum SubAction_Enums
        {
            UnKown,
            SetStatus,
            SubActionNext
        }


        /// <summary>
        /// JobRoot_DP always comes first. SetStatus then adds Status_StatusName and stops.
        /// SubActionNext falls through and adds LogFile and Status_StatusName. UnKown stops after
        /// JobRoot_DP.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {
            yield return ClaParamInfo_cls.GetGlobal("JobRoot_DP");

            switch (SubAction_p)
            {
                case SubAction_Enums.SetStatus:
                    yield return ClaParamInfo_cls.Get("Status_StatusName");
                    yield break;
                case SubAction_Enums.SubActionNext:
                    break;
                default:
                    yield break;
            }

            yield return ClaParamInfo_cls.GetGlobal("LogFile");
            yield return ClaParamInfo_cls.Get("Status_StatusName");

        }
    }
}
