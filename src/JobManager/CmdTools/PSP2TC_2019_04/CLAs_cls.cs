/*
 * Holds the parsed command-line arguments of the PSP2TC_2019_04 tool as string properties. The
 * constructor hands the instance to ApplCLAs_Parse, which fills the properties from the argument
 * list and reports whether any valid argument was found. GetByXml builds that argument list from a
 * sub-action settings XML rather than the real command line. SubAction_Enum converts the SubAction
 * string each time it is read, so it always reflects the property's current value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JobManager.CmdTools.PSP2TC_2019_04
{
    public class CLAs_cls : CLAGlobals
    {
        private string _PSPExportErrorlevel;
        private string _TemplateCmdArgument2;
        private string _SubAction;
        private string _TimeStamp;
        private string _OutputList;

        public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments)
        {
            object ThisCLAs_Obj = this;
            // The instance is put into an object variable so it can go by ref to the parser, and
            // the parser's bool result is kept in the inherited hasAnyValideArguments flag.
            hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref ThisCLAs_Obj);
        }

        ///// <summary>
        ///// Get a new CLAs_cls from actual Job Directory
        ///// </summary>
        ///// <param name="SubActionSettingsXml_p"></param>
        ///// <returns></returns>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // The settings file path is resolved against CLAGlobal.Instance.JobRoot_DP, so the
            // global job root must be set before this is called. The parameter list read from the
            // file is then parsed exactly like a command line.
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls SubActionSettings = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments = new JobManager.CmdTools.DomainModel.CommandLineArguments(SubActionSettings.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(commandlineArguments);
        }

        /// <summary>
        /// Yields one entry, the global JobRoot_DP parameter, whatever SubAction_p is.
        /// </summary>
        private static IEnumerable<VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {
            yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.GetGlobal("JobRoot_DP");
        }


        [VALSALOR.Tools.CLA.Tools.Param("0", "0;1;2;-21", "ErrorLevel of the PSPExport", null, DisplayName = "01 - TemplateCmdArgument1")]
        public string PSPExportErrorlevel
        {
            get { return this._PSPExportErrorlevel; }
            set { this._PSPExportErrorlevel = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("DefaultValue", "example usage", "argument description", null, DisplayName = "02 - TemplateCmdArgument2")]
        public string TemplateCmdArgument2
        {
            get { return this._TemplateCmdArgument2; }
            set { this._TemplateCmdArgument2 = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "EVAL_Import;EVAL_Export", "defines the sub action of 'PSP2TC_2019_04'")]
        public string SubAction
        {
            get { return this._SubAction; }
            set { this._SubAction = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "20190423000000", "defines the unique timestamp")]
        public string TimeStamp
        {
            get { return this._TimeStamp; }
            set { this._TimeStamp = value; }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "", "defines the DPNE of the outputList")]
        public string OutputList
        {
            get { return this._OutputList; }
            set { this._OutputList = value; }
        }

        public SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums SubAction_Enum_Ret;
                try
                {
                    // Enum.Parse is case-sensitive and accepts either a member name or a number.
                    // For example, "EVAL_ImportXRef" gives 4 and "3" gives EVAL_ImportMetaData,
                    // while "7" parses to the undefined value 7 instead of failing. A null, empty
                    // or unmatched string throws and ends up as UnKnown.
                    SubAction_Enum_Ret = (SubAction_Enums)Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Enum.Parse(typeof(SubAction_Enums), SubAction));
                }
                catch (Exception ex)
                {
                    SubAction_Enum_Ret = SubAction_Enums.UnKnown;
                }
                return SubAction_Enum_Ret;
            }
        }

        public enum SubAction_Enums
        {
            UnKnown = 0,
            EVAL_ExportMetaData = 1,
            EVAL_ExportXRef = 2,
            EVAL_ImportMetaData = 3,
            EVAL_ImportXRef = 4,
            EVAL_GetMetaDataTest = 5,
        }

    }
}
