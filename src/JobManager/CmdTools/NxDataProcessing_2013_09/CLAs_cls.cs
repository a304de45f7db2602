/*
 * Holds the parameters of the NX data processing sub-actions as properties marked with
 * Tools.ParamAttribute, and turns some of them into enums, booleans and absolute paths. An
 * instance is built either straight from CommandLineArguments or through GetByXml, which reads a
 * sub-action settings XML under the job root and turns its parameter list into arguments. In both
 * cases the constructor hands the instance to Tools.ApplCLAs_Parse and stores its result. Derived
 * properties recompute on every read, and several of them read CLAGlobal.Instance, so its
 * JobRoot_DP, u and g must be ready first. The static CLAGlobal_Obj is overwritten by every
 * constructor call.
 */
namespace JobManager.CmdTools.NxDataProcessing_2013_09
{
    using VALSALOR.PlmJobManager.JobServer.SubActions;
    using VALSALOR.Tools;
    using VALSALOR.Tools.CLA;
    using JobManager.CmdTools.Contracts;
    using JobManager.CmdTools.DomainModel;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Parameter holder for the sub-actions; hasAnyValideArguments comes from CLA_Base_cls and is
    /// set once at construction from the parse result.
    /// </summary>
    public class CLAs_cls : CLA_Base_cls
    {
        /// <summary>
        /// Static and shared by every instance, so it always refers to the ICLAGlobal passed to the
        /// most recently constructed CLAs_cls; the derived path and owner properties below read
        /// CLAGlobal.Instance instead of this field.
        /// </summary>
        public static ICLAGlobal CLAGlobal_Obj;
        /// <summary>
        /// Backing store for NxTarget_DP; kept separate so the getter can run the directory check
        /// on each read while the setter only stores.
        /// </summary>
        private string NxTarget_DP_lp;
        private string TC_DB_Owner_lp;
        private string TC_DB_Group_lp;
        /// <summary>
        /// Passed by reference to JF_ToolsFile.DirCheckCreate_DP by the NxTarget_DP getter, while
        /// testForLock2 serves the indexer, so each call site keeps its own value across calls.
        /// </summary>
        private string testForLock = "";
        private string testForLock2 = "";

        /// <summary>
        /// Builds the instance from already split arguments; use GetByXml when the arguments come
        /// from a sub-action settings XML instead.
        /// </summary>
        public CLAs_cls(CommandLineArguments commandlineArguments, ICLAGlobal claGlobal)
        {
            // The three backing fields start as "" before parsing, so any parameter the arguments
            // do not set stays empty. For owner and group that means the getters fall back to
            // CLAGlobal.Instance.u and .g.
            this.NxTarget_DP_lp = "";
            this.TC_DB_Owner_lp = "";
            this.TC_DB_Group_lp = "";
            // Replaces the shared static for every instance, including those created earlier.
            CLAGlobal_Obj = claGlobal;
            object self = this;
            // The instance is passed boxed as object by reference, because the parser works on it
            // through that reference. Its return value is stored unchanged in
            // hasAnyValideArguments, so callers should check that flag before relying on any
            // property.
            this.hasAnyValideArguments = Tools.ApplCLAs_Parse(commandlineArguments, ref self);
        }

        /// <summary>
        /// Factory for the settings-file path: the argument is handed to
        /// SubActionSettings_cls.SettingsXmlFileDPNEGet together with
        /// CLAGlobal.Instance.JobRoot_DP, so JobRoot_DP must be set before this is called.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // Resolves the settings file name against the job root, then reads it with false as
            // the second argument of ReadFromXml.
            SubActionSettings_cls settings = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            // The parameter list is wrapped read-only so the arguments object cannot change the
            // list the settings object returned.
            CommandLineArguments commandlineArguments = new CommandLineArguments(settings.ParamListOfStringGet().AsReadOnly());
            // The same CLAGlobal.Instance is used both for reading and as the constructor's
            // ICLAGlobal, so CLAGlobal_Obj ends up pointing at it.
            return new CLAs_cls(commandlineArguments, CLAGlobal.Instance);
        }

