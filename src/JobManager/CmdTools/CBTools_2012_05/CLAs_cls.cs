/*
 * Holds the settings of one command-line action as properties, fills them from an argument list,
 * and then expands the "#JobRoot_DP#" placeholder in selected paths against a global settings
 * object. The entry points are the parsing constructor and the static GetByXml factory, which
 * first reads the argument list from a sub-action settings XML file; the second constructor only
 * attaches the global object and parses nothing. Several properties keep no state of their own but
 * read and write CLAGlobal.Instance. Three string properties also hand their value to
 * SetEnvironmentVariables under fixed variable names when set, and again on most reads.
 * SubAction_Enum and CBMgrConfigXml_usesCBVerDef_Enum turn string settings into enum values and
 * fall back to UnKown when parsing throws.
 */
using System;
using System.Collections.Generic;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
//JobManager
using VALSALOR.PlmJobManager;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.DomainModel;
using ParamAttribute = VALSALOR.Tools.CLA.Tools.ParamAttribute;

namespace JobManager.CmdTools.CBTools_2012_05
{
	/// <summary>
	/// Derives from CLA_Base_cls, which supplies the hasAnyValideArguments field that the parsing
	/// constructor assigns.
	/// </summary>
	public class CLAs_cls : CLA_Base_cls
	{
		/// <summary>
		/// Parses the arguments into this instance and records the parser's result in
		/// hasAnyValideArguments. It then expands "#JobRoot_DP#" in four of its own path properties
		/// and in four values on the global object. The two assignments that follow run before
		/// parsing, so any value the parser assigns to those members replaces them.
		/// </summary>
		public CLAs_cls(CommandLineArguments commandlineArguments, ICLAGlobal CLAGlobal_Obj_p)
		{
			CBDurationsAnalyse = true;
            NXCB_StepDescrInfo_lp = "";
            // ApplCLAs_Parse takes its target by ref as object, and C# passes by ref only a
            // variable of exactly that type, so this is copied into an object local first.
            object thisObj = this;
			this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
			// The global object is stored only after parsing, so the field is still null while the
			// parser runs. The setters that touch global state use CLAGlobal.Instance instead of
			// this field.
			this.CLAGlobal_Obj = CLAGlobal_Obj_p;

            // Each of these four properties must be non-null at this point, because Replace is
            // called on it directly. Example: "#JobRoot_DP#\JobTmp" with JobRoot_DP "D:\Jobs\J1"
            // becomes "D:\Jobs\J1\JobTmp". Other defaults that contain the placeholder, such as
            // CBUpStrucRun1_ResultLog_DPNE or PMonLog_DPNE, are not expanded here.
            CBPara_ExtractCGM_toDir = this.CBPara_ExtractCGM_toDir.Replace("#JobRoot_DP#", CLAGlobal_Obj.JobRoot_DP);
            CBPara_log = this.CBPara_log.Replace("#JobRoot_DP#", CLAGlobal_Obj.JobRoot_DP);
            CBPara_outdir = this.CBPara_outdir.Replace("#JobRoot_DP#", CLAGlobal_Obj.JobRoot_DP);
            CBPara_partListGen = this.CBPara_partListGen.Replace("#JobRoot_DP#", CLAGlobal_Obj.JobRoot_DP);

            // A property cannot be passed by ref, so each global value is copied into a local,
            // expanded by CBPara_GitterVarReplace and written back. These writes change the shared
            // global object, not this instance. A later construction on the same object finds no
            // placeholder left in these values, as long as JobRoot_DP does not itself contain one.
            string value = CLAGlobal_Obj.CBPara_result;
            CBPara_GitterVarReplace(ref value);
            CLAGlobal_Obj.CBPara_result = value;
            value = CLAGlobal_Obj.LogFile;
            CBPara_GitterVarReplace(ref value);
            CLAGlobal_Obj.LogFile = value;
            value = CLAGlobal_Obj.InFile1;
            CBPara_GitterVarReplace(ref value);
            CLAGlobal_Obj.InFile1 = value;
            value = CLAGlobal_Obj.InFile2;
            CBPara_GitterVarReplace(ref value);
            CLAGlobal_Obj.InFile2 = value;

		}
		/// <summary>
		/// Builds an instance from a stored sub-action settings file instead of a live command
		/// line. The given XML value and the job root of CLAGlobal.Instance go to
		/// SettingsXmlFileDPNEGet, ReadFromXml loads the file named by its result, and the loaded
		/// parameter list becomes the argument list. The result goes through the parsing
		/// constructor, so placeholder expansion also rewrites values on CLAGlobal.Instance.
		/// </summary>
		public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
		{
            SubActionSettings_cls SubActionSettings_Current = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);

            // AsReadOnly hands CommandLineArguments a read-only wrapper over the parameter list
            // rather than the list itself.
            CommandLineArguments args = new CommandLineArguments(SubActionSettings_Current.ParamListOfStringGet().AsReadOnly());
            
            return new CLAs_cls(args, CLAGlobal.Instance);
        }
		/// <summary>
		/// Attaches the global object without parsing or placeholder expansion, so the backing
		/// fields keep their initial values. Most strings are null, NXCB_StepDescrInfo_lp and
		/// _NXNativParts_DP are empty, and CBDurationsAnalyse is true. Properties backed by
		/// CLAGlobal.Instance still show whatever that object holds.
		/// </summary>
		public CLAs_cls(ICLAGlobal CLAGlobal_Obj_p)
		{
			CBDurationsAnalyse = true;
            NXCB_StepDescrInfo_lp = "";
			this.CLAGlobal_Obj = CLAGlobal_Obj_p;
		}

        /// <summary>
        /// Replaces every occurrence of "#JobRoot_DP#" with the JobRoot_DP of the stored global
        /// object. It relies on CLAGlobal_Obj already being set, which the parsing constructor
        /// ensures by assigning it before the first call. A null input throws, since Replace is
        /// called on it.
        /// </summary>
        private void CBPara_GitterVarReplace(ref string CBPara_Value_p)
        {
            CBPara_Value_p = CBPara_Value_p.Replace("#JobRoot_DP#", CLAGlobal_Obj.JobRoot_DP);
        }

