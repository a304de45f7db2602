/*
 * Holds the command line settings of the SolidEdge2TC_2019_11 tool as attributed properties that a
 * shared parser fills from a CommandLineArguments list. That list comes either directly from the
 * caller or from a sub-action settings XML file read by GetByXml. The SubAction text is turned
 * into a SubAction_Enums value on each read, and that value selects which parameter names
 * SubActionParameterNamesGet lists for the sub-action. Most properties belong to a single
 * sub-action, while TCPBItemPrefix and CustomItemIRDataSQLFile are listed for both import
 * sub-actions.
 */
using System;
using System.Collections.Generic;
using JobManager.CmdTools.DomainModel;
using VALSALOR.PlmJobManager.JobServer.SubActions;

namespace JobManager.CmdTools.SolidEdge2TC_2019_11
{
    /// <summary>
    /// Contains the command line arguments for the command line tool JobManager.CmdTools.SolidEdge2TC
    /// </summary>
    /// <remarks>
    /// Adopt this class to your command line tool, to configure the command line arguments
    /// </remarks>
    public class CLAs_cls : JobManager.CmdTools.CLAGlobals
    {
        /// <summary>
        /// Contains the sub actions available for 'SolidEdge2TC_2019_11'
        /// </summary>
        public enum SubAction_Enums
        {
            /// <summary>
            /// UnKown is zero, so it is both the default value of the enum and the fallback for any
            /// SubAction text that cannot be parsed.
            /// </summary>
            UnKown = 0,
            SolidEdgeAttributeExtract = 1,
            SolidEdgeTCImport = 2,
            SolidEdgeTCBOMImport = 3
        }

        /// <summary>
        /// Constructor on base of the command line arguments
        /// </summary>
        /// <param name="commandlineArguments">Parameters from command line</param>
        public CLAs_cls(CommandLineArguments commandlineArguments)
        {
            // The instance is copied into an object local because this cannot be passed by ref in
            // a class; the parser gets that local, and its boolean result is stored in
            // hasAnyValideArguments.
            object self = this;
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref self);
        }

        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // The settings file location is worked out from the given name and the job root
            // directory of CLAGlobal.Instance, then the file is read.
            var SubActionSettingsLocal = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            // The parameter strings from the settings are wrapped read-only and sent through the
            // same constructor as real command line input, so XML settings and command line
            // settings are parsed the same way.
            CommandLineArguments listCommand = new CommandLineArguments(SubActionSettingsLocal.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(listCommand);
        }

        /// <summary>
        /// function to return SubAction parameter names dependent on SubAction_Enums
        /// !!! relevant for API !!!
        /// </summary>
        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {
            // The method is an iterator, so nothing in the switch runs until the caller enumerates
            // the result; UnKown and any undefined value reach default and give an empty sequence.
            switch (SubAction_p)
            {
                case SubAction_Enums.SolidEdgeAttributeExtract:
                    //####################
                    //# SubAction: SolidEdgeAttributeExtract:
                    //####################
                    //--------------
                    //- local CLAs --
                    //--------------
                    yield return ClaParamInfo_cls.Get("SolidEdgePropertiesExcelFile_DPNE");
                    break;

                case SubAction_Enums.SolidEdgeTCImport:
                    //####################
                    //# SubAction: SolidEdgeTCImport:
                    //####################
                    //--------------
                    //- local CLAs --
                    //--------------
                    yield return ClaParamInfo_cls.Get("SolidEdgeImportTemplateFile_DPNE");
                    // Each import sub-action lists its own executable, arguments, time limit and
                    // delimiter parameters, so SolidEdgeTCImport and SolidEdgeTCBOMImport can be
                    // configured separately.
                    yield return ClaParamInfo_cls.Get("ShellExecProg_DPNE_tcpbDataImport");
                    yield return ClaParamInfo_cls.Get("ShellExecArguments_tcpbDataImport");
                    yield return ClaParamInfo_cls.Get("ShellExecMaxDuration_min_tcpbDataImport");
                    yield return ClaParamInfo_cls.Get("TCPBInputCsvFileDelimiter");
                    yield return ClaParamInfo_cls.Get("TCPBItemPrefix");
                    yield return ClaParamInfo_cls.Get("CustomItemIRDataSQLFile");
                    //--------------
                    //- Global CLAs -
                    //--------------
                    yield return ClaParamInfo_cls.GetGlobal("extract_FromSiteID");
                    yield return ClaParamInfo_cls.GetGlobal("CustomBOMImpreciseSQLFILE");
                    break;

                case SubAction_Enums.SolidEdgeTCBOMImport:
                    //####################
                    //# SubAction: SolidEdgeTCBOMImport:
                    //####################
                    //--------------
                    //- local CLAs --
                    //--------------
                    yield return ClaParamInfo_cls.Get("SolidEdgeBOMImportTemplateFile_DPNE");
                    yield return ClaParamInfo_cls.Get("ShellExecProg_DPNE_tcpbDataBOMImport");
                    yield return ClaParamInfo_cls.Get("ShellExecArguments_tcpbDataBOMImport");
                    yield return ClaParamInfo_cls.Get("ShellExecMaxDuration_min_tcpbBOMDataImport");
                    yield return ClaParamInfo_cls.Get("TCPBBOMInputCsvFileDelimiter");
                    // The item prefix and the custom Item/IR SQL file are the same names listed
                    // for SolidEdgeTCImport, so one setting serves both import sub-actions.
                    yield return ClaParamInfo_cls.Get("TCPBItemPrefix");
                    yield return ClaParamInfo_cls.Get("CustomItemIRDataSQLFile");
                    //--------------
                    //- Global CLAs -
                    //--------------
                    yield return ClaParamInfo_cls.GetGlobal("extract_FromSiteID");
                    yield return ClaParamInfo_cls.GetGlobal("CustomBOMImpreciseSQLFILE");
                    break;

                default:
                    yield break;
            }
        }

