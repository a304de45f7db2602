/*
 * Holds this tool's own command-line arguments. They come either from a CommandLineArguments
 * object or from a sub-action settings XML whose path is resolved against the global job root.
 * Parsing fills the Param-attributed string properties and records whether any argument was valid.
 * The SubAction text is mapped to an enum, and any unparseable value falls back to UnKown. A
 * static iterator lists the parameter infos each sub-action uses.
 */
using System;
using System.Collections.Generic;
using VALSALOR.Tools.CLA;
using static VALSALOR.Tools.CLA.Tools;
using VALSALOR.Tools;
using JobManager.CmdTools;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using JobManager.CmdTools.DomainModel;
// own arguments_CLAs.vb namespace: JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM
using JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM;
namespace JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM
{
    // *** GroupTemplate - Option 9 added "VBNet_CmdTool_Template_GroupMyNamespace_ByBat"
    public class CLAs_cls : CLAGlobals
    {

        public CLAs_cls(CommandLineArguments commandlineArguments)
        {
            // The parse call takes the target as a ref object, so this instance is handed over
            // through an object variable.
            Object c1 = this;
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref c1);
        }

        //# Erzeugt aus einer SubActionSettings
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // The settings file path is built from the given XML value and the global JobRoot_DP.
            // Its parameter list then becomes the argument list, so settings files go through the
            // same parsing as a real command line.
            var SubActionSettings_Obj = SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            var CommandLineArguments_Obj = new CommandLineArguments(SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(CommandLineArguments_Obj);
        }

        [Param("DefaultValue", "example usage", "argument description", DisplayName = "01 - TemplateCmdArgument1")]
        public string TemplateCmdArgument1 { get; set; }

        [Param("DefaultValue", "example usage", "argument description", DisplayName = "02 - TemplateCmdArgument2")]
        public string TemplateCmdArgument2 { get; set; }

        public enum SubAction_Enums
        {
            [System.ComponentModel.Description("ERROR: SubAction is unkown")]
            UnKown = 0,

            [System.ComponentModel.Description("#ToDo: Please replace description for this SubAction")]
            SubAction1 = 1,

            [System.ComponentModel.Description("#ToDo: Please replace description for this SubAction")]
            SubAction2 = 2
        }

        /// <summary>
        /// This property has an empty default; its allowed values are the names of the
        /// SubAction_Enums members other than UnKown.
        /// </summary>
        [Param("", "SubAction1;SubAction2", "defines the sub action of 'MyNewNamespace_Name_YYYY_MM'")]
        public string SubAction { get; set; }

        // Helper-Prop.
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                try
                {
                    // Enum.Parse matches names case-sensitively. A null SubAction throws and is
                    // caught, so it yields UnKown. A numeric string also parses: "1" gives
                    // SubAction1, and "7" gives the undefined value 7 without throwing, which then
                    // reaches the default branch of a switch.
                    return (SubAction_Enums)Enum.Parse(typeof(SubAction_Enums), SubAction);
                }
                catch (Exception ex)
                {

                    return SubAction_Enums.UnKown;
                }
            }
        }

        /// <summary>
        /// JobRoot_DP is always yielded first. SubAction1 then yields only TemplateCmdArgument1 and
        /// stops. SubAction2 leaves the switch and yields LogFile and TemplateCmdArgument1. Any
        /// other value yields only JobRoot_DP.
        /// </summary>
        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {
            yield return ClaParamInfo_cls.GetGlobal("JobRoot_DP");
            switch (SubAction_p)
            {
                case SubAction_Enums.SubAction1:
                    yield return ClaParamInfo_cls.Get("TemplateCmdArgument1");
                    yield break;

                case SubAction_Enums.SubAction2:
                    break;

                default:
                    yield break;
            }
            yield return ClaParamInfo_cls.GetGlobal("LogFile");
            yield return ClaParamInfo_cls.Get("TemplateCmdArgument1");
        }
    }
} // END // own arguments_CLAs.vb namespace
