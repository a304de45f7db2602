/*
 * Holds the parsed command-line parameters for the TcPLMxml export tool. An instance is filled
 * either directly from a CommandLineArguments list or, through GetByXml, from a sub-action
 * settings XML that is first turned into such a list. Each parameter is a string property tagged
 * with a Param attribute. SubAction_Enum converts the free-text SubAction into a SubAction_Enums
 * member and falls back to UnKown.
 */
using System;
using System.Collections.Generic;

using VALSALOR.Tools.CLA;

using JobManager.CmdTools.DomainModel;
namespace JobManager.CmdTools.TcPLMxml_Export_2016_02
{
    public class CLAs_cls : CLAGlobals
    {
 
        /// <summary>
        /// The instance is handed to ApplCLAs_Parse as an object by ref so the parser can fill it,
        /// and the parser's return value becomes hasAnyValideArguments.
        /// </summary>
        public CLAs_cls(CommandLineArguments commandlineArguments)
        {
            object thisObj = this;
            hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
        }
        
        /// <summary>
        /// The settings file path is resolved against CLAGlobal.Instance.JobRoot_DP, so that value
        /// must be set before this call. The file's parameter list is wrapped read-only and then
        /// parsed like real command-line input.
        /// </summary>
        public static CLAs_cls GetByXml(String SubActionSettingsXml_p)
        {

            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls subCliSettObj = null;
            subCliSettObj = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            JobManager.CmdTools.DomainModel.CommandLineArguments CLArgs = new JobManager.CmdTools.DomainModel.CommandLineArguments(subCliSettObj.ParamListOfStringGet().AsReadOnly());

            return new CLAs_cls(CLArgs);

        }


        #region "Parameter without Set/Get-Field"
    	public enum SubAction_Enums
		{
			/// <summary>
			/// UnKown is listed first, so it is also default(SubAction_Enums).
			/// </summary>
			UnKown
			, EXPORT
			, TcXmlExport
			, TcXmlImport
			, TcXmlConfirmExport
		};

        #endregion
        #region "Parameter with Set/Get-Field"
		


        private string _transfermode;
        [VALSALOR.Tools.CLA.Tools.Param("ConfiguredDataExportDefault", "plmxml_export.exe Option: ConfiguredDataExportDefault", "ConfiguredDataExportDefault/justDatasetsOut", null)]		public string transfermode
		{
			get
			{
				return _transfermode;
			}
			set
			{
					_transfermode = value;
			}
		}
		

        private string _export_bom;
        [VALSALOR.Tools.CLA.Tools.Param("no",  "plmxml_export.exe Option: export_bom", "yes/no" , null)] 
		public string export_bom
		{
			get
			{
				return _export_bom;
			}
			set
			{
					_export_bom = value;
			}
		}
		

        private string _rev_rule;
        [VALSALOR.Tools.CLA.Tools.Param("Latest Working",  "plmxml_export.exe Option: rev_rule", "Latest Working/Latest Released/.." , null)] 
		public string rev_rule
		{
			get
			{
				return _rev_rule;
			}
			set
			{
					_rev_rule = value;
			}
		}


        private string _CustomMoveToArchive_DP;
        [VALSALOR.Tools.CLA.Tools.Param("",  "Directory to Move extracted PLM.xml files into", "\\\\Server\\PLMShare\\PLMxml_Exported" , null)] 
		public string CustomMoveToArchive_DP
		{
			get
			{
				return _CustomMoveToArchive_DP;
			}
			set
			{
					_CustomMoveToArchive_DP = value;
			}
		}
		

        private string _SubAction;
        [VALSALOR.Tools.CLA.Tools.Param("", "EXPORT|TcXmlExport", "defines the sub action of 'TcPLMxml_Export_2016_02'", null)] 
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

        public SubAction_Enums SubAction_Enum
		{
			get
			{
				SubAction_Enums SubAction_Enum_loc = default(SubAction_Enums);
				try
				{
				    // Enum.Parse matches names case-sensitively. "TcXmlExport" yields TcXmlExport,
				    // while "tcxmlexport", an empty string or a null SubAction throws and is
				    // caught below as UnKown. The parsed value is boxed, converted to int and cast
				    // back.
				    SubAction_Enum_loc = (SubAction_Enums) (Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Enum.Parse(typeof(SubAction_Enums), SubAction)));
				}
				catch (Exception exc)
				{
					SubAction_Enum_loc = SubAction_Enums.UnKown;
				}
				return SubAction_Enum_loc;
			}
		}
        #endregion
    }
}
