/*
 * Turns the JobControl_2018_10 tool's arguments into typed values. The same parser fills the
 * string properties whether the arguments come from the command line or from a sub-action settings
 * XML file. Type, Status and SubAction keep the raw text. Type_Enum, Status_Enum and
 * SubAction_Enum turn that text into enum values each time they are read, and any text they cannot
 * map gives an unknown value rather than an exception. The run step reads these enum properties to
 * decide whether the parameters are usable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JobManager.CmdTools.Contracts;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager;
using System.Collections;
using VALSALOR.Tools.CLA;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.JobControl_2018_10
{
    /// <summary>
    /// Derives from CLAGlobals, which supplies the Globals member that the run step reads
    /// JobRoot_DP from.
    /// </summary>
    public class CLAs_cls : CLAGlobals
    {

        /// <summary>
        /// UnKown (0) is the value SubAction_Enum falls back to, so any unparsable -SubAction text
        /// ends up in the dispatcher's default branch.
        /// </summary>
        public enum SubAction_Enums
        {
            UnKown = 0,
            ControlActivStatus = 1
        }
        #region "private members"
        //Parameter
        //JobControl -SubAction «SubActionName» -Type «type» -Name «name» -Status «status» -Description «text»
        private string _Type;
        private string _Name;
        private string _Status;
        private string _Description;
        private string _SubAction;
        #endregion

        #region "constructor"
        /// <summary>
        /// Leaves all five parameter values null, so only the parsing constructor or the property
        /// setters give the instance usable values.
        /// </summary>
        public CLAs_cls()
        {
        }

        /// <summary>
        /// Hands this instance to the shared parser as an object reference and keeps the parser's
        /// boolean result in hasAnyValideArguments.
        /// </summary>
        public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments)
        {
            object thisObj = this;
            hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
        }
        #endregion

        #region "read from xml factory"
        /// <summary>
        /// Finds the settings XML file through SubActionSettings_cls relative to the global
        /// JobRoot_DP, reads its parameter strings, wraps them as CommandLineArguments and sends
        /// them through the parsing constructor, so XML settings follow the same parse path as a
        /// real command line.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            string tempDPNE = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP);
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls SubActionSettings_Obj = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(tempDPNE, false);
            System.Collections.ObjectModel.ReadOnlyCollection<string> ParamsListOfString = SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly();
            JobManager.CmdTools.DomainModel.CommandLineArguments gcla = new JobManager.CmdTools.DomainModel.CommandLineArguments(ParamsListOfString);
            return new CLAs_cls(gcla);
        }
        #endregion
        #region "public functions"
        #region "parseCLA"

        /// <summary>
        /// Yields the global JobRoot_DP entry first for every sub-action; ControlActivStatus then
        /// adds Type, Name, Status and Description in that order, while UnKown yields only the
        /// global entry.
        /// </summary>
        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(CLAs_cls.SubAction_Enums SubAction_p)
        {
            yield return ClaParamInfo_cls.GetGlobal("JobRoot_DP");
            switch (SubAction_p)
            {
                case CLAs_cls.SubAction_Enums.ControlActivStatus:
                    {
                        yield return ClaParamInfo_cls.Get("Type");
                        yield return ClaParamInfo_cls.Get("Name");
                        yield return ClaParamInfo_cls.Get("Status");
                        yield return ClaParamInfo_cls.Get("Description");
                        break;
                    }

            }
        }

        #endregion

        #endregion

        #region "properties"
        /// <summary>
        /// Type of the job control active status
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [VALSALOR.Tools.CLA.Tools.ParamAttribute("UNK", "JobComputer|JobGroup|JobRule|Site", "defines the type of the job control active status", null, DisplayName = "01 - JobControl Activ Status Type")]
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        /// <summary>
        /// Enum.Parse here matches case-sensitively and also accepts numeric text, so "JobRule"
        /// parses but "jobrule" does not; null, empty or unmatched text throws inside the try and
        /// becomes UNK.
        /// </summary>
        public VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum Type_Enum
        {
            get
            {
                VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum tempEnum;
                try
                {
                    tempEnum = (VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum)Conversions.ToInteger(Enum.Parse(typeof(VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum), this.Type));
                }
                catch (Exception tempExc)
                {
                    tempEnum = VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum.UNK;
                }
                return tempEnum;
            }
        }

        /// <summary>
        /// Name of the job control type
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", "addPLM-*;JF-21", "defines the name of the job control type\r\nyou can define multiple names seperated with ; and you can use wildcards (*)", null, DisplayName = "02 - Name of Job Control Type")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// The values listed here are exactly the ones Status_Enum accepts, though Status_Enum
        /// ignores their case.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.ParamAttribute("UNK", "ON|OFF|Activ|Inactiv", "defines the status of the job control that should be set \r\nyou can set ON / OFF or Activ / Inactiv", null, DisplayName = "03 - Status of Job Control")]
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }

        public VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum Status_Enum
        {
            get
            {
                // Lower-casing first makes the ordinal comparisons below case-insensitive, so "ON"
                // and "Activ" both give Activ, "Off" gives Inactiv, and anything else such as
                // "yes" gives UNK.
                string tempString = this.Status.ToLower();
                if (Operators.CompareString(tempString, "on", false) == 0 || Operators.CompareString(tempString, "activ", false) == 0)
                    return VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.Activ;
                else if (Operators.CompareString(tempString, "off", false) == 0 || Operators.CompareString(tempString, "inactiv", false) == 0)
                    return VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.Inactiv;
                else
                    return VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.UNK;
            }
        }

        /// <summary>
        /// Description / note of the job control
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", "your description", "defines a description / note, that will be displayed in the JobServer at JobControlInfo", null, DisplayName = "04 - Description")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", "ControlActivStatus", "defines the sub action of 'JobControl_2018_10'", null)]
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

        public CLAs_cls.SubAction_Enums SubAction_Enum
        {
            get
            {
                CLAs_cls.SubAction_Enums tempEnum;
                try
                {
                    // Parses case-sensitively like Type_Enum; "ControlActivStatus" maps to 1, and
                    // any other text, null included, lands in the catch and gives UnKown.
                    tempEnum = (CLAs_cls.SubAction_Enums)Conversions.ToInteger(Enum.Parse(typeof(CLAs_cls.SubAction_Enums), this.SubAction));
                }
                catch (Exception tempExc)
                {
                    tempEnum = CLAs_cls.SubAction_Enums.UnKown;
                }
                return tempEnum;
            }
        }
        #endregion
    }
}