        /// <summary>
        /// The global settings object passed to a constructor. Here it only feeds JobRoot_DP into
        /// placeholder expansion, while several property accessors use CLAGlobal.Instance directly
        /// whatever this field holds.
        /// </summary>
        private ICLAGlobal CLAGlobal_Obj;

        #region CommandLineParameter

        #region CLAs Definition
        /// <summary>
        /// Lazy iterator that names the parameters belonging to a sub-action, in the same order as
        /// their DisplayName numbers 10 to 21. Only CBExtractExecute yields anything, twelve names;
        /// every other value, UnKown included, produces an empty sequence. Nothing runs until the
        /// caller enumerates the result, so an exception from ClaParamInfo_cls.Get appears during
        /// enumeration, not at the call.
        /// </summary>
        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {
                switch (SubAction_p)
                {
                    case SubAction_Enums.CBExtractExecute:
                      yield return ClaParamInfo_cls.Get("NXCB_Seperator");
                      yield return ClaParamInfo_cls.Get("NXCB_exe_NE");
                      yield return ClaParamInfo_cls.Get("CBMgrConfigXml");
                      yield return ClaParamInfo_cls.Get("CBMgrConfigXml_usesCBVer");
                      yield return ClaParamInfo_cls.Get("NXCB_CBProcessKey");
                      yield return ClaParamInfo_cls.Get("NXCB_StepDescrInfo");
                      yield return ClaParamInfo_cls.Get("NXCB_CBDataAndProcessSubDir_pp");
                      yield return ClaParamInfo_cls.Get("NXCB_JobParaBase");
                      yield return ClaParamInfo_cls.Get("NXCB_JobParaCgm");
                      yield return ClaParamInfo_cls.Get("NXCB_CustomStart_cmd_NE");
                      yield return ClaParamInfo_cls.Get("NXCB_UGII_LOAD_OPTIONS_NE");
                      yield return ClaParamInfo_cls.Get("NXCB_UGII_LOCAL_USER_DEFAULTS_NE");
                    break;
                }
            yield break;
        }
        #endregion CLAs Definition

        #region CLA-ActionDefinition

