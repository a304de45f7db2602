/*
 * Holds the settings of the CustomCmdTools_2016_04 command tool as attributed properties, one
 * group per sub action. An instance is built either from a parsed argument list through the
 * constructor, which hands itself to ApplCLAs_Parse and keeps its result in hasAnyValideArguments,
 * or from a SubActionSettings XML file through GetByXml, which turns the file into such a list
 * first. The free-text SubAction is mapped to SubAction_Enums on each read, falling back to
 * UnKown. SubActionParameterNamesGet lists which parameters belong to a given sub action, by
 * property name.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Collections.Generic;

using Microsoft.VisualBasic.CompilerServices;

#endregion //--- Imports

namespace JobManager.CmdTools.CustomCmdTools_2016_04
{
    /// <summary>
    /// Derives from CLAGlobals; hasAnyValideArguments, assigned in the constructor, is not declared
    /// in this class.
    /// </summary>
    public class CLAs_cls : CLAGlobals
    {
        /// <summary>
        /// Same #Doc note that is also written out in the description of
        /// NXCB_CBExtract_SubActionSettingsXml.
        /// </summary>
        private const string SubActionSettingsXml_doc = "#Doc: file need to be in directory %JobRoot_DP%\\SubActionSettings\\.";

        /// <summary>
        /// In every Param attribute here the first argument has the property's own type (string,
        /// bool, char or int) and reads as its default, the second as an example value, the third
        /// as help text, and an optional fourth as a short label.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "example usage", "argument description")]
        public string TemplateCmdArgument { get; set; }

        /// <summary>
        /// Only read through SubAction_Enum, which parses the whole string as one enum name, so the
        /// value must match a SubAction_Enums member exactly.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "SubAction1;SubAction2", "defines the sub action of 'CustomCmdTools_2016_04'")]
        public string SubAction { get; set; }

        /// <summary>
        /// Enum.Parse is called without ignoreCase, so names are case-sensitive: "attributesync"
        /// does not match AttributeSync and ends as UnKown. UnKown is the first member, value 0.
        /// </summary>
        public enum SubAction_Enums
        {
            UnKown,
            ArrangementsChangeOwnerEval,
            RefileRepair_PrtOverwrite,
            ResetOwningSite,
            AttributeSync,
            ChangeOwnerShipIrToI,
            PropertySwap,
            PLMEasyBatchRenameForItem,
            AttributeSyncCustom01,
            VPMapProTextExportFromTif,
            ASMLNXPartAndCBExport
        }

        /// <summary>
        /// Recomputed on every get; nothing is cached, so changing SubAction changes the result at
        /// once.
        /// </summary>
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                // Starts at UnKown so any parse failure returns that value.
                var uds = SubAction_Enums.UnKown;

                try
                {
                    // Enum.Parse returns the boxed enum, which is turned into an int and cast
                    // back. Numeric text also parses: "4" counts UnKown as 0,
                    // ArrangementsChangeOwnerEval as 1 and so on, and yields AttributeSync.
                    uds = (SubAction_Enums)Conversions.ToInteger(Enum.Parse(typeof(SubAction_Enums), SubAction));
                }
                catch (Exception ex)
                {
                    // Null SubAction (ArgumentNullException), empty text (ArgumentException) and
                    // unknown names all land here; the Visual Basic runtime error state is set and
                    // then cleared so nothing lingers.
                    ProjectData.SetProjectError(ex);
                    ex = default;
                    // Explicitly resets to UnKown.
                    uds = SubAction_Enums.UnKown;
                    ProjectData.ClearProjectError();
                }

                return uds;
            }
        }

        /// <summary>
        /// Working directory for the job; also requested for PropertySwap and
        /// PLMEasyBatchRenameForItem in SubActionParameterNamesGet.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\temp\\JobTemp", @"defines path to JobTemp dir")]
        public string JobTemp_DP { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\temp\\arrangementsResult.txt", @"full path and name of change arrangements ownership log file")]
        public string ArrangementsResultLog_DPNE { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "..\\JobManagerV3\\01-BinServer.Custom\\_CustomTcSQL\\#SiteId#", @"Required: path to Custom TcSQL files.")]
        public string TcSQL_DP { get; set; }

        /// <summary>
        /// Default false.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(false, "True|False", @"If set, prt file won't be copyed")]
        public bool DryRun { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "site3", @"defines the new owning site")]
        public string NewOwningSite { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "site2", @"owning site that should be set temporarily on item_export")]
        public string OwningSiteOnExportTemp { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", @"c:\path\to\cbConfig\file.xml", @"full path of cb config file", @"CB config xml file")]
        public string CBConfigXml { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "Ver1;Ver2", @"CB config version extention", @"CB conf version")]
        public string CBConfVersionExt { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\temp\\JobTemp\\inputTemplate.csv", @"full path to attribute sync input template file", @"Attr Sync template file")]
        public string AttrSyncInputTemplateFile_DPNE { get; set; }

        /// <summary>
        /// A single char, default ';'.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(';', ",|;|:", @"delimiter char for csv file [default is ;]")]
        public char AttrSyncInputCsvFileDelimiter { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param(false, "true|false", @"optional, if set, attribute sync will not be executed")]
        public bool AttrSyncDryRun { get; set; }

        /// <summary>
        /// Default and example are the same header text, with fields separated by '~'.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("!~ItemID~RevID~Owner~Group", "!~ItemID~RevID~Owner~Group", "defines the input file header line For change owner process", "Input File Header")]
        public string ChangeOwnerInputFileHeader { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", @"C:\change\owner.exe", @"Full path to change owner ship program", "Program")]
        public string ChangeOwnerShipProg_DPNE { get; set; }

        /// <summary>
        /// The default contains the #JobRoot_DP# placeholder rather than a resolved path.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(" -cfg=#JobRoot_DP#\\startup\\ItemRev.cfg -m=items", "-param1=value1 -param2=value2", "Commandline Arguments for change owner ship tool\r\n-u -p -g -i -o -r parameters will be set automatically", "Arguments")]
        public string ChangeOwnerShipArguments { get; set; }

        /// <summary>
        /// Default 600 seconds; the description's limit rule applies.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param(600, "300", "Max duration (in sec) to excute change owner ship program.\r\nValue <=0 no Limit\r\nValue >0 Max duration in SEC")]
        public int ChangeOwnerShipDurationSEC { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "#JobTemp#", "Name of NXExtract Export Directory", DisplayName = "20 - NXExtract Export directory")]
        public string NXExtractExportDir_DP { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "#JobTemp#\\input.txt", "Name of NXExtract Input File", DisplayName = "21 - NXExtract Input File")]
        public string NXExtractInputFile_DPNE { get; set; }

        /// <summary>
        /// A file name only, default CBMgrConfig.xml; its folder is given in the description.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("CBMgrConfig.xml", "CBMgrConfig.xml", "Name of NXCheckBox config file for CB extract [Default:CBMgrConfig.xml]\r\n#Doc:File is located in folder %JobMgr_Root_DP%\\02-BinClient.Custom\\..", DisplayName = "31 - NXCheckBox CBMgrConfig.xml file")]
        public string NXCB_CBconfigXml { get; set; }

        /// <summary>
        /// The Editor attribute attaches SubActionXML_Selector_cls as the UITypeEditor, so a
        /// design-time property grid opens that selector for this value instead of a plain text
        /// box.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("NXCBExtract*.xml", "NXCBExtract_#CBTools_2012_05_#CBExtractExecute.xml", "SubActionSettings.xml file for NXCB extract process\r\n#Doc: file need to be in directory %JobRoot_DP%\\SubActionSettings\\.", DisplayName = "32 - NXCB-1 - SubActionSettingsXmL")]
        [Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionXML_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))]
        public string NXCB_CBExtract_SubActionSettingsXml { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param(true, "true|false", "if on, exported prt and jt files will be cleaned up at the end of the process", DisplayName = "33 - Clean up extracted files")]
        [Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionXML_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))]
        public bool NXPartExportCleanUpFiles { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "object_desc", "defines property 1 that should be swaped with property 2", "Property 1 to swap")]
        public string Prop1 { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "object_name", "defines property 2 that should be swaped with property 1", "Property 2 to swap")]
        public string Prop2 { get; set; }

        /// <summary>
        /// Default "#ItemId#" is just the placeholder itself; by the description the example
        /// "#ItemId#_neu" turns item 0815 into 0815_neu.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("#ItemId#", "#ItemId#_neu", "defines the format for the new item id\r\nyou can use the gitter variable #ItemId# that will be replaced with current item id", "Item Rename Format")]
        public string ItemRenameFormat { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "_NX", "optional, if given then the defined string will be removed from the end of the item id (example: 0815_NX will be renamed in 0815)", "remove suffix from item")]
        public string RemoveSuffixFromItem { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "NX_", "optional, if given then the defined string will be removed from the start of the item id (example: NX_0815 will be renamed in 0815)", "remove prefix from item")]
        public string RemovePrefixFromItem { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\temp\\JobRoot", "Defines the folder where tiff files will be copied to, for the text extraction", "Tiff text extract folder")]
        public string TiffTextExtractFolder_DP { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\temp\\JobRoot\\batchJob.bjb", "Defines name and path to the batch job file, attention: batch job file has to be configured correctly", "Batch Job File DPNE")]
        public string BatchJobFile_DPNE { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\temp\\target\\Folder", "Defines the path to the rdv export folder", "RDV Target Export Folder")]
        public string TifRDVDataExportFolder { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\temp\\Text\\ExportFile.csv", "Defines the full path and name of the exported texts csv file", "Exported Texts csv file")]
        public string ExportetTextsCsvFile_DPNE { get; set; }

        [VALSALOR.Tools.CLA.Tools.Param(false, "true|false", "optional, if set, rvd files will be deleted after the job", "Clean Up RVD files")]
        public bool CleanUpRVDFiles { get; set; }

        /// <summary>
        /// Builds settings from a SubActionSettings XML file instead of a real command line.
        /// CLAGlobal.Instance.JobRoot_DP must already be set, because the file location is resolved
        /// against it.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // SettingsXmlFileDPNEGet turns the given name into a full file path under JobRoot_DP
            // before ReadFromXml loads it.
            var css = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);

            // The XML parameters become the same read-only argument list a command line would
            // give, so both sources go through the same parsing in the constructor.
            var clas = new JobManager.CmdTools.DomainModel.CommandLineArguments(css.ParamListOfStringGet().AsReadOnly());

            // Whether any argument was valid is kept in hasAnyValideArguments and is not checked
            // here.
            return new CLAs_cls(clas);
        }

        public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments)
        {
            // ApplCLAs_Parse takes a ref object, and this cannot be passed by ref in a class, so
            // it goes through a local.
            object target = this;
            hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref target);
        }

        /// <summary>
        /// Yields lazily, in the order written, the parameter descriptors a sub action uses.
        /// JobRoot_DP comes first in every case, through GetGlobal rather than Get. Only six sub
        /// actions have a branch; UnKown and the other four members yield JobRoot_DP alone. Names
        /// are plain strings, so renaming a property means renaming it here too.
        /// </summary>
        private static IEnumerable<VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums subaction)
        {
            yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.GetGlobal("JobRoot_DP");

            if (subaction == SubAction_Enums.AttributeSync)
            {
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("AttrSyncInputTemplateFile_DPNE");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CBConfVersionExt");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CBConfigXml");
            }
            else if (subaction == SubAction_Enums.ChangeOwnerShipIrToI)
            {
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ChangeOwnerInputFileHeader");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ChangeOwnerShipProg_DPNE");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ChangeOwnerShipArguments");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ChangeOwnerShipDurationSEC");
            }
            else if (subaction == SubAction_Enums.PropertySwap)
            {
                // PropertySwap yields seven entries in all: JobRoot_DP, these three, and the three
                // shell execution parameters.
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("JobTemp_DP");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("Prop1");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("Prop2");

                // The ShellExec names are not properties of this class; Get receives them by name
                // only.
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellExecProg_DPNE");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellExecArguments");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellMaxDurationSEC");
            }
            else if (subaction == SubAction_Enums.PLMEasyBatchRenameForItem)
            {
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("JobTemp_DP");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ItemRenameFormat");

                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellExecProg_DPNE");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellExecArguments");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellMaxDurationSEC");

                // Prefix and suffix removal come last, after the shell parameters, making nine
                // entries for this sub action.
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("RemovePrefixFromItem");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("RemoveSuffixFromItem");
            }
            else if (subaction == SubAction_Enums.VPMapProTextExportFromTif)
            {
                // The text export from tif files yields the shell parameters first, then its own
                // folders, files and the clean-up flag.
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellExecProg_DPNE");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellExecArguments");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ShellMaxDurationSEC");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("TiffTextExtractFolder_DP");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("BatchJobFile_DPNE");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("TifRDVDataExportFolder");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ExportetTextsCsvFile_DPNE");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CleanUpRVDFiles");
            }
            else if (subaction == SubAction_Enums.ASMLNXPartAndCBExport)
            {
                // Both NXCB settings come from the NXCheckBox section above; the third entry is
                // the clean-up flag for exported prt and jt files.
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCB_CBconfigXml");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCB_CBExtract_SubActionSettingsXml");
                yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPartExportCleanUpFiles");
            }
        }
    }
}
