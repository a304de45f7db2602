/*
 * Builds this tool's argument object, either from a CommandLineArguments list or from a sub-action
 * settings XML resolved against the global job root. The constructor hands the instance to a
 * shared parser that fills the attributed properties and reports whether any argument was valid.
 * The SubAction text is then mapped to an enum member that callers switch on, and the parameter
 * list names the global job root followed by what each sub-action needs.
 */
using System;
using System.Collections.Generic;
using JobManager.CmdTools.DomainModel;
namespace JobManager.CmdTools.TCDataQuality_2016_09
{

    public class CLAs_cls : CLAGlobals
    {
        public CLAs_cls(CommandLineArguments commandlineArguments)
        {
            // The parser takes an object by ref, so the instance is held in an object local to
            // make that call possible.
            object self = this;
            hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref self);
        }

        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // The settings file location is resolved with CLAGlobal.Instance.JobRoot_DP, so the
            // global job root must already be set before this is called.
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls subactionSettings = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            CommandLineArguments commandlineArguments = new CommandLineArguments(subactionSettings.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(commandlineArguments);
        }

        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", "TCDataQualitySettings.xml", "defines the TCDataQuality Settings XML file", null)]
        public string TCDataQualitySettingsXML { get; set; }

        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", "TCDataQualityCheckVer1", "defines the sub action of 'TCDataQuality_2016_09'", null)]
        public string SubAction { get; set; }

        public SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums functionReturnValue = default(SubAction_Enums);
                try
                {
                    // Enum.Parse is case-sensitive and also accepts numeric text, so "1" gives
                    // TCDataQualityCheckVer1 and "7" gives the undefined value 7 rather than
                    // UnKown.
                    functionReturnValue = (SubAction_Enums)Enum.Parse(typeof(SubAction_Enums), SubAction);
                }
                catch (Exception)
                {
                    // Null, empty or unmatched names make Enum.Parse throw, and every such case
                    // collapses to UnKown.
                    functionReturnValue = SubAction_Enums.UnKown;
                }
                return functionReturnValue;
            }
        }

        public enum SubAction_Enums
        {
            UnKown = 0,
            TCDataQualityCheckVer1,
        }

        /// <summary>
        /// A lazy iterator: JobRoot_DP is always yielded first, and only TCDataQualityCheckVer1
        /// adds the settings-XML parameter.
        /// </summary>
        private static IEnumerable<VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums subaction)
        {
            yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.GetGlobal("JobRoot_DP");
            switch (subaction)
            {
                case SubAction_Enums.TCDataQualityCheckVer1:
                    yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("TCDataQualitySettingsXML");
                    break;
            }
        }
    }
}