        #region SubAction CBExtractInputListGen
        /// <summary>
        /// Backing field for SubAction, holding the raw text. SubAction_Enum parses it again on
        /// every read and caches nothing.
        /// </summary>
        private string _SubAction;
        //100 Action: CBTools_2012_05
        /// <summary>
        /// Defines which SubAction (of -Action 'CBTools_2012_05') is to process.<br />
        /// (New: 2.1104;19.08.2012)<br />
        /// #Doc: Value: 'CBExtractInputListGen' Generates: Inputfile for NXCBxxx.exe<br />
        /// #Doc: Value: 'CBMoveCBFilesToCBArchiv' defines to Move Extract CB Files to CB Archiv.<br />
        /// #Doc: Value: 'CBResultGen' Compares CB1 CB2 fdile and generates CB Report and CB1CB2_dif.tif files<br />
        /// #Doc: Value: 'CBResultGenTIF' Generates: TIF Results.
        /// </summary>
        [Param("", "CBExtractInputListGen", "Defines which SubAction (of -Action 'CBTools_2012_05') is to process. (New: 2.1104;19.08.2012;K.Muster)\\n#Doc: Value: 'CBExtractInputListGen' Generates: Inputfile for NXCBxx.exe\\n#Doc: Value: 'CBMoveCBFilesToCBArchiv' defines to Move Extract CB Files to CB Archiv.\\n#Doc: Value: 'CBResultGen' Compares CB1 CB2 fdile and generates CB Report and CB1CB2_dif.tif files\\n#Doc: Value: 'CBResultGenTIF' Generates: TIF Results.")]
        public string SubAction
        {
            get
            {
                return _SubAction;
            }
            set
            {
                this._SubAction = value;
            }
        }
        /// <summary>
        /// SubAction as enum
        /// </summary>
        /// <value>The sub action enum.</value>
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                // This Enum.Parse overload is case-sensitive and also accepts numbers and comma
                // lists. "CBResultGen" gives 16, "16" gives CBResultGen, "CBExtractInputListGen,
                // CBResultGen" gives the combined value 17, and "cbresultgen" throws and gives
                // UnKown. A null or empty SubAction also throws inside the try and yields UnKown.
                SubAction_Enums result;
                try
                {
                    result = (SubAction_Enums)(System.Enum.Parse(typeof(SubAction_Enums), SubAction));
                }
                catch
                {
                    result = SubAction_Enums.UnKown;
                }
                return result;
            }
        }
        //New: 2.1059;15.05.2012
        //   Uebergabe Parameter für CBTools.CBExtractInputListGen von CBExtractCGM zu PartCountCGMPages und umgekehrt.
        //2.1866;2020-06-07;
        [Param("", @"#JobRoot_DP#\JobTemp\zzCB01_InputPartList.txt", "Generates Inputfile containing list of parts to execute via NXCheckBox extract\\n#Doc: Each line contains names for NX Parts. Format is depending if Part is TC or Native part")]
        public string CBPara_partListGen
        {
            // The default text contains "#JobRoot_DP#", which the parsing constructor expands for
            // this property. A value assigned later through the setter is stored as given, without
            // expansion.
            get
            {
                return _CBPara_partListGen;
            }
            set
            {
                _CBPara_partListGen = value;
            }
        }
        private string _CBPara_partListGen;
        //2.1866;2020-06-07;
        //New: 2.1061;15.05.2012
        [Param("", @"#JobRoot_DP#\JobTmp", "Directory that contains exported *.cgm files.")]
        public string CBPara_ExtractCGM_toDir
        {
            // Expanded by the parsing constructor together with CBPara_partListGen, CBPara_log and
            // CBPara_outdir.
            get
            {
                return _CBPara_ExtractCGM_toDir;
            }
            set
            {
                _CBPara_ExtractCGM_toDir = value;
            }
        }
        private string _CBPara_ExtractCGM_toDir;
        //2.1866;2020-06-07;
        //New: 2.1030;13.03.2012
        [Param("", @"#JobRoot_DP#\JobTmp\zzCB02_RunExtractDataLog.txt", "File contains CheckBox executions log informations.")]
        public string CBPara_log
        {
            // Expanded by the parsing constructor; the setter itself does no replacement.
            get
            {
                return _CBPara_log;
            }
            set
            {
                _CBPara_log = value;
            }
        }
        private string _CBPara_log;

        [Param("", @"#JobRoot_DP#\JobTmp", "Directory that contains exported NxCB Result Files (*.xml)")]
        public string CBPara_outdir
        {
            // Expanded by the parsing constructor like the other three CBPara path properties.
            get
            {
                return _CBPara_outdir;
            }
            set
            {
                _CBPara_outdir = value;
            }
        }
        private string _CBPara_outdir;
        //2.1866;2020-06-07;
        //New: 2.1032;14.03.2012
        [Param("", @"S:\CheckBoxData.Backup", "Backup Root Directory in which the backup data are stored to.\r\n#Doc1: Use Dir then existing Data will be backup't into the given subdir with the same subdir structure like the origin files.\r\n       Example: S:\\CheckBoxData\\47114712\\A\\47114712_master_47114712-A_NX75.xml -> backup to: S:\\CheckBoxData.Backup\\47114712\\A\\47114712_master_47114712-A_NX75-2012-06-12_10-01.xml\r\n#Doc2: Use 'Key:SubDirBackup' then existing Data will be backup't into subdir: .\\Backup\\File_N-#LastWriteDateTime#.File_E\r\n       Example: S:\\CheckBoxData\\47114712\\A\\47114712_master_47114712-A_NX75.xml -> backup to: S:\\CheckBoxData\\47114712\\A\\Backup\\47114712_master_47114712-A_NX75-2012-06-12_10-01.xml")]
        public string CBDataOrg_RootDirBackup_DP
        {
            // Stored as given; this class neither expands placeholders here nor checks for the
            // "Key:SubDirBackup" form named in the attribute.
            get
            {
                return _CBDataOrg_RootDirBackup_DP;
            }
            set
            {
                _CBDataOrg_RootDirBackup_DP = value;
            }
        }
        private string _CBDataOrg_RootDirBackup_DP;
        //New: 2.1032;14.03.2012
        [Param("", "#CB1-NX75", "gibt den CB Laufbezeichner an.\\nDiese Bezeichnung wird den NxCB Files angehängt (NXCB.XML NXCB.TIF).\\n#Doc1: Die Dateien werden um den angegeben Bezeichner angehängt\\n#Doc2: Example:'#CB1-NX6U#'  -> NX6 '#CB2-NX75U'")]
        public string CBDataOrg_MoveToArchiv_WithNameExt
        {
            // Plain stored text; nothing in this class appends it to file names.
            get
            {
                return _CBDataOrg_MoveToArchiv_WithNameExt;
            }
            set
            {
                _CBDataOrg_MoveToArchiv_WithNameExt = value;
            }
        }
        private string _CBDataOrg_MoveToArchiv_WithNameExt;
        //-------
        //New: 2.1063;18.05.2012
        [Param("", "default", "command to convert CGM to TIF\\n#Doc: for each CGM file the program will be executed.\\n#Doc: Note     : please set required settings for bevor start JobManagerCmdTools.exe.\\n#Doc: Example 1: -CgmToTif_cmdProg default (Hint: Then software uses Example 2)\\n#Doc: Example 2: -CgmToTif_cmdProg \"%UGII_BASE_DIR%\\NXPLOT\\cgm2tiff.exe\"\\n#Doc: Example 3: -CgmToTif_cmdProg \"%ProgramFiles(x86)%\\SDI\\SDI Convert Pro\\bin\\convertit.exe\"")]
        public string CgmToTif_cmdProg
        {
            // The word "default" stays plain text here; this class does not map it to a program
            // path.
            get
            {
                return _CgmToTif_cmdProg;
            }
            set
            {
                _CgmToTif_cmdProg = value;
            }
        }
        private string _CgmToTif_cmdProg;
        //New: 2.1065;24.05.2012
        [Param("", "default", "commandline arguments to execute CgmToTif_cmdProg.\\n#Doc: #cgm_dpne# #cgm_dpn# #cgm_dp#  #cgm_ne# #cgm_n# #tif_dpne# #tif_dpn# #tif_dp# #tif_ne# #tif_n# can be used as placeholder for placing cgm + tif file definitions into the commandline arguments.\\n#Doc: usage of '' will be replaced by \"\\n#Doc: usage of string #resolution# replaced in cmdArg the defined CgmToTif_Resolution\\n#Doc: Example 1: -CgmToTif_cmdArgs default (Hint: then software uses Example 2)\\n#Doc: Example 2: -CgmToTif_cmdArgs ''#cgm_dpne#'' ''#tif_dpne#'' -mono -resolution=#resolution#\\n#Doc: Example 3: -CgmToTif_cmdArgs ''#cgm_dpne#'' ''#tif_dpne#'' -mono -resolution=300\\n#Doc: Example 4: -CgmToTif_cmdArgs ''#cgm_dpne#'' TIFF ''#tif_dpn#'' +cbw +ro300\\n#Doc: Example 4: -CgmToTif_cmdArgs ''#cgm_dpne#'' TIFF ''#tif_dpn#'' +cbw +ro#resolution#")]
        public string CgmToTif_cmdArgs
        {
            // Stored as one string; the #cgm_…# and #tif_…# placeholders and the '' quoting are
            // not resolved in this class.
            get
            {
                return _CgmToTif_cmdArgs;
            }
            set
            {
                _CgmToTif_cmdArgs = value;
            }
        }
        private string _CgmToTif_cmdArgs;
        //New: 2.1067;28.05.2012
        [Param(150, "150", "Resolution dpi (Dots per Inge) use to convert .cgm files to .tif files\\n#Doc: 150 default\\n#Doc: 200 - 300 dpi middel resolution\\n#Doc: 600 - and more are hight resolution\\n#Doc: !!!-- Hight resolutions leats to big .tif files and to long durations for creating merge.tif files. --!!!")]
        public int CgmToTif_Resolution
        {
            // Plain int with no range check, so zero or negative resolutions are stored as given.
            get
            {
                return _CgmToTif_Resolution;
            }
            set
            {
                _CgmToTif_Resolution = value;
            }
        }
        private int _CgmToTif_Resolution;
        #endregion SubAction CBExtractInputListGen

        #region SubAction CBMoveCBFilesToCBArchiv
        //UpdateStruc
        [Param(false, "", "Analyse CB Update Struktur Result's (new 25.05.2012)\\n#Doc: \\n#Doc: '' will be replaced by \"\\n#Doc: Example 1: -CBUpStruc_CBFile_1_UpStrPreRun #CbFile1_DPNE# -CBUpStruc_CBFile_2_UpStrPreRun #CbFile2_DPNE#")]
        public bool CBUpStruc_ResultAnalyse
        {
            // Plain flag; false unless parsing or the setter changes it.
            get
            {
                return _CBUpStruc_ResultAnalyse;
            }
            set
            {
                _CBUpStruc_ResultAnalyse = value;
            }
        }
        private bool _CBUpStruc_ResultAnalyse;
        /// <summary>
        /// The "#JobRoot_DP#" in this default is not among the values the parsing constructor
        /// expands, so it stays literal unless a caller replaces it.
        /// </summary>
        [Param("", @"#JobRoot_DP#\2_UpStrPreRun\CBUpStruc_1-TcInStrucSyncOn_2ResultLog.TXT", "File containing CB result data.\\n#Doc: Format is .csv Format")]
        public string CBUpStrucRun1_ResultLog_DPNE
        {
            get
            {
                return _CBUpStrucRun1_ResultLog_DPNE;
            }
            set
            {
                _CBUpStrucRun1_ResultLog_DPNE = value;
            }
        }
        private string _CBUpStrucRun1_ResultLog_DPNE;
        /// <summary>
        /// Not expanded by the constructor either, like CBUpStrucRun1_ResultLog_DPNE.
        /// </summary>
        [Param("", @"#JobRoot_DP#\3_UpStr2PostRun\CBUpStruc_1-TcInStrucSyncOn_3ResultLog.TXT", "File containing CB result data.\\n#Doc: Format is .csv Format")]
        public string CBUpStrucRun2_ResultLog_DPNE
        {
            get
            {
                return _CBUpStrucRun2_ResultLog_DPNE;
            }
            set
            {
                _CBUpStrucRun2_ResultLog_DPNE = value;
            }
        }
        private string _CBUpStrucRun2_ResultLog_DPNE;

        /// <summary>
        /// This and the next four string settings are plain stored labels with no logic of their
        /// own.
        /// </summary>
        [Param("", "db1", "Kurze Beschreibung des 1. Elementes, das verglichen wird")]
        public string Cb1DescShort
        {
            get
            {
                return this._Cb1DescShort;
            }
            set
            {
                this._Cb1DescShort = value;
            }
        }
        private string _Cb1DescShort;

        [Param("", "Datenbank 1", "Lange Beschreibung des 1. Elementes, das verglichen wird")]
        public string Cb1DescFull
        {
            get
            {
                return this._Cb1DescFull;
            }
            set
            {
                this._Cb1DescFull = value;
            }
        }
        private string _Cb1DescFull;

        [Param("", "db2", "Kurze Beschreibung des 2. Elementes, das verglichen wird")]
        public string Cb2DescShort
        {
            get
            {
                return this._Cb2DescShort;
            }
            set
            {
                this._Cb2DescShort = value;
            }
        }
        private string _Cb2DescShort;

        [Param("", "Datenbank 2", "Lange Beschreibung des 2. Elementes, das verglichen wird")]
        public string Cb2DescFull
        {
            get
            {
                return this._Cb2DescFull;
            }
            set
            {
                this._Cb2DescFull = value;
            }
        }
        private string _Cb2DescFull;

        [Param("", "Vergeich der Daten von db1 und db2", "Optionale Beschreibung eines Checkbox Vergleiches")]
        public string CbReportDesc
        {
            get
            {
                return this._CbReportDesc;
            }
            set
            {
                this._CbReportDesc = value;
            }
        }
        private string _CbReportDesc;
        #endregion SubAction CBMoveCBFilesToCBArchiv
        //sub CBDataOrg_CGMToCGMStore_Custom01
        [Param("", "ON", "gibt an ob tifs aus einem cgm erzeugt werden sollen")]
        public string CgmToTif
        {
            // Kept as text, for example "ON"; nothing here converts it to a bool.
            get
            {
                return this._CgmToTif;
            }
            set
            {
                this._CgmToTif = value;
            }
        }
        private string _CgmToTif;

        //sub CBResultGenTIF
        //New: 2.1101;15.08.2012
        [Param("default", "default", "Defines if merge.tif or dif.tif or both merge.tif+dif.tif files is to be generated.\\n #Doc:[Value: 'dif' do gen only Dif.tif Files]\\n #Doc:[Value: 'merge' do gen only Merge.tif Files]\\n #Doc:[Value: 'default' do gen Dif.tif + Merge.tif Files uses JM.JCT.Internal Method]\\n #Doc:[Value: 'default_via_ImageMagick' do gen Dif.tif + Merge.tif Files uses external tool ImageMagick] (2.1159;14.11.2012;K.Muster)")]
        public string CBcompDifMergTifgen
        {
            // Free text; none of the four values listed in the attribute is checked here.
            get
            {
                return _CBcompDifMergTifgen;
            }
            set
            {
                _CBcompDifMergTifgen = value;
            }
        }
        private string _CBcompDifMergTifgen;
        //New: 2.1159;14.11.2012
        [Param(-1, "200", "if PPM Value>=CBTifMergCopyToTifMergCollectionIfPPMgt 'JCT' Copys TifMerg Files into #JobMgrDataOrg_Root_DP#\\#SiteId#_TifMergCollection\\XX_Merg.tif\\n #Doc:[Value:  -1 defines not to use this Option]\\n #Doc:[Value:   0 defines to copy all Merge.tif]\\n #Doc:[Value: 200 defines to copy all Merge.tif that have a ppm value >=200]\\n #Doc:[New: 2.1159;14.11.2012;K.Muster")]
        public int CBTifMergCopyToTifMergCollectionIfPPMgt
        {
            // Stored as any int; the meanings of -1, 0 and positive thresholds listed in the
            // attribute are not applied in this class.
            get
            {
                return _CBTifMergCopyToTifMergCollectionIfPPMgt;
            }
            set
            {
                _CBTifMergCopyToTifMergCollectionIfPPMgt = value;
            }
        }
        private int _CBTifMergCopyToTifMergCollectionIfPPMgt;
        /// <summary>
        /// String forms of the three ImageGenCondition_enum members, spelled exactly like their
        /// names. The first serves as the attribute argument of CBImageGenRule, which requires a
        /// compile-time constant.
        /// </summary>
        public const string CBImageGenRule_1ControlByCheckBoxResults = "ControlByCheckBoxResults";
        public const string CBImageGenRule_2Always = "Always";
        public const string CBImageGenRule_3Never = "Never";
        /// <summary>
        /// Values 1, 2 and 4 are distinct single bits.
        /// </summary>
        public enum ImageGenCondition_enum
        {
            ControlByCheckBoxResults = 1,
            Always = 2,
            Never = 4
        }
        /// <summary>
        /// Enum.Parse in SubAction_Enum maps names and numeric text onto these members. A number
        /// that matches no member, such as "3", still parses without error into an unnamed value.
        /// Only text that names no member and is not a number falls back to UnKown.
        /// </summary>
        public enum SubAction_Enums
        {
            UnKown = 0,
            CBExtractInputListGen = 1,
            CBMoveCBFilesToCBArchiv = 2,
            CBDataOrg_CGMToCGMStore_Custom01 = 4,
            CBDataOrg_CGMToTifOrPdf_FileToFileArchiv_Custom01 = 8,
            CBResultGen = 16,
            CBGeomComp_Custom02 = 32,
            CBResultGenTIF = 64,
            Compair2XmlFiles = 128,
            CBCompair_Custom03 = 256,
            Debug = 512,
            CBExtractExecute = 1014
        }
        [Param(CLAs_cls.CBImageGenRule_1ControlByCheckBoxResults, "ControlByCheckBoxResults", "Defines CB.tif generation Rule.\\n New: 2.1113;29.08.2012;K.Muster\\n #Doc:[Value: 'ControlByCheckBoxResults' CB.tif files will be generated if CB Compair analyses difference between compared NXCB.XML Data Files.\\n #Doc:[Value: 'Always' CB.tif files will Always be generated.]\\n #Doc:[Value: 'Never' CB.tif files will 'NOT' be generated.]")]
        public string CBImageGenRule
        {
            // Holds the rule as free text; any string is accepted, not only the three constants.
            get
            {
                return _CBImageGenRule;
            }
            set
            {
                this._CBImageGenRule = value;
            }
        }
        private string _CBImageGenRule;
        //Attributes CB GeometrischerCheck
        //New: 2.1109;28.08.2012
        [Param("", "", "CB Geometrischer Vergleich")]
        public string CBGeoCompWorkingDirectory_DP
        {
            // Plain stored path with an empty default.
            get
            {
                return _CBGeoCompWorkingDirectory_DP;
            }
            set
            {
                _CBGeoCompWorkingDirectory_DP = value;
            }
        }
        private string _CBGeoCompWorkingDirectory_DP;
        //New: 2.1109;28.08.2012
        [Param("", "", "Pfad zu Image Magic Programverzeichnis.")]
        public string ImageMagick_DP
        {
            // Plain stored path; nothing here checks that it exists.
            get
            {
                return _ImageMagick_DP;
            }
            set
            {
                _ImageMagick_DP = value;
            }
        }
        private string _ImageMagick_DP;
        //Storyboard
        //New: 2.1109;28.08.2012
        [Param("", "#CB1", "bestimmt von welchem CB Lauf die ersten Daten genommen werden sollen.")]
        public string CBExtrName1
        {
            // Plain stored run name, paired with CBExtrName2.
            get
            {
                return _CBExtrName1;
            }
            set
            {
                _CBExtrName1 = value;
            }
        }
        private string _CBExtrName1;

        [Param("", "#CB2", "bestimmt von welchem CB Lauf die zweiten Daten genommen werden sollen.")]
        public string CBExtrName2
        {
            // Plain stored run name, paired with CBExtrName1.
            get
            {
                return _CBExtrName2;
            }
            set
            {
                _CBExtrName2 = value;
            }
        }
        private string _CBExtrName2;
        //New: 2.1021;09.01.2012
        [Param("", "#CB1-#CB2;#CB2-#CB4;#CB5-#CB6", "Defines wich CB results are to compair with each other.\\n #Doc: - als Trennzeichen für die Namen der einzelnen Läufe\\n #Doc: ; oder ~ als Trennzeichen für die einzelnen Vergleiche.")]
        public string CBRunsToCompare
        {
            // Kept as one string; the split on "-", ";" or "~" described in the attribute is not
            // done here.
            get
            {
                return _CBRunsToCompare;
            }
            set
            {
                _CBRunsToCompare = value;
            }
        }
        private string _CBRunsToCompare;
        //-------
        //New: 2.1085;13.08.2012
        [Param("", "VER1;VER2", "CB config version extention")]
        public string CBConfVersionExt
        {
            // Has no field of its own and reads and writes CBMgrConfigXml_usesCBVer, so setting
            // either changes both. Only this setter upper-cases: "cb2" is stored as "CB2" and then
            // handed to SetEnvironmentVariables by that property's setter. A null value throws at
            // ToUpper.
            get
            {
                return CBMgrConfigXml_usesCBVer;
            }
            set
            {
                this.CBMgrConfigXml_usesCBVer = value.ToUpper();
            }
        }
        //New: 2.1094;24.07.2012
        [Param(true, "False/True", "CB duration analyse")]
        public bool CBDurationsAnalyse
        {
            // Both constructors set this to true before anything else, so even an instance built
            // without parsing starts with true instead of the bool default false.
            get
            {
                return this._CBDurationsAnalyse;
            }
            set
            {
                this._CBDurationsAnalyse = value;
            }
        }
        private bool _CBDurationsAnalyse;
        //New: 2.1130;16.10.2012
        [Param(false, "False/True", "CB drawing indexing search data import", "CB drawing indexing search data import")]
        public bool CBDrwIdxSearchData_Import
        {
            // Plain flag; false until parsing or the setter changes it.
            get
            {
                return this._CBDrwIdxSearchData_Import;
            }
            set
            {
                this._CBDrwIdxSearchData_Import = value;
            }
        }
        private bool _CBDrwIdxSearchData_Import;
		//New: 2.1120;09.10.2012
        [Param("", "#JobRoot_DP#\\ProclogFile.xml", "path to the process monitor log file")]
        public string PMonLog_DPNE
        {
            // The placeholder in this default is not expanded by the parsing constructor.
            get
            {
                return this._PMonLog_DPNE;
            }
            set
            {
                this._PMonLog_DPNE = value;
            }
        }
        private string _PMonLog_DPNE;
        //New: 2.1114;13.09.2012
        [Param("", "C:\\path\\to\\second\\tiff\\archive", "root path to the second tiff archive")]
        public string JobMgrDataOrg_Root_2_DP
        {
            // Plain stored root path.
            get
            {
                return this._JobMgrDataOrg_Root_2_DP;
            }
            set
            {
                this._JobMgrDataOrg_Root_2_DP = value;
            }
        }
        private string _JobMgrDataOrg_Root_2_DP;
        //New: 2.1135;24.10.2012
        [Param(false, "true / false", "defines a dry run or a real run (when set its a dry run)")]
        public bool DryRun
        {
            // Plain flag, independent of RemoveFileFromDataset_DryRun; setting one does not change
            // the other.
            get
            {
                return this._DryRun;
            }
            set
            {
                this._DryRun = value;
            }
        }
        private bool _DryRun;
        //New: 2.1135;24.10.2012
        [Param(false, "true / false", "defines a dry run or a real run (parameter for RemoveFileFromDataset.exe)")]
        public bool RemoveFileFromDataset_DryRun
        {
            // Separate flag from DryRun, stored on its own.
            get
            {
                return this._RemoveFileFromDataset_DryRun;
            }
            set
            {
                this._RemoveFileFromDataset_DryRun = value;
            }
        }
        private bool _RemoveFileFromDataset_DryRun;
        //New: 2.1135;24.10.2012
        [Param(true, "true / false", "defines if the extracted NXCB.files will be moved to archive or not (default true, files will be moved to the archive)")]
        public bool MoveFilesToArchiv
        {
            // The backing field starts as false, and the constructors do not set it, so true comes
            // only from parsing or the setter.
            get
            {
                return this._MoveFilesToArchiv;
            }
            set
            {
                this._MoveFilesToArchiv = value;
            }
        }
        private bool _MoveFilesToArchiv;

        [Param("", "CBMgrConfig.xml", "Name of used CB.Mgr CB.Config file [Default:CBMgrConfig.xml]\r\n#Doc:File is by default located in folder %JobMgr_Root_DP%\\02-BinClient.Custom\\..", null, DisplayName = "12 CB Config file")]
        public string CBMgrConfigXml
        {
            // Stores nothing on this instance. The value lives in CLAGlobal.Instance.CBConfigXml,
            // not in the injected CLAGlobal_Obj. A null or empty value is ignored, so an empty
            // argument leaves the earlier file name in place.
            get
            {
                return CLAGlobal.Instance.CBConfigXml;
            }
            set
            {
                if (!string.IsNullOrEmpty(value)){ CLAGlobal.Instance.CBConfigXml = value; }
            }
        }

        public Main_cls.CBVer_enum CBMgrConfigXml_usesCBVerDef_Enum
        {
            get
            {
                // Upper-cases CBMgrConfigXml_usesCBVer before parsing, so "cb1" and "CB1" give the
                // same member whenever Main_cls.CBVer_enum has one of that name. A null value
                // makes ToUpper throw inside the try, and like an unknown name it yields UnKown.
                Main_cls.CBVer_enum result;
                try
                {
                    result = (Main_cls.CBVer_enum)(System.Enum.Parse(typeof(Main_cls.CBVer_enum), CBMgrConfigXml_usesCBVer.ToUpper()));
                }
                catch
                {
                    result = Main_cls.CBVer_enum.UnKown;
                }
                return result;
            }
        }
        [Param("", "CB-USE-UDO", "This key can be used to control additional actions/settings in NXCB custom scipts\r\n#ENV:JobMgr_NXCBProcessKey", null, DisplayName = "14 NXCheckBox Job KEY")]
        public string NXCB_CBProcessKey
        {
            get
            {
                // Each read and each write passes the current value and the name
                // "JobMgr_NXCBProcessKey" to SetEnvironmentVariables at process scope, so every
                // access repeats the call with whatever the field holds.
                VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(NXCB_CBProcessKey_lp, System.EnvironmentVariableTarget.Process, ENV_JobMgr_NXCBProcessKey);
                return NXCB_CBProcessKey_lp;
            }
            set
            {
                NXCB_CBProcessKey_lp = value;
                VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(NXCB_CBProcessKey_lp, System.EnvironmentVariableTarget.Process, ENV_JobMgr_NXCBProcessKey);
            }
        }
        [Param("", "#Exa1:'CB1 extract pre Data' #Exa2:'CB2 extract post Data'", "process step Info/description\r\nENV:JobMgr_NXCB_StepDescrInfo", null, DisplayName = "15 NXCheckBox Job short Info/Description")]
        public string NXCB_StepDescrInfo
        {
            get
            {
                // When the description is null or empty, the getter returns the subdirectory name
                // instead and skips SetEnvironmentVariables on that read. Example: with no
                // description set and NXCB_CBDataAndProcessSubDir_pp "11-NXCB1Extract", the getter
                // returns "11-NXCB1Extract" and the variable is left untouched.
                if (string.IsNullOrEmpty(NXCB_StepDescrInfo_lp)) { return NXCB_CBDataAndProcessSubDir_pp; }
                VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(NXCB_StepDescrInfo_lp, EnvironmentVariableTarget.Process, ENV_JobMgr_NXCB_StepDescrInfo);
                return NXCB_StepDescrInfo_lp;
            }
            set
            {
                // Unlike the getter, the setter calls SetEnvironmentVariables even for an empty
                // value.
                NXCB_StepDescrInfo_lp = value;
                VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(NXCB_StepDescrInfo_lp, EnvironmentVariableTarget.Process,ENV_JobMgr_NXCB_StepDescrInfo);
            }
        }
        [Param("11-NXCB1Extract", "#CB1: 11-NXCB1Extract #CB2: 12-NXCB2Extract", "subdir of JobRoot_DP to locate extracted NXCB.xml NXCB.cgm and process logfiles (like NX.syslog)\r\n#Doc: location is %JobRoot_DP%\\11-NXCB1Extract", null, DisplayName = "16 Subdir to locate extracted NXCB Data")]
        public string NXCB_CBDataAndProcessSubDir_pp
        {
            // Plain stored subdirectory name, which is also the fallback text of
            // NXCB_StepDescrInfo.
            get { return _NXCB_CBDataAndProcessSubDir_pp; }
            set { _NXCB_CBDataAndProcessSubDir_pp = value; }
        }
        [Param("''-DetailOption=25,26 -Accuracy=.9999 -UpdateAllViews -UpdateAllFeatures''", "", "Defines NXCB base parameter\r\n#Doc: !! parameter need to be defined with double quotes '' at start and end !!\r\n#Doc: Extract parameter: -DetailOption=25,26 -Accuracy=.9999\r\n#Doc: Update parameter: -UpdateAllFeatures -UpdateAllViews -StruktureSync -DrawingSnapShotCreate\r\n#Doc: Save Action parameter: -SaveWorkPart \r\n-----\r\nDetailed Documentations please see:\r\n - #JobScriptMinus1_DP#\\Documentation\\NxCheckBox_Help.txt\r\n - http://download.vendor.example/JobManagerV3/V3-0002-AppResources/90-DATA/CustomerNameShort_SettingsGlobal/10-JobScripts/CheckBox/Documentation/NxCheckBox_Help.txt", null, DisplayName = "17 Base parameter")]
        public string NXCB_JobParaBase
        {
            // Trim removes every single-quote character at either end, not just one pair; quotes
            // inside the text stay, and the field keeps its original quotes. Example:
            // "''-DetailOption=25,26 -Accuracy=.9999''" reads back as "-DetailOption=25,26
            // -Accuracy=.9999".
            get { return NXCB_JobParaBase_lp.Trim(new char[] { '\'' }); }
            set { NXCB_JobParaBase_lp = value; }
        }

        //2017-02-06
        [Param("''-Cgm_Def_Color_Option=3 -Sheet=_All_,_with_view_''", "''-Cgm_Def_Color_Option=3 -Sheet=_All_,_with_view_''", "defines NXCB12 parameter\r\n#Doc: !! parameter need to be defined with double quotes '' at start and end !!\r\n#Doc: Documentations see #JobScriptMinus1_DP#\\Documentation\\..", null, DisplayName = "18 Cgm extract parameter")]
        public string NXCB_JobParaCgm
        {
            // Trims quotes the same way as NXCB_JobParaBase: "''-Cgm_Def_Color_Option=3
            // -Sheet=_All_,_with_view_''" reads back without its surrounding quotes.
            get { return NXCB_JobParaCgm_lp.Trim(new char[] { '\'' }); }
            set { NXCB_JobParaCgm_lp = value; }
        }

        [Param("NXCB_CustomStart.cmd", "NXCB_CustomStart.cmd", "defines custom script to run NXCheckBox for extract actions [Default=NXCB_CustomStart.cmd]", null, DisplayName = "19 NXCheckBox custom start script file name")]
        public string NXCB_CustomStart_cmd_NE
        {
            // Plain stored script file name.
            get { return _NXCB_CustomStart_cmd_NE; }
            set { _NXCB_CustomStart_cmd_NE = value; }
        }
        //UGII_LOAD_OPTIONS
        [Param("", "NXCB_LOAD_OPTIONS_LoadCompNO.def - NXCB_LOAD_OPTIONS_LoadCompYES.def - NXCB_LOAD_OPTIONS_LoadCompAsSaved.def", "NX LOAD_OPTIONS file for NXCB12 extract\r\n#Doc: ENV: %UGII_LOAD_OPTIONS_NE% contains filename\r\n#Doc: file need to be located in %JobRoot_DP%\\startup\\", null, DisplayName = "20 UGII_LOAD_OPTIONS file")]
        public string NXCB_UGII_LOAD_OPTIONS_NE
        {
            // Backed by CLAGlobal.Instance. As with CBMgrConfigXml, a null or empty value leaves
            // the earlier one in place.
            get { return CLAGlobal.Instance.UGII_LOAD_OPTIONS_NE; }
            set { if (!string.IsNullOrEmpty(value)) { CLAGlobal.Instance.UGII_LOAD_OPTIONS_NE = value; } }
        }
        [Param("", "NXCB_UGII_LOCAL_USER_DEFAULTS.dpv", "file defining NXCB_UGII_LOCAL_USER_DEFAULTS\r\nfile is to place in '..\\JobRoot_DP\\startUp\\UGII_LOCAL_USER_DEFAULTS_NE'\r\nsets ENV:UGII_LOCAL_USER_DEFAULTS_NE", null, DisplayName = "21 UGII_LOCAL_USER_DEFAULTS file")]
        public string NXCB_UGII_LOCAL_USER_DEFAULTS_NE
        {
            // Also backed by CLAGlobal.Instance, but without the empty check, so an empty or null
            // value does replace the current one.
            get { return CLAGlobal.Instance.UGII_LOCAL_USER_DEFAULTS_NE; }
            set { CLAGlobal.Instance.UGII_LOCAL_USER_DEFAULTS_NE = value; }
        }

        #endregion CLA-ActionDefinition
        #endregion CommandLineParameter

        #region "CommandLineParameter - Implementation"
        /// <summary>
        /// Its DisplayName numbers it 10, and it is the first name yielded for CBExtractExecute;
        /// nothing in this class reads its value.
        /// </summary>
        [Param("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "10 - - - NXCheckBox Extract settings - - -")]
        public string NXCB_Seperator
        {
            get { return _NXCB_Seperator; }
            set { _NXCB_Seperator = value; }
        }
        private string _NXCB_Seperator;
        [Param("NxCheckBox_*64*_*11*.exe", "NxCheckBox_64_11_V.2.0.1.23.exe;NxCheckBox_64_12_V.2.0.1.23.exe", "wildcard search term to find NXCheckBox.exe in ..\\01-JobScripts\\CheckBox\\Bin\r\n#Doc: ENV: NxCheckBox_program_exe_NE contains filename", null, DisplayName = "11 NXCheckBox.exe")]
        public string NXCB_exe_NE
        {
            // The wildcard pattern is stored as given and not resolved to a file here.
            get { return _NXCB_exe_NE; }
            set { _NXCB_exe_NE = value; }
        }

        //CBMgrConfigXml_usesCBVer
        private string CBMgrConfigXml_usesCBVer_lp;
        /// <summary>
        /// Must be a const, because it is concatenated into the Param attribute text below and
        /// attribute arguments have to be compile-time constants. It is also the variable name
        /// passed to SetEnvironmentVariables.
        /// </summary>
        private const string ENV_CBMgrConfigXml_usesCBVer = "JobMgr_CBMgrUsesCBVerDef";
        [Param("CB1", "CB1/CB2", "CB Uses CB.Mgr CB.Config\r\n#Doc: see settings in CheckBox Manager\r\n      |-> 'CB Config' -> '02 Extract / Report Settings' -> parameter CB1* CB2*\r\nENV:" + ENV_CBMgrConfigXml_usesCBVer, null, DisplayName = "13 NXCB uses CB.Config CB1/CB2 paramters")]
        public string CBMgrConfigXml_usesCBVer
        {
            get
            {
                // Like NXCB_CBProcessKey, both accessors pass the value to SetEnvironmentVariables
                // under ENV_CBMgrConfigXml_usesCBVer. Writes through CBConfVersionExt also arrive
                // here, already upper-cased.
                VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(CBMgrConfigXml_usesCBVer_lp, System.EnvironmentVariableTarget.Process, ENV_CBMgrConfigXml_usesCBVer);
                return CBMgrConfigXml_usesCBVer_lp;
            }
            set
            {
                CBMgrConfigXml_usesCBVer_lp = value;
                VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(CBMgrConfigXml_usesCBVer_lp, System.EnvironmentVariableTarget.Process, ENV_CBMgrConfigXml_usesCBVer);
            }
        }

        //NXCB_CBProcessKey
        private string NXCB_CBProcessKey_lp;
        /// <summary>
        /// Variable name that NXCB_CBProcessKey passes on every get and set.
        /// </summary>
        private const string ENV_JobMgr_NXCBProcessKey = "JobMgr_NXCBProcessKey";

        //NXCB_StepDescrInfo
        private string NXCB_StepDescrInfo_lp = "";
        /// <summary>
        /// Variable name used by NXCB_StepDescrInfo. The empty initializer of the field above is
        /// assigned again by both constructors.
        /// </summary>
        private const string ENV_JobMgr_NXCB_StepDescrInfo = "JobMgr_NXCB_StepDescrInfo";

        private string _NXCB_CBDataAndProcessSubDir_pp;

        //NXCB_JobParaBase (2014-09-17)
        private string NXCB_JobParaBase_lp;
        private string NXCB_JobParaCgm_lp;
        private string _NXCB_CustomStart_cmd_NE;

        private string _NXCB_exe_NE;

        //CustGrById
        private string _NXNativeCachePath_Use_DP;
        /// <summary>
        /// Starts as an empty string, unlike _NXNativeCachePath_Use_DP, which starts null; neither
        /// constructor sets either field.
        /// </summary>
        private string _NXNativParts_DP = "";

        #endregion "CommandLineParameter - Implementation"
        /// <summary>
        /// Unlike the properties above, this property and NXNativParts_DP carry no Param attribute
        /// and are not among the names SubActionParameterNamesGet yields.
        /// </summary>
        public string NXNativeCachePath_Use_DP
        {
            get { return _NXNativeCachePath_Use_DP; }
            set { _NXNativeCachePath_Use_DP = value; }
        }
        public string NXNativParts_DP
        {
            get { return _NXNativParts_DP; }
            set { _NXNativParts_DP = value; }
        }
    }
}