        /// <summary>
        /// Iterator method, so nothing runs until the result is enumerated, and each enumeration
        /// repeats the ClaParamInfo_cls.Get lookups. Parameter names are yielded in a fixed order
        /// per sub-action; TC_PartName, MetaDataFromExcel_DPNE and others appear under several
        /// sub-actions.
        /// </summary>
        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums subaction_p)
        {
            SubAction_Enums enums = subaction_p;
            // Only six sub-actions list parameters here; every other value, including UnKown,
            // reaches default and yields an empty sequence rather than throwing.
            switch (enums)
            {
                case SubAction_Enums.StepToNX:
                    yield return ClaParamInfo_cls.Get("StepVersion");
                    yield return ClaParamInfo_cls.Get("StepToNx_Def_PPNE");
                    yield return ClaParamInfo_cls.Get("PrtTemplate_in_PPNE");
                    yield return ClaParamInfo_cls.Get("PrtTemplate_mm_PPNE");
                    yield return ClaParamInfo_cls.Get("NxTarget_DP");
                    yield return ClaParamInfo_cls.Get("NxTarget_DP_Control");
                    break;

                case SubAction_Enums.NxToTc_UG_Clone:
                    yield return ClaParamInfo_cls.Get("Operation_UG_Clone");
                    yield return ClaParamInfo_cls.Get("TC_PartType");
                    yield return ClaParamInfo_cls.Get("TC_DestFolder");
                    yield return ClaParamInfo_cls.Get("TC_PartName");
                    yield return ClaParamInfo_cls.Get("TC_DB_Owner");
                    yield return ClaParamInfo_cls.Get("TC_DB_Group");
                    yield return ClaParamInfo_cls.Get("TCOverwriteCheck");
                    yield return ClaParamInfo_cls.Get("MetaDataFromExcel_DPNE");
                    yield return ClaParamInfo_cls.Get("MetaDataFromXML_DPNE");
                    break;

                case SubAction_Enums.NxToTc_tcin_import:
                    yield return ClaParamInfo_cls.Get("TC_PartType");
                    yield return ClaParamInfo_cls.Get("TC_DestFolder");
                    yield return ClaParamInfo_cls.Get("TC_DB_Owner");
                    yield return ClaParamInfo_cls.Get("TC_DB_Group");
                    yield return ClaParamInfo_cls.Get("TCOverwriteCheck");
                    yield return ClaParamInfo_cls.Get("MetaDataFromExcel_DPNE");
                    yield return ClaParamInfo_cls.Get("MetaDataFromXML_DPNE");
                    yield return ClaParamInfo_cls.Get("ReplaceConditions_DPNE");
                    break;

                case SubAction_Enums.NxFileImport:
                    yield return ClaParamInfo_cls.Get("DS_Name");
                    yield return ClaParamInfo_cls.Get("DS_Owner");
                    yield return ClaParamInfo_cls.Get("DS_Group");
                    yield return ClaParamInfo_cls.Get("Relation");
                    yield return ClaParamInfo_cls.Get("State");
                    yield return ClaParamInfo_cls.Get("TC_PartName");
                    yield return ClaParamInfo_cls.Get("MetaDataSource_DP");
                    break;

                case SubAction_Enums.AttrSync_Custom01:
                    yield return ClaParamInfo_cls.Get("AttrSyncDryRun");
                    yield return ClaParamInfo_cls.Get("ReleaseStatus");
                    yield return ClaParamInfo_cls.Get("SetReleaseStateCheck");
                    yield return ClaParamInfo_cls.Get("TC_PartName");
                    yield return ClaParamInfo_cls.Get("extract_FromSiteID");
                    break;

                case SubAction_Enums.AttrSync_Custom02:
                    yield return ClaParamInfo_cls.Get("AttrSyncDryRun");
                    yield return ClaParamInfo_cls.Get("MetaDataFromExcel_DPNE");
                    yield return ClaParamInfo_cls.Get("MetaDataFromXML_DPNE");
                    yield return ClaParamInfo_cls.Get("ReplaceConditions_DPNE");
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Raw sub-action name as supplied by the arguments; SubAction_Enum converts it to the enum
        /// on every read.
        /// </summary>
        [Tools.ParamAttribute("", "'JTInputListGen'", " Generates: Inputfile\\n#Doc: Value: 'JTEvaluateResult' evaluates JT generation Result\\n#Doc: Value: 'JTUpdateInputListGen'  Generates: Inputfile\\n#Doc: Value: 'JTUpdateLogFileEval' evaluates JT Ûpdate Result\\n#Doc: Value: 'NXMacroExecute' Runs a NX.macro\\n#Doc: Value: 'NXJurnalExecute' Runs a NX.jurnal", null)]
        public string SubAction { get; set; }

        /// <summary>
        /// Never throws: any name Enum.Parse rejects gives UnKown instead.
        /// </summary>
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums unKown;
                try
                {
                    // Enum.Parse here is case-sensitive and also accepts numeric text. "StepToNX"
                    // gives 1024, "steptonx" throws and so becomes UnKown, and null or "" throw
                    // and likewise become UnKown. The parsed value is converted to an integer and
                    // cast back to the enum.
                    unKown = (SubAction_Enums) Conversions.ToInteger(Enum.Parse(typeof(SubAction_Enums), this.SubAction));
                }
                catch (Exception exception1)
                {
                    // Records the exception in the Visual Basic runtime's Err state and clears it
                    // again at once, so no error survives this getter.
                    ProjectData.SetProjectError(exception1);
                    unKown = SubAction_Enums.UnKown;
                    ProjectData.ClearProjectError();
                }
                return unKown;
            }
        }

        [Tools.ParamAttribute("", "C:\\path\\to\\objectList\\SP\\list_sp.txt", "path and name of the object list for single parts", null)]
        public string ObjectList_SP_DPNE { get; set; }

        [Tools.ParamAttribute("", @"C:\path\to\objectList\SP\list_sp.txt", "path and name of the object list for assambly parts", null)]
        public string ObjectList_AP_DPNE { get; set; }

        [Tools.ParamAttribute("", "@DB/4711/A/master", "cli name of the object", null)]
        public string ObjectCliName { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\JobManagerCMDTools_Resources", "path to JobMgr CMD Tools Resources dir", null)]
        public string JobManagerCmdTools_Resources_DP { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\objectList\\SP\\list_sp.txt", "path and name of the object list for no parts", null)]
        public string ObjectList_NP_DPNE { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\JT\\files", "path to the jt files", null)]
        public string JT_DP { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\JT\\logs", "path to the jt logs", null)]
        public string LogFilesDir { get; set; }

        [Tools.ParamAttribute("", "NXMacroCustom_template.macro", "Name of NXMacro to Execute\r\n#Doc: full file name to NX.macro template", null)]
        public string NXMacroTemplate_DPNE { get; set; }

        /// <summary>
        /// Whole seconds as an int; a value such as 0.5 cannot be parsed into this property, unlike
        /// the double minute-based ShellExecMaxDuration_min parameters.
        /// </summary>
        [Tools.ParamAttribute(300, "60=60sec // 120=120sec // 0=Wait allways = Never stopps searching", "max Seconds to wait until NX macro is executed and No Part is loaded", null)]
        public int NXMacroRuns_MaxSEC { get; set; }

        [Tools.ParamAttribute("NX", @"NX 8.5 -;NX 8.5 - [No Part]", "NX Title(s) if Part 'NO' is loaded", null)]
        public string NXFindCondition10_TitlesNoPart { get; set; }

        [Tools.ParamAttribute("NX", "NX1o PLM Performance", "Main Title of NX Application", null)]
        public string NXTitle { get; set; }

        [Tools.ParamAttribute(120, @"60=60sec // 120=120sec // 0=Wait allways = Never stopps searching for titel", "max Seconds to wait for NX until NX shows Titles if 'NO' part is loaded", null)]
        public int NXFindCondition10_TitlesNoPart_MaxSEC { get; set; }

        [Tools.ParamAttribute("NX*", "NX 8.5*", "NX find condition via Appication Title contains.", null)]
        public string NXFindCondition20_TitleLike { get; set; }

        [Tools.ParamAttribute(180, @"60=60sec // 120=120sec // 0=Wait always = Never stopps searching for titel", "max Seconds to wait for NX until NX shows Titles", null)]
        public int NXFindCondition20_TitleLike_MaxSEC { get; set; }

        [Tools.ParamAttribute(500, @"500=0,5 sec // 1000=1 sec", "miliseconds to wait after any NX Action like: 'Start NX' 'Open Part via ugs_router.exe' 'Run NX.Macro' for titel", null)]
        public int NXAfterAction_WaitTime_Msec { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\programXX.exe", "program file name of executable program", null)]
        public string ShellExecProg_DPNE { get; set; }

        [Tools.ParamAttribute("", "-param1 value1 -param2", "program arguments, parqameters", null)]
        public string ShellExecArguments { get; set; }

        /// <summary>
        /// Expressed in minutes as a double, so fractional values are allowed: 0.5 means thirty
        /// seconds.
        /// </summary>
        [Tools.ParamAttribute(10, "0.5|10|20|...", "max duration of executable program in minutes (default is 10)", null)]
        public double ShellExecMaxDuration_min { get; set; }

        [Tools.ParamAttribute("", "C:\\current\\job\\JobTemp", "path to job temp dir", null)]
        public string JobTemp_DP { get; set; }

        [Tools.ParamAttribute("dxf", "dxf|dwg", "defines if the specification should be axported as dxf or dwg (default is dxf)", null)]
        public string DxfDwg_Extention { get; set; }

        [Tools.ParamAttribute("", "C:\\custom\\JobMgr\\Archive", "path to custom archive dir", null)]
        public string CustomMoveToArchive_DP { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\program.exe", "program file name of executable program", null)]
        public string ShellExecProg_DPNE_UgTo2D { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\program.exe", "program file name of executable program for renaming prt files", null)]
        public string UgpcResult_DPNE { get; set; }

        [Tools.ParamAttribute(@"%UGII_BASE_DIR%\UGII\ugpc.exe", "C:\\path\\to\\program.exe", "program file name of executable program for renaming prt files", null)]
        public string ShellExecProg_UGPC_DPNE { get; set; }

        [Tools.ParamAttribute("", "-paaram1 value1 -param2", "program arguments, parqameters", null)]
        public string ShellExecArguments_UgTo2D { get; set; }

        [Tools.ParamAttribute(10, "0.5|10|20|...", "max duration of executable program in minutes (default is 10)", null)]
        public double ShellExecMaxDuration_min_UgTo2D { get; set; }

        /// <summary>
        /// The following boolean switches only carry values; any action they trigger depends on the
        /// code that reads them.
        /// </summary>
        [Tools.ParamAttribute(false, "True|False", "defines if NX should be closed on end (after NX Macro was executed)", null)]
        public bool CloseNxOnEnd { get; set; }

        [Tools.ParamAttribute(false, "True|False", "defines if the program should wait  on the end until NX was closed (for example when NX was closed via an macro)", null)]
        public bool WaitForNxCloseOnEnd { get; set; }

        [Tools.ParamAttribute(false, "True|False", "defines if NX should be opend on start (before NX Macro is executed)", null)]
        public bool OpenNxOnStart { get; set; }

        [Tools.ParamAttribute(false, "True|False", "defines if the macro should be executed via ug_router (for this case NX has to be closed before ug_router will be executed)", null)]
        public bool ExecuteMacroViaUGRouter { get; set; }

        [Tools.ParamAttribute(false, "True|False", "defines if the object (dataset) should be loaded via the macro (default is false, object will be loaded via ugrouter.exe and bkm file)", null)]
        public bool LoadObjectViaMacro { get; set; }

        [Tools.ParamAttribute(false, "True|False", "defines if the step export should be executed via ug_export (not via teamcenter)", null)]
        public bool StepExportViaUGExport { get; set; }

        [Tools.ParamAttribute("step214", "step214 -//- step203", "defines used step translater version", null, DisplayName="01 Step Version")]
        public string StepVersion { get; set; }

        /// <summary>
        /// Absolute form of StepToNx_Def_PPNE, recomputed on each read so a later change of
        /// JobRoot_DP is reflected.
        /// </summary>
        public string StepToNx_Def_DPNE
        {
            get
            {
                // Path.Combine joins the job root and the partial path. For example, C:\Job with
                // StepSettings\step214ToNxCustom.def gives
                // C:\Job\StepSettings\step214ToNxCustom.def. If the partial path is rooted it is
                // returned alone, and a null partial path makes Path.Combine throw.
                return Path.Combine(CLAGlobal.Instance.JobRoot_DP, this.StepToNx_Def_PPNE);
            }
        }

        [Tools.ParamAttribute(@"StepSettings\step214ToNxCustom.def", @"StepSettings\step214ToNxCustom.def -\\- StepSettings\step203ToNxCustom.def", "partial path to custom step.def template file\r\nthis template file is used to generate step.def file for the convert process", null, DisplayName="02 Step Custom.def")]
        public string StepToNx_Def_PPNE { get; set; }

        /// <summary>
        /// Same fallback pattern as SubAction_Enum: StepVersion "step214" gives step214 (2), and
        /// "STEP214", null or any unknown text give UnKown.
        /// </summary>
        public stepVersion_Enum StepVersionEnum
        {
            get
            {
                stepVersion_Enum unKnown;
                try
                {
                    // Case-sensitive parse, so the text must match the member names of
                    // stepVersion_Enum exactly.
                    unKnown = (stepVersion_Enum) Conversions.ToInteger(Enum.Parse(typeof(stepVersion_Enum), this.StepVersion));
                }
                catch (Exception exception1)
                {
                    ProjectData.SetProjectError(exception1);
                    // Parse failures are swallowed here and the Visual Basic Err state is cleared,
                    // so callers only see UnKown.
                    unKnown = stepVersion_Enum.UnKown;
                    ProjectData.ClearProjectError();
                }
                return unKnown;
            }
        }

        [Tools.ParamAttribute(@"StepSettings\steptoNxCustomTemplate_mm.prt", @"StepSettings\steptoNxCustomTemplate_mm.prt", "path to custom NX.prt mm template file", null, DisplayName="03 NX.prt template [mm] units")]
        public string PrtTemplate_mm_PPNE { get; set; }

        /// <summary>
        /// Absolute form of PrtTemplate_mm_PPNE relative to the job root. Path.Combine rules apply:
        /// a rooted partial path wins, and null throws.
        /// </summary>
        public string PrtTemplate_mm_DPNE
        {
            get
            {
                return Path.Combine(CLAGlobal.Instance.JobRoot_DP, this.PrtTemplate_mm_PPNE);
            }
        }

        [Tools.ParamAttribute(@"StepSettings\steptoNxCustomTemplate_in.prt", @"StepSettings\steptoNxCustomTemplate_in.prt", "partial path to custom NX.prt inch template file", null, DisplayName="03 NX.prt template [inch] units")]
        public string PrtTemplate_in_PPNE { get; set; }

        /// <summary>
        /// Same construction as PrtTemplate_mm_DPNE, for the inch template.
        /// </summary>
        public string PrtTemplate_in_DPNE
        {
            get
            {
                return Path.Combine(CLAGlobal.Instance.JobRoot_DP, this.PrtTemplate_in_PPNE);
            }
        }

        [Tools.ParamAttribute("AUTO", "Default:AUTO -\\\\- NX10:step214ugnullnx100 -\\\\- NX11:step214ugnullnx110 -\\\\- NX12:step214ugnullnx120..", "template base name\r\n#Doc: if value is 'AUTO' then base name is selve generated", null, DisplayName="04 template base name [Optional]")]
        public string PrtTemplateTarget_BaseN { get; set; }

        /// <summary>
        /// The getter has a side effect: every read passes the stored path to
        /// JF_ToolsFile.DirCheckCreate_DP before returning it. The setter only stores, so assigning
        /// a value performs no check.
        /// </summary>
        [Tools.ParamAttribute("", @"#12-Data#\90-ConvertedToNx", "defines target directory where converted NX.prt files will be copyed to", null, DisplayName="10 NX.prt target dir")]
        public string NxTarget_DP
        {
            get
            {
                // Runs on every access, including the indirect one made by the NxTarget_DPNE
                // indexer, with testForLock passed by reference.
                JF_ToolsFile.DirCheckCreate_DP(this.NxTarget_DP_lp, ref testForLock);
                return this.NxTarget_DP_lp;
            }
            set
            {
                this.NxTarget_DP_lp = value;
            }
        }

        /// <summary>
        /// Kept as text and compared literally with "2" and "3" in the indexer, so " 2" or "02"
        /// behave like the default.
        /// </summary>
        [Tools.ParamAttribute("1", "1,2,3", "1 = defines to use NxTarget_DP (default)\r\n2 = defnes to add parent folder of .stp source at end of NxTarget_DP\r\n3 = defines to use folder of Step file source\r\n#Doc: Any other value then 2,3 are = 1", null, DisplayName="11 NX.prt target dir control")]
        public string NxTarget_DP_Control { get; set; }

        /// <summary>
        /// The IndexerName attribute gives other .NET languages a property called NxTarget_DPNE; C#
        /// callers use this[source, file].
        /// </summary>
        [IndexerName("NxTarget_DPNE")]
        public string this[string StepFileSource_DPNE, string NxFile_NE]
        {
            get
            {
                // Starts from NxTarget_DP, so its directory check runs before the control value is
                // even examined.
                string path = this.NxTarget_DP;
                // An ordinal, case-sensitive comparison; Operators.CompareString treats null like
                // "", so an unset control keeps the plain target directory.
                if (Operators.CompareString(this.NxTarget_DP_Control, "2", false) == 0)
                {
                    // Mode 2 appends the segment that JF_ToolsFile.ParsePath_PTop returns for the
                    // source file to the target directory; Path.Combine discards the target if
                    // that segment is rooted.
                    path = Path.Combine(path, JF_ToolsFile.ParsePath_PTop(StepFileSource_DPNE));
                }
                // This test is not an else-branch, but the values "2" and "3" exclude each other,
                // so at most one of the two changes applies.
                if (Operators.CompareString(this.NxTarget_DP_Control, "3", false) == 0)
                {
                    // Mode 3 drops the configured target entirely and uses
                    // JF_ToolsFile.ParsePath_DP of the source file instead.
                    path = JF_ToolsFile.ParsePath_DP(StepFileSource_DPNE);
                }
                // The final directory, which may differ from NxTarget_DP in modes 2 and 3, goes
                // through its own check with testForLock2.
                JF_ToolsFile.DirCheckCreate_DP(path, ref testForLock2);
                // The file name is first passed through Parse_N_StrRemoveFromEnd with "_prt" and
                // then joined to the chosen directory, so the result is a full path to the NX
                // file.
                return Path.Combine(path, JF_ToolsFile.Parse_N_StrRemoveFromEnd(NxFile_NE, "_prt"));
            }
        }

        [Tools.ParamAttribute("import", "import -//- export -//- ..", "defines which operation ug_clone has to execute", null, DisplayName="01 Operation_UG_Clone (*)")]
        public string Operation_UG_Clone { get; set; }

        [Tools.ParamAttribute("Item", "Item -//- CAD-ITEM", "Defines TC-Item Type where imported NX.prt will be added as NX Dataset. DEFAULT: Item", null, DisplayName="02 TC-Item-Type for NX.Datasets (*)")]
        public string TC_PartType { get; set; }

        [Tools.ParamAttribute("OFF", "ON/OFF", "if 'ON' then Overwrite is switched to true [#New: 3.1462;23.04.2018;J.Doe]", null, DisplayName="12-Overwrite Action is switched to true")]
        public string TCOverwriteCheck { get; set; }

        /// <summary>
        /// Boolean view of TCOverwriteCheck, converted on each read through JF_Tools.TxtToBool with
        /// the OnOff text style and false as the last argument.
        /// </summary>
        public bool TCOverwriteCheck_ON
        {
            get
            {
                return JF_Tools.TxtToBool(this.TCOverwriteCheck, JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        /// <summary>
        /// Stored exactly as supplied; the code here does not expand the #DateNow# placeholder
        /// described in the parameter text.
        /// </summary>
        [Tools.ParamAttribute("", @":Newstuff:NxToTcImport:Import_#DateNowYYYY-MM-DD#", "Folder in Teamcenter where the Item should be imported\r\n#Doc: #DateNow=yyyy:MM:dd-HH# will be converted to DateTime.Now with the given format\r\ny=Year, M=Month, d=Day, H=Hour, m=Minutes, s=Seconds\r\nExample: ImportTest_#DateNow=yyyy:MM:dd-HH# => ImportTest_2018:07:17-08", null, DisplayName="03 TC DestFolder (*)")]
        public string TC_DestFolder { get; set; }

        [Tools.ParamAttribute("", @"C:/xx/02-SourceMetaData", "Path where the metadata files are located", null, DisplayName="05 MetaDataSource (*)")]
        public string MetaDataSource_DP { get; set; }

        [Tools.ParamAttribute("", @"C:/xx/02-SourceMetaData/*.xls", "Path where the metadata.xls file is located", null, DisplayName="06 MetaDataSource.xls (*))")]
        public string MetaDataFromExcel_DPNE { get; set; }

        [Tools.ParamAttribute("", @"C:/xx/02-SourceMetaData/*.xml", "Path where the metadata.xml file is located", null, DisplayName="07 MetaDataSource.xml (*)")]
        public string MetaDataFromXML_DPNE { get; set; }

        [Tools.ParamAttribute("", @"C:/xx/NxData/", "Path where the metadata files are located", null, DisplayName="08 NxDataSource (*)")]
        public string NxDataSource_DP { get; set; }

        [Tools.ParamAttribute("", "path", "list to map the materials to tc", null)]
        public string MappingList_DPNE { get; set; }

        /// <summary>
        /// Empty means "use the global value": the getter substitutes CLAGlobal.Instance.u, so
        /// assigning "" restores that fallback.
        /// </summary>
        [Tools.ParamAttribute("", "tc-username", "defines tc owner of imported Data #Example:User1\r\n#Doc: If value is '' then -u option is used#Doc: Tag in UG.clone LOG DB_OWNER : #TC_DB_Owner# #TC_DB_Group#", null, DisplayName="10 TC Owner")]
        public string TC_DB_Owner
        {
            get
            {
                string tC_DB_Owner_lp;
                // CompareString treats null as "", so both an unset and an empty owner fall
                // through to the global value.
                if (Operators.CompareString(this.TC_DB_Owner_lp, "", false) == 0)
                {
                    // Read from CLAGlobal.Instance on each access, so the returned owner follows
                    // later changes of that global.
                    tC_DB_Owner_lp = CLAGlobal.Instance.u;
                }
                else
                {
                    tC_DB_Owner_lp = this.TC_DB_Owner_lp;
                }
                return tC_DB_Owner_lp;
            }
            set
            {
                this.TC_DB_Owner_lp = value;
            }
        }

        /// <summary>
        /// Same fallback rule as TC_DB_Owner, using CLAGlobal.Instance.g when the stored group is
        /// null or "".
        /// </summary>
        [Tools.ParamAttribute("", "tc-groupname", "defines tc group of imported Data #Example:Group1\r\n#Doc: If value is '' then -g option is used#Doc: Tag in UG.clone LOG DB_OWNER : #TC_DB_Owner# #TC_DB_Group#", null, DisplayName="11 TC Group")]
        public string TC_DB_Group
        {
            get
            {
                // A non-empty stored group is returned unchanged; only "" or null trigger the
                // fallback.
                string tC_DB_Group_lp;
                if (Operators.CompareString(this.TC_DB_Group_lp, "", false) == 0)
                {
                    // Read live from CLAGlobal.Instance on each access rather than copied at
                    // construction.
                    tC_DB_Group_lp = CLAGlobal.Instance.g;
                }
                else
                {
                    tC_DB_Group_lp = this.TC_DB_Group_lp;
                }
                return tC_DB_Group_lp;
            }
            set
            {
                this.TC_DB_Group_lp = value;
            }
        }

        [Tools.ParamAttribute("", @"XX_#filename#", "New Name for the imported partfiles", null, DisplayName="04 TC PartName")]
        public string TC_PartName { get; set; }

        [Tools.ParamAttribute("#filename#", "datasetfilename", "Defines DS Name of the imported File", null, DisplayName="01 DS Name")]
        public string DS_Name { get; set; }

        [Tools.ParamAttribute("IREV", "tc-username Default: IREV -> User is same as in the ItemRevision", "Defines TC User of the imported File", null, DisplayName="02 DS Owner")]
        public string DS_Owner { get; set; }

        [Tools.ParamAttribute("IREV", "tc-groupname Default: IREV -> Group is same as in the ItemRevision", "Defines TC Group of the imported File", null, DisplayName="03 DS Group")]
        public string DS_Group { get; set; }

        [Tools.ParamAttribute("IMAN_specification", "IMAN_specification", "New Name for the imported partfiles", null, DisplayName="04 Relation")]
        public string Relation { get; set; }

        [Tools.ParamAttribute("IREV", "state Default: IREV -> State is same as in the ItemRevision", "Sets the state of the DS", null, DisplayName="05 State")]
        public string State { get; set; }

        [Tools.ParamAttribute("", "c:\\ugs\\ugnx4\\ugmanager\\ug_export.exe", "program file name of executable program for UGExport, only use with parameter StepExportViaUGExport", null)]
        public string ShellExecProg_DPNE_StepViaUGExport { get; set; }

        [Tools.ParamAttribute("", "-arg1 -arg2", "custom arguments for UGExport, only use with parameter StepExportViaUGExport", null)]
        public string ShellExecArguments_StepViaUGExport { get; set; }

        [Tools.ParamAttribute("", "-bypass=yes", "extended ugraf.exe parameter, for example to set bypass etc.", null)]
        public string NXUgrafParamExtended { get; set; }

        [Tools.ParamAttribute("", "NXJournalCustom_template.vb", "Name of NXJournal to Execute\r\n#Doc: full file name to NXJournal.vb template", null)]
        public string NXJournalTemplate_DPNE { get; set; }

        [Tools.ParamAttribute(false, "True|False", "when set, move to archive log will be written, via custom method 1", null)]
        public bool MoveToArchiveLogWrite_Custom01 { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\program.exe", "program file name of executable program", null)]
        public string ShellExecProg_DPNE_ParaSolid { get; set; }

        [Tools.ParamAttribute("", "-paaram1 value1 -param2", "program arguments, parqameters", null)]
        public string ShellExecArguments_ParaSolid { get; set; }

        [Tools.ParamAttribute(10, "0.5|10|20|...", "max duration of executable program in minutes (default is 10)", null)]
        public double ShellExecMaxDuration_min_ParaSolid { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\program.exe", "program file name of executable program", null)]
        public string ShellExecProg_DPNE_Step { get; set; }

        [Tools.ParamAttribute("", "-paaram1 value1 -param2", "program arguments, parqameters", null)]
        public string ShellExecArguments_Step { get; set; }

        [Tools.ParamAttribute(10, "0.5|10|20|...", "max duration of executable program in minutes (default is 10)", null)]
        public double ShellExecMaxDuration_min_Step { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\program.exe", "program file name of executable program", null)]
        public string ShellExecProg_DPNE_DxfDwg { get; set; }

        [Tools.ParamAttribute("", "-paaram1 value1 -param2", "program arguments, parqameters", null)]
        public string ShellExecArguments_DxfDwg { get; set; }

        [Tools.ParamAttribute(10, "0.5|10|20|...", "max duration of executable program in minutes (default is 10)", null)]
        public double ShellExecMaxDuration_min_DxfDwg { get; set; }

        [Tools.ParamAttribute("", @"C:\path\to\template.csv", "path to the csv template file", null)]
        public string CSV_Template_DPNE { get; set; }

        [Tools.ParamAttribute("", @"C:\path\to\replaceCondition.xml", "path to the xml with the replaceConditions", null, DisplayName="08-ReplaceConditions")]
        public string ReplaceConditions_DPNE { get; set; }

        [Tools.ParamAttribute("release", "release", "Sets the releasestatus", null, DisplayName="04-ReleaseStatus")]
        public string ReleaseStatus { get; set; }

        [Tools.ParamAttribute("OFF", "ON/OFF", "if 'ON' then the release_state will be set [#New: 3.1462;23.04.2018;J.Doe]", null, DisplayName="03-SetReleaseStatus")]
        public string SetReleaseStateCheck { get; set; }

        /// <summary>
        /// Boolean view of SetReleaseStateCheck, derived on every read with the same
        /// JF_Tools.TxtToBool call pattern as TCOverwriteCheck_ON.
        /// </summary>
        public bool SetReleaseStateCheck_ON
        {
            get
            {
                return JF_Tools.TxtToBool(this.SetReleaseStateCheck, JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        [Tools.ParamAttribute("", "C:\\path\\to\\IBObjectNameMapping.xlsx", "path to the IBObjectNameMapping.xlsx", null)]
        public string ObjectNameMapping_DPNE { get; set; }

        [Tools.ParamAttribute("", "C:\\path\\to\\program.exe", "path to the tcpb_data_import", null)]
        public string ShellExecProg_AttrSync_DPNE { get; set; }

        /// <summary>
        /// Kept as a string; unlike the ON/OFF switches it has no boolean helper here, so callers
        /// must interpret the text themselves.
        /// </summary>
        [Tools.ParamAttribute("", "True/False", "program file name of executable program for renaming prt files\r\n#Doc: default value is False", null)]
        public string AttrSyncDryRun { get; set; }

        /// <summary>
        /// Member names are what SubAction must match for SubAction_Enum to succeed; every member
        /// has a distinct value, so each parsed name maps to exactly one number.
        /// </summary>
        public enum SubAction_Enums
        {
            /// <summary>
            /// Zero is the result of every failed parse, so callers can test for UnKown instead of
            /// catching exceptions.
            /// </summary>
            UnKown = 0,
            JTInputListGen = 1,
            JTEvaluateResult = 2,
            JTUpdateInputListGen = 4,
            JTUpdateLogFileEval = 8,
            NXMacroExecute = 16,
            ParaSolidExport = 32,
            StepExport = 64,
            DxfDwgExport = 128,
            Custom01Export = 256,
            NXJournalExecute = 512,
            StepToNX = 1024,
            NxToTc_UG_Clone = 2048,
            NxFileImport = 4096,
            AttrSync_Custom01 = 8192,
            /// <summary>
            /// Values from 1 through 8192 are single powers of two, whereas this member and
            /// AttrSync_Custom02 follow 8192 consecutively.
            /// </summary>
            NxToTc_tcin_import = 8193,
            AttrSync_Custom02 = 8194
        }

        /// <summary>
        /// Member names match the accepted StepVersion texts "step203" and "step214"; UnKown is the
        /// fallback used by StepVersionEnum.
        /// </summary>
        public enum stepVersion_Enum
        {
            UnKown = 0,
            step203 = 1,
            step214 = 2
        }
    }
}