        #region Local Properties

        //--- JobManServer ---
        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\I\\Ownership_List.xlsx", "full path and name to excel file with solid edge properties", null, DisplayName = "01 - Solid Edge Properties Excel File")]
        public string SolidEdgePropertiesExcelFile_DPNE { get; set; }
        [VALSALOR.Tools.CLA.Tools.Param(false, "True|False", "full path and name to excel file with solid edge properties", null, DisplayName = "02 - SolidEdge CYRETIX components count import do")]
        public bool SolidEdgeAssemblyComponentsCountDo { get; set; }

        //--------------------------------------------------------
        //Local member SubAction: SolidEdgeTCImport_cls
        //--------------------------------------------------------
        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\I\\ImportTemplate.csv", "full path and name to csv file for import with tcpb_data_import.exe", null, DisplayName = "01 - Solid Edge TC import template file")]
        public string SolidEdgeImportTemplateFile_DPNE { get; set; }
        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\tcpb_data_import.exe", "program file name of tcpb data import program", "02 - tcpb_data_import.exe Path")]
        public string ShellExecProg_DPNE_tcpbDataImport { get; set; }
        [VALSALOR.Tools.CLA.Tools.Param("", "-paaram1 value1 -param2", "tcpb data import arguments, (hint: log, inputFile, u, p, g will automatically be set)", "03 - tcpb data import arguments")]
        public string ShellExecArguments_tcpbDataImport { get; set; }
        /// <summary>
        /// The limit is a double, so fractional minutes such as 0.5 from the example list can be
        /// given.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(10, "0.5|10|20|...", "max duration of executable program in minutes (default is 10)", "04 - tcpb data import max duration (min)")]
        public double ShellExecMaxDuration_min_tcpbDataImport { get; set; }
        /// <summary>
        /// The delimiter is a single char, so a separator of several characters cannot be
        /// expressed; the example list names comma, semicolon and colon.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(';', ",|;|:", "delimiter char for csv file [default is ;]", "05 - tcpbdata import delimiter")]
        public char TCPBInputCsvFileDelimiter { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\I\\BOMImportTemplate.csv", "full path and name to csv file for import with tcpb_data_import.exe", null, DisplayName = "01 - Solid Edge TC BOM import template file")]
        public string SolidEdgeBOMImportTemplateFile_DPNE { get; set; }
        [VALSALOR.Tools.CLA.Tools.Param("", "C:\\path\\to\\tcpb_data_import.exe", "program file name of tcpb BOM data import program", "02 - tcpb_data_import.exe Path")]
        public string ShellExecProg_DPNE_tcpbDataBOMImport { get; set; }
        [VALSALOR.Tools.CLA.Tools.Param("", "-param1 value1 -param2", "tcpb data import arguments, (hint: log, inputFile, u, p, g will automatically be set)", "03 - tcpb data BOM import arguments")]
        public string ShellExecArguments_tcpbDataBOMImport { get; set; }
        [VALSALOR.Tools.CLA.Tools.Param(10, "0.5|10|20|...", "max duration of executable program in minutes (default is 10)", "04 - tcpb data BOM import max duration (min)")]
        public double ShellExecMaxDuration_min_tcpbBOMDataImport { get; set; }
        [VALSALOR.Tools.CLA.Tools.Param(';', ",|;|:", "delimiter char for csv file [default is ;]", "05 - tcpb data BOM import delimiter")]
        public char TCPBBOMInputCsvFileDelimiter { get; set; }


        /// <summary>
        /// An empty string is the default, which the description says means no prefix is set.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "tcpb", "if defined, an prefix will be set to the revision for tc import [default is empty]", "06 - tcpb item prefix")]
        public string TCPBItemPrefix { get; set; }
        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\i\\ItemIRData.sql", "custom sql file to get Item and IR Data (is needed because when TC uses the Multi Field Key for example)", "07 - custom Item / IR SQL File")]
        public string CustomItemIRDataSQLFile { get; set; }




        //--------------------------------------------------------
        //Local member SubAction
        //--------------------------------------------------------
        [VALSALOR.Tools.CLA.Tools.Param("", "SolidEdgeAttributeExtract;SubAction2", "defines the sub action of 'SolidEdge2TC_2019_11'", null)]
        public string SubAction { get; set; }
        /// <summary>
        /// Derived on every read rather than stored, so changing SubAction later changes the
        /// sub-action that Main_cls dispatches to.
        /// </summary>
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                try
                {
                    // Enum.Parse is case-sensitive here and also accepts numbers and comma lists:
                    // "2" gives SolidEdgeTCImport, "SolidEdgeAttributeExtract, SolidEdgeTCImport"
                    // combines 1 and 2 into 3, which is SolidEdgeTCBOMImport, and "7" yields an
                    // undefined value that MainExecute sends to its default branch.
                    return (SubAction_Enums)Enum.Parse(typeof(SubAction_Enums), SubAction);
                }
                catch (Exception)
                {
                    // A null, empty or unknown name makes Enum.Parse throw, and each such failure
                    // is mapped to UnKown instead of reaching the caller.
                    return SubAction_Enums.UnKown;
                }
            }
        }

        #endregion

    }
}
